/*
 * Detects which of three known Visual Studio releases are installed and returns them sorted by
 * version, oldest first. The studio objects are static and shared, so each one's installed check
 * runs once per process however many environments are created.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
	public class DevStudioEnvironment
	{
		/// <summary>
		/// Order here does not affect results, because the gathered list is sorted by major and
		/// then minor version.
		/// </summary>
		public static readonly DevStudioInfo[] StudiosToCheck = new DevStudioInfo[]
			{	
				new DevStudioOneInfo(),
				new DevStudioOneOneInfo(),
				new WhidbeyInfo()
			};
         
		public DevStudioEnvironment()
		{
		}

		private DevStudioInfo[] installedStudioInformation;

		public DevStudioInfo[] InstalledStudioInformation
		{
			get
			{
				// The gatherer returns null when nothing is installed, and null is not cached, so
				// the gathering runs again on each access.
				if (this.installedStudioInformation == null)
					this.installedStudioInformation = this.GatherInstalledStudioInformation();

				return this.installedStudioInformation;
			}
		}

		public DevStudioInfo GetLatestStudio()
		{
			DevStudioInfo[] studios = this.InstalledStudioInformation;
			if (studios != null && studios.GetLength(0) > 0)
				return studios[studios.GetUpperBound(0)];

			return null;
		}

		public DevStudioInfo GetStudioByDescriptor(string descriptor)
		{
			DevStudioInfo[] studios = this.InstalledStudioInformation;
			if (studios != null && studios.GetLength(0) > 0)
			{
				foreach (DevStudioInfo si in studios)
				{
					// The match ignores case, and a null descriptor throws.
					if (si.Descriptor.ToLower() == descriptor.ToLower())
						return si;
				}
			}

			return null;

		}

		private DevStudioInfo[] GatherInstalledStudioInformation()
		{
			ArrayList installedStudioList = new ArrayList();
			foreach (DevStudioInfo dsi in StudiosToCheck)
			{
				if (dsi.IsInstalled)
					installedStudioList.Add(dsi);
			}

			if (installedStudioList.Count == 0)
				return null;

			DevStudioInfo[] installedStudios = new DevStudioInfo[installedStudioList.Count];
			installedStudioList.CopyTo(installedStudios);
			Array.Sort(installedStudios);
			return installedStudios;
		}

	}
}
