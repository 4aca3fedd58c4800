/*
 * Finds which of the three known Visual Studio versions are installed and returns them in
 * ascending version order. The list is built on the first read of InstalledStudioInformation by
 * asking each entry of the static StudiosToCheck array whether it is installed. The latest-studio
 * lookup and the descriptor lookup both read that cached list, and both return null when nothing
 * is installed.
 */
using System;
using System.Collections;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Provides information on the current studios installed
	/// </summary>
	public class DevStudioEnvironment
	{
		public DevStudioEnvironment()
		{
		}
		
		public DevStudioInfo[] InstalledStudioInformation
		{
			get 
			{
				// A null result looks the same as "not yet gathered", so with no studio installed
				// every read scans again. Each DevStudioInfo caches its own IsInstalled answer, so
				// a repeat scan reads nothing new.
				if(installedStudioInformation == null)
				{
					installedStudioInformation = GatherInstalledStudioInformation();
				}
				return installedStudioInformation;
			}
		}

		/// <summary>
		/// Returns the last Dev Studio after sorting, so
		/// the installed studio with the highest version
		/// </summary>
		public DevStudioInfo  GetLatestStudio()
		{		
			DevStudioInfo[] studios = InstalledStudioInformation;
			if(studios != null && studios.GetLength(0) > 0)
			{
				return studios[studios.GetUpperBound(0)];
			}
			return null;
		}

		/// <summary>
		/// Static and shared, so every DevStudioEnvironment sees the same instances and the install
		/// state they cache.
		/// </summary>
		public static readonly DevStudioInfo[] StudiosToCheck = new DevStudioInfo[] {new DevStudioOneInfo(), new DevStudioOneOneInfo(), new WhidbeyInfo()};

		public DevStudioInfo GetStudioByDescriptor(string descriptor)
        {
            DevStudioInfo[] studios = InstalledStudioInformation;
            if (studios != null && studios.GetLength(0) > 0)
            {
                foreach (DevStudioInfo info in studios)
                {
                    // Matches regardless of case, so "_2005" and "_2005" in any mix of capitals
                    // find the same studio.
                    if (info.Descriptor.ToLower() == descriptor.ToLower())
                    {
                        return info;
                    }
                }
            }

			return null;
		}

		private DevStudioInfo[] GatherInstalledStudioInformation()
		{
			ArrayList availableStudios = new ArrayList();
			foreach (DevStudioInfo devStudioInfo in StudiosToCheck)
			{
				if(devStudioInfo.IsInstalled)
				{
					availableStudios.Add(devStudioInfo);
				}
			}

			if(availableStudios.Count == 0)
			{
				return null;
			}
            else
            {
                DevStudioInfo[] installedStudios = new DevStudioInfo[availableStudios.Count];
                availableStudios.CopyTo(installedStudios);
                // Uses DevStudioInfo.CompareTo (major version, then minor), so 2.0 lands last and
                // GetLatestStudio returns it.
                Array.Sort(installedStudios);
                return installedStudios;
            }
		}

		private DevStudioInfo[] installedStudioInformation;
	}
}
