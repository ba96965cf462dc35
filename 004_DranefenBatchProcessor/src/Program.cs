/*
 * Reads command-line switches, builds the batch actions and the file list, and runs the batch
 * dialog on them. Switches are read left to right: /action sets the action array, and /image or
 * /fromlist builds a dialog from whatever actions are set at that moment, so /action must come
 * before them. If several /image or /fromlist switches appear, only the last dialog built is run.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Dranefen.General;
using ZalbeTia;
using Dranefen.Plugins;
using Dranefen.Thumbnails;

namespace Dranefen.BatchProcessor
{
	/// <summary>
	/// Main entry point of class
	/// </summary>
	internal static class Program
	{
        /// <summary>
        /// Main entry point
        /// </summary>
        /// <param name="args">/action name, followed by /image filename
        /// or /fromlist listname</param>
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 0)
			{
				IBatchAction[] actions = null;

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				BatchProcessDialog dialog = null;

				// Each switch that takes a value advances i past it with ++i, so the loop skips
				// that value on its next pass.
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i].Trim())
					{
						// An unknown action name matches no case and leaves actions as it was,
						// which is null if no earlier /action set it; the dialog then closes
						// itself on load.
						case "/action":
							// Choose the action to perform
							switch (args[++i].Trim())
							{
								case "rotate_clockwise":
									actions = new IBatchAction[] { new RotateFlipBatchAction(RotateFlipType.Rotate90FlipNone) };
									break;
								case "rotate_counterclockwise":
									actions = new IBatchAction[] { new RotateFlipBatchAction(RotateFlipType.Rotate270FlipNone) };
									break;
								case "flip_vertically":
									// A 180-degree rotation combined with a horizontal flip gives
									// a vertical flip.
									actions = new IBatchAction[] { new RotateFlipBatchAction(RotateFlipType.Rotate180FlipX) };
									break;
								case "flip_horizontally":
									actions = new IBatchAction[] { new RotateFlipBatchAction(RotateFlipType.RotateNoneFlipX) };
									break;
								case "resize_800x600":
									actions = new IBatchAction[] { new ResizeBatchAction(800, 600) };
									break;
								case "resize_1024x768":
									actions = new IBatchAction[] { new ResizeBatchAction(1024, 768) };
									break;
								case "resize_1920x1440":
									actions = new IBatchAction[] { new ResizeBatchAction(1920, 1440) };
									break;
								case "reduce_50":
									actions = new IBatchAction[] { new ResizeBatchAction(0.5f) };
									break;
								case "enlarge_100":
									actions = new IBatchAction[] { new ResizeBatchAction(2f) };
									break;
								case "fix_brightness":
									actions = new IBatchAction[] { new AutoFixBatchAction(AutoFixType.Brightness) };
									break;
								case "fix_levels":
									actions = new IBatchAction[] { new AutoFixBatchAction(AutoFixType.Levels) };
									break;
								case "remove_noise":
									actions = new IBatchAction[] { new AutoFixBatchAction(AutoFixType.RemoveNoise) };
									break;
							}
							break;

						case "/image":
							// Process a single image
							dialog = new BatchProcessDialog(new string[] { args[++i] }, actions);
							break;

						case "/fromlist":
							// Process all images in a temporary list
							string[] filenames = Files.LoadListFromTemp(args[++i]);
							// The dialog is still built after this message, and with no files it
							// closes itself as soon as it loads.
							if (filenames == null || filenames.Length == 0)
							{
								MsgBox.Show("No images selected for quick edit.", "No Images Selected",
									MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							dialog = new BatchProcessDialog(filenames, actions);
							break;
					}
				}

				// Without /image or /fromlist no dialog exists, so the program exits without
				// showing a window.
				if (dialog != null)
				{
					dialog.SkinDesign.ApplyColorToAll(MainApplication.Configuration.SkinBaseColor);
					Application.Run(dialog);
				}
			}
		}
	}
}
