using System;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Information pertaining to an instance of Visual Studio 2005
	/// </summary>
	public class WhidbeyInfo:DevStudioInfo
	{
		/// <summary>
		/// Passes framework 2.0 and descriptor "_2005", which Application.Descriptor looks up.
		/// </summary>
		public WhidbeyInfo(): base(2,0,"_2005")
		{

		}
		/// <summary>
		/// Identifies whether to use gacutil
		/// </summary>
		public override  bool ShouldUseGacUtil
		{
			get 
			{
				return true;
			}
		}
		/// <summary>
		/// Gets the fully specified assembly name format
		/// </summary>
		public override string GetFullySpecifiedAssemblyNameFormat()
		{
			// Adds processorArchitecture=MSIL for the 2.0 framework.
			return "{0},Version={1},Culture=neutral,PublicKeyToken={2},Custom=null,processorArchitecture=MSIL";
		}
		protected override string GetInstallPath()
		{
			// Just in case 2005 is running on a Window x64
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\8.0";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			string instalPath = null;
			// Only without the Wow6432Node key are the full and Express editions tried; on 64-bit
			// Windows Express is never probed.
			if (key ==  null)
			{
				// Order matters: the first key that yields an existing executable wins, and any
				// Express hit sets IsExpress.
				string[] keyNames = new string[] 
				{
					@"SOFTWARE\Microsoft\VisualStudio\8.0",
					@"SOFTWARE\Microsoft\VCSExpress\8.0",
					@"SOFTWARE\Microsoft\VBExpress\8.0",
					@"SOFTWARE\Microsoft\VCExpress\8.0",                    
					@"SOFTWARE\Microsoft\VWDExpress\8.0"
				};
				// Each attempt that hits an Express key sets isExpress even when no executable is
				// found.
				foreach (string studioKeyName in keyNames)
				{
					instalPath = InternalGetInstallPath(studioKeyName);
					if (instalPath != null && instalPath != string.Empty && instalPath != "")
					{
						break;
					}
				}
			}
			else
			{
				key.Close();
				instalPath = InternalGetInstallPath(keyName);
			}
			return instalPath;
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
			// Just in case 2005 is running on a Window x64
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\.NETFramework";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			if (key ==  null)
			{
				keyName = @"SOFTWARE\Microsoft\.NETFramework";
			}
			// Opened for writing, which needs write access to HKLM; without it this throws and
			// IsInstalled reports NotFound.
			RegistryKey frameworkKey = Registry.LocalMachine.OpenSubKey(keyName, true);

			if (frameworkKey == null)
			{
				return string.Empty;
			}
			
			string[] names = frameworkKey.GetSubKeyNames();
			// Ordinal sort, so the reverse loop below meets the highest "v2." name first.
			Array.Sort(names);
			
			int index;
			// Find .NET Framework v2.0
			for (index = names.Length - 1;index >= 0;index --)
			{
				if (names[index].StartsWith("v2."))
				{
					// If no "v2." subkey exists, frameworkKey stays the .NETFramework root and
					// AssemblyFoldersEx is looked up there.
					frameworkKey = frameworkKey.OpenSubKey(names[index], true);
					break;
				}
			}

			if (frameworkKey == null)
			{
				return string.Empty;
			}

			RegistryKey assemblyFolderKey = frameworkKey.OpenSubKey(@"AssemblyFoldersEx\Public Assemblies", true);
			if (assemblyFolderKey != null)
			{
				object keyValueObj = assemblyFolderKey.GetValue(string.Empty);
			
				if (keyValueObj != null)
				{
					string keyValue = keyValueObj as string;
					if (keyValue != null)
					{
						// Trailing backslashes are removed so callers can append "\name".
						return keyValue.TrimEnd('\\');
					}
				}
			}

			return string.Empty;
		}
	} 
}
