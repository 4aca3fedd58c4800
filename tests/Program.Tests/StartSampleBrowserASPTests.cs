/*
 * Runs StartSampleBrowserASP, which takes an ASP.NET version and a virtual directory name, and
 * checks the metabase entry it writes and the URL it opens. Metabase reads the machine's text
 * metabase, with one tab-separated path, property and value per line. Opened waits for the file in
 * which the machine's opener records what it was asked to open.
 */
using System.IO;
using System.Threading;
using Xunit;

namespace Program.Tests
{
	public class StartSampleBrowserASPTests
	{
		static readonly string Exe = Machine.ProgramPath("StartSampleBrowserASP");

		static string Metabase(Machine m)
		{
			return File.ReadAllText(Path.Combine(m.Env["SYSTEMROOT"], "system32/inetsrv/metabase.txt"));
		}

		// The opener runs beside the program, which does not wait for it.
		static string Opened(Machine m, string expected)
		{
			string path = Path.Combine(m.Dir, "opened.txt");
			// Polls for up to 5 seconds; an empty string means nothing was opened.
			for (int i = 0; i < 50 && !(File.Exists(path) && File.ReadAllText(path).Contains(expected)); i++)
				Thread.Sleep(100);
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		[Fact]
		public void NoArgumentsRegistersFirstInstalledFrameworkAndOpensBrowser()
		{
			using (Machine m = new Machine())
			{
				// With no arguments, the installed 2.0 framework is picked and the Samples2_0
				// directory is registered.
				Result r = m.Run(Exe, "");
				Assert.Equal(0, r.Code);
				Assert.Contains("W3SVC/1/ROOT/Samples2_0\tAspNetVersion\tv2.0.50727", Metabase(m));
				Assert.Contains("http://localhost/Samples2_0/", Opened(m, "Samples2_0"));
			}
		}

		[Fact]
		public void Version11StartsSampleBuilderBeforeBrowser()
		{
			using (Machine m = new Machine())
			{
				// A shell script under the builder's name appends "builder" to the same record, so
				// its run can be seen; chmod makes the script executable.
				string builder = m.File("StartSampleBuilder.exe", "#!/bin/sh\necho builder >> " + Machine.Quote(Path.Combine(m.Dir, "opened.txt")) + "\n");
				m.Start("chmod", "+x " + Machine.Quote(builder), m.Work);
				Result r = m.Run(Exe, "1.1 Old");
				Assert.Equal(0, r.Code);
				Assert.Contains("W3SVC/1/ROOT/Old\tAspNetVersion\tv1.1.4322", Metabase(m));
				// The browser opens Samples1_1 even though the directory was registered as Old.
				string opened = Opened(m, "Samples1_1");
				Assert.Contains("builder", Opened(m, "builder"));
				Assert.Contains("http://localhost/Samples1_1/", opened);
			}
		}

		[Fact]
		public void FrameworkNotInstalledFailsWithMessageOnConsole()
		{
			using (Machine m = new Machine())
			{
				string exe = m.File("StartSampleBrowserASP.exe");
				File.Copy(Exe, exe);
				// A copy of the program with interactive set to false reports errors on the
				// console instead.
				File.WriteAllText(exe + ".config", File.ReadAllText(Exe + ".config").Replace("\"interactive\" value=\"true\"", "\"interactive\" value=\"false\""));
				// Without aspnet_regiis, the 2.0 framework counts as not installed.
				File.Delete(Path.Combine(m.Env["SYSTEMROOT"], "Microsoft.NET/Framework/v2.0.50727/aspnet_regiis.exe"));
				Result r = m.Run(exe, "2.0 Samples2_0");
				Assert.Equal(1, r.Code);
				Assert.Contains(".NET Framework 2.0 is not installed", r.Output);
				Assert.DoesNotContain("Samples2_0", Metabase(m));
			}
		}

		[Fact]
		public void WrongArgumentCountPrintsUsage()
		{
			using (Machine m = new Machine())
			{
				// One argument instead of two.
				Result r = m.Run(Exe, "1.1");
				Assert.Equal(1, r.Code);
				Assert.Contains("Usage - StartSampleBrowserASP version vdir", r.Output);
			}
		}
	}
}
