/*
 * An empty tree node type adding nothing to TreeNode.
 */
namespace ZalbeTia
{
    public sealed class TempDirectoryNode : System.Windows.Forms.TreeNode
    {
        public TempDirectoryNode()
        {
        }
    }
}
