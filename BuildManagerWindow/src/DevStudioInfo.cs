using System;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Holds download/installation environment for assembly installation.
	/// 
	/// This class girth matters because the installation environment is contingent
	/// on the Visual Studio .Net installation. Hence, specific information about
	/// the installation can be collated in this class in the appropriate derived 
	/// classes.
	/// </summary>
	public class DevStudioEnvironment
	{
		#region Pubic API
		/// <summary>
		/// Does nothing significant. Here for documentation purposes
		/// </summary>
		public DevStudioEnvironment()
		{
		}
		
		/// <summary>
		/// Get the installation information for the studios on the user's machine.
		/// </summary>
		public DevStudioInfo[] InstalledStudioInformation
		{
			get
			{
				// Lazy and cached: the registry is scanned on first access only, so studios
				// installed afterwards are not seen by this instance.
				if(this.installedStudioInformation == null)
				{
					this.installedStudioInformation = this.GatherInstalledStudioInformation();
				}

				return this.installedStudioInformation;
			}
		}
		
		
		/// <summary>
		/// Get Information about the newest version of Microsoft's Visual Studio installed
		/// on the machine.
		/// </summary>
		/// <returns>Null if Visual Studio is not found</returns>
		public DevStudioInfo GetLatestStudio()
		{
			// Relies on GatherInstalledStudioInformation sorting ascending, so the last element is
			// the newest version.
			DevStudioInfo[] studios = this.InstalledStudioInformation;
			// The cached array is null rather than empty when nothing is installed, hence both
			// checks.
			if(studios != null && studios.GetLength(0) > 0)
			{
				return studios[studios.GetUpperBound(0)];
			}
			return null;
		}

		
		/// <summary>
		/// Get the information about a specific dev studio by specifying its descriptor.
		/// For Visual Studio .NET 2002 its descriptor would be "_2002"
		/// </summary>
		/// <param name="descriptor">The given descriptor</param>
		/// <returns>Valid DevStudioInfo in case of success, null if not found</returns>
		public DevStudioInfo GetStudioByDescriptor( string descriptor )
		{
			DevStudioInfo [] studios = this.InstalledStudioInformation;

			if( studios != null && studios.GetLength(0) > 0 )
			{
				foreach( DevStudioInfo studio in studios )
				{
					// Case-insensitive match; a null descriptor argument throws here instead of
					// returning null.
					if( studio.Descriptor.ToLower() == descriptor.ToLower() )
					{
						return studio;
					}
				}
			}
			return null;
		}

		
		#endregion

		#region Private members

		private DevStudioInfo[] installedStudioInformation;
		/// <summary>
		/// Shared static instances: their cached install state and paths are shared by every
		/// DevStudioEnvironment in the process.
		/// </summary>
		public static readonly DevStudioInfo[] StudiosToCheck = new DevStudioInfo[] 
		{ 
			new DevStudioOneInfo(),
			new DevStudioOneOneInfo(),
			new WhidbeyInfo()
		};
		/// <summary>
		/// Load information about all the studios that can be used for 
		/// installation.
		/// </summary>
		/// <returns>An array of all Studios found in the system</returns>
		private DevStudioInfo[] GatherInstalledStudioInformation()
		{
			System.Collections.ArrayList installedStudioList = new System.Collections.ArrayList();

			foreach(DevStudioInfo studio in StudiosToCheck)
			{
				// IsInstalled swallows registry and file errors, so a failing probe just drops
				// that studio from the list.
				if(studio.IsInstalled == true)
				{
					installedStudioList.Add(studio);
				}
			}

			if(installedStudioList.Count == 0)
			{
				// Returns null, not an empty array; callers test for null before reading the
				// length.
				return null;
			}

			DevStudioInfo[] installedStudios = new DevStudioInfo[installedStudioList.Count];
			installedStudioList.CopyTo(installedStudios);
			// Sorts through DevStudioInfo.CompareTo, ascending by major then minor version, e.g.
			// 1.0, 1.1, 2.0.
			System.Array.Sort(installedStudios);

			return installedStudios;
		} 
		#endregion
	}

	/// <summary>
	/// Class that holds information about the installed Microsoft Visual Studio.Net version.
	/// This class is used when downloading .Net assemblies, in addition to when downloading
	/// non .Net assemblies.
	/// 
	/// DO NOT INSTANTIATE DIRECTLY. This instance is a base object that is instantiated using the appropriate
	/// derived classes like DevStudioOneInfo and WhidbeyInfo. 
	/// </summary>
	public abstract class DevStudioInfo : System.IComparable, IInfoBase
	{
		#region protected ctor
		/// <summary>
		/// Create the info with the given major, minor version and descriptor.
		/// </summary>
		/// <param name="majorVersion"></param>
		/// <param name="minorVersion"></param>
		/// <param name="descriptor"></param>
		protected DevStudioInfo( int majorVersion, int minorVersion, string descriptor )
		{
			// Major and minor here are framework versions (1.0, 1.1, 2.0), not IDE version
			// numbers; the descriptor is shared with the inner SDKInfo.
			this.sdkInfo = new SDKInfo( new Version( majorVersion, minorVersion ), descriptor );
		}

		#endregion
		
		#region protected properties
		private enum InstalledState
		{
			NotChecked,
			Found,
			NotFound
		}

		private static string DisplayNameFormat = "Visual Studio .NET {0}.{1}";
		private static string ShortDisplayNameFormat = "{0}.{1}";
		
		
		// Visual studio version strings required for detection.
		protected string DevEnv = "devenv.exe";
		protected string VCSExpressEnv = "VCSExpress.exe";
		protected string VCExpressEnv = "VCExpress.exe";
		protected string VBExpressEnv = "VBExpress.exe";
		protected string VWDExpressEnv = "VWDExpress.exe";
		#endregion
		
		#region public API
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

		/// <summary>
		/// Get if the studio is installed.
		/// </summary>
		public bool IsInstalled
		{
			get
			{
				try
				{
					// Checked once; after that the cached state is returned, so a later install or
					// uninstall is not noticed.
					if( this.installedState == InstalledState.NotChecked )
					{
						this.CheckIfInstalled();
					}
				}
				catch(System.Exception)
				{
					// Any exception during probing is recorded as NotFound and is not retried.
					this.installedState = InstalledState.NotFound;
				}

				return this.installedState == InstalledState.Found;
			}
		}

		/// <summary>
		/// Get whether this version of dev studio is
		/// an express version.
		/// </summary>
		public bool IsExpress
		{
			get
			{
				return this.isExpress;
			}
		}

		/// <summary>
		/// Gets the full path of the development environment executable.
		/// </summary>
		public string DevEnvLocation
		{
			get
			{
				return this.devEnvLocation;
			}
		}

		/// <summary>
		/// Gets the Location where this instance of Visual Studio is installed.
		/// </summary>
		public string Location
		{
			get
			{
				return System.IO.Path.GetDirectoryName( this.DevEnvLocation );
			}
		}

		/// <summary>
		/// Gets the publicassemblies directory for the user. This is typically
		/// C:\Program Files\Microsoft Visual Studio .NET XXXX\Common7\IDE\Public Assemblies
		/// </summary>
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

		/// <summary>
		/// Set this to true if the sn -t command is not effective for 
		/// this configuration and one has to use gacutil instead.
		/// </summary>
		public virtual bool ShouldUseGacUtil
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Get the encoded framework version, used for
		/// building the version strings.
		/// </summary>
		public int FrameworkVersion
		{
			get
			{
				// Same as GetFrameworkVersionEncoding for the built-in studios: 1.0 gives 0, 1.1
				// gives 1, 2.0 gives 2.
				return this.sdkInfo.Version.GetCodeFromVersion();
			}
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

		/// <summary>
		/// Get the string format for fully specified assembly name.
		/// Certain SDKs and/or devenvs have different formats
		/// </summary>
		/// <returns>String format for fully specified assembly name</returns>
		public virtual string GetFullySpecifiedAssemblyNameFormat()
		{
			return GetStrongAssemblyNameFormat();
		}

		public string GetStrongAssemblyNameFormat()
		{
			// Placeholders are name, version and public key token, e.g.
			// "Foo,Version=1.102,Culture=neutral,PublicKeyToken=<token>".
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2}";
		}

		public abstract Version AsVersion();
		#endregion

		#region public overrides
		public override int GetHashCode()
		{
			// Hash comes from the framework version text, so two instances for the same version
			// share a hash code.
			return this.AsVersion().ToString().GetHashCode();
		}

		public override string ToString()
		{
			return string.Format( DevStudioInfo.DisplayNameFormat, this.MajorVersion, this.MinorVersion );
		}

		/// <summary>
		/// Gets the short string representing this instance, of the format:
		/// "Major.Minor"
		/// </summary>
		/// <returns></returns>
		public string ToShortString()
		{
			return string.Format( DevStudioInfo.ShortDisplayNameFormat, this.MajorVersion, this.MinorVersion );
		}

		/// <summary>
		/// Gets the SDKRootSuffix in the format of "vMajor.Minor". For eg: v2.0 for 2005
		/// or v1.1 for 2003
		/// </summary>
		/// <returns></returns>
		public virtual string GetSDKRootSuffix()
		{
			return "v" + this.ToShortString();
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Fully check if the VS.Net of this version has been installed.
		/// This method also queries for the installation information about the studio.
		/// </summary>
		protected void CheckIfInstalled()
		{
			// optimize similar calls
			if(this.installedState == InstalledState.NotFound)
			{
				return;
			}

			this.devEnvLocation = this.GetInstallPath();
			// Runs before the installed state is set, so GetPublicAssembliesPath calls
			// GetInstallPath again and probes the registry a second time.
			this.publicAssembliesLocation = this.GetPublicAssembliesPath();
			
			// The studio counts as installed only if the executable file actually exists; the
			// public assemblies path is not required.
			if(this.devEnvLocation != string.Empty && this.devEnvLocation != null)
			{
				this.installedState = DevStudioInfo.InstalledState.Found;
			}
			else
			{
				this.installedState = DevStudioInfo.InstalledState.NotFound;
			}
		}

		/// <summary>
		/// Help function to get the install location for this studio only.
		/// </summary>
		/// <param name="keyName">Registry key to check</param>
		/// <returns>String that represents where VSDotNet is installed</returns>
		protected string InternalGetInstallPath(string keyName)
		{
			string installPath = null;
			// Only these exact key strings are recognised; any other key returns null, and an
			// Express key also marks this instance as Express.
			if(keyName == @"SOFTWARE\Microsoft\VCSExpress\8.0")
            {
				installPath = this.GetPath( keyName, VCSExpressEnv );
				this.isExpress = true;
            }
			else if(keyName == @"SOFTWARE\Microsoft\VCExpress\8.0")
			{
				installPath = this.GetPath( keyName, VCExpressEnv );
				this.isExpress = true;
			}
			else if(keyName == @"SOFTWARE\Microsoft\VBExpress\8.0")
			{
				installPath = this.GetPath( keyName, VBExpressEnv );
				this.isExpress = true;
			}
			else if(keyName == @"SOFTWARE\Microsoft\VWDExpress\8.0")
			{
				installPath = this.GetPath( keyName, VWDExpressEnv );
				this.isExpress = true;
			}
			else if(keyName == @"SOFTWARE\Microsoft\VisualStudio\7.0" ||
					keyName == @"SOFTWARE\Microsoft\VisualStudio\7.1" ||
					keyName == @"SOFTWARE\Microsoft\VisualStudio\8.0" ||
					keyName== @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0" ||
					keyName == @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1" ||
					keyName == @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\8.0")
			{
				installPath = this.GetPath( keyName, DevEnv );
			}
			return installPath;
		}

		public string GetPath(string keyName, string exeFile)
        {
            // An empty InstallDir gives a rooted path such as "\devenv.exe", which normally fails
            // the existence check below.
            string location = GlobalInfo.LookupKeyValue( keyName, "InstallDir" );

            location = string.Format( @"{0}\{1}", location, exeFile );
			
			if(System.IO.File.Exists( location ) == true)
			{
				return location;
			}

			// Returns empty rather than null when the executable is missing; callers test for
			// both.
			return string.Empty;
		}
	
		/// <summary>
		/// Help function to get the installation information of publicassemblies dir for this studio only.
		/// </summary>
		/// <param name="keyName">Registry key to check</param>
		/// <returns>String that represents the publicassemblies dir for this studio</returns>
		protected string InternalGetPublicAssembliesPath( string keyName )
		{
			// Reads the key's default value; a missing key yields an empty string, which
			// Directory.Exists rejects.
			string location = GlobalInfo.LookupKeyValue( keyName );

			// if the regkey exists, just verify that the directory maps as well
			if(System.IO.Directory.Exists( location ) == true)
			{
				return location;
			}

			// we didnt get the publicassemblies thru the reg key.
			// manually figure out where the publicassemblies dir is. The key assumption 
			// here is that the publicassemblies dir is a child folder of the devenv dir
			string devEnvPath = this.GetInstallPath();
			string pubAssemPath = string.Empty;
			if(devEnvPath != null && devEnvPath != string.Empty)
			{
				// Assumes the folder lies beside the executable, e.g. "...\Common7\IDE\devenv.exe"
				// gives "...\Common7\IDE\publicassemblies".
				pubAssemPath = string.Format( @"{0}\publicassemblies", System.IO.Path.GetDirectoryName( devEnvPath ) );
			}

			if(System.IO.Directory.Exists( pubAssemPath ) == true)
			{
				return pubAssemPath;
			}

			return string.Empty;
		}
		#endregion

		#region Abstract & private members

		/// <summary>
		/// Help function to get the Install location for this dev studio version only.
		/// To be overridden by child classes.
		/// </summary>
		/// <returns>String that represents where VSDotNet is installed</returns>
		protected abstract string GetInstallPath();

		/// <summary>
		/// Get the publicassemblies dir for this installation only.
		/// To be overridden by child classes.
		/// </summary>
		/// <returns>Publicassemblies location</returns>
		protected abstract string GetPublicAssembliesPath();

		private SDKInfo sdkInfo;
		InstalledState installedState = InstalledState.NotChecked;
		string devEnvLocation = string.Empty;
		string publicAssembliesLocation = string.Empty;
		bool isExpress = false;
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

			DevStudioInfo info = obj as DevStudioInfo;

			if(info == null)
			{
				throw new System.ArgumentException( "Value compared to must be of type DevStudioInfo" );
			}
		
			// Subtraction is fine here because version parts are small non-negative numbers, so it
			// cannot overflow.
			int versionCompare = this.MajorVersion - info.MajorVersion;
			if(versionCompare == 0)
			{
				versionCompare = this.MinorVersion - info.MinorVersion;
			}

			return versionCompare;
		}


		#endregion
		
	}

	/// <summary>
	/// DevStudioInfo implementation for VSDotNet 1.0
	/// </summary>
	public class DevStudioOneInfo : DevStudioInfo
	{
		public DevStudioOneInfo()
			: base( 1, 0, "_2002" )
		{
		}

		protected override string GetInstallPath()
		{
			// Try the 64-bit key first
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0";
			// The opened key is used only as an existence test.
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			if( key == null)
			{
				// If the key isn't found, we've on 32-bit!
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.0";
			}
			else
				key.Close();
			return this.InternalGetInstallPath( keyName );
		}

		public override Version AsVersion()
		{
			return Version.One;
		}

		/// <summary>
		/// The sdkinstallroot for this version has no suffix, when
		/// the default assumption in the base class is that the root
		/// for sdkinstallroot is "v{major}.{minor}". Hence, we need to 
		/// to override this method.
		/// </summary>
		/// <returns></returns>
		public override string GetSDKRootSuffix()
		{
			// The 1.0 SDK root value has no version suffix; see SDKInfo.GetSDKRootSuffix.
			return "";
		}
		
		protected override string GetPublicAssembliesPath()
		{
			// Try the 64-bit key first
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0\AssemblyFolders\PublicAssemblies";
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			if( key == null)
			{
				// If the key isn't found, we've on 32-bit!
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.0\AssemblyFolders\PublicAssemblies";
			}
			else
				key.Close();
			return this.InternalGetPublicAssembliesPath( keyName );
		}
	}
	
	/// <summary>
	/// DevStudioinfo implementatino for the Vsdotnet 2003 version
	/// </summary>
	public class DevStudioOneOneInfo : DevStudioInfo
	{
		public DevStudioOneOneInfo()
			: base( 1, 1, "_2003" )
		{
		}

		protected override string GetInstallPath()
		{
			// Try the 64-bit key first
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1";
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			if( key == null)
			{
				// If the key isn't found, we've on 32-bit!
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.1";
			}
			return this.InternalGetInstallPath( keyName );
		}

		public override Version AsVersion()
		{
			return Version.OneOne;
		}
		
		protected override string GetPublicAssembliesPath()
		{
			// Try the 64-bit key first
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1\AssemblyFolders\PublicAssemblies";
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			if( key == null)
			{
				// If the key isn't found, we've on 32-bit!
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.1\AssemblyFolders\PublicAssemblies";
			}
			return this.InternalGetPublicAssembliesPath( keyName );
		}
	}

	/// <summary>
	/// DevStudioinfo implementatino for the Whidbey Version
	/// </summary>
	public class WhidbeyInfo : DevStudioInfo
	{
		public WhidbeyInfo()
			: base( 2, 0, "_2005" )
		{
		}

		/// <summary>
		/// For 2.0 the gacutil route is used instead of sn -t.
		/// </summary>
		public override bool ShouldUseGacUtil
		{
			get
			{
				return true;
			}
		}

		public override string GetFullySpecifiedAssemblyNameFormat()
		{
			// Whitespace is NOT allowed in this string
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2},Custom=null,processorArchitecture=MSIL";
		}

		protected override string GetInstallPath()
		{
			// Try the 64-bit key first
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\8.0";
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			string installLocation = null;
			if( key == null)
			{
				// If the key isn't found, we've on 32-bit!
				String[] keyNames = { @"SOFTWARE\Microsoft\VisualStudio\8.0", @"SOFTWARE\Microsoft\VCSExpress\8.0", @"SOFTWARE\Microsoft\VBExpress\8.0", @"SOFTWARE\Microsoft\VCExpress\8.0", @"SOFTWARE\Microsoft\VWDExpress\8.0" };
				foreach(string studioKeyName in keyNames)
                {
					installLocation = this.InternalGetInstallPath( studioKeyName );
					// The loop stops at the first non-empty path; if none is found the last
					// probe's empty string is returned.
					if(installLocation != null && installLocation != string.Empty && installLocation != "")
						break;
				}
			}
			else
			{
				installLocation = this.InternalGetInstallPath( keyName );
			}
			return installLocation;
		}

		public override Version AsVersion()
		{
			return Version.Two;
		}
		
		protected override string GetPublicAssembliesPath()
		{
			return this.PrivateGetPublicAssembliesPath();
		}

		private string PrivateGetPublicAssembliesPath()
		{
			// NOTE: whidbey introduces a new way of discovering published assemblies.
			// We need to check 2 different locations for whidbey, publicassembly.
			// (1) under "SOFTWARE\Microsoft\.NETFramework"
			// runtime -- v2.x.xxx\!AssemblyFoldersEx
			// registry------aref1366aff9ffe28e!(Default)
			// registry------aref1366aff9ffe28e!(Default)!Path -- "C:\Program Files\Microsoft Visual Studio 8.0\VC#\PublicAssemblies\"
			// registry------cref6baba1d58e9bc28e!(Default)
			// registry------cref6baba1d58e9bc28e!(Default)!Path -- "C:\Program Files\Microsoft Visual Studio 8.0\VC#\BCL\MsCorlib\PublicAssemblies\source\"
			
			// Try the 64-bit key first
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\.NETFramework";
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
			if( key == null)
			{
				// If the key isn't found, we've on 32-bit!
				keyName = @"SOFTWARE\Microsoft\.NETFramework";
			}
			// Opened for reading only, which needs no write rights to the machine hive.
			RegistryKey pubAssemblyKey = Registry.LocalMachine.OpenSubKey( keyName );
			if(pubAssemblyKey == null)
			{
				return string.Empty;
			}

			// we need to sort the subkeys, and go thru the v2.x.xxx keys until we find
			// the first one that has the AssemblyFoldersEx key. In almost all cases, the
			// first key encountered will be the key we are looking for. 
			string[] subKeyNames = pubAssemblyKey.GetSubKeyNames();
			// Ordinal string sort, so the reverse loop picks the highest "v2." name, e.g.
			// "v2.0.50727".
			System.Array.Sort( subKeyNames );

			for(int index = subKeyNames.Length - 1; index >= 0; index--)
			{
				// we place the restriction that the sub key must start with a string "v2.", so that
				// we dont bother with any older .Net implementations.
				if(subKeyNames[ index ].StartsWith( "v2." ) == true)
				{
					// If no "v2." subkey exists, pubAssemblyKey keeps pointing at the
					// .NETFramework key and the lookup below fails to empty.
					pubAssemblyKey = pubAssemblyKey.OpenSubKey( subKeyNames[ index ] );				
					break;
				}
			}

			// no matching key with the path under the ".NETFramework" registry tree.
			if(pubAssemblyKey == null)
			{
				return string.Empty;
			}

			RegistryKey assmFoldersKey = pubAssemblyKey.OpenSubKey( @"AssemblyFoldersEx\Public Assemblies" );
			if(assmFoldersKey != null)
			{
				object value = assmFoldersKey.GetValue( "" );
				if(value != null)
				{
					string stringValue = value as string;
					if(stringValue != null)
				{
					// Trailing backslashes are removed to match the other path lookups, which all
					// join with "\".
					return stringValue.TrimEnd( new char[] { '\\' } );
				}
			}
			}

			// if we came here, there is something wrong with the expected entry in the registry. return empty.
			return string.Empty;
		}
	}
}
