using System;
using System.IO;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	
	/// <summary>
	/// Information about a version of Visual Studio.
	/// </summary>
	public abstract class DevStudioInfo: System.IComparable, IInfoBase
	{

		// The display name of Studio
		static string DisplayNameFormat = "Visual Studio .NET {0}.{1}";

        //Displays the name of Studio without Visual Studio
        static string ShortDisplayNameFormat = "{0}.{1}";
		
		// Cached reference to devenv.exe for this Studio.
		private string devEnvLocation = string.Empty;

		// "Constant" for devenv.exe
		protected string DevEnv = "devenv.exe";

        /// <summary>
        /// Executables checked for the 2005 Express editions; InternalGetInstallPath picks one by
        /// the exact registry key name it is given.
        /// </summary>
        protected string VCSExpressEnv = "VCSExpress.exe";
        protected string VCExpressEnv = "VCExpress.exe";
        protected string VBExpressEnv = "VBExpress.exe";
        protected string VWDExpressEnv = "VWDExpress.exe";
		
		// Where are the public assemblies located.
		private string publicAssembliesLocation = string.Empty;

		// Enum to denote whether Studio is installed or not
		private enum InstalledState { NotChecked, Found, NotFound };
		
		// State of this Studio installation
		private InstalledState installedState;

		// SDK information
		private SDKInfo sdkInfo;

        /// <summary>
        /// Set to true only when an Express key produced the lookup; it is never reset, so once set
        /// it stays true even if a later lookup hits a full Visual Studio key.
        /// </summary>
        private bool isExpress;
		#region Protected helper methods - To be overriden by subclasses
		
		/// <summary>
		/// Must return the full path of the executable, or null or empty when not found;
		/// CheckIfInstalled treats null or empty as not installed.
		/// </summary>
		protected abstract string GetInstallPath();

		protected abstract string GetPublicAssembliesPath();

		#endregion
		

		/// <summary>
		/// Construct Studio information to a specific instance of a
		/// Microsoft Visual Studio .NET application
		/// </summary>
		protected DevStudioInfo(int majorVersion, int minorVersion, string descriptor)
		{
			// The version passed here is the framework version (1.0, 1.1, 2.0), not the Visual
			// Studio version, so MajorVersion and MinorVersion report framework numbers.
			sdkInfo = new SDKInfo(new Version(majorVersion, minorVersion), descriptor);
		}
		
		public int MajorVersion
		{
			get
			{
				return sdkInfo.Version.Major;
			}
		}

		public int MinorVersion
		{
			get
			{
				return sdkInfo.Version.Minor;
			}
		}

		public string Descriptor
		{
			get
			{
				return sdkInfo.Descriptor;
			}
		}


		/// <summary>
		/// Checks to see if this version of Visual Studio is installed on the system.
		/// </summary>
		public bool IsInstalled
		{
			get
			{
				try
				{
					if(installedState == InstalledState.NotChecked)
					{	
						// Runs the registry lookup once; later reads use the cached state unless
						// the lookup throws.
						CheckIfInstalled();
					}
				}
				catch( Exception)
				{					
					// Any failure during the check is recorded as not installed, so IsInstalled
					// never throws.
					installedState = InstalledState.NotFound;
				}
				
				return (installedState == InstalledState.Found);
			}	
		}

        public bool IsExpress
        {
            get
            {
                // Only meaningful after IsInstalled has run, because the lookup that sets it
                // happens inside CheckIfInstalled.
                return isExpress;
            }
        }

		/// <summary>
		/// Gets the location of Studio's *.exe.
		/// </summary>
		public string DevEnvLocation
		{
			get
			{
				return devEnvLocation;
			}
		}

		/// <summary>
		/// Gets the folder containing Studio's *.exe.
		/// </summary>
		public string Location
		{
			get
			{
				// Throws if DevEnvLocation holds invalid path characters; returns null for a null
				// or root path.
				return Path.GetDirectoryName(DevEnvLocation);
			}
		}

		/// <summary>
		/// Gets the location of Public Assemblies, if any with this Studio installation.
		/// </summary>
		public string PublicAssembliesLocation
		{
			get
			{
				return publicAssembliesLocation;
			}
		}
				
		/// <summary>
		/// Gets the location of the SDK.
		/// </summary>
		public string SDKLocation
		{
			get
			{
				return sdkInfo.SDKInstallPath;
			}
		}

		/// <summary>
		/// Gets the location of the SDK Bin.
		/// </summary>
		public string SDKBinLocation
		{
			get
			{
				return sdkInfo.SDKBinPath;
			}
		}

		/// <summary>
		/// Identifies whether to use gacutil to install or gacutil_1.1
		/// </summary>
		public virtual bool ShouldUseGacUtil
		{
			get
			{
				return false; 
			}
		}

		/// <summary>
		/// Gets version of the supported .NET framework.
		/// </summary>
		public int FrameworkVersion
		{
			get
			{
				// 1.0 gives 0, 1.1 gives 1, 2.0 gives 2.
				return sdkInfo.Version.GetCodeFromVersion();
			}
		}

		/// <summary>
		/// Returns version encoded in a log file with current version of Framework
		/// </summary>
		public virtual int GetFrameworkVersionEncoding()
		{
			// This code is added to the product minor version times 100 in
			// EssentialStudio.GetVersionWithFrameworkEncoding.
			return this.AsVersion().Code;
		}

		/// <summary>
		/// Gets the fully specified assembly name format
		/// </summary>
		public virtual string GetFullySpecifiedAssemblyNameFormat()
		{
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}

		public string GetStrongAssemblyNameFormat()
		{
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}
		#region Overriden System.Object methods

		public override int GetHashCode()
		{
			// Hashes the framework version text, so two instances for the same framework hash
			// alike, matching CompareTo returning 0.
			return this.AsVersion().ToString().GetHashCode();
		}

		public override string ToString()
		{
			// Shows framework numbers, e.g. a 2005 instance prints "Visual Studio .NET 2.0".
			return string.Format(DisplayNameFormat, MajorVersion, MinorVersion);
		}
		

        /// <summary>
        /// To get the studio Name instead of Visual Studio
        /// </summary>
        /// <returns></returns>
        public string ToShortString()
        {
            return string.Format(ShortDisplayNameFormat, MajorVersion, MinorVersion);
        }
		#endregion

		/// <summary>
		/// Gets the root suffix of the SDK that we need to point, incase more
		/// than one SDK is available.
		/// </summary>
		public virtual string GetSDKRootSuffix()
		{			
			// For the 2005 instance this gives "v2.0".
			return "v" + this.ToShortString();
		}
				

		/// <summary>
		/// Fills devEnvLocation and publicAssembliesLocation; does nothing once the state is
		/// NotFound, so a failed lookup is never repeated.
		/// </summary>
		protected void CheckIfInstalled()
		{
			if(installedState != InstalledState.NotFound)
			{
				// The following two calls populate the underlying fields.
				devEnvLocation = GetInstallPath();
				// Must run after GetInstallPath in this order, because
				// InternalGetPublicAssembliesPath's fallback calls GetInstallPath again.
				publicAssembliesLocation = GetPublicAssembliesPath();

				if (devEnvLocation != string.Empty && devEnvLocation != null)
				{
					installedState = InstalledState.Found;
				}
				else
				{
					installedState = InstalledState.NotFound;
				}
			}
		}
		
		/// <summary>
		/// Only the listed key names are recognised; any other key returns null without touching
		/// the registry.
		/// </summary>
		protected string InternalGetInstallPath(string keyName)
		{
			string path = null;

            if (keyName == "SOFTWARE\\Microsoft\\VCSExpress\\8.0")
            {
                path = this.GetPath(keyName, this.VCSExpressEnv);
                isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VCExpress\\8.0")
            {
                path = this.GetPath(keyName, this.VCExpressEnv);
                isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VBExpress\\8.0")
            {
                path = this.GetPath(keyName, this.VBExpressEnv);
                isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VWDExpress\\8.0")
            {
                path = this.GetPath(keyName, this.VWDExpressEnv);
                isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VisualStudio\\7.0" ||
                    keyName == "SOFTWARE\\Microsoft\\VisualStudio\\7.1" ||
                    keyName == "SOFTWARE\\Microsoft\\VisualStudio\\8.0" ||
                    keyName == "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.0" ||
                    keyName == "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.1" ||
                    keyName == "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\8.0")
            {
                // Full Visual Studio keys leave isExpress unchanged.
                path = this.GetPath(keyName, this.DevEnv);
            }
			return path;
		}

        public string GetPath(string keyName, string exeFile)
        {
            // If the value is missing, the combined path starts with a backslash and File.Exists
            // fails, so an empty string is returned.
            string path = GlobalInfo.LookupKeyValue(keyName, "InstallDir");
            // e.g. "C:\VS\Common7\IDE\" with "devenv.exe" gives a doubled backslash, which Windows
            // accepts.
            path = string.Format("{0}\\{1}",path,exeFile);
            // Returns the path only when the executable really exists, so a stale registry entry
            // counts as not installed.
            if (File.Exists(path))
            {
                return path;
            }
            return string.Empty;
        }
		

		protected string InternalGetPublicAssembliesPath(string keyName)
		{
			// Reads the key's default value.
			string publicAssembliesFolder = GlobalInfo.LookupKeyValue(keyName);
			//	If the folder registered for the public assemblies does not exist, fall back to the
			//	"publicassemblies" folder beside the Visual Studio executable.
			if (Directory.Exists(publicAssembliesFolder))
			{
				return publicAssembliesFolder;
			}
            // Repeats the install lookup; with an empty install path the fallback becomes the
            // relative folder "publicassemblies".
            string installPath = GetInstallPath();
            string installFolder = string.IsNullOrEmpty(installPath) ? string.Empty : Path.GetDirectoryName(installPath) + "\\";
            string assemblyFolder = string.Format("{0}publicassemblies", installFolder);
            if (Directory.Exists(assemblyFolder))
            {
                return assemblyFolder;
            }
			return string.Empty;
		}


		#region IComparable Members

		/// <summary>
		/// Orders by framework major, then minor; Array.Sort in DevStudioEnvironment relies on
		/// this.
		/// </summary>
		public int CompareTo(object obj)
		{
			// Null sorts before any instance.
			if(obj == null)
			{
				return 1;
			}

			DevStudioInfo info = obj as DevStudioInfo;
			if(info == null)
			{
				throw new ArgumentException("Value compared to must be of type DevStudioInfo");
			}

			if(MajorVersion != info.MajorVersion)
			{
				// Subtraction is safe here because the versions are small positive numbers.
				return MajorVersion - info.MajorVersion;
			}

			if(MinorVersion != info.MinorVersion)
			{
				return MinorVersion - info.MinorVersion;
			}

			return 0;
		}

		#endregion

		#region IInfoBase Members

		public abstract Version AsVersion();		

		#endregion
	}
}
