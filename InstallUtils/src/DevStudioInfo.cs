/*
 * Describes one Visual Studio release: its .NET version and descriptor (held in an SDKInfo), where
 * its IDE executable and public-assemblies folder are, and how assembly names are formatted for
 * it. Subclasses supply the registry lookups through GetInstallPath, GetPublicAssembliesPath and
 * AsVersion. The base class runs those lookups lazily the first time IsInstalled is read and
 * caches the result in installedState. DevEnvLocation, Location, PublicAssembliesLocation and
 * IsExpress are filled only by that check, so read IsInstalled before them. CompareTo orders
 * instances by major and then minor version.
 */
using System;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Provides information about a studio that is installed
	/// on a system. Currently the information that is
	/// provided is the SDKInfo object. Also, this class
	/// provides an extensibility point to store more information
	/// on studios.
	/// </summary>
    public abstract class DevStudioInfo : System.IComparable, IInfoBase
	{
        private SDKInfo sdkInfo;

        protected DevStudioInfo(int majorVersion, int minorVersion, string descriptor)
        {
            // The SDK description is built from the same version pair and descriptor. SDKLocation
            // and SDKBinLocation come from this SDKInfo, not from the studio's own registry keys.
            this.sdkInfo = new SDKInfo(new Version(majorVersion, minorVersion), descriptor);
        }

        public int MajorVersion
        {
            get
            {
                return this.sdkInfo.Version.Major;
            }
        }

        public int MinorVersion
        {
            get
            {
                return this.sdkInfo.Version.Minor;
            }
        }

        public string Descriptor
        {
            get
            {
				return this.sdkInfo.Descriptor;
            }
        }

        private enum InstalledState
        {
            NotChecked = 0x0,
            Found = 0x1,
            NotFound = 0x2
        }

        /// <summary>
        /// Starts as NotChecked. The first read of IsInstalled moves it to Found or NotFound, and
        /// after that the registry is not probed again.
        /// </summary>
        private DevStudioInfo.InstalledState installedState = DevStudioInfo.InstalledState.NotChecked;
        private string devEnvLocation = string.Empty;

        public bool IsInstalled
		{
			get
			{
				// Any exception thrown by the registry or file probes counts as not installed and
				// does not reach the caller.
				try
				{
                    if (installedState == DevStudioInfo.InstalledState.NotChecked)
					{
						CheckIfInstalled();
					}
				}
				catch(Exception)
				{
                    installedState = DevStudioInfo.InstalledState.NotFound;
				}
                return installedState == DevStudioInfo.InstalledState.Found;
			}
		}

        protected string DevEnv = "devenv.exe";

        protected string VCSExpressEnv = "VCSExpress.exe";
        protected string VCExpressEnv = "VCExpress.exe";
        protected string VBExpressEnv = "VBExpress.exe";
        protected string VWDExpressEnv = "VWDExpress.exe";

        /// <summary>
        /// InternalGetInstallPath sets this to true whenever it probes one of the Express keys.
        /// </summary>
        private bool isExpress = false;
        public bool IsExpress
        {
            get 
            {
                return this.isExpress;
            }
        }

        public string DevEnvLocation
		{
			get
			{
				return this.devEnvLocation;
			}
		}

		public string Location
		{
			get
			{
				// For example, C:\VS\Common7\IDE\devenv.exe gives C:\VS\Common7\IDE. An empty or
				// null DevEnvLocation gives an empty string and never reaches GetDirectoryName.
				return string.IsNullOrEmpty(this.DevEnvLocation) ? string.Empty : System.IO.Path.GetDirectoryName(this.DevEnvLocation);
			}
		}

        private string publicAssembliesLocation = string.Empty;

        public string PublicAssembliesLocation
        {
            get
            {
                return this.publicAssembliesLocation;
            }
        }

		public string SDKLocation
		{
			get
			{
                return this.sdkInfo.SDKInstallPath;
			}
        }

        public string SDKBinLocation
        {
            get
            {
                return this.sdkInfo.SDKBinPath;
            }
		}

		public virtual bool ShouldUseGacUtil
		{
			get
			{
				return false;
			}
		}

		public int FrameworkVersion
		{
			get
			{    
				return sdkInfo.Version.GetCodeFromVersion();
			}
        }

        public virtual int GetFrameworkVersionEncoding()
        {
            return this.AsVersion().Code;
        }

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

        protected abstract string GetInstallPath();

        protected void CheckIfInstalled()
		{
            if (installedState == DevStudioInfo.InstalledState.NotFound)
			{
				return;
			}
			
            devEnvLocation = GetInstallPath();
            // This path is probed whether or not an IDE executable was found. As a result, it can
            // be set on a studio that reports itself as not installed.
            this.publicAssembliesLocation = GetPublicAssembliesPath();
			if(devEnvLocation != string.Empty && devEnvLocation != null)
			{
				installedState = InstalledState.Found;
			}
			else
			{
				installedState = InstalledState.NotFound;
			}
		}
        
        protected string InternalGetInstallPath(string keyName)
        {
            string keyValue = null;

            // Only the VisualStudio 7.0, 7.1 and 8.0 keys (native or Wow6432Node) and the four 8.0
            // Express keys are recognised. Each of these maps to its own executable name, and any
            // other key returns null.
            if (keyName == "SOFTWARE\\Microsoft\\VCSExpress\\8.0")
            {
                keyValue = this.GetPath(keyName, this.VCSExpressEnv);
                this.isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VCExpress\\8.0")
            {
                keyValue = this.GetPath(keyName, this.VCExpressEnv);
                this.isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VBExpress\\8.0")
            {
                keyValue = this.GetPath(keyName, this.VBExpressEnv);
                this.isExpress = true;
            }
            else if (keyName == "SOFTWARE\\Microsoft\\VWDExpress\\8.0")
            {
                keyValue = this.GetPath(keyName, this.VWDExpressEnv);
                this.isExpress = true;
            }
            else
            {
                if (keyName == "SOFTWARE\\Microsoft\\VisualStudio\\7.0" || keyName == "SOFTWARE\\Microsoft\\VisualStudio\\7.1" || keyName == "SOFTWARE\\Microsoft\\VisualStudio\\8.0"
                    || keyName == "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.0" || keyName == "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.1" || keyName == "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\8.0")
                {
                    keyValue = this.GetPath(keyName, this.DevEnv);
                }
            }
            return keyValue;
        }

        public string GetPath(string keyName, string exeFile)
        {
            // Joins the key's InstallDir value with the executable name, for example ...\IDE plus
            // devenv.exe. The path is returned only if that file exists; otherwise the result is
            // empty, which CheckIfInstalled treats as not installed.
            string keyValue = GlobalInfo.LookupKeyValue(keyName, "InstallDir");
            keyValue = string.Format("{0}\\{1}", keyValue, exeFile);

            if (System.IO.File.Exists(keyValue))
            {
                return keyValue;
            }

            return string.Empty;
        }

        protected abstract string GetPublicAssembliesPath();

        protected string InternalGetPublicAssembliesPath(string keyName)
        {
            // The folder looked up for the registry key is tried first. A publicassemblies folder
            // beside the IDE executable is tried only when that first folder does not exist.
            string location = GlobalInfo.LookupKeyValue(keyName);

            if (System.IO.Directory.Exists(location))
            {
                return location;
            }

            string install = GetInstallPath();
            // Check in install dir
            string installLocation = string.Format(@"{0}publicassemblies", string.IsNullOrEmpty(install) ? string.Empty : System.IO.Path.GetDirectoryName(install) + "\\");
            if (System.IO.Directory.Exists(installLocation))
            {
                return installLocation;
            }

            return string.Empty;
        }
		#region Versions

		public override string ToString()
        {
             return string.Format(DisplayNameFormat, this.MajorVersion, this.MinorVersion);
        }

        public string ToShortString()
        {
            return string.Format(ShortDisplayNameFormat, this.MajorVersion, this.MinorVersion);
        }

		public virtual string GetSDKRootSuffix()
        {
            // For example, version 1.1 gives v1.1. DevStudioOneInfo overrides this to return an
            // empty string.
            return "v" + this.ToShortString();
        }

        public abstract Version AsVersion();

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            DevStudioInfo otherInstalledStudio = obj as DevStudioInfo;
            if (otherInstalledStudio == null)
            {
                throw new ArgumentException("Value compared to must be of type DevStudioInfo");
            }
            if (this.MajorVersion != otherInstalledStudio.MajorVersion)
            {
                // For example, comparing 2.0 with 1.1 returns 2 - 1 = 1, so 2.0 sorts after 1.1.
                // The minor version decides only when the major versions are equal.
                return this.MajorVersion - otherInstalledStudio.MajorVersion;
            }
            if (this.MinorVersion != otherInstalledStudio.MinorVersion)
            {
                return this.MinorVersion - otherInstalledStudio.MinorVersion;
            }
            return 0;
        }

        #endregion

		private static string DisplayNameFormat = "Visual Studio .NET {0}.{1}";
		private static string ShortDisplayNameFormat = "{0}.{1}";
	}
}
