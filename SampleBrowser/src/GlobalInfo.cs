/*
 * Reads a string value from the registry, trying HKEY_LOCAL_MACHINE first and HKEY_CURRENT_USER
 * when the key is absent there. Any exception, a missing key or value, or a non-string value gives
 * an empty string. Values that are found lose their trailing backslashes, and an empty value name
 * reads the key's default value.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for GlobalInfo.
	/// </summary>
	public class GlobalInfo
	{
		public GlobalInfo()
		{
		}

		public static string LookupKeyValue(string keyName)
		{
			return LookupKeyValue(keyName, "");
		}

		public static string LookupKeyValue(string keyName, string valueName)
		{
			RegistryKey key = null;

			try
			{
				key = Registry.LocalMachine.OpenSubKey(keyName);
			}
			catch (Exception)
			{
			}

			try
			{
				if (key == null)
				{
					key = Registry.CurrentUser.OpenSubKey(keyName);
				}

				if (key != null)
				{
					string value = key.GetValue(valueName) as string;
					if (value != null)
						return value.TrimEnd('\\');
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (key != null)
					key.Close();
			}

			return string.Empty;
		}
		public static string SyncfusionPublicKey = "3d67ed1f87d44c89";
		public static string SyncfusionCorePublicKey = "632609b4d040f6b4";

		
	}

}
