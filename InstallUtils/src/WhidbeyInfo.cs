/*
 * Describes the 2.0 studio (descriptor _2005). This studio also covers the Express editions, uses
 * gacutil, and writes fully specified names with processorArchitecture=MSIL. Its install lookup
 * uses the Wow6432Node VisualStudio 8.0 key when present; otherwise it tries the full 8.0 key and
 * then each Express key in turn. The public-assemblies folder comes from AssemblyFoldersEx under
 * the last v2.x .NET Framework registry key.
 */
using System;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
	public class WhidbeyInfo : DevStudioInfo
	{
		public WhidbeyInfo()
            : base (2, 0, "_2005")
		{
		}
        
		public override bool ShouldUseGacUtil
		{
			get
			{
				return true;
			}
        }

        public override string GetFullySpecifiedAssemblyNameFormat()
        {
            return "{0},Version={1},Culture=neutral,PublicKeyToken={2},Custom=null,processorArchitecture=MSIL";
        }

        protected override string GetInstallPath()
        {
            string installDir = null;

            string wow64Key = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\8.0";
            RegistryKey keyAsSubKey = Registry.LocalMachine.OpenSubKey(wow64Key);
            if (keyAsSubKey == null)
            {
                string[] keys = { "SOFTWARE\\Microsoft\\VisualStudio\\8.0", "SOFTWARE\\Microsoft\\VCSExpress\\8.0", "SOFTWARE\\Microsoft\\VBExpress\\8.0", "SOFTWARE\\Microsoft\\VCExpress\\8.0", "SOFTWARE\\Microsoft\\VWDExpress\\8.0" };
                // Order matters: the first key whose executable exists wins, so full Visual Studio
                // is preferred over the Express editions.
                foreach (string key in keys)
                {
                    installDir = this.InternalGetInstallPath(key);
                    if (installDir != null && installDir != string.Empty && installDir != "")
                    {
                        break;
                    }
                }
            }
            else
            {
                installDir = this.InternalGetInstallPath(wow64Key);
            }
            return installDir;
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
            string keyName = "SOFTWARE\\Wow6432Node\\Microsoft\\.NETFramework";
            RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
            if (keyAsSubKey == null)
            {
                keyName = "SOFTWARE\\Microsoft\\.NETFramework";
            }

            RegistryKey baseKey = Registry.LocalMachine.OpenSubKey(keyName, true);
            if (baseKey == null)
            {
                return string.Empty;
            }
            string[] subKeyNames = baseKey.GetSubKeyNames();
            // After a string sort, the scan runs backwards and picks the last name starting with
            // v2., for example v2.0.50727 over v2.0. If no name matches, baseKey remains the
            // .NETFramework key itself.
            Array.Sort(subKeyNames);
            
            
            for (int i = subKeyNames.Length - 1; i >= 0; i--)
            {
                if (subKeyNames[i].StartsWith("v2."))
                {
                    baseKey = baseKey.OpenSubKey(subKeyNames[i], true);
                    break;
                }
            }

			if (baseKey == null)
			{
				return string.Empty;
			}
			
            RegistryKey assemblyFoldersKey = baseKey.OpenSubKey("AssemblyFoldersEx\\Public Assemblies", true);
            if (assemblyFoldersKey != null)
            {
                // The key's unnamed default value holds the folder, which is returned with its
                // trailing backslash removed.
                object value = assemblyFoldersKey.GetValue("");
                if (value != null)
                {
                    string folder = value as string;
                    if (folder != null)
                    {
                        return folder.TrimEnd('\\');
                    }
                }
            }
            return string.Empty;
        }
	}
}
