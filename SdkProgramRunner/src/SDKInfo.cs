/*
 * Describes one .NET Framework SDK version and finds its install directory through the registry.
 * The path is looked up lazily from a value under SOFTWARE\Microsoft\.NETFramework whose name
 * depends on the version. The SDK counts as available only if that directory exists. CompareTo
 * orders instances by major, then minor version, which SDKEnvironment uses when sorting.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.IO;
	using Microsoft.Win32;

	/// <summary>
	/// Describes one .NET Framework SDK version.
	/// </summary>
	public class SDKInfo : IComparable, IInfoBase
	{
		private static string DisplayNameFormat = ".NET Framework {0}.{1}";

		private Version version;
		private string descriptor;

		private string sdkInstallPath = string.Empty;

		/// <summary>
		/// Constructs an SDKInfo object.
		/// </summary>
		public SDKInfo(
			Version version,
			string descriptor)
		{
			this.version	= version;
			this.descriptor	= descriptor;
		}

		public Version Version
		{
			get
			{
				return version;
			}
		}

		public string Descriptor
		{
			get
			{
				return descriptor;
			}
		}

		public bool IsSDKAvailable
		{
			get
			{
				return Directory.Exists( SDKInstallPath );
			}
		}

		public string SDKInstallPath
		{
			get
			{
				// An empty string marks the path as not yet looked up. A failed lookup also
				// returns empty, so it is repeated on every access.
				if ( sdkInstallPath == string.Empty )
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
				return string.Format( @"{0}\bin", SDKInstallPath );
			}
		}

		public Version AsVersion()
		{
			return this.Version;
		}

		public virtual string GetFullySpecifiedAssemblyNameFormat() 
		{
			return @"{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}

		public virtual int GetFrameworkVersionEncoding()
		{
			return AsVersion().Code;
		}

		private string GetSDKInstallPath()
		{
			string key = @"SOFTWARE\Microsoft\.NETFramework";
			string valueKey = string.Empty;

			// Version 1.0 uses the bare value name, and other versions add the suffix, so 1.1
			// reads sdkInstallRootv1.1.
			if ( this.Version.Major == 1 && this.Version.Minor == 0 )
			{	
				valueKey = "sdkInstallRoot";
			}
			else
			{
				valueKey = string.Format( "sdkInstallRoot{0}", GetSDKRootSuffix() );
			}

			return GlobalInfo.LookupKeyValue( key, valueKey );
		}

		public string GetSDKRootSuffix()
		{
			return string.Format( "v{0}.{1}", Version.Major, Version.Minor );
		}

		public override string ToString()
		{
			return string.Format( SDKInfo.DisplayNameFormat, this.Version.Major, this.Version.Minor );
		}

		public int CompareTo( object obj )
		{
			// Null sorts before any SDKInfo, and the descriptor plays no part in the ordering.
			// Only the sign of the difference matters: 1.1 against 2.0 gives -1.
			if ( obj == null )
			{
				return 1;
			}

			SDKInfo sdkInfo = obj as SDKInfo;
			if ( sdkInfo == null )
			{
				throw new ArgumentException( "Value compared to must be of type DevStudioInfo" );
			}

			if ( this.Version.Major != sdkInfo.Version.Major )
			{
				return this.Version.Major - sdkInfo.Version.Major;
			}
			else if ( this.Version.Minor != sdkInfo.Version.Minor )
			{
				return this.Version.Minor - sdkInfo.Version.Minor;
			}

			return 0;
		}

		public string ToShortString()
		{
			return this.Version.ToShortString();
		}
	}
}
