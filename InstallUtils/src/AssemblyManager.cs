/*
 * Installs and removes a listed set of assemblies in the GAC and in a development environment's
 * public assemblies folder. Each file goes to GACManager or PublicAssembliesManager inside a
 * Context built with the shared EssentialStudio instance. The names come from Assemblies.ini,
 * split on semicolons and cached after the first read. Each successful GAC install appends the
 * name and a semicolon to that SDK's uninstall log, and a version-filtered uninstall reads that
 * log back with the same parser. Bulk methods catch and log exceptions per assembly, so one bad
 * file does not stop the rest; CloseLog closes both logs.
 */
using	System;
using	System.IO;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Default has the same value as Prebuilt, so any switch case for Prebuilt also handles
	/// Default.
	/// </summary>
	public enum AssemblyType
	{
		User,
		Prebuilt,
		All,
		Configured,
		Default = Prebuilt
	}

    public class AssemblyManager
    {
    	private	EssentialStudio			essentialStudio;
		private	GACManager				gacManager;
		private	PublicAssembliesManager	publicAssembliesManager;
    	/// <summary>
    	/// Stays null until GetAssemblies first reads the list; later calls reuse the cached array.
    	/// </summary>
    	private	string[]				installableAssemblies = null;
    	private	LogManager				actionLog = new LogManager(ActionLogFile);
    	private	LogManager				uninstallLog = new LogManager(UninstallLogFile);

    	private	static	string	AssembliesToInstallList = "Assemblies.ini";
		private	static	string	ActionLogFile = "Syncfusion.AssemblyManager{0}.Log";
		private	static	string	UninstallLogFile = "Syncfusion.InstalledAssemblies{0}.Log";

		public AssemblyManager(string studioVersion)
		{
			essentialStudio = new EssentialStudio(studioVersion);
			gacManager = new GACManager();
			publicAssembliesManager = new PublicAssembliesManager();
		}

		public	void	UninstallAllVersionsFromGAC(SDKInfo sdkInfo)
		{
			UninstallFromGACImpl(sdkInfo, false);
		}

		public	void	UninstallVersionFromGAC(SDKInfo sdkInfo)
		{
			UninstallFromGACImpl(sdkInfo, true);
		}

		/// <summary>
		/// With useFileVersion true, only names recorded in this SDK's uninstall log are removed,
		/// and the Context asks for a version-filtered removal. With false, the full configured
		/// list is used instead.
		/// </summary>
		private	void	UninstallFromGACImpl(SDKInfo sdkInfo, bool useFileVersion)
		{
			string	tag = "Uninstall Syncfusion assemblies from the GAC";
			GetActionLog().Information(sdkInfo, tag, "Started");
			if(useFileVersion)
			{
				GetActionLog().Message("Using file version as a filter", sdkInfo);
			}
			else
			{
				GetActionLog().Message("Not using file version as a filter", sdkInfo);
			}

			string[]	assemblies = GetUninstallableAssemblies(sdkInfo);
			if(!useFileVersion)
			{
				assemblies = GetAssemblies();
			}

			// An exception from one removal is logged, and the loop continues with the next name.
			foreach(string assemblyName in assemblies)
			{
				try
				{
					UninstallOneFromGAC(assemblyName, sdkInfo, useFileVersion);
				}
				catch(Exception exception)
				{
					string	errorTag = "Exception handled";
					GetActionLog().Error(assemblyName, sdkInfo, errorTag, "Failed");
					GetActionLog().Error(assemblyName, sdkInfo, errorTag, exception.Message);
				}
			}

			DeleteUninstallLog(sdkInfo);
			GetActionLog().Information(sdkInfo, tag, "Completed");
		}
		
		/// <summary>
		/// Returns the GACManager result and logs it; exceptions from Remove are not caught here
		/// but by the bulk caller's per-item handler.
		/// </summary>
		public	bool	UninstallOneFromGAC(string assemblyName, SDKInfo sdkInfo, bool useFileVersion)
		{
			string	tag = "Uninstalling specific assembly from the GAC";
			Context	context = new Context(assemblyName, essentialStudio, sdkInfo, useFileVersion);
			bool	success = gacManager.Remove(context);

			if(success)
			{
				GetActionLog().Information(assemblyName, sdkInfo, tag, "Successful");
			}

			else
			{
				GetActionLog().Warning(assemblyName, sdkInfo, tag, "Not successful");
			}

			return success;
		}

		public void InstallAllToGAC(SDKInfo sdkInfo, AssemblyType assemblyType, ConfigType configType)
		{
			string	tag = "Installation of assemblies to the GAC";
			GetActionLog().Information(sdkInfo, tag, "Started");

			// GetAssemblies runs before the per-item try, so an unreadable Assemblies.ini throws
			// out of this method rather than being logged.
			foreach(string assemblyName in GetAssemblies())
			{
				try
				{
					InstallOneToGAC(assemblyName, sdkInfo, assemblyType, configType);
				}
				catch(Exception exception)
				{
					string	errorTag = "Exception handled";
					GetActionLog().Error(assemblyName, sdkInfo, errorTag, "Not Successful");
					GetActionLog().Error(assemblyName, sdkInfo, errorTag, exception.Message);
				}
			}

			GetActionLog().Information(sdkInfo, tag, "Completed");
		}

		public	void	InstallOneToGAC(string dllName, SDKInfo sdkInfo, AssemblyType assemblyType, ConfigType configType)
		{
			string	tag = "Installing specific assembly";
			Context	context = new Context(dllName, essentialStudio, sdkInfo);
			bool	success = gacManager.Install(context, assemblyType, configType);

			if(success)
			{
				// The trailing semicolon matches the separator GetAssembliesImpl splits on, so
				// this log can later be read back as an uninstall list.
				GetUninstallLog().Message(dllName + ";", sdkInfo);
				GetActionLog().Information(dllName, sdkInfo, tag, "Successful");
			}

			else
			{
				GetActionLog().Warning(dllName, sdkInfo, tag, "Not Successful");

				// The installer fills context.Error; it is logged only when non-empty, and only on
				// failure.
				if(context.Error != string.Empty)
				{
					GetActionLog().Warning(dllName, sdkInfo, tag, context.Error);
				}
			}
		}

		public	void	InstallAllToPublicAssemblies(DevStudioInfo targetDevStudio, AssemblyType assemblyType, ConfigType configType)
		{
			string	tag = "Installing assemblies to the Public Assemblies Folder";
			GetActionLog().Information(targetDevStudio, tag, "Started");

			// Checking the folder once up front avoids a per-file exception, because resolving
			// each target path throws when the folder is missing.
			if(!Directory.Exists(targetDevStudio.PublicAssembliesLocation))
			{
				Console.WriteLine("Unable to proceed due to invalid public assemblies location - {0}", targetDevStudio.PublicAssembliesLocation);
				GetActionLog().Error(targetDevStudio, tag, targetDevStudio.PublicAssembliesLocation + ", the public assemblies folder is not accessible or valid");
				return;
			}

			foreach(string dllName in GetAssemblies())
			{
				try
				{
					InstallOneToPublicAssemblies(dllName, targetDevStudio, assemblyType, configType);
				}
				catch(Exception exception)
				{
					string	errorTag = "Exception handled";
					GetActionLog().Error(dllName, targetDevStudio, errorTag, "Not Successful");
					GetActionLog().Error(dllName, targetDevStudio, errorTag, exception.Message);
				}
			}

			GetActionLog().Information(targetDevStudio, tag, "Completed");
		}
			
		public	void	InstallOneToPublicAssemblies(string fileName, DevStudioInfo targetDevStudio, AssemblyType assemblyType, ConfigType configType)
		{
			string	tag = "Installing specific assembly to the Public Assemblies Folder";
			Context context = new Context(fileName, essentialStudio, targetDevStudio);

			bool success = publicAssembliesManager.Install(context, assemblyType, configType);

			if(success)
			{
				GetActionLog().Information(fileName, targetDevStudio, tag, "Successful");
			}
			else
			{
				GetActionLog().Warning(fileName, targetDevStudio, tag, "Not Successful");

				if(context.Error != string.Empty)
				{
					GetActionLog().Warning(fileName, targetDevStudio, tag, context.Error);
				}
			}
		}

		public	void	UninstallAllFromPublicAssemblies(DevStudioInfo targetDevStudio)
		{
			string	tag = "Uninstalling assemblies from the Public Assemblies Folder";
			GetActionLog().Information(targetDevStudio, tag, "Started");

			// Returns before touching any file when the folder is missing; unlike the install
			// path, nothing is written to the console.
			if(!Directory.Exists(targetDevStudio.PublicAssembliesLocation))
			{
				GetActionLog().Error(targetDevStudio, tag, targetDevStudio.PublicAssembliesLocation + " is not accessible or valid");
				return;
			}

			foreach(string dllName in GetAssemblies())
			{
				try
				{
					UninstallOneFromPublicAssemblies(dllName, targetDevStudio);
				}
				catch(Exception exception)
				{
					string	errorTag = "Exception handled";
					GetActionLog().Error(targetDevStudio, errorTag, "Not Successful");
					GetActionLog().Error(targetDevStudio, errorTag, exception.Message);
				}
			}

			GetActionLog().Information(targetDevStudio, tag, "Completed");
		}
			
		/// <summary>
		/// Removal deletes the assembly and any .xml and .pdb companions. A missing assembly yields
		/// the warning below, and context.Error is logged only if the remover set it.
		/// </summary>
		public	void	UninstallOneFromPublicAssemblies(string fileName, DevStudioInfo targetDevStudio)
		{
			string	tag = "Uninstalling specific assembly from the Public Assemblies Folder";
			Context	context = new Context(fileName, essentialStudio, targetDevStudio);

			bool	success = publicAssembliesManager.Remove(context);
			if(success)
			{
				GetActionLog().Information(fileName, targetDevStudio, tag, "Successful");
			}
			else
			{
				GetActionLog().Warning(fileName, targetDevStudio, tag, "Not Successful");

				if(context.Error != string.Empty)
				{
					GetActionLog().Warning(fileName, targetDevStudio, tag, context.Error);
				}
			}
		}

		public	void	CloseLog()
		{
			actionLog.Close();
			uninstallLog.Close();
		}

		private	LogManager	GetActionLog()
		{
			return	actionLog;
		}
		
		private	LogManager	GetUninstallLog()
		{
			return	uninstallLog;
		}

		/// <summary>
		/// The list file name is relative, so it resolves against the process's current directory.
		/// </summary>
		private	string[]	GetAssemblies()
		{
			if(installableAssemblies == null)
			{
				installableAssemblies = GetAssembliesImpl(AssembliesToInstallList);
			}

			return installableAssemblies;
		}

		/// <summary>
		/// Returns an empty array when no uninstall log exists for this target, so a
		/// version-filtered uninstall then removes nothing.
		/// </summary>
		private	string[]	GetUninstallableAssemblies(IInfoBase info)
		{
			string	uninstallLogFile = GetUninstallLog().GetFileNameFor(info);

			if(!File.Exists(uninstallLogFile))
			{
				return new string[0];
			}

			return	GetAssembliesImpl(uninstallLogFile);
		}

		private	void	DeleteUninstallLog(IInfoBase info)
		{
		}

		/// <summary>
		/// Reads the whole file, splits it on semicolons, trims each token and drops blanks. For
		/// example, a file holding A;B; ;C; splits into five tokens and returns A, B and C. An
		/// empty file yields an empty array.
		/// </summary>
		private	string[]	GetAssembliesImpl(string listName)
		{
			string	contents = string.Empty;
			
			using(StreamReader sr = new StreamReader(listName))
			{
				contents = sr.ReadToEnd();
			}
			
			if(contents != string.Empty)
			{
				contents.Trim();
				string[] tokens = contents.Split(';');

				if(tokens.GetLength(0) > 0)
				{
					// Sized for every token; blanks leave unused slots, which the copy into result
					// trims away.
					string[] assemblies = new string[tokens.GetLength(0)];
					int	i = 0;
					foreach(string token in tokens)
					{
						string assemblyname = token.Trim();
						if(assemblyname != "")
						{
							assemblies[i++] = assemblyname;
						}
					}
					string[] result = new string[i];
					Array.Copy(assemblies, result, i);
					return	result;
				}

				return	null;
			}
			return new string[0];
		}
    }
}
