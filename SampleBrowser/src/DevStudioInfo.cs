/*
 * Models one Visual Studio release and finds it through the registry. The abstract base keeps the
 * version and descriptor inside an SDKInfo, caches whether the release is installed, and orders
 * releases by major and then minor version. Each subclass names the registry keys for its release
 * and prefers the Wow6432Node branch when that key exists. Reading IsInstalled runs the registry
 * probe once, which fills the devenv path and the public assemblies folder, so those two
 * properties stay empty until IsInstalled has been read.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils 
{ 	
	public abstract class DevStudioInfo : IComparable, IInfoBase	
	{		
		/// <summary>
		/// Starts as NotChecked, the enum's first value, and moves once to Found or NotFound.
		/// </summary>
		private InstalledState installedState;
		private SDKInfo sdkInfo;
		private string devEnvLocation = string.Empty;
		private string publicAssembliesLocation = string.Empty;

		protected DevStudioInfo(int majorVersion, int minorVersion, string descriptor)
		{
			// The SDKInfo supplies the version and descriptor, and it also resolves the framework
			// SDK folders behind SDKLocation and SDKBinLocation.
			this.sdkInfo = new SDKInfo(new Version(majorVersion, minorVersion), descriptor);
		}

        /// <summary>
        /// Executable names are appended to a registry InstallDir value. The express names are used
        /// only for the four 8.0 express keys.
        /// </summary>
        protected string DevEnv = "devenv.exe";
		protected string VCSExpressEnv = "VCSExpress.exe";
		protected string VCExpressEnv = "VCExpress.exe";
		protected string VBExpressEnv = "VBExpress.exe";
		protected string VWDExpressEnv = "VWDExpress.exe";		

		#region Constants		
		static private string DisplayNameFormat = "Visual Studio .NET {0}.{1}";		
		static private string ShortDisplayNameFormat = "{0}.{1}";		
		#endregion

		#region Properties		
		public int MajorVersion		
		{			
			get { return sdkInfo.Version.Major; }		
		}

		public int MinorVersion		
		{			
			get { return sdkInfo.Version.Minor; }		
		}		

		public string Descriptor		
		{			
			get { return sdkInfo.Descriptor; }
		}

		public bool IsInstalled
		{
			get
			{
				// The probe runs only on the first read. Its outcome is remembered, including a
				// failure caught below, which counts as not installed.
				try
				{
					if (this.installedState == InstalledState.NotChecked)
						CheckIfInstalled();
				}
				catch (Exception)
				{
					this.installedState = InstalledState.NotFound;
				}

				return this.installedState == InstalledState.Found;
			}
		}

		/// <summary>
		/// Set to true only when one of the express keys is probed.
		/// </summary>
		private bool isExpress = false;

		public bool IsExpress
		{
			get { return isExpress; } 
		}

		public string DevEnvLocation
		{
			get { return devEnvLocation; }
		}

		/// <summary>
		/// The folder holding the executable; it depends on DevEnvLocation, which is filled only
		/// after IsInstalled is read.
		/// </summary>
		public string Location
		{
			get { return Path.GetDirectoryName(this.DevEnvLocation); }
		}

		public string PublicAssembliesLocation
		{
			get { return publicAssembliesLocation; }
		}

		public string SDKLocation
		{
			get { return sdkInfo.SDKInstallPath; }
		}

		public string SDKBinLocation
		{
			get { return sdkInfo.SDKBinPath; }
		}

		public virtual bool ShouldUseGacUtil
		{
			get { return false; }
		}

		public int FrameworkVersion
		{
			get { return sdkInfo.Version.GetCodeFromVersion(); }
		}

		public virtual int GetFrameworkVersionEncoding()
		{
			return AsVersion().Code;
		}

		/// <summary>
		/// {0}, {1} and {2} take the assembly name, version and public key token; the 2.0 release
		/// appends Custom and processorArchitecture fields.
		/// </summary>
		public virtual string GetFullySpecifiedAssemblyNameFormat()
		{
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}

		public string GetStrongAssemblyNameFormat()
		{
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}

		public override int GetHashCode()
		{
			return this.AsVersion().ToString().GetHashCode();
		}
		#endregion

		#region ToString		
		/// <summary>
		/// Version 1.1, for example, gives "Visual Studio .NET 1.1", and ToShortString gives "1.1".
		/// </summary>
		public override string ToString()		
		{			
			return string.Format(DevStudioInfo.DisplayNameFormat, this.MajorVersion, this.MinorVersion);		
		}		

		public string ToShortString()		
		{			
			return string.Format(DevStudioInfo.ShortDisplayNameFormat, this.MajorVersion, this.MinorVersion);		
		}
		#endregion

		#region SDK
		/// <summary>
		/// Gives "v1.1" for version 1.1; the 1.0 release overrides this to return an empty string.
		/// </summary>
		public virtual string GetSDKRootSuffix()		
		{			
			return "v" + ToShortString();		
		}
		#endregion

		#region InternalGetInstallPath
		protected void CheckIfInstalled()
		{			
			// Skips the probe for a release already marked NotFound.
			if (this.installedState == InstalledState.NotFound)
				return;
			
			// Both paths are looked up, but only the executable path sets the state, so a missing
			// public assemblies folder does not make the release count as uninstalled.
			devEnvLocation = GetInstallPath();
			publicAssembliesLocation = GetPublicAssembliesPath();
			if (this.devEnvLocation != string.Empty && devEnvLocation != null)				
				installedState = InstalledState.Found;			
			else				
				installedState = InstalledState.NotFound;		
		}
		
		protected abstract string GetInstallPath();
		protected abstract string GetPublicAssembliesPath();
		public abstract Version AsVersion();
        
		// Returns the pathname of devenv.exe based on the passed in key
		protected string InternalGetInstallPath(string keyName)
		{			
			// Maps a known key to its executable. The result is null for an unrecognised key,
			// empty when the key is known but the file is missing, and otherwise the full path.
			// Key matching is exact and case-sensitive.
			string devEnvLocation = null;

			if (keyName == @"SOFTWARE\Microsoft\VCSExpress\8.0")
			{
				devEnvLocation = this.GetPath(keyName, this.VCSExpressEnv);
				isExpress = true;
			}
			else if (keyName == @"SOFTWARE\Microsoft\VCExpress\8.0")
			{
				devEnvLocation = this.GetPath(keyName, this.VCExpressEnv);
				isExpress = true;
			}
			else if (keyName == @"SOFTWARE\Microsoft\VBExpress\8.0")
			{
				devEnvLocation = this.GetPath(keyName, this.VBExpressEnv);
				isExpress = true;
			}
			else if (keyName == @"SOFTWARE\Microsoft\VWDExpress\8.0")
			{
				devEnvLocation = this.GetPath(keyName, this.VWDExpressEnv);
				isExpress = true;
			}
			else if (keyName == @"SOFTWARE\Microsoft\VisualStudio\7.0" || 
				keyName == @"SOFTWARE\Microsoft\VisualStudio\7.1" || 
				keyName == @"SOFTWARE\Microsoft\VisualStudio\8.0" ||
				keyName == @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0" ||
				keyName == @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1" ||
				keyName == @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\8.0")
			{
				devEnvLocation = this.GetPath(keyName, this.DevEnv);
			}
			else
			{
				devEnvLocation = null;
			}
			
			return devEnvLocation;
		}

		public string GetPath(string keyName, string exeFile)
		{
			// The InstallDir value comes back without trailing backslashes. A value of C:\VS\IDE\
			// becomes C:\VS\IDE, and the file tested is C:\VS\IDE\devenv.exe.
			string devEnvLocation = GlobalInfo.LookupKeyValue(keyName, "InstallDir");
			devEnvLocation = string.Format(@"{0}\{1}", devEnvLocation, exeFile);
			if (File.Exists(devEnvLocation))
				return devEnvLocation;
			return string.Empty;
		}
        
		// Returns the path for public assemblies
		protected string InternalGetPublicAssembliesPath(string keyName)
		{			
			// The key's default value is tried first; a publicassemblies folder beside the
			// executable is tried only when that value names no existing folder.
			string pubPath = GlobalInfo.LookupKeyValue(keyName);			
			if (Directory.Exists(pubPath))				
				return pubPath;  // We found the path			
			// GetInstallPath gives devenv's file path, or null or empty, leaving only the bare
			// folder name to test.
			string installPath = GetInstallPath();				
			pubPath = string.Format(@"{0}\publicassemblies", installPath == string.Empty ? installPath : Path.GetDirectoryName(installPath));				
			if (Directory.Exists(pubPath))					
				return pubPath;			
			
			return string.Empty;		
		}
		#endregion

		#region IComparable Members

		public int CompareTo(Object obj)
		{
			// A null argument sorts below every release.
			if (obj == null) return 1;

			DevStudioInfo devStudioInfo = obj as DevStudioInfo;

			if (devStudioInfo == null)
				throw new ArgumentException("Value compared to must be of type DevStudioInfo");

			// Returns the difference rather than -1 or 1. For 2.0 against 1.1 the result is 1,
			// which still sorts the later release last.
			if (this.MajorVersion != devStudioInfo.MajorVersion)
				return this.MajorVersion - devStudioInfo.MajorVersion;

			if (this.MinorVersion != devStudioInfo.MinorVersion)
				return this.MinorVersion - devStudioInfo.MinorVersion;

			return 0;
		}

		#endregion

		private enum InstalledState {NotChecked, Found, NotFound};
	}

	public class DevStudioOneInfo : DevStudioInfo
	{
		/// <summary>
		/// Version 1.0 with descriptor _2002, the text GetStudioByDescriptor matches against.
		/// </summary>
		public DevStudioOneInfo() : base(1,0, "_2002")
		{
		}

		protected override string GetInstallPath()
		{
			// For WOW64 implementation.
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0";
			// Opened only to test that the key exists, then closed at once; the chosen name is
			// passed on as a string.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName); 
			if (key == null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.0";
			}
			else
				key.Close();

			return InternalGetInstallPath(keyName);
		}

		public override Version AsVersion()
		{
			return Version.One;
		}

		public override string GetSDKRootSuffix()
		{
			return string.Empty;
		}

		protected override string GetPublicAssembliesPath()
		{
			// For WOW64 implementation.
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0\AssemblyFolders\PublicAssemblies";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName); 
			if (key == null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.0\AssemblyFolders\PublicAssemblies";
			}
			else
				key.Close();

			return InternalGetPublicAssembliesPath(keyName);
		}
	}

	public class DevStudioOneOneInfo : DevStudioInfo
	{
		/// <summary>
		/// Version 1.1 with descriptor _2003; it works like the 1.0 release but uses the 7.1 keys.
		/// </summary>
		public DevStudioOneOneInfo() : base(1,1, "_2003")
		{
		}

		protected override string GetInstallPath()
		{
			// For WOW64 implementation.
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName); 
			if (key == null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.1";
			}
			else
				key.Close();
			
			return InternalGetInstallPath(keyName);
		}

		public override Version AsVersion()
		{
			return Version.OneOne;
		}

		protected override string GetPublicAssembliesPath()
		{
			// For WOW64 implementation.
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1\AssemblyFolders\PublicAssemblies";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName); 
			if (key == null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.1\AssemblyFolders\PublicAssemblies";
			}
			else
				key.Close();

            return InternalGetPublicAssembliesPath(keyName);
		}
	}
    
	public class WhidbeyInfo : DevStudioInfo
	{
		/// <summary>
		/// Version 2.0 with descriptor _2005; unlike the earlier releases, it can also be found
		/// through an express edition.
		/// </summary>
		public WhidbeyInfo() : base(2,0, "_2005")
		{ }

		public override bool ShouldUseGacUtil
		{
			get
			{
				return true;
			}
		}

		public override string GetFullySpecifiedAssemblyNameFormat()
		{
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2},Custom=null,processorArchitecture=MSIL";
		}
        
		protected override string GetInstallPath()
		{
			// For WOW64 implementation.
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\8.0";
			RegistryKey studioKey = Registry.LocalMachine.OpenSubKey(keyName);
			string location = null;
			// Without a Wow6432Node key, the full 8.0 install is tried first and then each express
			// edition in the order listed, and the first non-empty path wins. If none is found,
			// location keeps the empty result of the last attempt.
			if (studioKey == null)
			{
				string[] locationKeys = new string[] { @"SOFTWARE\Microsoft\VisualStudio\8.0",
                                                         @"SOFTWARE\Microsoft\VCSExpress\8.0",
                                                         @"SOFTWARE\Microsoft\VBExpress\8.0",
                                                         @"SOFTWARE\Microsoft\VCExpress\8.0",
                                                         @"SOFTWARE\Microsoft\VWDExpress\8.0",
                                                    };

				foreach (string locationKey in locationKeys)
				{
					location = InternalGetInstallPath(locationKey);
					if (location != null && location != string.Empty && location != "")
						break;
				}
			}
			else
			{
				studioKey.Close();
				// Under Wow6432Node only the full 8.0 key is tried, and the express keys are not
				// consulted.
				location = InternalGetInstallPath(keyName);
			}

			return location;
		}

		public override Version AsVersion()
		{
			return Version.Two;
		}

		protected override string GetPublicAssembliesPath()
		{
            return PrivateGetPublicAssembliesPath();
        }

        private string PrivateGetPublicAssembliesPath()
        {
            // For WOW64 implementation.
            string keyName = @"SOFTWARE\Wow6432Node\Microsoft\.NETFramework";
            // Only tests for the Wow6432Node branch; the key actually read is opened again below.
            RegistryKey netFramework = Registry.LocalMachine.OpenSubKey(keyName);
            if (netFramework == null)
            {
                keyName = @"SOFTWARE\Microsoft\.NETFramework";
            }

            RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, false);
            if (key == null) return string.Empty;

            // Subkey names are sorted and scanned from the end, so the highest-sorting name that
            // begins with v2. is opened. If no name matches, key still refers to the framework
            // root, and the lookup below runs there.
            string[] childKeys = key.GetSubKeyNames();
            Array.Sort(childKeys);
            int i;
            for (i = childKeys.Length - 1; i >= 0; i--)
            {
                if (childKeys[i].StartsWith("v2."))
                {
                    key = key.OpenSubKey(childKeys[i], false);
                    break;
                }
            }

            if (key == null) return string.Empty;

            RegistryKey assemblyKey = key.OpenSubKey(@"AssemblyFoldersEx\Public Assemblies", false);
            if (assemblyKey != null)
            {
                // The folder is the key's default value, returned with trailing backslashes
                // removed.
                object value = assemblyKey.GetValue("");
                if (value != null)
                {
                    string folder = value as string;
                    if (folder != null)
                        return folder.TrimEnd('\\');
                }
            }

            return string.Empty;
        }
	}
 }
