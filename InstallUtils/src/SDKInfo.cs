/*
 * Describes a .NET Framework SDK by major and minor version and a descriptor. It finds the SDK's
 * install folder through the registry under SOFTWARE\Microsoft\.NETFramework and orders SDKs by
 * version.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class SDKInfo: IComparable, IInfoBase
	{
		private Version	version;
		private string	descriptor;
		/// <summary>
		/// Empty means not yet found. A failed lookup also leaves it empty, so the registry is
		/// queried again on the next access.
		/// </summary>
		private string	sdkInstallPath = string.Empty;

		private static string DisplayNameFormat = ".NET Framework {0}.{1}";

		public SDKInfo(Version version, string descriptor)
		{
			this.version = version;
			this.descriptor = descriptor;
		}

		public	Version Version
		{
			get
			{
				return version;
			}
		}
		public	string Descriptor
		{
			get
			{
				return descriptor;
			}
		}

		public	bool IsSDKAvailable
		{
			get
			{
				// False when the registry has no path, because an empty path is not an existing
				// directory.
				return Directory.Exists(SDKInstallPath);	
			}
		}

		public string SDKInstallPath
		{
			get
			{
				if(sdkInstallPath == string.Empty)
				{
					sdkInstallPath = GetSDKInstallPath();
				}
				return sdkInstallPath;
			}
		}

		public string SDKBinPath
		{
			get
			{
				return String.Format(@"{0}\{1}", SDKInstallPath, @"bin");
			}
		}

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
			// Maps 1.0 to 0, 1.1 to 1 and 2.0 to 2 through Version.Code.
			return AsVersion().Code;
		}

		private string GetSDKInstallPath()
		{
			string			key = @"SOFTWARE\Microsoft\.NETFramework";
			string			value = string.Empty;
			
			// Version 1.0 reads the unsuffixed value; other versions append the suffix, e.g. 1.1
			// reads sdkInstallRootv1.1.
			if(this.Version.Major == 1 && this.Version.Minor == 0)
			{
				value = "sdkInstallRoot";
			}
			else
			{
				value = String.Format("sdkInstallRoot{0}", GetSDKRootSuffix());
			}
			
			return	GlobalInfo.LookupKeyValue(key, value);
		}

		public string GetSDKRootSuffix()
		{
			return String.Format("v{0}.{1}", version.Major, version.Minor);
		}
		public override	string ToString()
		{
			return	String.Format(DisplayNameFormat, this.Version.Major, this.Version.Minor);
		}
		/// <summary>
		/// Orders by major, then minor, using differences, e.g. 2.0 against 1.1 gives 1. Null sorts
		/// first, and a non-SDKInfo argument throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
				return 1;
			
			SDKInfo sdkInfo = obj as SDKInfo;
			if (sdkInfo == null)
			{
				throw new ArgumentException("Value compared to must be of type DevStudioInfo");
			}
			if (this.version.Major != sdkInfo.Version.Major)
			{
				return this.Version.Major - sdkInfo.Version.Major;
			}
			if (this.Version.Minor != sdkInfo.Version.Minor)
			{
				return this.Version.Minor - sdkInfo.Version.Minor;
			}
			return 0;
		}

		public	string ToShortString()
		{
			return this.Version.ToShortString();
		}
	}
}
