/*
 * Reports which of three .NET SDK versions (1.0, 1.1 and 2.0) are available. It scans the static
 * sdksToCheck list on the first read and caches the sorted result. GetLatestSDK returns the last
 * entry after Array.Sort, whose order comes from SDKInfo's comparison. When no SDK is available
 * the result is null, so each read scans again and GetLatestSDK returns null.
 */
using System;
using System.Collections;

namespace Syncfusion.Install.Utils
{
	public class SDKEnvironment
	{
		#region Ctor

		public SDKEnvironment()
		{
		}
		
		#endregion
		
		#region Public API

		public SDKInfo[] InstalledSDKInformation
        {
			get
			{
				if(installedSDKInformation == null)
				{
					installedSDKInformation = GatherInstalledSDKInformation();
				}
				return installedSDKInformation;
			}
		}

        public SDKInfo GetLatestSDK()
        {
            SDKInfo[] sdks = InstalledSDKInformation;
            if (sdks != null && sdks.GetLength(0) > 0)
            {
                return sdks[sdks.GetUpperBound(0)];
            }
            return null;
        }

		#endregion

		/// <summary>
		/// The 1.0 entry has an empty descriptor, whereas DevStudioOneInfo uses _2002.
		/// </summary>
		public static readonly SDKInfo[] sdksToCheck = new SDKInfo[]{new SDKInfo(new Version(1, 0), string.Empty),
																new SDKInfo(new Version(1, 1), "_2003"), 
																new SDKInfo(new Version(2, 0), "_2005")};

		private SDKInfo[] GatherInstalledSDKInformation()
		{
			ArrayList availableSDKs = new ArrayList();
			foreach (SDKInfo sdkInfo in sdksToCheck)
			{
				if(sdkInfo.IsSDKAvailable)
				{
                    availableSDKs.Add(sdkInfo);
                }
			}

			if(availableSDKs.Count == 0)
			{
				return null;
			}
            else
			{
				SDKInfo[] installedSDKs = new SDKInfo[availableSDKs.Count];
                availableSDKs.CopyTo(installedSDKs);
				Array.Sort(installedSDKs);
				return installedSDKs;
			}
		}

		private SDKInfo[] installedSDKInformation;
	}
}
