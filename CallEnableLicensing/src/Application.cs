using System;
using System.Windows.Forms;
using System.Diagnostics;

using System.Runtime.CompilerServices;

namespace CallEnableLicensing
{
	/// <summary>
	/// Entry point: takes exactly one argument, a folder path, and runs the enabler on the project
	/// folder found above it.
	/// </summary>
	class Application
	{
		

		static string ApplicationName = "Syncfusion Licensing Enabler";
		static string LicensingEnablerExeName = "EnableLicensingConsole.exe";

        [STAThread]
		static void Main(string[] args)
		{			
			if (args.GetLength(0) != 1)
			{
				TraceUsage();
				return;
			}


			string projectPath = args[0];
			string actualPath = projectPath;

			PathSniffer ps = new PathSniffer();
		
			// If no parent folder holds a project file, the given path is passed on unchanged.
			if ( ps.TryGetPath(projectPath, out actualPath) )
			{
				CallLicensingEnabler(actualPath);
			}
			else
			{
				CallLicensingEnabler(projectPath);
			}
		}

		 static void CallLicensingEnabler(string path)
		{
			// The console is started from this program's own folder, where it is installed beside it.
			ProcessStartInfo processInfo = new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LicensingEnablerExeName));
			processInfo.CreateNoWindow = true;
			processInfo.UseShellExecute = false;
			// Output is redirected and read to its end, so a tool that writes a lot cannot block on
			// a full pipe.
			processInfo.RedirectStandardOutput = true;
			// Trailing backslashes are doubled so they do not escape the closing quote.
			processInfo.Arguments = string.Format("\"{0}\" {1}", System.Text.RegularExpressions.Regex.Replace(path, @"(\\+)$", "$1$1"), "silent");
			Process proc = new Process();
			proc.StartInfo = processInfo;
			proc.Start();
			proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();

			// Only exit code 0 counts as success; any other code shows the failure text.
			if (proc.ExitCode == 0)
			{
				MessageForm mf = new MessageForm(ApplicationName, "message.rtf");
				mf.ShowInTaskbar = true;
				mf.ShowDialog();
			}
			else
			{				

				MessageForm mf = new MessageForm(ApplicationName, "failed.rtf");
				mf.ShowInTaskbar = true;
				mf.ShowDialog();
			}

		}

        static void TraceUsage()
        {
            MessageBox.Show("Invalid usage", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

	}
}
