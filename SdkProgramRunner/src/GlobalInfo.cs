/*
 * Reads a string value from a registry key. It tries HKEY_LOCAL_MACHINE first and
 * HKEY_CURRENT_USER only when the machine key can't be opened.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using Microsoft.Win32;

	/// <summary>
	/// Shared values and registry lookup.
	/// </summary>
	public class GlobalInfo
	{
		public static string SyncfusionPublicKey = "3d67ed1f87d44c89";
		public static string SyncfusionCorePublicKey = "632609b4d040f6b4";

		public GlobalInfo()
		{
		}

		public static string LookupKeyValue( string keyName )
		{
			// An empty value name reads the key's default value.
			return LookupKeyValue( keyName, "" );
		}

		public static string LookupKeyValue( string keyName, string valueName )
		{
			RegistryKey key = null;

			try
			{
				key = Registry.LocalMachine.OpenSubKey( keyName );
			}
			catch( System.Exception )
			{
			}

			try
			{
				if ( key == null )
				{
					// Open HKEY_CURRENT_USER instead
					//
					key = Registry.CurrentUser.OpenSubKey( keyName );
				}

				if ( key != null )
				{
					string value = key.GetValue( valueName ) as string;
					if ( value != null )
					{
						// Trailing backslashes are stripped, so C:\SDK\ comes back as C:\SDK. A
						// non-string value or any error gives an empty string.
						return value.TrimEnd( '\\' );
					}
				}
			}
			catch( System.Exception )
			{
			}
			finally
			{
				if ( key != null )
				{
					key.Close();
				}
			}

			return string.Empty;
		}
	}
}
