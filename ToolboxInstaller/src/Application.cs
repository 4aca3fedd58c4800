/*
 * Console entry point that adds or removes Essential Studio assemblies in the Visual Studio 2005
 * toolbox. Main reads a version and an optional "uninstall" flag, builds an EssentialStudio from
 * the version, and finds the installed studio whose descriptor matches "_2005". It then checks
 * that assemblies.ini exists and registers this class as the OLE message filter. Next it passes
 * the ini file to one installer for full Visual Studio, or to three Express installers (C#, VB,
 * Web). Dispose revokes the filter, and the finalizer also calls Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Syncfusion.Install.Utils
{
	#region IOleMessageFilter
	/// <summary>
	/// PreserveSig keeps each method's int result as the raw COM return code instead of turning it
	/// into an exception.
	/// </summary>
	[ComImportAttribute()]
	[GuidAttribute("00000016-0000-0000-C000-000000000046")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IOleMessageFilter
	{
		[PreserveSig]
		int HandleInComingCall(
			int dwCallType, 
			IntPtr hTaskCaller, 
			int dwTickCount, 
			IntPtr lpInterfaceInfo
			);

		[PreserveSig]
		int RetryRejectedCall(
			IntPtr hTaskCallee, 
			int dwTickCount, 
			int dwRejectType
			);

		[PreserveSig]
		int MessagePending(
			IntPtr hTaskCallee, 
			int dwTickCount, 
			int dwPendingType
			);
	}
	#endregion

	/// <summary>
	/// Application implements IOleMessageFilter
	/// </summary>
	public class Application :IOleMessageFilter
	{
        /// <summary>
        /// GetStudioByDescriptor compares this against each installed studio's Descriptor, ignoring
        /// case.
        /// </summary>
        static string Descriptor = "_2005";

		#region Native methods
		/// <summary>
		/// Registers a message filter with OLE
		/// </summary>
		[DllImport("ole32.dll", EntryPoint="CoRegisterMessageFilter")]
		static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);
		#endregion

		#region Destructor
		/// <summary>
		/// Dispose calls SuppressFinalize, so this runs only for an instance whose Dispose was
		/// never called.
		/// </summary>
		~Application()
		{
			Dispose();
		}
		#endregion

		#region Main Entry point
		//The main entry point for the application.
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				bool uninstall = false;
				// The version must come first; a second argument is optional, and anything more is
				// rejected.
				if (args.GetLength(0) != 1 && args.GetLength(0) != 2)
				{
					Console.WriteLine("Invalid arguments");
					TraceUsage();
					return;
				}

				//	Check to see if we need to uninstall or install
				if (args.GetLength(0) == 2)
				{
					// Any second argument other than "uninstall" in any case means install; for
					// example "UNINSTALL" gives true, while "remove" gives false.
					uninstall = (args[1].ToLower() == "uninstall");
				}

				EssentialStudio studioInfo = null;
				try
				{
					// The version string goes to System.Version, so text such as "abc" throws and
					// ends here with the usage message.
					studioInfo = new EssentialStudio(args[0]);
				}
				catch(Exception)
				{
					Console.WriteLine("Version specified is not valid");
					TraceUsage();
					return;
				}

				// Get the Visual Studio 2005 installation
				DevStudioEnvironment studioEnvironemnt = new DevStudioEnvironment();
				DevStudioInfo devStudio = studioEnvironemnt.GetStudioByDescriptor(Application.Descriptor);
				

				// No devStudio installed.
				if (devStudio == null)
				{
					Console.WriteLine("Visual Studio {0} is not installed", Application.Descriptor);
					return;
				}
				
				string sectionName = "Syncfusion";
				string assembliesFile = "assemblies";
                string assembliesFilePath = string.Format("{0}.ini", assembliesFile);
				// The path is relative, so the ini file is looked up in the current working
				// directory.
				if (!File.Exists(assembliesFilePath))
				{
					Console.WriteLine("Error - Unable to locate Toolbox ini file, {0}.", 
						assembliesFilePath);
					return;
				}

				Console.WriteLine("Processing tabs for Visual Studio.NET - {0}...", 
						devStudio.ToShortString());

				// The filter is registered before any installer runs, so COM calls rejected while
				// the callee is busy go through RetryRejectedCall.
				Application app = new Application();
				
				// Register the message filter
				app.Initialize();

				#region Actual processing
				// This may be a Studio.. check if it is express and call appropriate process
				ToolBoxInstaller itc = null;
				// Every Express installer reads the same ini section, and itc is left pointing at
				// the Web installer, so the log file named below is that one's.
				if (devStudio.IsExpress)
				{
					#region Express Code
					
					itc = ToolBoxInstallerFactory.GetExpressInstaller(devStudio, studioInfo, ExpressVersion.CSharp);
					itc.ProcessIniFile(sectionName, assembliesFilePath, uninstall);

					itc = ToolBoxInstallerFactory.GetExpressInstaller(devStudio, studioInfo, ExpressVersion.VisualBasic);
					itc.ProcessIniFile(sectionName, assembliesFilePath, uninstall);

					itc = ToolBoxInstallerFactory.GetExpressInstaller(devStudio, studioInfo, ExpressVersion.Web);
					itc.ProcessIniFile(sectionName, assembliesFilePath, uninstall);
					#endregion
				}
				else
				{
					#region Regular Visual Studio
					itc = ToolBoxInstallerFactory.GetInstaller(devStudio, studioInfo);
					if (itc == null)
					{
						Console.WriteLine("Unable to initialize Toolbox installer for Visual Studio.NET - {0}...", 
							devStudio.ToShortString());
						return;
					}
					
					itc.ProcessIniFile(sectionName, assembliesFilePath, uninstall);
					#endregion
				}
				#endregion

				Console.WriteLine("Operation completed for Visual Studio.NET - {0}. Please check log file {1} for details.", 
					devStudio.ToShortString(), itc.GetLogFileName());
				
				// Destory the IOleMessageFilter
				app.Dispose();
				// Forcing collection and waiting for finalizers lets pending finalizers run before
				// Main returns.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Unknown processing error occured - {0}", ex.Message);
				return;
			}
		}

		#endregion

		#region IOleMessageFilter Members

		public int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
		{		
			// Returning 0 accepts every incoming call.
			return 0;
		}

		public void Initialize()
		{
			IOleMessageFilter oldMessageFilter;
			try
			{
				// The previous filter is not kept, and Dispose registers null rather than
				// restoring it.
				CoRegisterMessageFilter(this,out oldMessageFilter);
			}
			catch (DllNotFoundException)
			{
				// No OLE on this machine, so there are no calls to filter.
			}
		}

		public int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
		{
			// PENDINGMSG_WAITDEFPROCESS
			return 2;
		}
	
		/// <summary>
		/// A -1 result makes the rejected call fail instead of retrying it.
		/// </summary>
		public int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
		{
			// SERVERCALL_RETRYLATER
			if (dwRejectType == 2)
			{
				// Retry the call after 50 milliseconds.
				return 50;
			}
			else
			{
				// Cancel the call.
				return -1;
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Calls the CoRegisterMessageFilter with Null to destory the previous
		/// registered IOleMessage Interface.  This method should be called before
		/// the application exits.
		/// </summary>
		public void Dispose()
		{
			// Errors are swallowed, so a repeat call from the finalizer cannot throw.
			try
			{
				System.GC.SuppressFinalize(this);
				IOleMessageFilter oldMessageFilter;
				// Passing null removes this object as the registered filter.
				CoRegisterMessageFilter(null,out oldMessageFilter);
			}
			catch
			{
			}
		}



		#endregion


		
		/// <summary>
		/// Printed for a wrong argument count and for a version string that cannot be parsed.
		/// </summary>
		private static void TraceUsage()
		{
			Console.WriteLine("Usage: ToolboxInstaller version [uninstall]");
			Console.WriteLine("Example: ToolboxInstaller 4.1.0.0");
            Console.WriteLine("Version denotes version of Syncfusion Assemblies to be installed.");
            Console.WriteLine("Copyright, Syncfusion, Inc 2001 - 2005.");
		}
	}
}
