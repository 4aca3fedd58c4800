using System;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
    public class DevStudioOneOneInfo : DevStudioInfo
    {
        /// <summary>
        /// Version 1.1 paired with the descriptor "_2003".
        /// </summary>
        public DevStudioOneOneInfo()
            : base(1, 1, "_2003")
        {
        }

        /// <summary>
        /// Tries the Wow6432Node key first and falls back to the native key, as for 1.0.
        /// </summary>
        protected override string GetInstallPath()
        {
            string wow64KeyPath = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.1";
            Microsoft.Win32.RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(wow64KeyPath);
            if (keyAsSubKey == null)
            {
                wow64KeyPath = "SOFTWARE\\Microsoft\\VisualStudio\\7.1";
            }
            else
            {
                keyAsSubKey.Close();
            }
            return this.InternalGetInstallPath(wow64KeyPath);
        }

        public override Version AsVersion()
        {
            return Version.OneOne;
        }

        /// <summary>
        /// The public assemblies key follows the same 64-bit first fallback.
        /// </summary>
        protected override string GetPublicAssembliesPath()
        {
            string wow64KeyPath = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.1\\AssemblyFolders\\PublicAssemblies";
            Microsoft.Win32.RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(wow64KeyPath);
            if (keyAsSubKey == null)
            {
                wow64KeyPath = "SOFTWARE\\Microsoft\\VisualStudio\\7.1\\AssemblyFolders\\PublicAssemblies";
            }
            else
            {
                keyAsSubKey.Close();
            }
            return this.InternalGetPublicAssembliesPath(wow64KeyPath);
        }
    }
}
