/*
 * Describes one .NET Framework version by its version and descriptor, and locates its SDK folder
 * from a value under the .NETFramework registry key. Instances sort by major and then minor
 * version.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class SDKInfo : IComparable, IInfoBase
	{
		private Version version;
		private string descriptor;

		#region Constructor
		public SDKInfo(Version version, string descriptor)
		{
			this.version = version;
			this.descriptor = descriptor;
		}
		#endregion

		#region Properties
		public Version Version
		{
			get { return this.version; }
		}

		public string Descriptor
		{
			get { return this.descriptor; }
		}

		public bool IsSDKAvailable
		{
			// An empty install path is not an existing folder, so a missing registry value means
			// the SDK is unavailable.
			get { return  Directory.Exists(SDKInstallPath); }
		}

		public string SDKInstallPath
		{
            get
            {
                // Only a non-empty result is cached, so a missing registry value is looked up
                // again on every read.
                if (sdkInstallPath == string.Empty) sdkInstallPath = GetSDKInstallPath();
                return sdkInstallPath;
            }
		}

		public string SDKBinPath
		{
			get
			{
				// Appends \bin to the install path; when that path is empty the result is just
				// \bin.
				return string.Format(@"{0}\bin", SDKInstallPath);
			}
		}
		#endregion
		#region IInfo Members

		public Version AsVersion()
		{
			return this.Version;
		}

        public virtual string GetFullySpecifiedAssemblyNameFormat()
        {
            return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
        }

        public virtual int GetFrameworkVersionEncoding()
        {
            return AsVersion().Code;
        }

		#endregion

		#region SDK Install Path

		private string GetSDKInstallPath()
		{
			string keyName = @"SOFTWARE\Microsoft\.NETFramework";
			string valueName = String.Empty;
			// Version 1.0 reads sdkInstallRoot. Other versions append the root suffix, so 1.1
			// reads sdkInstallRootv1.1.
			if (this.Version.Major == 1 && this.Version.Minor == 0)
			{
				valueName = "sdkInstallRoot";
			}
			else
			{
				valueName = string.Format("sdkInstallRoot{0}", GetSDKRootSuffix());
			}
						
			return  GlobalInfo.LookupKeyValue(keyName, valueName);
		}
		#endregion

		#region DisplayName
		private static string DisplayNameFormat = ".NET Framework {0}.{1}";

		public string GetSDKRootSuffix()
		{
			return string.Format("v{0}.{1}", version.Major, version.Minor);
		}

		public override string ToString()
		{
			return string.Format(SDKInfo.DisplayNameFormat, this.Version.Major, this.Version.Minor);
		}
		#endregion	
		#region IComparable Members

		public int CompareTo(Object obj)
		{
			if (obj == null) return 1;

			SDKInfo sdkInfo = obj as SDKInfo;

			if (sdkInfo == null)
				throw new ArgumentException("Value compared to must be of type DevStudioInfo");

			// Returns the difference between versions, so 2.0 against 1.1 gives 1, and null sorts
			// lowest.
			if (this.version.Major != sdkInfo.Version.Major)
				return this.Version.Major - sdkInfo.Version.Major;

			if (this.Version.Minor != sdkInfo.Version.Minor)
				return this.Version.Minor - sdkInfo.Version.Minor;

			return 0;
		}

		#endregion

		public string ToShortString()
		{
			return this.Version.ToShortString();
		}
		private string sdkInstallPath = string.Empty;
	}
}
