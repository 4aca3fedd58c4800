/*
 * Depth-first walk in which the files matching the pattern in a folder are reported before its
 * subfolders are visited, and subfolders are entered only when recurse is set.
 */
using System.IO;

namespace EnableLicensing
{
	public class Folder : FileSystemIterator
	{
		bool    recurse;
		string  pattern;

		public Folder(string node, string pattern, bool recurse) : base(node)
		{
			this.pattern = pattern;
			this.recurse = recurse;
		}
		public override void Iterate()
		{
			InterateImpl(node);
		}

		private void InterateImpl(string folder)
		{
			string[] files = Directory.GetFiles(folder, pattern);
			foreach(string file in files)
			{
				RaiseFileFoundEvent(file);
			}
			if(recurse)
			{
				string [] dirs = Directory.GetDirectories(folder);
				foreach(string dir in dirs)
				{
					InterateImpl(dir);
				}
			}
		}
	}
}
