/*
 * Holds two public key token strings and a registry helper that reads a string value from HKLM,
 * falling back to HKCU.
 */
using System;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
	public class GlobalInfo
	{
		public	static  string	SyncfusionPublicKey = "3d67ed1f87d44c89";
		public	static	string	SyncfusionCorePublicKey = "632609b4d040f6b4";

		public GlobalInfo()
		{
		}


		public	static	string	LookupKeyValue(string	keyName)
		{
			// An empty value name reads the key's default value.
			return	LookupKeyValue(keyName, "");
		}

		public	static	string	LookupKeyValue(string keyName, string valueName)
		{
			RegistryKey			rk = null;

			try
			{
				rk = Registry.LocalMachine.OpenSubKey(keyName);
			}
			catch(Exception)
			{
			}

			try
			{
				if(rk == null)
				{
					rk = Registry.CurrentUser.OpenSubKey(keyName);
				}

				if(rk != null)
				{
					string	valueString = rk.GetValue(valueName) as string;
					if(valueString != null)
					{
						// Trailing backslashes are removed, so a path ending in a backslash is
						// returned without it.
						return	valueString.TrimEnd(new char[]{'\\'});
					}
				}
			}
			catch(Exception)
			{
			}

			// Reached when the key or value is absent, when the value is not a string, or when
			// reading throws.
			return	string.Empty;
		}
	}
}
