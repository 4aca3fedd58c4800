/*
 * Describes the 1.0 studio, with descriptor _2002, using the VisualStudio 7.0 registry keys. Both
 * lookups use the Wow6432Node copy of the key when it can be opened under HKLM and otherwise fall
 * back to the native key. The chosen key name is then passed to the shared base helpers.
 */
using System;
namespace Syncfusion.Install.Utils
{
    public class DevStudioOneInfo : DevStudioInfo
    {
        public DevStudioOneInfo()
            : base(1, 0, "_2002")
        {

        }

        protected override string GetInstallPath()
        {
            string keyName = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.0";
            // The key is opened only to test whether it exists and is closed at once; only its
            // name is passed on.
            Microsoft.Win32.RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
            if (keyAsSubKey == null)
            {
                keyName = "SOFTWARE\\Microsoft\\VisualStudio\\7.0";
            }
            else
            {
                keyAsSubKey.Close();
            }
            return this.InternalGetInstallPath(keyName);
        }

        public override Version AsVersion()
        {
            return Version.One;
        }

        public override string GetSDKRootSuffix()
        {
            // Returns an empty string in place of the base class's v1.0 suffix.
            return string.Empty;
        }

        protected override string GetPublicAssembliesPath()
        {
            string keyName = "SOFTWARE\\Wow6432Node\\Microsoft\\VisualStudio\\7.0\\AssemblyFolders\\PublicAssemblies";
            Microsoft.Win32.RegistryKey keyAsSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName);
            if (keyAsSubKey == null)
            {
                keyName = "SOFTWARE\\Microsoft\\VisualStudio\\7.0\\AssemblyFolders\\PublicAssemblies";
            }
            else
            {
                keyAsSubKey.Close();
            }
            return this.InternalGetPublicAssembliesPath(keyName);
        }
    }
}
