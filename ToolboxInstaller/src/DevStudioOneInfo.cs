using System;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Information pertaining to an instance of Visual Studio .NET 2002
	/// </summary>
	public class DevStudioOneInfo:DevStudioInfo
	{
		/// <summary>
		/// Passes framework 1.0 and descriptor "_2002".
		/// </summary>
		public DevStudioOneInfo():base(1,0,"_2002")
		{

		}

		/// <summary>
		/// Gets the location of the Visual Studio executable.
		/// </summary>
		protected override string GetInstallPath()
		{
			// Just in case 2002 is running on Window x64
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0";
			// The key is opened only to test for existence.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			if (key ==  null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.0";
			}
			else
				key.Close();
			// The Wow6432Node key is preferred when it exists, which is the 64-bit Windows case.
			return InternalGetInstallPath(keyName);
		}

		public override Version AsVersion()
		{			
			return Version.One;
		}

		/// <summary>
		/// Empty, so no "v" prefixed folder suffix applies for 1.0.
		/// </summary>
		public override string GetSDKRootSuffix()
		{
			// We do not need to set and Framework prior to 2003
			return string.Empty;
		}

		protected override string GetPublicAssembliesPath()
		{
			// Just in case 2002 is running on Window x64
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.0\AssemblyFolders\PublicAssemblies";
			// Same Wow6432Node-first test as GetInstallPath.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			if (key ==  null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.0\AssemblyFolders\PublicAssemblies";
			}
			else
				key.Close();
			return InternalGetPublicAssembliesPath(keyName);
		}
	}
}
