/*
 * Walks a directory tree depth first and reports each accepted folder to a callback. The callback
 * receives the Position it returned for the parent folder, so the caller can build a matching
 * hierarchy. Subfolders at each level are sorted by SpecifiedOrderComparer before they are
 * visited, and ShouldUseFolder filters them first. When the category is not "all", a folder is
 * kept if it has no "cs" child and some descendant's category.ini enables the category, or if its
 * own category.ini does.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.IO;

	using System.Windows.Forms;

	public class DirectoryIterator
	{
		string path;
		public DirectoryIterator(string path)
		{
			Directory.GetCurrentDirectory();
			// The path is made absolute once here, so the folders handed to the callback carry
			// full paths.
			this.path = Path.GetFullPath(path);
		}

		public void Iterate(NodeFoundDelegate nodeFoundDelegate, string category)
		{
			// A null parent position marks the top-level folders; FolderInitializer attaches those
			// under its root node.
			IterateImpl(path,nodeFoundDelegate,null,category);
		}
		static void IterateImpl(string path,NodeFoundDelegate nodeFoundDelegate,Position parentPosition,string category)
		{
			string[] dirs = Directory.GetDirectories(path);
			Position currentPos = null;
			Array.Sort(dirs,new SpecifiedOrderComparer(path));
			foreach(string dir in dirs)
			{
				if (!ShouldUseFolder(dir))
					continue;
				// Only the category is lowercased, so "All" or "ALL" also lists every folder that
				// ShouldUseFolder accepts.
				if (category.ToLower() != "all")
				{

					// A folder with a "cs" subfolder is treated as a sample and judged only by its
					// own category.ini; a folder without one is also kept when any descendant
					// qualifies.
					string[] foldersWithCS = Directory.GetDirectories(dir, "cs");
					if (foldersWithCS.Length == 0 && ShouldAddThisFolder(dir,category))
					{
						currentPos = nodeFoundDelegate.Invoke(new Node(dir),parentPosition);
						IterateImpl(dir,nodeFoundDelegate,currentPos,category);
						continue;
					}
					string categoryIniFilePath = dir + @"\category.ini";
					if (!ShouldUse(categoryIniFilePath, category))
						continue;
				}
				currentPos = nodeFoundDelegate.Invoke(new Node(dir),parentPosition);
				IterateImpl(dir,nodeFoundDelegate,currentPos,category);
			}
		}
		static bool ShouldAddThisFolder(string path,string category)
		{
			string[] dirs = Directory.GetDirectories(path);
			bool toBeAdded = false;
			foreach(string dir in dirs)
			{
				if (ShouldUse(dir + @"\category.ini",category))
				{
					toBeAdded = true;
					break;
				}
				toBeAdded = ShouldAddThisFolder(dir,category);
				if (toBeAdded)
					break;
			}
			return toBeAdded;
		}
		/// <summary>
		/// True when a line's key matches the category ignoring case and its trimmed value is
		/// exactly lowercase "true"; e.g. "Grid = true" matches category "grid", but "Grid=True"
		/// does not.
		/// </summary>
		static bool ShouldUse(string path, string category)
		{
			if (!File.Exists(path))
				return false;
			string content;
			using(StreamReader reader = new StreamReader(path))
			{
				content = reader.ReadToEnd();
			}
			string[] lines = content.Split('\n');
			foreach(string line in lines)
			{
				string strippedLine = line.Trim();
				if (strippedLine == "")
				{
					continue;
				}
				string[] keyValuePair = line.Split('=');
				string key = keyValuePair[0];
				string value = keyValuePair[1];
				key = key.Trim();
				value = value.Trim();
				if (key.ToLower() == category.ToLower() && value == "true")
				{
					return true;
				}
			}
			return false;
		}
		static bool ShouldUseFolder(string path)
		{
			DirectoryInfo dir = new DirectoryInfo(path);
			string dirName = dir.Name.ToLower();
			// A folder holding src but no samples is left out, as is any folder whose name matches
			// an entry of SampleInfo.ExcludeFolders, ignoring case.
			if(Directory.Exists(string.Format(@"{0}\src",path)) && !Directory.Exists(string.Format(@"{0}\samples",path)))
			{
				return false;
			}

			foreach(string folder in SampleInfo.ExcludeFolders)
			{
				if (dirName == folder.ToLower())
				{
					return false;
				}	
			}
			return true;
		}

	}
}
