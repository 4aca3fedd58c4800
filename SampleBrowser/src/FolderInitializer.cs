/*
 * Fills a WinForms tree with the folders found under a root path, doing all the work in the
 * constructor. Each folder the iterator reports becomes a TreeNode tagged with its Node. It is
 * added under the TreeNode held in the parent's TreePosition, or under the root node at top level.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.Windows.Forms;

	public class FolderInitializer
	{
		TreeNode rootNode;
		public FolderInitializer(TreeNode rootNode, string rootPath,string category)
		{
			this.rootNode = rootNode;
			
			DirectoryIterator iterator = new DirectoryIterator(rootPath);
			iterator.Iterate(new NodeFoundDelegate(OnNodeFound),category);
		}
		private Position OnNodeFound(Node currentNode, Position parentPosition)
		{
			TreeNode parentTreeNode = null;
			if (parentPosition is TreePosition)
				parentTreeNode = (parentPosition as TreePosition).Node;
			else if (parentPosition == null)
				parentTreeNode = rootNode;
			
			if (parentTreeNode != null)
			{
				string text = currentNode.DisplayText;
				text = ProcessDisplayText(text);
				TreeNode currentTreeNode = new TreeNode(text,0,1);
				currentTreeNode.Tag = currentNode;
				parentTreeNode.Nodes.Add(currentTreeNode);
				return new TreePosition(currentTreeNode);
			}

			return null;
		}
		/// <summary>
		/// Only names containing ".windows" are rewritten. For example, "tools.grid.windows"
		/// becomes "tools.grid samples", then "Tools.grid samples". The first remaining dot then
		/// capitalises the letter after it, giving "Tools.Grid samples".
		/// </summary>
		private string ProcessDisplayText(string text)
		{
			if (text.ToLower().IndexOf(".windows") != -1)
			{
				text = text.ToLower().Replace(".windows","");
				text = string.Format("{0} samples",text);
				text = MakeCharAtPosUpperCase(text,0);
				int index = text.IndexOf(".");
				if (index != -1)
				{
					text = MakeCharAtPosUpperCase(text,index + 1);	
				}
			}
			return text;
		}

		/// <summary>
		/// pos must index into the string; an empty string or an out-of-range pos throws.
		/// </summary>
		internal static string MakeCharAtPosUpperCase(string text, int pos)
		{
			char[] chars = text.ToCharArray();
			chars[pos] = new string(chars[pos],1).ToUpper()[0];
			return new string(chars);
		}
	}
}
