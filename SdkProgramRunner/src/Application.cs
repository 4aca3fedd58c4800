/*
 * Runs a program for each installed .NET Framework SDK version, one after another, and passes on
 * this program's own arguments. Main gets the installed SDKs from SDKEnvironment in ascending
 * version order. For each one it looks for a directory named by the short version string, such as
 * "1.1", relative to the current directory. It starts the first .exe that Directory.GetFiles
 * returns there. StartProcess blocks until each child exits.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using Syncfusion.Install.Utils;

	/// <summary>
	/// Summary description for Application.
	/// </summary>
	class Application
	{
		[STAThread]
		static void Main(string[] args)
		{
			SDKEnvironment sdkEnv = new SDKEnvironment();
			SDKInfo[] sdks = sdkEnv.InstalledSDKInformation;
			if ( sdks != null )
			{
				foreach( SDKInfo sdk in sdks )
				{
					string path = sdk.ToShortString();

					if ( Directory.Exists( path ) )
					{
						string[] exePaths = Directory.GetFiles( path, @"*.exe" );
						if ( exePaths != null && exePaths.GetLength( 0 ) > 0 )
						{
							string exePath = exePaths[0];
							Console.WriteLine( "Running {0}", exePath );
							StartProcess( exePath, JoinArguments( args ) );
						}
					}
				}
			}
		}

		private static string JoinArguments(string[] args)
		{
			string[] quoted = new string[args.Length];
			for ( int i = 0; i < args.Length; i++ )
			{
				quoted[i] = QuoteArgument( args[i] );
			}

			return string.Join( " ", quoted );
		}

		private static string QuoteArgument(string arg)
		{
			if ( arg == null )
			{
				return string.Empty;
			}

			// An argument with no space, tab or quote passes unchanged, so C:\dir\ stays as it is.
			// An empty argument falls through and becomes "", so it still counts as one argument.
			if ( arg.Length > 0 && arg.IndexOfAny( new char[] { ' ', '\t', '"' } ) < 0 )
			{
				return arg;
			}

			StringBuilder builder = new StringBuilder( "\"" );
			int backslashes = 0;
			foreach( char ch in arg )
			{
				if ( ch == '\\' )
				{
					backslashes++;
					continue;
				}

				if ( ch == '"' )
				{
					// Backslashes before a quote are doubled and one more escapes the quote
					// itself, so a\"b becomes a\\\"b inside the quotes.
					builder.Append( '\\', backslashes * 2 + 1 );
				}
				else
				{
					builder.Append( '\\', backslashes );
				}

				backslashes = 0;
				builder.Append( ch );
			}

			// Trailing backslashes are doubled so they don't escape the closing quote: a b\
			// becomes "a b\\".
			builder.Append( '\\', backslashes * 2 );
			builder.Append( '"' );
			return builder.ToString();
		}

		private static void StartProcess(string exePath, string args)
		{
			try
			{
				//Create process
				Process pProcess = new Process();

				//exePath is path and file name of command to run
				pProcess.StartInfo.FileName = Path.GetFullPath( exePath );

				pProcess.StartInfo.Arguments = args;

				//Set the working directory of the process
				pProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName( exePath );

				pProcess.StartInfo.UseShellExecute = false;
				
				pProcess.StartInfo.CreateNoWindow = true;
				pProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

				//Start the process
				pProcess.Start();

				//Now, wait for the process to terminate
				pProcess.WaitForExit();
				pProcess.Close();
			}
			catch( Exception e )
			{
				// A program that cannot be started is reported, and the run exits with 1.
				Console.WriteLine( "Unable to run {0}: {1}", exePath, e.Message );
				// The loop in Main still goes on to later SDKs, and a child's own exit code is not
				// passed on.
				Environment.ExitCode = 1;
			}
		}
	}
}
