using System;
using System.Collections;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for SDKEnvironment.
	/// </summary>
	public class SDKEnvironment
	{
		/// <summary>
		/// An array of SDKInfos we know about, including those that may not be installed.
		/// Note: This needs to be maintained in sorted order, from earliest version to latest!
		/// </summary>
		public static readonly SDKInfo[] sdksToCheck =
			new SDKInfo[] { 
							  new SDKInfo(new Version(1,0), string.Empty),													
							  new SDKInfo(new Version(1,1), "_2003"),
							  new SDKInfo(new Version(2,0), "_2005")
						  };

		/// <summary>
		/// Null until first read; stays null, and is gathered again on the next read, when no SDK
		/// is found.
		/// </summary>
		private SDKInfo[] installedSDKInformation;

		public SDKEnvironment()
		{
		}

		/// <summary>
		/// Gets the information of SDKs installed in the current environment.
		/// </summary>
		public SDKInfo[] InstalledSDKInformation
		{
			get
			{
				if (installedSDKInformation == null)
				{
					installedSDKInformation = GatherInstalledSDKInformation();
				}

				return installedSDKInformation;
			}
		}

		/// <summary>
		/// Gets the latest SDK installed.
		/// If no SDKs installed, it will return null.
		/// </summary>
		/// <returns>Latest SDK SDK installed</returns>
		public SDKInfo GetLatestSDK()
		{
			SDKInfo[] availableSDks = this.InstalledSDKInformation;
			if (availableSDks != null && availableSDks.GetLength(0) > 0)
			{
				// Last element is the highest version because the array is sorted.
				return availableSDks[availableSDks.GetUpperBound(0)];
			}

			return null;
		}

		/// <summary>
		/// Utility function for gathering SDk installed information.
		/// </summary>
		private SDKInfo[] GatherInstalledSDKInformation()
		{
			ArrayList installedSDKs = new ArrayList();
			foreach (SDKInfo sdk in sdksToCheck)
			{
				if (sdk.IsSDKAvailable)
				{
					installedSDKs.Add(sdk);
				}
			}
			// Returns null rather than an empty array when nothing is installed; callers must
			// check for null.
			if (installedSDKs.Count == 0)
			{
				return null;
			}

			SDKInfo[] sdks = new SDKInfo[installedSDKs.Count];
			installedSDKs.CopyTo(sdks);
			// Relies on SDKInfo being comparable; the list is already ordered, so the sort only
			// keeps that order.
			Array.Sort(sdks);
			return sdks;
		}
	}
}
