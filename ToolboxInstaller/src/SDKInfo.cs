/*
 * Describes one .NET Framework SDK by its version and descriptor. It finds the SDK's install
 * folder through a registry value whose name is built from the version. The path is looked up on
 * first use of SDKInstallPath and then cached, and IsSDKAvailable and SDKBinPath both build on it.
 * Instances sort by major version, then minor version.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// SDKInfo Summary
	/// </summary>
	public class SDKInfo : IComparable, IInfoBase
	{
		private static string DisplayNameFormat = ".NET Framework {0}.{1}";
		private Version version;
		private string descriptor;
		private string sdkInstallPath = string.Empty;

		public SDKInfo(Version version, string descriptor)
		{
			this.version = version;
			this.descriptor = descriptor;
		}

		public Version Version
		{
			get {  return version; }
		}

		public string Descriptor
		{
			get {  return descriptor;  }
		}

		public bool IsSDKAvailable
		{
			get{return Directory.Exists(SDKInstallPath);}
		}

		public string SDKInstallPath
		{
			get
			{
				// The empty string doubles as the "not yet looked up" marker. A failed lookup also
				// returns empty, so it is retried on every access.
				if(sdkInstallPath== string.Empty)
					sdkInstallPath = GetSDKInstallPath();
				return sdkInstallPath;
			}
		}

		public string SDKBinPath
		{
			get{return string.Format(@"{0}\bin", SDKInstallPath);}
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
			return AsVersion().Code;
		}


		private string GetSDKInstallPath()
		{
			string registryKey = @"SOFTWARE\Microsoft\.NETFramework";
			string valueName = string.Empty;
			// Version 1.0 uses the bare value name, while any other version appends the suffix, so
			// 2.0 reads "sdkInstallRootv2.0".
			if(this.Version.Major == 1 && this.Version.Minor == 0)
				valueName = "sdkInstallRoot";
			else
				valueName = string.Format("sdkInstallRoot{0}", GetSDKRootSuffix());

			return GlobalInfo.LookupKeyValue(registryKey, valueName);
		}

		public string GetSDKRootSuffix()
		{
			return string.Format("v{0}.{1}", version.Major,version.Minor);
		}

		public override string ToString()
		{
			// For example, version 1.1 displays as ".NET Framework 1.1".
			return string.Format(DisplayNameFormat, Version.Major, Version.Minor);
		}
	
		#region IComparable Members

		public int CompareTo(object obj)
		{
			// Null sorts before any instance. Only Major and Minor are compared, so 2.0 against
			// 1.1 returns 1, and equal major and minor values return 0.
			if(obj==null)
				return 1;

			SDKInfo that = obj as SDKInfo;
			if( that ==null)
			{
				throw new ArgumentException("Value compared to must be of type DevStudioInfo");
			}

			if(version.Major!=that.Version.Major)
			{
				return Version.Major-that.Version.Major;
			}

			if(Version.Minor!=that.Version.Minor)
			{
				return Version.Minor-that.Version.Minor;
			}

			return 0;

		}
		#endregion

		#region IInfoBase Members

		public string ToShortString()
		{
			return this.Version.ToShortString();
		}
		#endregion
	}
}
