using System.IO;
using Xunit;

namespace Program.Tests
{
	public class AssemblyManagerConsoleTests
	{
		static readonly string Exe = Machine.ProgramPath("AssemblyManagerConsole");

		// The stand-in machine's vendor install folder 4.4.0.51 holds Vendor.Grid.dll and
		// Vendor.Tools.dll for framework 2.0 and the Assemblies.ini listing them; it is the
		// working folder of every run.
		static string Vendor(Machine m) { return Path.Combine(m.Dir, "vendor/4.4.0.51"); }
		static string Gac(Machine m, string name) { return Path.Combine(m.Dir, "windows/assembly/mono/gac", name); }
		static string Public(Machine m, string file) { return Path.Combine(m.Dir, "vs8.0/Common7/IDE/PublicAssemblies", file); }
		static string Prebuilt(Machine m, string file) { return Path.Combine(Vendor(m), "PreCompiledAssemblies/4.4.0.51/2.0", file); }

		static string Log(Machine m, string name)
		{
			return File.ReadAllText(Path.Combine(Vendor(m), name));
		}

		[Fact]
		public void InstallThenRemoveThenRemoveAll()
		{
			using (Machine m = new Machine())
			{
				Result r = m.Run(Exe, "/version:4.4.0.51 /install", Vendor(m));
				Assert.Equal(0, r.Code);
				Assert.Contains("Installing All assemblies to GAC...", r.Output);
				Assert.True(File.Exists(Path.Combine(Directory.GetDirectories(Gac(m, "Vendor.Grid"), "4.402.0.51__*")[0], "Vendor.Grid.dll")));
				Assert.True(Directory.Exists(Gac(m, "Vendor.Tools")));
				Assert.True(File.Exists(Public(m, "Vendor.Grid.dll")) && File.Exists(Public(m, "Vendor.Grid.xml")) && File.Exists(Public(m, "Vendor.Tools.dll")));
				Assert.Equal("Vendor.Grid.dll;\nVendor.Tools.dll;\n", Log(m, "Syncfusion.InstalledAssemblies_2005.Log"));
				Assert.Contains("Installing specific assembly status: Successful Studio: 2.0 Assembly: Vendor.Tools.dll", Log(m, "Syncfusion.AssemblyManager_2005.Log"));
				Assert.Contains("is not available on disk Studio: 1.1 Assembly: Vendor.Grid.dll", Log(m, "Syncfusion.AssemblyManager_2003.Log"));

				// /remove asks the cache to drop the recorded assemblies by their full name, which
				// carries the vendor's public key token (GlobalInfo), so the stand-in assemblies
				// signed with another key stay in the cache until /removeall.
				m.Run(Exe, "/version:4.4.0.51 /remove", Vendor(m));
				string log = Log(m, "Syncfusion.AssemblyManager_2005.Log");
				Assert.Contains("Using file version as a filter", log);
				Assert.Contains("Uninstalling specific assembly from the GAC status: Successful Studio: 2.0 Assembly: Vendor.Grid.dll", log);
				Assert.Empty(Directory.GetFiles(Public(m, "")));

				m.Run(Exe, "/removeall", Vendor(m));
				Assert.Contains("Not using file version as a filter", Log(m, "Syncfusion.AssemblyManager_2005.Log"));
				Assert.False(Directory.Exists(Gac(m, "Vendor.Grid")) || Directory.Exists(Gac(m, "Vendor.Tools")));
			}
		}

		[Fact]
		public void UserBuildsAreTakenWherePresentElsePrebuilt()
		{
			using (Machine m = new Machine())
			{
				// A user build of Vendor.Grid in the Debug configuration, signed with the same key.
				string user = Path.Combine(Vendor(m), "UserAssemblies/4.4.0.51/2.0/Debug/Vendor.Grid.dll");
				Directory.CreateDirectory(Path.GetDirectoryName(user));
				Assert.Equal(0, m.Start("mcs", "-t:library -keyfile:key.snk -out:" + Machine.Quote(user) + " a.cs", Vendor(m)).Code);

				// A non-default configuration makes the assembly type Configured.
				Result r = m.Run(Exe, "/version:4.4.0.51 /install /config:Debug", Vendor(m));
				Assert.Contains("Installing Configured assemblies to GAC...", r.Output);
				Assert.Contains("Using user compiled file Vendor.Grid.dll", r.Output);
				Assert.Contains("Using precompiled file Vendor.Tools.dll", r.Output);
				Assert.Equal(File.ReadAllBytes(user), File.ReadAllBytes(Public(m, "Vendor.Grid.dll")));
				Assert.Equal(File.ReadAllBytes(user), File.ReadAllBytes(Directory.GetFiles(Gac(m, "Vendor.Grid"), "*.dll", SearchOption.AllDirectories)[0]));
				Assert.Equal(File.ReadAllBytes(Prebuilt(m, "Vendor.Tools.dll")), File.ReadAllBytes(Public(m, "Vendor.Tools.dll")));

				// /assembly:User without /config looks in the default configuration, which has no
				// user build, and falls back to the prebuilt assembly.
				r = m.Run(Exe, "/version:4.4.0.51 /install /assembly:User", Vendor(m));
				Assert.Contains("Installing User assemblies to GAC...", r.Output);
				Assert.Contains("Using precompiled file Vendor.Grid.dll", r.Output);
				Assert.Equal(File.ReadAllBytes(Prebuilt(m, "Vendor.Grid.dll")), File.ReadAllBytes(Public(m, "Vendor.Grid.dll")));
			}
		}

		[Fact]
		public void BadSwitchOrMissingVersionPrintsUsage()
		{
			using (Machine m = new Machine())
			{
				// A failed run exits with 1, so setup scripts that start it see the failure.
				Result r = m.Run(Exe, "/version:4.4.0.51 /install /assembly:Some", Vendor(m));
				Assert.Equal(1, r.Code);
				Assert.Contains("Error occured: Invalid Assembly Type", r.Output);
				Assert.Contains("Usage: AssemblyManagerConsole", r.Output);

				r = m.Run(Exe, "/install", Vendor(m));
				Assert.Contains("Error occured: Invalid version specified.", r.Output);
				Assert.Contains("Usage: AssemblyManagerConsole", r.Output);
				Assert.False(Directory.Exists(Gac(m, "")));
			}
		}
	}
}
