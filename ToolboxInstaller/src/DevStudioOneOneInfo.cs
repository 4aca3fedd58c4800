using System;
using Microsoft.Win32;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Information pertaining to an instance of Visual Studio .NET 2003
	/// </summary>
	public class DevStudioOneOneInfo:DevStudioInfo
	{
		/// <summary>
		/// Passes framework 1.1 and descriptor "_2003".
		/// </summary>
		public DevStudioOneOneInfo():base(1,1,"_2003")
		{

		}

		/// <summary>
		/// Gets the location of the Visual Studio executable.
		/// </summary>
		protected override string GetInstallPath()
		{
			// Just in case 2003 is running on a Window x64
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			if (key ==  null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.1";
			}
			// The Wow6432Node key wins when present, so on 64-bit Windows the plain key is never
			// tried.
			return InternalGetInstallPath(keyName);
		}

		public override Version AsVersion()
		{			
			return Version.OneOne;
		}

		protected override string GetPublicAssembliesPath()
		{
			// Just in case 2003 is running on a Window x64
			string keyName = @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\7.1\AssemblyFolders\PublicAssemblies";
			// Same existence probe as GetInstallPath; the opened key is not closed.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
			if (key ==  null)
			{
				keyName = @"SOFTWARE\Microsoft\VisualStudio\7.1\AssemblyFolders\PublicAssemblies";
			}
			return InternalGetPublicAssembliesPath(keyName);
		}
	}
}
