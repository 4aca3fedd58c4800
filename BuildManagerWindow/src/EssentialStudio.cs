using System;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Models the product information covering which version of the product is 
	/// installed, where it is installed.
	/// </summary>
	/// <remarks>The SDKEnvironment can be used to fetch information about 
	/// the user's computer to load up product information.</remarks>
	public class EssentialStudio
	{
		#region Pubic API
		/// <summary>
		/// Models the product information for a particular version.
		/// </summary>
		/// <param name="studioVersion">The product version string, in the format of "MajorVersion.MinorVersion".
		/// This is the same as the version format given for assemblies, except for build and patch numbers.</param>
		public EssentialStudio( string studioVersion )
		{
			// We need to maintain a minimum of Major & Minor portions of product version.
			this.studioVersion = new System.Version( studioVersion );

			// get the product path for this version. This will be null if
			// no product registry entry was found.
			this.studioPath = this.GetStudioPath();
		}
		
		/// <summary>
		/// Get the location for the download assemblies.
		/// </summary>
		/// <param name="frameworkVersion">The Framework version that will be used in downloaded assemblies.</param>
		/// <returns>The location to download assemblies for the product / version.</returns>
		public string GetAssembliesPath( Version frameworkVersion )
		{
			// Yields "<studioPath>\PreCompiledAssemblies\<product version>\<framework
			// major.minor>", e.g. "...\PreCompiledAssemblies\3.2\2.0"; an empty studioPath gives a
			// rooted "\..." path.
			return string.Format( @"{0}\PreCompiledAssemblies\{1}\{2}", this.studioPath, this.studioVersion, frameworkVersion.ToShortString() );
		}
		
		/// <summary>
		/// Get the location for the download assemblies.
		/// </summary>
		/// <param name="frameworkVersion">The Framework version that will be used in downloaded assemblies.</param>
		/// <returns>The location to download assemblies for the product / version.</returns>
		public string GetUserAssembliesPath( Version frameworkVersion )
		{
			return string.Format( @"{0}\UserAssemblies\{1}\{2}", this.studioPath, this.studioVersion, frameworkVersion.ToShortString() );
		}
		/// <summary>
		/// Get the location for the download assemblies.
		/// </summary>
		/// <param name="assemblyname">The file name of the assembly.</param>
		/// <param name="frameworkVersion">The Framework version that will be used in downloaded assemblies.</param>
		/// <param name="configType">The build configuration of the assemblies.</param>
		/// <returns></returns>
		public string GetUserAssembliesLocation(string assemblyname, Version frameworkVersion, ConfigType configType )
		{
			// configType is written as its enum name, "Debug" or "Release".
			return string.Format( @"{0}\UserAssemblies\{1}\{2}\{3}\{4}", this.studioPath, this.studioVersion, frameworkVersion.ToShortString(), configType, assemblyname );
		}
		
		/// <summary>
		/// Get the version number to use for download assemblies.
		/// </summary>
		public string Version
		{
			get
			{
				return this.studioVersion.ToString();
			}
		}

		#endregion

		#region temporary pubic API - not ready for consumption.
		public System.Version GetVersionWithFrameworkEncoding( IInfoBase info )
		{
			int frameworkVersion = info.GetFrameworkVersionEncoding();

			// logic to use the framework version to determine the
			// encoding of the assembly version.
			int minor = this.studioVersion.Minor;
			// Folds the framework code into the minor part: product 3.2 with framework 2.0 (code
			// 2) gives 3.202, and with 1.1 gives 3.201.
			int finalMinorVersion = minor * 100 + frameworkVersion;
			// System.Version reports missing parts as -1, so the result keeps exactly as many
			// parts as the product version had.
			if(this.studioVersion.Build < 0)
			{
				return new System.Version( this.studioVersion.Major, finalMinorVersion );
			}
			if(this.studioVersion.Revision < 0)
			{
				return new System.Version( this.studioVersion.Major, finalMinorVersion, this.studioVersion.Build );
			}
			return new System.Version( this.studioVersion.Major, finalMinorVersion, this.studioVersion.Build, this.studioVersion.Revision );
		}

		public string GetFullySpecifiedAssemblyName( string assemblyName, IInfoBase info )
		{
			return string.Format( info.GetFullySpecifiedAssemblyNameFormat(), assemblyName, this.GetVersionWithFrameworkEncoding( info ), this.GetPublicKey( assemblyName ) );
		}

		public string GetStrongAssemblyName( string assemblyName, DevStudioInfo info )
		{
			return string.Format( info.GetStrongAssemblyNameFormat(), assemblyName, this.GetVersionWithFrameworkEncoding( info ), this.GetPublicKey( assemblyName ) );
		}

		/// <summary>
		/// Get the public key to use for signing this assembly. In most cases, this will be
		/// Syncfusion.Tools-specific key.
		/// </summary>
		/// <param name="assemblyName"></param>
		/// <returns></returns>
		protected string GetPublicKey( string assemblyName )
		{
			// special case: syncfusion.core must always be signed with the core keys
			if(assemblyName.ToLower().IndexOf( "syncfusion.core" ) != -1)
			{
				return GlobalInfo.SyncfusionCorePublicKey;
			}
			
			return GlobalInfo.SyncfusionPublicKey;
		}
		#endregion

		#region Public API for legacy support
		/// <summary>
		/// Determine if the user has a valid legacy installation for Syncfusion Essential Tools.
		/// </summary>
		/// <returns>returns True if legacy installation is detected.</returns>
		public bool HasLegacyPublicAssemblies()
		{
			string legacyFolder = this.GetLegacyPublicAssembliesFolder();

			return System.IO.Directory.Exists( legacyFolder );
		}

		/// <summary>
		/// Get the folder that contains the legacy public assemblies.
		/// </summary>
		/// <returns></returns>
		public string GetLegacyPublicAssembliesFolder()
		{
			// Looked up only while still empty; a failed lookup stores a non-existent placeholder
			// so the registry is not read again.
			if(this.legacyPublicAssembliesFolder == string.Empty)
			{
				// guard against repeated lookups
				this.legacyPublicAssembliesFolder = string.Empty;
				this.legacyPublicAssembliesFolder = this.LookupKeyValue( @"Software\Syncfusion\Essential Suite", "PublicAssemblies" );

				// YES, we do not want to try this again.
				if(this.legacyPublicAssembliesFolder == string.Empty)
				{
					this.legacyPublicAssembliesFolder = "Invalid folder";
				}
				
			}

			// Runs on every call: when the folder is missing, "assemblies" beside the parent of
			// studioPath, if there is one, is tried instead.
			if(!System.IO.Directory.Exists( this.legacyPublicAssembliesFolder ) && this.studioPath != string.Empty)
			{
				// we need to go one folder up from the legacy (old) products folder.
				// Check for the existence of the assemblies folder before actually assigning it 
				// to legacyPublicAssembliesFolder
				System.IO.DirectoryInfo parent = System.IO.Directory.GetParent( studioPath );
				string tryAssembliesFolder = string.Format( @"{0}\assemblies", parent );

				if(System.IO.Directory.Exists( tryAssembliesFolder ))
				{
					this.legacyPublicAssembliesFolder = tryAssembliesFolder;
				}
			}

			return this.legacyPublicAssembliesFolder;
		}

		/// <summary>
		/// Gets the path to the assembly file in the legacy (old) public assemblies folder.
		/// </summary>
		/// <param name="assemblyFileName">The file name of the assembly (No path information.)</param>
		/// <param name="subPath">The path under the legacy public assemblies folder.</param>
		/// <returns></returns>
		public string GetAssemblyLocationInLegacyPublicAssemblies( string assemblyFileName, string subPath )
		{
			string legacyAssembliesFolder = this.GetLegacyPublicAssembliesFolder();

			return string.Format( @"{0}\{1}\{2}", legacyAssembliesFolder, subPath, assemblyFileName );
		}
		#endregion

		public string GetAssemblyLocation( string assemblyFileName, IInfoBase info )
		{
			string assembliesLocation = this.GetAssembliesPath( info.AsVersion() );
			
			return string.Format( @"{0}\{1}", assembliesLocation, assemblyFileName );
		}

		#region private methods
		/// <summary>
		///  Look up a valuename based on the keyname in the local machine registry
		/// </summary>
		/// <param name="keyName">Full Name of the The Registry key to check</param>
		/// <returns>String that represents the location to where VSDotNET is installed</returns>
		private string LookupKeyValue( string keyName )
		{
			return this.LookupKeyValue( keyName, "" );
		}

		/// <summary>
		///  Look up a valuename based on the keyname in the local machine registry
		/// </summary>
		/// <param name="keyName">Full Name of the The Registry key to check</param>
		/// <param name="valueName">Name of the value whose data needs to be queried</param>
		/// <returns>String that represents the location to where VSDotNET is installed</returns>
		private string LookupKeyValue( string keyName, string valueName )
		{
			RegistryKey key = null;

			try
			{
				// Checks HKLM first and falls back to HKCU; exceptions from opening either key are
				// ignored.
				key = Registry.LocalMachine.OpenSubKey( keyName );
			}
			catch{}

			try
			{
				if(key == null)
				{
					key = Registry.CurrentUser.OpenSubKey( keyName );
				}
			}
			catch{}

			// Non-string values, such as DWORDs, also yield an empty string.
			if(key != null)
			{
				string installLocation = key.GetValue( valueName ) as string;
				key.Close();
				
				//	Remove backward slash if any
				if(installLocation != null)
				{
					return installLocation.TrimEnd( new char[] { '\\' } );
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Get the install location that Syncfusion Essential Studio was installed at.
		/// </summary>
		/// <returns></returns>
		private string GetStudioPath()
		{
			string path = this.CheckIfOverrideStudioPathIsSpecified();

			if(path == string.Empty)
			{
				// The path was not overriden, hence we need to do
				// the default lookup that is required.
				string key = string.Format( @"SOFTWARE\Syncfusion\Essential Suite\InstalledVersions\{0}", this.studioVersion );

				path = this.LookupKeyValue( key );
			}

			return path;
		}
		private string CheckIfOverrideStudioPathIsSpecified()
		{
			// Relative path, so the override file is looked for in the process's current
			// directory.
			if(System.IO.File.Exists( this.studioPathOverride ))
			{
				using(System.IO.StreamReader sr = new System.IO.StreamReader( this.studioPathOverride ))
				{
					string text = sr.ReadToEnd();
					text = text.Trim();

					// The file's content is used only if it names an existing folder; otherwise
					// the registry lookup runs.
					if(System.IO.Directory.Exists( text ))
					{
						return text;
					}
				}
			}

			return string.Empty;
		}
		#endregion

		#region Private members
		// Dynamic members
		private System.Version studioVersion = null;
		private string studioPath = string.Empty;
		
		// static values
		private string studioPathOverride = "installfolder.ini";
		
		// temporary members
		private string legacyPublicAssembliesFolder = string.Empty;
		#endregion
	}
}
