/*
 * Runs the toolbox installer with HOME and TMPDIR inside the test machine and an assemblies.ini
 * that lists the files to install. It then reads the text files in the IDE folder: toolbox.txt
 * shows the resulting toolbox tabs, and commands.txt shows the automation commands sent to the
 * IDE. The cases cover an install followed by a reinstall into the vendor tab, an uninstall, the
 * express edition path and a bad argument count.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
	public class ToolboxInstallerTests
	{
		static readonly string Exe = Machine.ProgramPath("ToolboxInstaller");
		/// <summary>
		/// Relative folder under the install folder where the listed assemblies are looked for; the
		/// tests join it after vendor/&lt;version&gt; or after the folder that installfolder.ini
		/// names.
		/// </summary>
		const string Assemblies = "PreCompiledAssemblies\\4.4.0.51\\2.0\\";

		// The user's documents (HOME) and temporary files stay inside the stand-in machine.
		static Result Run(Machine m, string assemblies, string args)
		{
			m.Env["HOME"] = Path.Combine(m.Dir, "home");
			m.Env["TMPDIR"] = m.Dir;
			// Run rewrites assemblies.ini on every call, so each run sees only the list it is
			// given.
			m.File("assemblies.ini", assemblies);
			return m.Run(Exe, args);
		}

		/// <summary>
		/// Returns "" when the file is absent, so a test can assert that nothing was written.
		/// </summary>
		static string Ide(Machine m, string file)
		{
			string path = Path.Combine(m.Dir, "vs8.0/Common7/IDE", file);
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		[Fact]
		public void InstallsListedAssembliesIntoNewTabThroughAutomation()
		{
			using (Machine m = new Machine())
			{
				string vendor = Path.Combine(m.Dir, "vendor/4.4.0.51") + "\\" + Assemblies;
				// Seeds an existing toolbox with a General tab and an older vendor tab; the
				// install must keep General and replace the older tab.
				File.WriteAllText(Path.Combine(m.Dir, "vs8.0/Common7/IDE/toolbox.txt"), "General\n\tPointer\tnone\nSyncfusion Old\n\tMyUserControl\told.dll\n");
				// The second entry ends with ';', yet the expected toolbox lists it as
				// Vendor.Tools.dll, so the trailing semicolon must be dropped.
				Result r = Run(m, "Vendor.Grid.dll\nVendor.Tools.dll;\n", "4.4.0.51");
				Assert.Contains("Operation completed", r.Output);
				Assert.Equal("General\n\tPointer\tnone\nSyncfusion\n\tMyUserControl\t" + vendor + "Vendor.Grid.dll\n\tMyUserControl\t" + vendor + "Vendor.Tools.dll\n", Ide(m, "toolbox.txt"));
				string commands = Ide(m, "commands.txt");
				Assert.Contains("CSharp/WindowsApplication.zip", commands);
				Assert.Contains("CSharp/WebApplication.zip", commands);
				// The command list must end with the install command, then Close, then Quit, in
				// that order.
				Assert.EndsWith("Tools.InstallCommunityControls\nClose\nQuit\n", commands);

				// A second run replaces the tab of the first.
				Run(m, "Vendor.Tools.dll\n", "4.4.0.51");
				Assert.Equal("General\n\tPointer\tnone\nSyncfusion\n\tMyUserControl\t" + vendor + "Vendor.Tools.dll\n", Ide(m, "toolbox.txt"));
			}
		}

		[Fact]
		public void UninstallRemovesTabAndControlsAndAddsNothing()
		{
			using (Machine m = new Machine())
			{
				File.WriteAllText(Path.Combine(m.Dir, "vs8.0/Common7/IDE/toolbox.txt"), "Syncfusion\n\tMyUserControl\told.dll\n");
				string controls = Path.Combine(m.Dir, "home/Visual Studio 2005/Controls/Syncfusion");
				Directory.CreateDirectory(controls);
				// Passes UNINSTALL in upper case, although the usage text spells it in lower case.
				Result r = Run(m, "Vendor.Grid.dll\n", "4.4.0.51 UNINSTALL");
				Assert.Contains("Operation completed", r.Output);
				Assert.Equal("", Ide(m, "toolbox.txt"));
				Assert.False(Directory.Exists(controls));
				// An uninstall sends only Close and Quit, with no template or install command.
				Assert.Equal("Close\nQuit\n", Ide(m, "commands.txt"));
			}
		}

		[Fact]
		public void ExpressEditionGetsControlsFolderAndInstallCommand()
		{
			using (Machine m = new Machine())
			{
				// Without the full edition's devenv.exe only the C# Express edition is found. The
				// assemblies come from the folder that installfolder.ini names.
				File.Delete(Path.Combine(m.Dir, "vs8.0/Common7/IDE/devenv.exe"));
				// The assembly exists only under the folder that installfolder.ini names, so
				// reading "grid" back from Controls proves that this folder was used.
				m.File("other/" + Assemblies.Replace('\\', '/') + "Vendor.Grid.dll", "grid");
				m.File("installfolder.ini", m.File("other") + "\n");
				Result r = Run(m, "Vendor.Grid.dll\n", "4.4.0.51");
				Assert.Contains("Operation completed", r.Output);
				Assert.Equal("grid", File.ReadAllText(Path.Combine(m.Dir, "home/Visual Studio 2005/Controls/Syncfusion/Vendor.Grid.dll")));
				// Express edition commands go to its own IDE folder as a /command line, while the
				// full edition's toolbox stays empty.
				Assert.Equal("/command Tools.InstallCommunityControls\n", File.ReadAllText(Path.Combine(m.Dir, "vcsexpress8.0/Common7/IDE/commands.txt")));
				Assert.Equal("", Ide(m, "toolbox.txt"));
			}
		}

		[Fact]
		public void WrongArgumentCountPrintsUsage()
		{
			using (Machine m = new Machine())
			{
				// Three arguments exceed the "version [uninstall]" form, and an empty commands.txt
				// shows the IDE is never driven.
				Result r = Run(m, "Vendor.Grid.dll\n", "4.4.0.51 uninstall more");
				Assert.Contains("Usage: ToolboxInstaller version [uninstall]", r.Output);
				Assert.Equal("", Ide(m, "commands.txt"));
			}
		}
	}
}
