/*
 * Walks upward from a folder to find the nearest parent holding a .csproj or, failing that, a
 * .vbproj file, checking at most maxLevels parents. TryGetPath searches only when the start path
 * is an existing folder, and it returns the found folder through its out parameter.
 */
using System.IO;

namespace CallEnableLicensing
{
	/// <summary>
	/// Looks in the parent folders of a path for a C# or VB project.
	/// </summary>
	public class PathSniffer
	{
		private int maxLevels = 2;     

		public PathSniffer()
		{
		}


		public bool TryGetPath(string basePath, out string path)
		{
			path = string.Empty;

			// first ensure basePath is valid
			if (!Directory.Exists(basePath))
			{
				return false;
			}


			return InternalTryGetPath(basePath, out path);
		}

		bool InternalTryGetPath(string basePath, out string path)
		{
			path = string.Empty;

			int levelsToTraverse = this.maxLevels;
			string dirName = basePath;

			while (levelsToTraverse > 0)
			{
				// The start folder itself is normally skipped: for C:\src\proj\bin the checks are
				// C:\src\proj and then C:\src. With a trailing separator, GetDirectoryName only
				// strips it, so the start folder is checked first.
				dirName = Path.GetDirectoryName(dirName);
				if ( Directory.Exists(dirName) )
				{
					if ( CheckForProjectFiles(dirName))
					{
                        path = dirName;
						return true;
					}
				}
				levelsToTraverse--;
			}

			return false;
		}

		bool CheckForProjectFiles(string folderPath)
		{
			string csFilter = "*.csproj";
			string vbFilter = "*.vbproj";

			DirectoryInfo dir = new DirectoryInfo(folderPath);
			bool ok = CheckForProjectsOfType(dir, csFilter);
			if ( ! ok )
			{
                ok = CheckForProjectsOfType(dir, vbFilter);
			}

			return ok;
		}

		bool CheckForProjectsOfType(DirectoryInfo dir, string filter)
		{
			FileInfo[] files = dir.GetFiles(filter);
			if (files.GetLength(0) > 0)
			{
				return true;
			}

			return false;
		}

	}
}
