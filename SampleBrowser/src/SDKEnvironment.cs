/*
 * Finds which of three .NET Framework SDK versions have an existing install folder and returns
 * them sorted oldest first, so the last entry is the latest. The SDKInfo objects are static and
 * shared across instances. A null result is not cached, so on a machine with no SDK the check runs
 * again on each access.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{	
	public class SDKEnvironment
	{
		public SDKEnvironment()
		{
		}

		public static readonly SDKInfo[] sdksToCheck = new SDKInfo[]
			{
				new SDKInfo(new Version(1,0), string.Empty),
				new SDKInfo(new Version(1,1), "_2003"),
				new SDKInfo(new Version(2,0), "_2005")
			};
         
		private SDKInfo[] installedSDKInformation;
		
		public SDKInfo[] InstalledSDKInformation
		{
			get
			{
				if (this.installedSDKInformation == null)
					this.installedSDKInformation = this.GatherInstalledSDKInformation();

				return this.installedSDKInformation;
			}
		}

		public SDKInfo GetLatestSDK()
		{
			SDKInfo[] sdks = this.InstalledSDKInformation;
			if (sdks != null && sdks.GetLength(0) > 0)
				return sdks[sdks.GetUpperBound(0)];

			return null;
		}

		private SDKInfo[] GatherInstalledSDKInformation()
		{
			ArrayList installedSDKInfoList = new ArrayList();
			foreach (SDKInfo info in sdksToCheck)
			{
				if (info.IsSDKAvailable)
					installedSDKInfoList.Add(info);
			}

			if (installedSDKInfoList.Count == 0)
				return null;

			SDKInfo[] installedSDKs = new SDKInfo[installedSDKInfoList.Count];
			installedSDKInfoList.CopyTo(installedSDKs);
			Array.Sort(installedSDKs);
			return installedSDKs;
		}

		
	}
}
