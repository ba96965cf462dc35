/*
 * Collects the paths of files under a directory that match one or more search patterns, and
 * returns them as raw strings, as an array, or as FilenameBuilder objects. It also saves a string
 * array to a temporary file in a length-prefixed binary layout, reads it back and deletes the
 * file, and opens the shell's Properties window for a path. Each pattern is searched separately in
 * each directory, so a file that matches two patterns is listed twice. Errors from listing files
 * or subdirectories are swallowed, so a folder that can't be read adds nothing and the search goes
 * on.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Dranefen.General
{
    public class Files
    {
        /// <summary>
        /// Full list all files in the directory and it's sub-directories.
        /// </summary>
        public static void RecursiveListing(
            string path, string[] patterns, List<string> result, SearchOption option)
        {
            DirectoryInfo d = new DirectoryInfo(path);

            foreach (string pattern in patterns)
            {
                // Only the top directory is searched here and subfolders are walked by hand, so an
                // error in one folder is caught for that folder alone instead of ending the whole
                // search.
                try { result.AddRange(Directory.GetFiles(path, pattern, SearchOption.TopDirectoryOnly)); }
                catch { }
            }
            
            if (option == SearchOption.AllDirectories)
            {
                try
                {
                    string[] dirs = Directory.GetDirectories(path);
                    foreach (string dir in dirs)
                    {
                        // Every level of recursion appends to the same result list, so paths
                        // arrive depth-first: a folder's own files come before those of its
                        // subfolders.
                        RecursiveListing(dir, patterns, result, option);
                    }
                }
                catch { }
            }
        }

        public static List<string> ListFilesRaw(string path, string[] patterns, SearchOption option)
        {
            List<string> result = new List<string>();
            // An explicit stack stands in for recursion, so a deep tree doesn't deepen the call
            // stack. Subfolders are popped in reverse of the order they were listed, so for
            // children A and B, B's files are gathered before A's.
            Stack<string> dirs = new Stack<string>();

            dirs.Push(path);

            while (dirs.Count > 0)
            {
                string currentdir = dirs.Pop();

                foreach (string pattern in patterns)
                {
                    try 
                    {
                        string[] temp = Directory.GetFiles(currentdir, pattern, SearchOption.TopDirectoryOnly);
                        result.AddRange(temp);
                    }
                    catch { }
                }

                if (option == SearchOption.AllDirectories)
                {
                    try 
                    {
                        foreach (string str in Directory.GetDirectories(currentdir))
                            dirs.Push(str);
                    }
                    catch { }
                }
            }
            return result;
        }

        public static string[] ListFilesRawToArray(string path, string[] patterns, SearchOption option)
        {
            // The list is copied into an array of the same length and order.
            List<string> results = ListFilesRaw(path, patterns, option);
            if (results != null)
            {
                string[] result = new string[results.Count];
                results.CopyTo(result);
                results = null;
                return result;
            }
            return null;
        }

        public static List<FilenameBuilder> ListFiles(string path, string[] patterns, SearchOption option)
        {
            List<FilenameBuilder> result = new List<FilenameBuilder>();
            Stack<string> dirs = new Stack<string>();

            dirs.Push(path);

            while (dirs.Count > 0)
            {
                string currentDir = dirs.Pop();

                foreach (string pattern in patterns)
                {
                    try
                    {
                        string[] temp = Directory.GetFiles(
                            currentDir, pattern, SearchOption.TopDirectoryOnly);

                        if (temp != null)
                        {
                            for (int i = 0; i < temp.Length; i++)
                            {
                                // The FilenameBuilder constructor splits each path into directory,
                                // title and extension, with no leading dot.
                                result.Add(new FilenameBuilder(temp[i]));
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (option == SearchOption.AllDirectories)
                {
                    try
                    {
                        string[] temp = Directory.GetDirectories(currentDir);
                        foreach (string str in temp)
                        {
                            dirs.Push(str);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Save the list.
        /// </summary>
        /// <param name="list"></param>
        public static string SaveListToTemp(string[] list)
        {
            string tempFilename = Path.GetTempFileName();

            FileStream file =
                File.OpenWrite(tempFilename);

            BinaryWriter writer =
                new BinaryWriter(file);

            // The layout is an Int32 count, or -1 for a null list, then for each item a Boolean
            // flag and, when it is true, a length-prefixed string. For example, {"a", null} is
            // written as 2, true, "a", false.
            writer.Write(list == null ? -1 : list.Length);
            if (list != null)
            {
                foreach (string item in list)
                {
                    writer.Write(item != null);
                    if (item != null)
                        writer.Write(item);
                }
            }
            // Flushing pushes the writer's buffered bytes into the file before the file is closed.
            writer.Flush();

            file.Close();
            writer = null;
            return tempFilename;
        }

        public static string[] LoadListFromTemp(string tempFilename)
        {
            FileStream file =
                File.OpenRead(tempFilename);

            BinaryReader reader =
                new BinaryReader(file);

            string[] list = null;
            // A count of -1 leaves the list null, which matches how SaveListToTemp writes a null
            // array.
            int count = reader.ReadInt32();
            if (count >= 0)
            {
                list = new string[count];
                for (int i = 0; i < count; i++)
                {
                    list[i] = reader.ReadBoolean() ? reader.ReadString() : null;
                }
            }

            file.Close();
            reader = null;
            // The temporary file is deleted once it has been read, so each saved file can be
            // loaded only once.
            File.Delete(tempFilename);
            return list;
        }

        public static void DisplayFilePropertiesWindow(string path)
        {
            Windows.NativeMethods.SHELLEXECUTEINFO info = new Windows.NativeMethods.SHELLEXECUTEINFO();
            // cbSize is set to the marshalled size of the structure, as the shell requires before
            // it reads the other fields.
            info.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(info);
            info.lpVerb = "properties";
            // SEE_MASK_INVOKEIDLIST together with the "properties" verb makes ShellExecuteEx show
            // the file's Properties dialog rather than open the file.
            info.fMask = Windows.NativeMethods.SEE_MASK_INVOKEIDLIST;
            info.nShow = 1;
            info.lpFile = path;
            Windows.NativeMethods.ShellExecuteEx(info);
        }
    }
}
