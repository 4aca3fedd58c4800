/*
 * Runs from the command line on one path (a project file or a folder) plus an optional mode
 * argument, passes the path to Enabler, runs DoIt, and reports where the log files are. The exit
 * code is 0 on success and -1 on a wrong argument count or a failed run.
 */
namespace EnableLicensing
{
	using System;
	using System.Security ;
	using System.Security.Permissions ;
	using Microsoft.Win32 ;

	class Application
	{
		
		[STAThread]
		static int Main(string[] args)
		{
			// Only one or two arguments are accepted; any other count prints usage and exits with
			// -1.
			if (args.GetLength(0) != 1 && args.GetLength(0) != 2)
			{
				DisplayUsage() ;
				return -1 ;
			}

			bool silent = false ;
			if (args.GetLength(0) == 2)
			{
				string silentStr = args[1] ;
				// This is a case-insensitive substring match, so "/silent" or "-SILENT" both turn
				// on silent mode.
				if (silentStr.ToLower().IndexOf("silent") != -1)
				{
					silent = true ;
				}
			}
			
			if (!silent)
			{
				Console.WriteLine("Processing files. Please wait...") ;
			}
			Enabler enabler = new Enabler(args[0]) ;
			bool result = enabler.DoIt() ;

			//this will return OS dependent path on which where log files are created
			string logfilesPath = enabler.GetLogFilesPath() ;
			string displayMsg = string.Empty;

			if (result)
				displayMsg = string.Format("Operation completed. Details are logged in log (.log) files available under {0}", logfilesPath) ;
			else
				displayMsg = string.Format("At least one operation failed. Details are logged in log (.log) files available under {0}", logfilesPath) ;
			
			if (!silent)
			{
				Console.WriteLine(displayMsg);
			}
			else
			{
				// In silent mode the output is only the bare log path, with no trailing newline.
				Console.Write(logfilesPath);
			}
			
			if (result == false)
			{
				return -1 ;
			}
			return 0 ;
		}

		private static void DisplayUsage()
		{
			Console.WriteLine( "Usage:" ) ;
			Console.WriteLine( "EnableLicensingConsole csproj file|vbproj file|folder with project files (will be recursed)" ) ;
			Console.WriteLine( "Copyright, Syncfusion., Inc 2001-2005" ) ;
			return ;
		}
	}
}
