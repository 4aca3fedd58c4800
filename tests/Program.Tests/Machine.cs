using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Program.Tests
{
	/// <summary>
	/// A temporary folder inside the stand-in machine of stubs/host, where the built programs run
	/// as a user would start them.
	/// </summary>
	public class Machine : IDisposable
	{
		public static readonly string Root = FindRoot();
		public readonly string Dir;
		public readonly string Work;
		public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

		/// <summary>
		/// The machine of the in-process window tests ([Collection("Windows")]), set into this
		/// process's environment: Mono reads the registry's location once a process, so they share it.
		/// </summary>
		public static readonly Lazy<Machine> Desktop = new Lazy<Machine>(() =>
		{
			Machine m = new Machine();
			foreach (KeyValuePair<string, string> pair in m.Env)
				Environment.SetEnvironmentVariable(pair.Key, pair.Value);
			// Mono's file dialogs start in the Desktop folder, which a fresh machine lacks.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			AppDomain.CurrentDomain.ProcessExit += delegate { m.Dispose(); };
			return m;
		});

		public Machine()
		{
			Dir = Path.Combine(Path.GetTempPath(), "machine-" + Guid.NewGuid().ToString("N"));
			Work = Path.Combine(Dir, "work");
			Directory.CreateDirectory(Work);
			Result setup = Start("bash", Quote(Path.Combine(Root, "stubs/host/setup")) + " " + Quote(Dir), Root);
			if (setup.Code != 0)
				throw new Exception("stubs/host/setup failed: " + setup.Output);
			foreach (string line in setup.Output.Split('\n'))
			{
				// Lines of the form: export NAME='value' (PATH keeps "$PATH" at its end).
				if (!line.StartsWith("export ")) continue;
				int eq = line.IndexOf('=');
				string value = line.Substring(eq + 1).Replace(":\"$PATH\"", ":" + Environment.GetEnvironmentVariable("PATH")).Trim('\'');
				Env[line.Substring(7, eq - 7)] = value.Replace("'", "");
			}
		}

		/// <summary>The built program of a part, in the folder named after it: ProgramPath("ReplaceTool").</summary>
		public static string ProgramPath(string name)
		{
			return Path.Combine(Root, name, "bin", Configuration, "net48", name + ".exe");
		}

		/// <summary>Runs a built program under mono in the working folder (or the one given).</summary>
		public Result Run(string exe, string args, string workingDirectory = null)
		{
			return Start("mono", Quote(exe) + " " + args, workingDirectory ?? Work);
		}

		public Result Start(string file, string args, string workingDirectory)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, args);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.WorkingDirectory = workingDirectory;
			foreach (KeyValuePair<string, string> pair in Env)
				info.EnvironmentVariables[pair.Key] = pair.Value;
			using (Process p = Process.Start(info))
			{
				string err = null;
				System.Threading.Thread t = new System.Threading.Thread(() => err = p.StandardError.ReadToEnd());
				t.Start();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				t.Join();
				return new Result { Code = p.ExitCode, Output = output + err };
			}
		}

		public string File(string relative, string text = null)
		{
			string path = Path.Combine(Work, relative);
			if (text != null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				System.IO.File.WriteAllText(path, text);
			}
			return path;
		}

		/// <summary>Copies a folder tree, such as example data, into the machine.</summary>
		public static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				System.IO.File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(from))
				Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		public static string Quote(string s)
		{
			return "\"" + s + "\"";
		}

		public void Dispose()
		{
			try { Directory.Delete(Dir, true); } catch { }
		}

		private static string Configuration
		{
			get { return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name; }
		}

		private static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
			while (!System.IO.File.Exists(Path.Combine(dir, "Program.sln")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}

	public class Result
	{
		public int Code;
		public string Output;
	}
}
