using System;
using Microsoft.Win32;
using System.IO;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Information about Essential Studio installation
	/// </summary>
	public class EssentialStudio
	{
		// Version of Essential Suite installed
		System.Version versionEssential;
        // e.g. 4.5.0.0

		// Install path for Essential Suite
		string installPath = string.Empty;

        // File that may override the install path
        string installPathOverride = @"installfolder.ini";

		// Cache path for public assemblies for Essential Studio
		string legacyPublicAssembliesFolder = string.Empty;

		/// <summary>
		/// System.Version throws on malformed text; Main reports that as an invalid version.
		/// </summary>
		public EssentialStudio(string studioVersion)
		{
			this.versionEssential = new System.Version(studioVersion);
			// Resolved once here; later path methods use this cached value, which may be empty.
			installPath = GetStudioPath();
		}

        /// <summary>
        /// Returns the path for Essential Studio assemblies with given framework version
        /// </summary>
        /// <param name="frameworkVersion">framework version</param>
        /// <returns>full path for Essential Studio Assemblies</returns>
        public string GetAssembliesPath(Version frameworkVersion)
        {
            return string.Format("{0}\\PreCompiledAssemblies\\{1}\\{2}", installPath,
                                                        versionEssential, frameworkVersion.ToShortString());
        }

        public string GetUserAssembliesPath(Version frameworkVersion)
        {
            return string.Format("{0}\\UserAssemblies\\{1}\\{2}", installPath,
                                                        versionEssential, frameworkVersion.ToShortString());
        }

        public string GetUserAssembliesLocation(string assemblyname, Version frameworkVersion, ConfigType configType)
        {
            // configType is written with its enum name, e.g. "Prebuilt"; Default has the same
            // value as Prebuilt and formats as "Prebuilt" as well.
            return string.Format("{0}\\UserAssemblies\\{1}\\{2}\\{3}\\{4}", installPath,
                                                        versionEssential, frameworkVersion.ToShortString(), configType, assemblyname);
        }
		/// <summary>
		/// Returns Essential Studio version
		/// </summary>
		public string Version
		{
			get 
			{
				return this.versionEssential.ToString();
			}
		}

		/// <summary>
		/// Returns version encoded with a log file for a given framework version
		/// </summary>
		public System.Version GetVersionWithFrameworkEncoding(IInfoBase info)
		{
			// The product minor version is used as the "revision" here.
			int frameworkVersionEncoding = info.GetFrameworkVersionEncoding();
			int revisionEssential = this.versionEssential.Minor;

			//	We need to exclude any proceeding 0s e.g. our 2.0.1 version should be
			//	stored as 1 and 2.3.0 version should be stored as 3 and not 03.
			int encodedminor = revisionEssential * 100 + frameworkVersionEncoding;
			// System.Version throws if Build or Revision is undefined (-1), so the product version
			// needs four parts.
			return new System.Version(this.versionEssential.Major, encodedminor, this.versionEssential.Build, this.versionEssential.Revision);
		}

		/// <summary>
		/// Gets the Assembly Name for a given Assembly in the framework supported by the Infomration.
		/// </summary>
		public string GetFullySpecifiedAssemblyName(string assemblyName, IInfoBase info)
		{
			return string.Format(info.GetFullySpecifiedAssemblyNameFormat(), assemblyName, GetVersionWithFrameworkEncoding(info), GetPublicKey(assemblyName));
		}

		public string GetStrongAssemblyName(string assemblyName, DevStudioInfo info)
		{
			return string.Format(info.GetStrongAssemblyNameFormat(), assemblyName, GetVersionWithFrameworkEncoding(info), GetPublicKey(assemblyName));
		}

        /// <summary>
		/// Gets the Public Key Token for the assembly. Framework neutral
		/// </summary>
		/// <param name="assemblyName"></param>
		protected string GetPublicKey(string assemblyName)
		{
            // Match is a case-insensitive substring, so any name containing "syncfusion.core" gets
            // the core key.
            if(assemblyName.ToLower().IndexOf("syncfusion.core") != -1)
            {
                return GlobalInfo.SyncfusionCorePublicKey;
            }
            return GlobalInfo.SyncfusionPublicKey;
        }

		/// <summary>
		/// Checks if the Essential assemblies folder exists and returns a bool
		/// </summary>
		public bool HasLegacyPublicAssemblies()
		{
			string path = GetLegacyPublicAssembliesFolder();
			return Directory.Exists(path);
		}

		/// <summary>
		/// Gets the folder where legacy assemblies might be present if they have been moved after 2.1.0 install
		/// </summary>
		public string GetLegacyPublicAssembliesFolder()
		{
			// Caches the registry result; a missing value is stored as "Invalid folder" so the
			// registry is read only once.
			if (legacyPublicAssembliesFolder == string.Empty)
			{
				legacyPublicAssembliesFolder = string.Empty;
				legacyPublicAssembliesFolder = LookupKeyValue(@"Software\Syncfusion\Essential Suite", "PublicAssemblies");
				if (legacyPublicAssembliesFolder == string.Empty)
				{
					legacyPublicAssembliesFolder = "Invalid folder";
				}
			}

			// Added to resolve VSI issue: no proper path found due to mismatch in location. 
			if(!Directory.Exists(legacyPublicAssembliesFolder) && installPath != string.Empty)
			{
				// Uses the parent of the install folder, when there is one.
				string guessPath=string.Format("{0}\\assemblies",Directory.GetParent(installPath));
				if(Directory.Exists(guessPath))
				{
					legacyPublicAssembliesFolder =guessPath;
				}
			}
			return legacyPublicAssembliesFolder;
		}

		/// <summary>
		/// Gets the folder where legacy assemblies & bitmaps might be present if they have been moved after 2.1.0 install
		/// </summary>
		public string GetAssemblyLocationInLegacyPublicAssemblies(string assemblyFileName, string subPath)
		{
			string folder = GetLegacyPublicAssembliesFolder();
			// e.g. folder "C:\ES\assemblies", subPath "2.0" and "A.dll" give
			// "C:\ES\assemblies\2.0\A.dll".
			return string.Format(@"{0}\{1}\{2}", folder, subPath, assemblyFileName);
		}

		/// <summary>
		/// Gets the assembly location for the assembly and the framework version specified
		/// </summary>
		public string GetAssemblyLocation(string assemblyFileName, IInfoBase info)
		{
            string path = GetAssembliesPath(info.AsVersion());
            return string.Format(@"{0}\{1}", path, assemblyFileName);
		}

		#region Private Helpers

		private string LookupKeyValue(string keyName)
		{
			return LookupKeyValue(keyName, "");
		}

		/// <summary>
		/// Looks in HKLM first, then HKCU; access errors count as a missing key. Returns empty when
		/// missing or not a string.
		/// </summary>
		private string LookupKeyValue(string keyName, string valueName)
		{
			RegistryKey key = null;

			try
			{
				key = Registry.LocalMachine.OpenSubKey(keyName);
			}
			catch
			{
			}

			try
			{
				if (key == null)
				{
					// Only tried when the HKLM key is absent or could not be opened.
					key = Registry.CurrentUser.OpenSubKey(keyName);
				}
			}
			catch
			{
			}

			if (key != null)
			{
				string path = key.GetValue(valueName) as string;
				key.Close();
				if (path != null)
				{
					return path.TrimEnd('\\');
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the path of installation for the Essential Studio
		/// </summary>
		private string GetStudioPath()
		{
            // A valid override file wins over the registry.
            string overrideInstallPath = CheckIfOverrideStudioPathIsSpecified();
            if (overrideInstallPath == string.Empty)
            {
                string subKey = string.Format(@"SOFTWARE\Syncfusion\Essential Suite\InstalledVersions\{0}", versionEssential);
                overrideInstallPath = LookupKeyValue(subKey);
            }
            return overrideInstallPath;
		}

		/// <summary>
		/// Reads the install path from the override file, if it names an existing folder
		/// </summary>
		private string CheckIfOverrideStudioPathIsSpecified()
		{
            // The path is relative, so it resolves against the current working directory.
            if (File.Exists(installPathOverride))
            {
                using (StreamReader reader = new StreamReader(installPathOverride))
                {
                    string overridePath = reader.ReadToEnd();
                    overridePath = overridePath.Trim();
                    // Whitespace and line breaks are trimmed first; a folder that does not exist
                    // is ignored.
                    if (Directory.Exists(overridePath))
                    {
                        return overridePath;
                    }
                }
            }
            return string.Empty;
		}

		#endregion
	}
}
