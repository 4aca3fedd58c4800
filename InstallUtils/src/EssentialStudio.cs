using System;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Provides common methods and infromation that is applicable
	/// to Essential Studio as a whole.
	/// </summary>
	public class EssentialStudio
	{
		#region Ctor
		/// <summary>
		/// Throws if the text is not a valid version. The install path is resolved once here from
		/// the override file or the registry.
		/// </summary>
		public EssentialStudio(string studioVersion)
		{
			this.studioVersion = new System.Version(studioVersion);
            studioPath = GetStudioPath();

        }

		#endregion

        /// <summary>
        /// Retrieves the complete path of assemblies from the Essential Studio for 
        /// the given Version of the framework. Appends "PreCompiledAssemblies" and Essential Studio's version 
        /// information
        /// </summary>
		public string GetAssembliesPath(Version frameworkVersion)
		{
			return string.Format(@"{0}\PreCompiledAssemblies\{1}\{2}", this.studioPath, this.studioVersion, frameworkVersion.ToShortString());
        }

        /// <summary>
        /// Retrieves the complete path of assemblies from the Essential Studio for 
        /// the given Version of the framework. Appends "UserAssemblies" and Essential Studio's version 
        /// information
        /// </summary>
		public string GetUserAssembliesPath(Version frameworkVersion)
		{
			return string.Format(@"{0}\UserAssemblies\{1}\{2}", this.studioPath, this.studioVersion, frameworkVersion.ToShortString());
        }
		
		public string GetUserAssembliesLocation(string assemblyname, Version frameworkVersion, ConfigType configType)
		{
			return string.Format(@"{0}\UserAssemblies\{1}\{2}\{3}\{4}", this.studioPath, this.studioVersion, frameworkVersion.ToShortString(), configType.ToString(),  assemblyname);
		}

		public string Version
		{
			get
			{
				return this.studioVersion.ToString();
			}
		}

		/// <summary>
		/// Folds the framework code into the minor version: minor 1 with code 20 gives 1.120.
		/// </summary>
		public System.Version GetVersionWithFrameworkEncoding(IInfoBase info)
		{
            int frameworkVersion = info.GetFrameworkVersionEncoding();
            int minor = this.studioVersion.Minor;
            int newMinor = minor * 100 + frameworkVersion;
            return new System.Version(this.studioVersion.Major, newMinor, Math.Max(this.studioVersion.Build, 0), Math.Max(this.studioVersion.Revision, 0));
        }

		public string GetFullySpecifiedAssemblyName(string assemblyName, IInfoBase info)
		{
            return string.Format(info.GetFullySpecifiedAssemblyNameFormat(), assemblyName, GetVersionWithFrameworkEncoding(info), this.GetPublicKey(assemblyName));
        }

		public string GetStrongAssemblyName(string assemblyName, DevStudioInfo info)
        {
            return string.Format(info.GetStrongAssemblyNameFormat(), assemblyName, GetVersionWithFrameworkEncoding(info), this.GetPublicKey(assemblyName));
        }

		/// <summary>
		/// Any name containing "syncfusion.core", in any letter case, uses the core key; all others
		/// use the general key.
		/// </summary>
		protected string GetPublicKey(string assemblyName)
		{
			if(assemblyName.ToLower().IndexOf("syncfusion.core") != -1)
			{
				return GlobalInfo.SyncfusionCorePublicKey;			
			}
			return GlobalInfo.SyncfusionPublicKey;
		}
		/// <summary>
		/// Retreives it the Essential Studio information has been stored 
		/// in a legacy location as denoted by Essential 5.2
		/// </summary>
		public bool HasLegacyPublicAssemblies()
		{
			string assembliesFolder = this.GetLegacyPublicAssembliesFolder();
			return System.IO.Directory.Exists(assembliesFolder);
		}

		public string GetLegacyPublicAssembliesFolder()
		{
			// Lookup happens only while the field is empty; when the registry has no value the
			// "Invalid folder" placeholder makes later checks fail and prefers the fallback.
			if(this.legacyPublicAssembliesFolder == string.Empty)
			{
				legacyPublicAssembliesFolder = string.Empty;
                legacyPublicAssembliesFolder = this.LookupKeyValue("Software\\Syncfusion\\Essential Suite", "PublicAssemblies");
                if (legacyPublicAssembliesFolder == string.Empty)
                {
                    legacyPublicAssembliesFolder = "Invalid folder";
                }
			}
			if(!System.IO.Directory.Exists(legacyPublicAssembliesFolder) && this.studioPath != string.Empty)
			{
				// Falls back to an "assemblies" folder beside the studio folder, when the studio
				// folder is known.
				string path = string.Format(@"{0}\assemblies", System.IO.Directory.GetParent(this.studioPath));
				if(System.IO.Directory.Exists(path))
				{
					this.legacyPublicAssembliesFolder = path;
				}
			}
			return legacyPublicAssembliesFolder;
		}

        /// <summary>
        /// Retrieves the assembly location based on the path
        /// </summary>
        public string GetAssemblyLocationInLegacyPublicAssemblies(string assemblyFileName, string subPath)
        {
            
            string legacyAssembliesFolder = this.GetLegacyPublicAssembliesFolder();
            return string.Format("{0}\\{1}\\{2}", legacyAssembliesFolder, subPath, assemblyFileName);
        }

        /// <summary>
        /// Retrieves the assembly location based on the version of the framework
        /// </summary>
		public string GetAssemblyLocation(string assemblyFileName, IInfoBase info)
		{
			string assemblyPath = GetAssembliesPath(info.AsVersion());
			return string.Format("{0}\\{1}", assemblyPath, assemblyFileName);
		}
	
		#region LookupKeyValue
		private string LookupKeyValue(string keyName)
		{
			return this.LookupKeyValue(keyName, string.Empty);
		}

		/// <summary>
		/// Tries LocalMachine, then CurrentUser, with open errors swallowed; a missing or
		/// non-string value gives an empty string.
		/// </summary>
		private string LookupKeyValue(string keyName, string valueName)
		{
			Microsoft.Win32.RegistryKey keyAsSubKey = null;
			try
			{
				keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			}
			catch
			{
			}

			try
			{
				if(keyAsSubKey == null)
				{
					keyAsSubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName);
				}
			}
			catch
			{
			}

			if(keyAsSubKey != null)
			{
                string value = keyAsSubKey.GetValue(valueName) as string;
				if(value != null)
				{
					return value.TrimEnd('\\');
				}
			}

			return string.Empty;
        }
        #endregion

        private string GetStudioPath()
        {
            // Check if an override is specified
            string studioPath = this.CheckIfOverrideStudioPathIsSpecified();
            if (studioPath == string.Empty)
            {
                // Go to the registry and try and come up with the path
                string keyName = string.Format("SOFTWARE\\Syncfusion\\Essential Suite\\InstalledVersions\\{0}", studioVersion);
                studioPath = this.LookupKeyValue(keyName);
            }
            return studioPath;
        }

        private string CheckIfOverrideStudioPathIsSpecified()
        {
            // The override file name is relative, so it resolves against the process working
            // directory; only an existing folder is accepted.
            if (System.IO.File.Exists(this.studioPathOverride))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(this.studioPathOverride))
                {
                    string overridePath = reader.ReadToEnd();
                    overridePath = overridePath.Trim();
                    if (System.IO.Directory.Exists(overridePath))
                    {
                        return overridePath;
                    }
                }
            }
            return string.Empty;
        }

		#region Fields
		private System.Version studioVersion = null;

        private string studioPath = string.Empty;
        private string studioPathOverride = "installfolder.ini";
		private string legacyPublicAssembliesFolder = string.Empty;
		#endregion
	}
}
