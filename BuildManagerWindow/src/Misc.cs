using System;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Gathers Installation information about the SDK
	/// </summary>
	public class SDKEnvironment
	{
		/// <summary>
		/// When adding new versions to this array, be sure to keep the array in ascending order of
		/// versions.
		/// This is important for building the SDKInstalledInformation array
		/// when the parameter SDKInfo.IsSDKAvailable is true.
		/// </summary>
		public static readonly SDKInfo[] sdksToCheck = new SDKInfo[] { 
			new SDKInfo( new Version( 1, 0 ), string.Empty ), 
			new SDKInfo( new Version( 1, 1 ), "_2003" ),
			new SDKInfo( new Version(2,0), "_2005" )
		
		};
		
		public SDKEnvironment()
		{
		}
		private SDKInfo[] installedSDKInformation;

		/// <summary>
		/// Get the installation information for the Microsoft SDK light and dark environment
		/// on the user's machine.
		/// </summary>
		public SDKInfo[] InstalledSDKInformation
		{
			
			get
			{
				// Cached on first access, like the studio list; a null result is gathered again on
				// the next access because null is the "not loaded" marker.
				if(this.installedSDKInformation == null)
				{
					this.installedSDKInformation = this.GatherInstalledSDKInformation();
				}
				
				return this.installedSDKInformation;
			}
		}

		/// <summary>
		/// Get Information about the newest version of Microsoft's SDK light and dark environment installed
		/// on the machine.
		/// 
		/// WORKSTATION: Does not support SDK Light and dark installations (10/2003)
		/// 
		/// </summary>
		/// <returns>Null if SDK is not found</returns>
		public SDKInfo GetLatestSDK()
		{
			SDKInfo[] SDKs = this.InstalledSDKInformation;
			if(SDKs != null && SDKs.GetLength(0) > 0)
			{
				// The array is sorted ascending, so the last entry is the newest SDK.
				return SDKs[ SDKs.GetUpperBound( 0 ) ];
			}
			return null;
		}

		/// <summary>
		/// Load information about all the SDK Light and dark versions that can be used for 
		/// installation.
		/// 
		/// WORKSTATION: Does not support SDK Light and dark installations (10/2003)
		/// 
		/// </summary>
		/// <returns>An array of all SDK found in the system</returns>
		private SDKInfo[] GatherInstalledSDKInformation()
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();

			foreach(SDKInfo sdk in SDKEnvironment.sdksToCheck)
			{
				if(sdk.IsSDKAvailable == true)
				{
					al.Add( sdk );
				}
			}

			if(al.Count == 0)
			{
				return null;
			}

			SDKInfo[] retVal = new SDKInfo[ al.Count ];
			al.CopyTo( retVal );
			System.Array.Sort( retVal );

			return retVal;
		} 

	}

    #region SDKInfo
	/// <summary>
	/// Class that holds information about the installed Microsoft SDK.
	/// This class is used when downloading .Net assemblies, in addition to when downloading
	/// non .Net assemblies.
	/// </summary>
	/// <remarks>
	/// There is a dependent class called SDKEnvironment that is designed to gather the
	/// multiple SDKInfo instance objects for this particular machine. 
	/// </remarks>
	public class SDKInfo : System.IComparable, IInfoBase
	{
		#region protected ctor
		/// <summary>
		/// Create the SDKInfo with the given version
		/// </summary>
		/// <param name="version"></param>
		public SDKInfo( Version version, string descriptor )		
		{
			this.version		= version;
			this.descriptor = descriptor;
		 }
		#endregion

		#region private properties
		private static string DisplayNameFormat = ".NET Framework {0}.{1}";
		private Version version;
		private string descriptor;
		private string sdkInstallPath = string.Empty;
		#endregion 

		#region public API
		public Version Version
		{
			get
			{
				return this.version;
			}
		}

		public string Descriptor
		{
			get
			{ 
				return this.descriptor;
			}
		}
		
		/// <summary>
		/// Get if the SDK 's is available.
		/// </summary>
		public bool IsSDKAvailable
		{
			get
			{
				// Directory.Exists returns false for an empty path, so a missing registry value
				// means "not available".
				return System.IO.Directory.Exists( this.SDKInstallPath );
			}
		}

		public string SDKInstallPath
		{
			get
			{
				// An empty result is not cached, so a missing SDK repeats the registry lookup on
				// every access.
				if(this.sdkInstallPath == string.Empty)
				{
					this.sdkInstallPath = this.GetSDKInstallPath();
				}
				return this.sdkInstallPath;
			}
		}

		public string SDKBinPath
		{
			get
			{
				return string.Format( @"{0}\bin", this.SDKInstallPath );
			}
		}

		public Version AsVersion()
		{
			return this.Version;
		}

		/// <summary>
		/// Get the string format for fully specified assembly name.
		/// Certain SDKs and/or devenvs have different formats
		/// </summary>
		/// <returns>String format for fully specified assembly name</returns>
		public virtual string GetFullySpecifiedAssemblyNameFormat()
		{
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}

		/// <summary>
		/// Certain SDKs and/or devenvs may have different
		/// framework version encoding.
		/// </summary>
		/// <returns></returns>
		public virtual int GetFrameworkVersionEncoding()
		{
			return this.AsVersion().Code;
		}
		#endregion
		
		#region private methods
		/// <summary>
		/// Get the SDK Install location. 
		/// 
		/// Reads the following value, which has the location of the SDK's
		/// that are referenced for building assemblies.
		/// 
		/// HKEY_LOCAL_MACHINE\
		///	SOFTWARE\
		///	Microsoft\
		///	.NETFramework\sdkInstallRoot v1.0    == C:\Program Files\Microsoft.NET\SDK\v1.0
		///	
		///	V1.0 of the SDK does not have a suffix after the name of the key, but V1.1 does.
		///	The name of the suffix was chosen as the Version Number Of the SDK, which 
		///	in this case is 'V1.1'.
		///	HKEY_LOCAL_MACHINE\
		///	SOFTWARE\Microsoft\.NETFramework\sdkInstallRoot v1.1
		/// </summary>
		/// <returns></returns>
		private string GetSDKInstallPath()
		{
			string keyName = @"SOFTWARE\Microsoft\.NETFramework";

			string valueName = string.Empty;

			// Due to the change in version number of the actual SDK,
			// the version number had to hard coded to the actual
			// SDK version number.

			if(this.Version.Major == 1 && this.Version.Minor == 0)
			{
				// The 1.0 value name has no suffix; 1.1 reads "sdkInstallRootv1.1".
				valueName = @"sdkInstallRoot";
			}
			else
			{
				valueName = string.Format( @"sdkInstallRoot{0}", this.GetSDKRootSuffix() );
			}

			return GlobalInfo.LookupKeyValue( keyName, valueName );
		}

		/// <summary>
		/// Gets the SDKRootSuffix in the format of "v.Major.Minor".
		/// For v2.0 for 2005
		/// or v1.1 for .Net Framework 1.1
		/// </summary>
		/// <returns></returns>
		public string GetSDKRootSuffix()
		{
			return string.Format( "v{0}.{1}", this.version.Major, this.version.Minor );
		}
		#endregion
		
		#region public overrides
		public override string ToString()
		{
			return string.Format( SDKInfo.DisplayNameFormat, this.Version.Major, this.Version.Minor );
		}
		#endregion

		#region IComparable Members

		/// <summary>
		/// Implements the IComparable interface
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			if(obj == null)
			{
				return 1;
			}

			SDKInfo sdkInfo = obj as SDKInfo;

			if(sdkInfo == null)
			{
				// The message names DevStudioInfo although the type checked here is SDKInfo.
				throw new System.ArgumentException( "Value compared to must be of type DevStudioInfo" );
			}
		
			int versionCompare = this.Version.Major - sdkInfo.Version.Major;
			if(versionCompare == 0)
			{
				versionCompare = this.Version.Minor - sdkInfo.Version.Minor;
			}

			return versionCompare;
		}


		#endregion

        #region IInfoBase Members


        public string ToShortString()
        {
            return this.Version.ToShortString();
        }

        #endregion
	}
    #endregion

	/// <summary>
	/// Holds the GlobalInfo static methods required for other classes.
	/// Currently GlobalInfo holds all the reusable methods from
	/// DevStudioInfo and SDKInfo.
	/// </summary>
	public class GlobalInfo
	{
		public static string SyncfusionPublicKey = "3d67ed1f87d44c89";
		public static string SyncfusionCorePublicKey = "632609b4d040f6b4";

		public GlobalInfo()
		{
		}

		#region private helpers
		/// <summary>
		///  Look up a valuename based on the keyname in the local machine registry
		/// </summary>
		/// <param name="keyName">Full Name of the The Registry key to check</param>
		/// <returns>String that represents the location to where VSDotNET is installed</returns>
		public static string LookupKeyValue( string keyName )
		{
			// An empty value name reads the key's default value.
			return LookupKeyValue( keyName, "" );
		}

		/// <summary>
		///  Look up a value name based on the keyname in the local machine registry
		/// </summary>
		/// <param name="keyName">Full Name of the The Registry key to check</param>
		/// <param name="valueName">Name of the value whose data needs to be queried</param>
		/// <returns>String that represents the location to where VSDotNET is installed</returns>
		public static string LookupKeyValue( string keyName, string valueName )
		{
			RegistryKey key = null;

			try
			{
				// Any registry exception leaves key null and falls through to HKCU, then to an
				// empty result.
				key = Registry.LocalMachine.OpenSubKey( keyName );
			}
			catch(System.Exception)
			{
			}

			try
			{
				if(key == null)
				{
					key = Registry.CurrentUser.OpenSubKey( keyName );
				}
				if(key != null && key.GetValue( valueName ) != null)
				{
					string installLocation = key.GetValue( valueName ) as string;
				
					//	Remove backward slash if any
					if(installLocation != null)
					{
						// Removes every trailing backslash, e.g. "C:\SDK\v1.1\" gives
						// "C:\SDK\v1.1".
						return installLocation.TrimEnd( new char[] { '\\' } );
					}
				}
			}
			catch(System.Exception)
			{
			}
			finally
			{
				if(key != null)
				{
					key.Close();
				}
			}
			return string.Empty;
		}
		#endregion
	}

    #region Version
	/// <summary>
	/// Models a .Net framework version
	/// </summary>
	public class Version
	{
		#region private members
		int minor;
		int major;
		#endregion
		
		public static Version FromString( string text )
		{
			try
			{
				string[] tokens = text.Split( new char[] { '.' } );
				
				// this is the most stringent validation.
				if(tokens.GetLength( 0 ) != 2)
				{
					return Version.Default;
				}

				int versionMajor = Convert.ToInt32( tokens[ 0 ] );
				int versionMinor = Convert.ToInt32( tokens[ 1 ] );

				return new Version( versionMajor, versionMinor );
			}
			catch{}
			return Version.Default;
		}
		
		public Version( int major, int minor )
		{
			this.major = major;
			this.minor = minor;
		}

		/// <summary>
		/// Get the major version of this .Net framework implementation
		/// </summary>
		public int Major
		{
			get
			{
				return this.major;
			}
		}

		/// <summary>
		/// Get the minor version of this .Net framework implementation
		/// </summary>
		public int Minor
		{
			get
			{
				return this.minor;
			}
		}

		public int Code
		{ 
			get
			{
				return this.GetCodeFromVersion();
			}
		}

		#region public overrides
		public override string ToString()
		{
			// This display text is what GetHashCode hashes for a studio, so equal major.minor
			// gives equal hashes.
			return string.Format( "Microsoft .NET Framework version {0}.{1}", this.Major, this.Minor );
		}
		#endregion

		public string ToShortString()
		{
			return string.Format( "{0}.{1}", this.Major, this.Minor );
		}
		
		/// <summary>
		/// Maps 1.0 to 0, 1.1 to 1 and 2.0 to 2; any other version also maps to 0, the same as 1.0.
		/// </summary>
		public int GetCodeFromVersion()
		{
			if(this.Major == 1 && this.Minor == 0)
			{
				return 0;
			}
			else if(this.Major == 1 && this.Minor == 1)
			{
				return 1;
			}
			else if(this.Major == 2 && this.Minor == 0)
			{
				return 2;
			}
			else
			{
				return 0;
			}
		}

		#region hard coded properties
		public static Version[] All
		{
			get
			{
				// Properties return new instances each time, and Version does not override Equals,
				// so compare Major and Minor, not references.
				return new Version[] { One, OneOne, Two };
			}
		}

		public static Version Default
		{
			get
			{
				return One;
			}
		}

		public static Version One
		{
			get
			{
				return new Version( 1, 0 );
			}
		}
		
		public static Version OneOne
		{ 
			get
			{
				return new Version( 1, 1 );
			}
		}

		public static Version Two
		{
			get
			{
				return new Version( 2, 0 );
			}
		}

		#endregion
	}
    #endregion
}
