using System;
using System.Collections;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Represents a snapshot of the installed Visual Studio.NET versions.
	/// </summary>
	public class DevStudioEnvironment
	{
		/// <summary>
		/// An array of DevStudioInfo's we know about, including those that may not be installed.
		/// Note: This needs to be maintained in sorted order, from earliest version to latest!
		/// </summary>		
		public static readonly DevStudioInfo[] StudiosToCheck = 
							new DevStudioInfo[] {	
													new DevStudioOneInfo(),
													new DevStudioOneOneInfo(),
													new WhidbeyInfo()															
												};

		// Cached copy of installed product information from query.
		private DevStudioInfo[] installedStudioInformation;

		/// <summary>
		/// Constructs the environment.
		/// </summary>
		public DevStudioEnvironment()
		{
		}

		/// <summary>
		/// Gets the Visual Studio .NET installations thare are installed,
		/// ordered in increasing version sequence.  If no versions of
		/// Visual Studio are found null is returned.
		/// </summary>
		public DevStudioInfo[] InstalledStudioInformation
		{
			get
			{
				if (installedStudioInformation == null)
				{
					// Stays null when nothing is found, so the registry is queried again on the
					// next read.
					installedStudioInformation = GatherInstalledStudioInformation();
				}
				return installedStudioInformation;
			}
		}

		/// <summary>
		/// Gets the latest installed Visual Studio
		/// </summary>
		/// <returns></returns>
		public DevStudioInfo GetLatestStudio()
		{
			DevStudioInfo[] availableStudios = this.InstalledStudioInformation;
			if (availableStudios != null && availableStudios.GetLength(0) > 0)
			{
				return availableStudios[availableStudios.GetUpperBound(0)];
			}

			return null;
		}
		/// <summary>
		/// Utility function for gathering DevStudio installed information.
		/// </summary>
		/// <returns></returns>
		private DevStudioInfo[] GatherInstalledStudioInformation()
		{
			ArrayList installedStudios = new ArrayList();

			foreach(DevStudioInfo info in StudiosToCheck)
			{
				if(info.IsInstalled)
				{
					installedStudios.Add(info);
				}
			}
			if (installedStudios.Count == 0)
			{
				return null;
			}

			DevStudioInfo[] studios = new DevStudioInfo[installedStudios.Count];
			installedStudios.CopyTo(studios);
			// Uses DevStudioInfo.CompareTo, ordering by framework version.
			Array.Sort(studios);
			return studios;
		}

		public DevStudioInfo GetStudioByDescriptor(string descriptor)
		{
			DevStudioInfo[] studios = this.InstalledStudioInformation;
			if (studios!= null && studios.GetLength(0) > 0)
			{
				foreach(DevStudioInfo studio in studios)
				{
					// Case-insensitive match; descriptor must not be null.
					if (studio.Descriptor.ToLower() == descriptor.ToLower())
					{
						return studio;
					}
				}
			}
			return null;
		}
	}
}
