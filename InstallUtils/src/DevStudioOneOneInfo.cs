/*
 * Describes the 1.1 studio, with descriptor _2003, using the VisualStudio 7.1 registry keys.
 * Unlike the 1.0 class, it keeps the base SDK root suffix, v1.1. Both lookups try the Wow6432Node
 * key under HKLM first and fall back to the native key name when that key cannot be opened.
 */
using System;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
    public class DevStudioOneOneInfo : DevStudioInfo
    {
        public DevStudioOneOneInfo()
            : base(1, 1, "_2003")
        {
        }

        protected override string GetInstallPath()
        {
            string keyName = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.1";
            Microsoft.Win32.RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
            if (keyAsSubKey == null)
            {
                keyName = "SOFTWARE\\Microsoft\\VisualStudio\\7.1";
            }
            else
            {
                keyAsSubKey.Close();
            }
            return this.InternalGetInstallPath(keyName);
        }

        public override Version AsVersion()
        {
            return Version.OneOne;
        }

        protected override string GetPublicAssembliesPath()
        {
            string keyName = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.1\\AssemblyFolders\\PublicAssemblies";
            Microsoft.Win32.RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
            if (keyAsSubKey == null)
            {
                // The fallback name is passed on without checking that the key exists; the base
                // helper then tests whether the resulting folder exists.
                keyName = "SOFTWARE\\Microsoft\\VisualStudio\\7.1\\AssemblyFolders\\PublicAssemblies";
            }
            else
            {
                keyAsSubKey.Close();
            }
            return this.InternalGetPublicAssembliesPath(keyName);
        }
    }
}
