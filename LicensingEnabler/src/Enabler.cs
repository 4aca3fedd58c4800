/*
 * Drives one run over a path that is either a single project file or a folder. DoIt scans
 * recursively for *.csproj and, for folders only, *.vbproj. Each file found is announced to
 * FileFound subscribers, and if its text contains the library name it gets a licx file from
 * LicxGenerator and a project update from the factory's modifier. Results collect in one
 * ResultLogger, which writes its log files beside the path at the end; DoIt returns false if any
 * step failed.
 */
using System;
using System.IO;

namespace EnableLicensing
{
	public class Enabler
	{
		string node;
		ResultLogger logger;
		private FileFoundDelegate fileFound;

		public event FileFoundDelegate FileFound
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				fileFound += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				fileFound -= value;
			}
		}

		public Enabler(string node)
		{
			InitializeNode(node);
			logger = new ResultLogger();
		}

		private void InitializeNode(string node)
		{
			// A trailing backslash is removed before GetFullPath; for example, C:\Src\ becomes
			// C:\Src.
			if(node.EndsWith("\\"))
			{
				node = node.Substring(0, node.Length-1);
			}
			this.node = Path.GetFullPath(node);
		}

		public bool DoIt()
		{
			// For a single project file the iterator yields that file whatever the pattern, so the
			// Directory.Exists check keeps it from being processed a second time.
			DoIt("*.csproj");

			if(Directory.Exists(this.node))
			{
				DoIt("*.vbproj");
			}

			string logFilesPath = GetLogFilesPath();
			logger.Log(logFilesPath);

			if(logger.HasFailure())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Logs go to the scanned folder, or to the folder holding the single project file.
		/// </summary>
		public string GetLogFilesPath()
		{
			if(File.Exists(node))
			{
				return Path.GetDirectoryName(node);
			}
			return node;
		}

		private void DoIt(string projectFilePattern)
		{
			// The args array is the pattern plus recurse=true, in the order Folder expects.
			FileSystemIterator it = FileSystemIterator.MakeIterator(node, new object[] {projectFilePattern, true});
			it.FileFound += new FileFoundDelegate(OnProjectFileFound);
			it.Iterate();
			it.FileFound -= new FileFoundDelegate(OnProjectFileFound);
		}

		private void OnProjectFileFound(object sender, FileFoundEventArgs args)
		{
			try
			{
				if(fileFound != null)
				{
					// Subscribers hear about every project found, before the content check.
					fileFound(this, args);
				}
				// we have a project file please check
				string projectPath = args.Path;

				// First see whether the project file is referencing any sync assemblies.
				// If so then call the functions to generate the licx files and update the
				// project files.
				using(StreamReader sr = new StreamReader(projectPath))
				{
					string text = sr.ReadToEnd();
					sr.Close();
					if(text.ToLower().IndexOf("syncfusion") == -1)
					{
						return;
					}
				}

				// Each step catches and logs its own failure, so a failed licx step does not stop
				// the project update.
				GenerateLicxFile(projectPath);
				ModifyProjectFile(projectPath);
			}
			catch(Exception ex)
			{
				// Only failures while reading the file or inside a subscriber end up here.
				logger.Project.Failure.Add(new LogItem(args.Path, ex));
			}
		}

		private void ModifyProjectFile(string projectPath)
		{
			try
			{
				ProjectModifierFactory factory = new ProjectModifierFactory();
				IAddLicxToProject modifier = factory.GetModifier(projectPath);
				modifier.ModifyProject(projectPath);
				logger.Project.Success.Add(new LogItem(projectPath));
			}
			catch(Exception e)
			{
				logger.Project.Failure.Add(new LogItem(projectPath, e));
			}
		}

		private void GenerateLicxFile(string projectPath)
		{
			// Generate Licx files
			try
			{
				LicxGenerator lgen = new LicxGenerator();
				lgen.DoIt(projectPath);
				logger.Licx.Success.Add(new LogItem(projectPath));
			}
			catch(Exception e)
			{
				logger.Licx.Failure.Add(new LogItem(projectPath, e));
			}
		}
	}
}
