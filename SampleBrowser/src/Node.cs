/*
 * Wraps a folder path for tree nodes. Its display text is the trimmed content of name.txt in that
 * folder when present, and otherwise the folder's own name.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.Windows.Forms;
	using System.IO;

	public class Node
	{
		string path;
		public Node(string path)
		{
			this.path = path;
		}
		public string Path
		{
			get
			{
				return path;
			}
		}
		public string DisplayText
		{
			get
			{
				// The file is checked on every access, so a changed name.txt shows the next time
				// the text is read.
				DirectoryInfo currentDirectory = new DirectoryInfo(path);
				string nameFile = string.Format(@"{0}\name.txt",currentDirectory.FullName);
				if (File.Exists(nameFile))
				{
					return ReadTextFile(nameFile).Trim();
				}
				return currentDirectory.Name;
			}
		}

		string ReadTextFile(string filePath)
		{
			using(StreamReader reader = new StreamReader(filePath))
			{
				return reader.ReadToEnd();
			}
		}

	}
}
