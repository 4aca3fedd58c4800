namespace Syncfusion.Install.Utils
{
	using System;
	using Microsoft.Win32;

	/// <summary>
	/// Finds the installed .NET Framework SDKs.
	/// </summary>
	public class SDKEnvironment
	{
		/// <summary>
		/// The SDK versions that are checked for.
		/// </summary>
		public static readonly SDKInfo[] sdksToCheck = new SDKInfo[] { 
			new SDKInfo(new Version(1, 0), string.Empty ), 	// NOTE: Keep these in the proper oldest ==> latest version order.
			new SDKInfo(new Version(1, 1), "_2003" ),
			new SDKInfo(new Version(2, 0), "_2005" )
		};

		/// <summary>
		/// Filled on first read of InstalledSDKInformation; stays null when no SDK was found, so
		/// the search runs again on each read.
		/// </summary>
		private SDKInfo[] installedSDKInformation = null;

		/// <summary>
		/// Constructs an SDKEnvironment object.
		/// </summary>
		public SDKEnvironment()
		{
		}

		public SDKInfo[] InstalledSDKInformation
		{
			get
			{
				if ( installedSDKInformation == null )
				{
					installedSDKInformation = GatherInstalledSDKInformation();
				}

				return installedSDKInformation;
			}
		}

		/// <summary>
		/// Relies on the sorted array, so the last entry is the highest version; null when none is
		/// installed.
		/// </summary>
		public SDKInfo GetLatestSDK()
		{
			SDKInfo[] sdks = InstalledSDKInformation;
			if ( sdks != null && sdks.GetLength(0) > 0 )
			{
				return sdks[sdks.GetUpperBound(0)];
			}

			return null;
		}

		private SDKInfo[] GatherInstalledSDKInformation()
		{
			System.Collections.ArrayList resultantSDKInformation = new System.Collections.ArrayList();

			foreach( SDKInfo sdk in sdksToCheck )
			{
				if ( sdk.IsSDKAvailable )
				{
					resultantSDKInformation.Add( sdk );
				}
			}

			// Callers test for null, not for an empty array.
			if ( resultantSDKInformation.Count == 0 )
			{
				return null;
			}

			SDKInfo[] sdkVersions = new SDKInfo[resultantSDKInformation.Count];
			resultantSDKInformation.CopyTo( sdkVersions );

			// Sorting uses SDKInfo.CompareTo, which orders by major then minor version.
			Array.Sort( sdkVersions );
			return sdkVersions;
		}
	}
}
