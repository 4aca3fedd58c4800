/*
 * Works out which framework version and virtual directory to use, runs that framework's
 * registration tool against the directory, and on success opens the sample browser in the
 * desktop's URL opener. With no arguments it takes the preferred framework from
 * FrameworkCollection and builds the directory from the "vdirdefaultformat" setting; with two
 * arguments both come from the command line. Any other argument count, a framework that is unknown
 * or not installed, or a registration failure ends the run without a browser. The process exit
 * code is the registration tool's exit code, or 1 on any earlier failure or exception.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;


namespace Syncfusion.Install.Utils
{
	class Application
	{
		[STAThread]
		static int Main(string[] args)
		{
			// Any path that returns before registration runs, or fails with an exception, exits
			// with 1.
			int retval = DefaultErrorCode;

			try
			{
				FrameworkCollection frameworks = new FrameworkCollection();
				string frameworkVersion = string.Empty;
				string vdirectory = string.Empty;

				if(args.GetLength(0) == 0)
				{
					// This is empty when no listed framework is installed, and the lookup below
					// then finds nothing and reports it as not installed.
					frameworkVersion = frameworks.PreferredFramework;
					string vdirdefaultformat = ConfigurationSettings.AppSettings["vdirdefaultformat"];

					// Format the vdirformat to create the actual vdirectory - replace the first occurence of {0}
					// with the URL format of the version
					vdirectory = string.Format(vdirdefaultformat, ToUrlVersionFormat(frameworkVersion));
				}
				else if(args.GetLength(0) == 2)
				{
					frameworkVersion = args[0];
					vdirectory = args[1];
				}
				// incorrect usage
				else
				{
					TraceUsage();
					return DefaultErrorCode;
				}

				// Keys are Major.Minor, so a version argument must look like "1.1"; "1.1.4322"
				// finds no entry.
				Framework currentFramework = frameworks[frameworkVersion];
				if(currentFramework == null || !currentFramework.IsInstalled())
				{
					TraceFrameworkNotInstalled(frameworkVersion);
					return DefaultErrorCode;
				}

				// The tool's exit code becomes the program's exit code; only zero opens the
				// browser.
				retval = currentFramework.RegisterVirtualDirectory(vdirectory);
				if(retval == 0)
				{
					DisplaySampleBrowser(frameworkVersion);
				}
				else
				{
					TraceIISConfigProblem();
				}
			}
			catch(Exception exception)
			{
				// Missing settings and failures to start a process end up here.
				Console.WriteLine("Unexpected error occured. Details - {0}.", exception.Message);
				retval = DefaultErrorCode;
			}

			return retval;
		}

		private static void DisplaySampleBrowser(string version)
		{
			// open the url
			string urlformat = ConfigurationSettings.AppSettings["samplebrowserpathformat"];
			if(urlformat != null)
			{
				// Only version 1.1 also starts the sample builder, and it is started before the
				// URL is opened.
				if(version=="1.1")
					StartSampleBuilder();
				// Version "1.1" becomes "1_1", so a format of "Samples/{0}" would yield
				// "Samples/1_1".
				string url = string.Format(urlformat, ToUrlVersionFormat(version));

				// Mono's shell-execute of a URL never reaches the desktop's opener: name it.
				ProcessStartInfo startinfo = new ProcessStartInfo("xdg-open", "\"" + url + "\"");
				startinfo.UseShellExecute = true;
				Process.Start(startinfo);
			}
		}

		private static string ToUrlVersionFormat(string version)
		{
			return version.Replace(".", "_");
		}

		private static void StartSampleBuilder()
		{
			Process.Start("StartSampleBuilder.exe");
		}

		private static bool IsInteractive()
		{
			bool interactiveFlag = true;

			// A missing or unparsable "interactive" setting counts as interactive, so messages
			// default to a message box.
			string interactive = ConfigurationSettings.AppSettings["interactive"];
			if(interactive != null)
			{
				try
				{
					interactiveFlag = bool.Parse(interactive);
				}
				catch(Exception)
				{
					interactiveFlag = true;
				}
			}

			return interactiveFlag;
		}

		private static void TraceFrameworkNotInstalled(string version)
		{
			string mesg = string.Format(".NET Framework {0} is not installed. You need to have .NET Framework {0} installed to view this version of the samples.", version);
			if(IsInteractive())
			{
				MessageBox.Show(mesg, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				Console.WriteLine(mesg);
			}
		}

		private static void TraceIISConfigProblem()
		{
			string mesg = string.Format(@"IIS does not appear to be properly configured with the required Syncfusion Virtual Directories. Please run Troubleshooting\Reconfigure IIS from the Syncfusion program menu.");
			if(IsInteractive())
			{
				MessageBox.Show(mesg, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				Console.WriteLine(mesg);
			}
		}

		private static void TraceUsage()
		{
			Console.WriteLine("Usage - StartSampleBrowserASP version vdir");
			Console.WriteLine("where version is the .NET framework version to switch to in the form Major.Minor (example - 1.1)");
			Console.WriteLine("where vdir is the virtual directory to be switched to the specified framework - from the root");
		}

		/// <summary>
		/// Title used on both message boxes.
		/// </summary>
		private static string Caption = "Syncfusion Essential Studio";
		private static int DefaultErrorCode = 1;
	}
}
