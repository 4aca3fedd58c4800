/*
 * Position is an empty base that the directory walk hands back to the callback untouched.
 * TreePosition carries the TreeNode created for a folder, so that folder's children can be added
 * under it.
 */
namespace Syncfusion.Install.Utils
{
	using System.Windows.Forms;

	public class Position
	{
		public Position()
		{
		}
	}
}
namespace Syncfusion.Install.Utils
{
	using System.Windows.Forms;

	public class TreePosition:Position
	{
		TreeNode treeNode;
		public TreePosition(TreeNode treeNode)
		{
			this.treeNode = treeNode;
		}

		public TreeNode Node
		{
			get
			{
				return treeNode;
			}
		}
	}
}
