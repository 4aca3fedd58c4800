/*
 * Reads string values from the registry, trying the machine-wide hive first and the per-user hive
 * second. It also exposes two public key token strings as static fields.
 */
using System;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// GlobalInfo
	/// </summary>
	public class GlobalInfo
	{
		public GlobalInfo()
		{
		}

		public static string LookupKeyValue(string keyName)
		{
			// An empty value name reads the key's default value.
			return LookupKeyValue(keyName, "");
		}
	
		public static string LookupKeyValue(string keyName, string valueName)
		{
            RegistryKey key = null;
		    try {
                // An exception here leaves key null, so the lookup falls back to CurrentUser, just
                // as it does when the key is absent.
                key = Registry.LocalMachine.OpenSubKey(keyName);
		    }
            catch (Exception) {
            }
            try {
                if (key == null) key = Registry.CurrentUser.OpenSubKey(keyName);
                if (key != null) {
                    string path = key.GetValue(valueName) as string;
                    key.Close();
                    // Trailing backslashes are removed, so "D:\Sdk\" becomes "D:\Sdk". A missing
                    // value, a non-string value or any exception yields string.Empty.
                    if (path != null) return path.TrimEnd('\\');
                }
            }
            catch (Exception) {
            }
            return string.Empty;
		}

		public static string SyncfusionPublicKey = "3d67ed1f87d44c89";
		public static string SyncfusionCorePublicKey = "632609b4d040f6b4";
 
	}
}
