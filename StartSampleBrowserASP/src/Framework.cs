/*
 * Framework finds the aspnet_regiis.exe of one framework version under the SYSTEMROOT folder,
 * counts that version as installed only if the file exists, and runs the tool hidden on a virtual
 * directory path. FrameworkCollection reads the comma-separated "frameworks" setting, creates a
 * Framework for each entry and keys it by Major.Minor. The first installed entry in list order
 * becomes the preferred framework.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class Framework
	{
		public Framework(string version)
		{
			// The entry should give a build number, because the tool's folder name is built from
			// Major, Minor and Build.
			this.version = new System.Version(version);
		}

		// Properties
		public System.Version Version
		{
			get {return version;}
		}

		// Methods
		public bool IsInstalled()
		{
			string path = GetRegIISPath();
			return File.Exists(path);
		}

		public int RegisterVirtualDirectory(string directory)
		{
			// Paranoid check
			if(!this.IsInstalled())
			{
				Console.WriteLine("Invalid attempt to register Framework. Framework is not installed.");
				return 1;
			}
			// Removing quotes keeps the directory inside the quoted argument; "Samples/1_1"
			// becomes -sn "W3SVC/1/ROOT/Samples/1_1".
			string safeDirectory = directory == null ? null : directory.Replace("\"", string.Empty);
			string arguments = string.Format("-sn \"W3SVC/1/ROOT/{0}\"", safeDirectory);
			ProcessStartInfo startinfo = new ProcessStartInfo(GetRegIISPath(), arguments);
			
			startinfo.CreateNoWindow = true;
			startinfo.WindowStyle = ProcessWindowStyle.Hidden;
			Process p = Process.Start(startinfo);
			// Waiting for the tool to exit is what makes ExitCode readable on the next line.
			p.WaitForExit();
			return p.ExitCode;
		}

		private string GetWindowsPath()
		{
			return System.Environment.GetEnvironmentVariable("SYSTEMROOT");
		}

		private string GetDotNetPath()
		{
			string windows = GetWindowsPath();
			return string.Format("{0}\\Microsoft.NET\\Framework", windows);
		}

		private string GetFrameworkPath()
		{
			string dotnet = GetDotNetPath();
			// For example, "1.1.4322" gives ...\Microsoft.NET\Framework\v1.1.4322.
			return string.Format("{0}\\v{1}.{2}.{3}", dotnet, version.Major, version.Minor, version.Build);
		}

		private string GetRegIISPath()
		{
			string framework = GetFrameworkPath();
			return string.Format("{0}\\aspnet_regiis.exe", framework);
		}

		// Data Table

		private System.Version version = null;
	}

	public class FrameworkCollection
	{
		public FrameworkCollection()
		{
			// Get the profile section from App.config
			string frameworks = System.Configuration.ConfigurationSettings.AppSettings["frameworks"];
			InitializeTableFromProfile(frameworks);
		}

		public Framework this[string version]
		{
			get
			{
				// A Hashtable returns null for a key it does not hold, so unknown versions give
				// null.
				object item = table[version];
				if(item == null)
				{
					return null;
				}
				return item as Framework;
			}
		}

		public string PreferredFramework
		{
			get
			{
				return preferredFramework;
			}
		}

		private void InitializeTableFromProfile(string info)
		{
			string[] versions = info.Split(',');

            if(versions.GetLength(0) > 0)
			{
				foreach(string version in versions)
				{
					// Skips the empty entries left by a trailing or doubled comma.
					if(version.Length == 0 || version == string.Empty)
					{
						continue;
					}
					Framework framework = new Framework(version);
					string fversion = string.Format("{0}.{1}", framework.Version.Major, framework.Version.Minor);

					// Hashtable.Add throws on a duplicate key, so two entries with the same
					// Major.Minor stop construction.
					table.Add(fversion, framework);

					if(framework.IsInstalled() && preferredFramework == string.Empty)
					{
						// ToString(2) trims "1.1.4322" to "1.1", matching the table key format.
						preferredFramework = new System.Version(version).ToString(2);
					}
				}
			}
		}

		// Data table
		private System.Collections.Hashtable table = new System.Collections.Hashtable();
		private string preferredFramework = string.Empty;
	}
}
