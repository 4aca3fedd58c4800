/*
 * Runs the built BuildManagerConsole on a copy of the example studio tree and checks what it
 * builds, copies and logs. Each test lays out the tree with Studio, which may add dependency
 * entries to the program's appSettings. Run then passes five arguments: IDE version, product (or
 * all), product type, configuration, and a True/False flag that takes dependencies from the
 * precompiled assemblies instead of building them. Results are read from the console output, the
 * UserAssemblies and PublicAssemblies folders, and the log files written in the program's folder.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
	public class BuildManagerConsoleTests
	{
		static readonly string Exe = Machine.ProgramPath("BuildManagerConsole");

		/// <summary>
		/// Lays out the example studio tree (examples/BuildManagerConsole) in the machine with the built program two
		/// levels below its root, optionally with more appSettings; returns the program's folder.
		/// </summary>
		public static string Studio(Machine m, string settings = "")
		{
			// The copy must succeed with exit code 0 before anything else is laid out.
			Assert.Equal(0, m.Start("cp", "-r " + Machine.Quote(Path.Combine(Machine.Root, "examples/BuildManagerConsole/3.2")) + " .", m.Work).Code);
			string dir = m.File("3.2/Utilities/BuildManager");
			Directory.CreateDirectory(dir);
			// Every file of the build output folder is copied, so the program runs beside its
			// config and any libraries it loads.
			foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Exe)))
				File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
			string config = Path.Combine(dir, "BuildManagerConsole.exe.config");
			// Settings go in just before the closing appSettings tag; with the default empty
			// string, the config is written back unchanged.
			File.WriteAllText(config, File.ReadAllText(config).Replace("</appSettings>", settings + "</appSettings>"));
			return dir;
		}

		/// <summary>
		/// The key is product.type and the value lists the products it needs; here Grid.Windows
		/// needs Shared.Base.
		/// </summary>
		const string GridNeedsShared = "<add key=\"Grid.Windows\" value=\"Shared.Base\" />";

		static Result Run(Machine m, string dir, string args)
		{
			// The program's folder is also its working folder, which is where the tests look for
			// its logs.
			return m.Run(Path.Combine(dir, "BuildManagerConsole.exe"), args, dir);
		}

		static string Public(Machine m, string dll)
		{
			// PublicAssemblies lies under the machine's folder, not under the studio copy in the
			// work folder.
			return Path.Combine(m.Dir, "vs8.0/Common7/IDE/PublicAssemblies", dll);
		}

		[Fact]
		public void BuildsProductAndListedDependencyIntoUserAndPublicFolders()
		{
			using (Machine m = new Machine())
			{
				string dir = Studio(m, GridNeedsShared);
				// A file left in UserAssemblies must be gone after the build.
				string stale = m.File("3.2/UserAssemblies/old.dll", "old");
				Result r = Run(m, dir, "VS.NET2.0 Grid Windows Debug False");
				Assert.Contains("Syncfusion.Shared.Base_2005.sln Built Successfully", r.Output);
				Assert.Contains("Syncfusion.Grid.Windows_2005.sln Built Successfully", r.Output);
				Assert.False(File.Exists(stale));
				foreach (string dll in new[] { "Syncfusion.Grid.Windows.dll", "Syncfusion.Shared.Base.dll" })
				{
					// Outputs land in UserAssemblies/<studio version>/<framework>/<configuration>,
					// here 3.2/2.0/Debug.
					Assert.True(File.Exists(m.File("3.2/UserAssemblies/3.2/2.0/Debug/" + dll)), dll);
					Assert.True(File.Exists(Public(m, dll)), dll);
				}
				Assert.Contains("Build succeeded", File.ReadAllText(Path.Combine(dir, "build_manager__2005.log")));
			}
		}

		[Fact]
		public void ProductAllBuildsEveryProductOfTheType()
		{
			using (Machine m = new Machine())
			{
				string dir = Studio(m);
				Result r = Run(m, dir, "VS.NET2.0 all Windows Release False");
				Assert.True(File.Exists(m.File("3.2/UserAssemblies/3.2/2.0/Release/Syncfusion.Grid.Windows.dll")), r.Output);
				// Without a dependency entry, Shared.Base is never built, so no bin folder appears
				// for it.
				Assert.False(Directory.Exists(m.File("3.2/Base/Shared.Base/bin")));
				string log = File.ReadAllText(Path.Combine(dir, "BuildManager_2005.txt"));
				// Chart.Windows has neither a solution nor a precompiled dll; both gaps are logged
				// and the run goes on.
				Assert.Contains("Syncfusion.Chart.Windows_2005.sln does not exist.", log);
				Assert.Contains("(Syncfusion.Chart.Windows.dll) does not exist in PreCompiledAssemblies.", log);
			}
		}

		[Fact]
		public void PrebuiltModeCopiesTheDependencyInsteadOfBuildingIt()
		{
			using (Machine m = new Machine())
			{
				string dir = Studio(m, GridNeedsShared);
				Result r = Run(m, dir, "VS.NET2.0 Grid Windows Debug True");
				Assert.Contains("(Syncfusion.Shared.Base.dll) Copied from PreCompiledAssemblies.", r.Output);
				// The dependency is copied rather than built, and its public copy matches the
				// precompiled file byte for byte.
				Assert.False(Directory.Exists(m.File("3.2/Base/Shared.Base/bin")));
				Assert.Equal(File.ReadAllBytes(m.File("3.2/precompiledassemblies/3.2/2.0/Syncfusion.Shared.Base.dll")), File.ReadAllBytes(Public(m, "Syncfusion.Shared.Base.dll")));
				Assert.True(File.Exists(m.File("3.2/UserAssemblies/3.2/2.0/Debug/Syncfusion.Grid.Windows.dll")), r.Output);
			}
		}

		[Fact]
		public void PrebuiltAllBuildsAProductEarlierCopiedAsADependency()
		{
			using (Machine m = new Machine())
			{
				// Grid.Base, listed before Shared.Base, has Shared.Base copied from the precompiled
				// assemblies; Shared.Base has a dependency list of its own.
				string dir = Studio(m, "<add key=\"Grid.Base\" value=\"Shared.Base\" /><add key=\"Shared.Base\" value=\"Tools.Base\" />");
				Result r = Run(m, dir, "VS.NET2.0 all Base Debug True");
				Assert.Contains("(Syncfusion.Shared.Base.dll) Copied from PreCompiledAssemblies.", r.Output);
				Assert.True(File.Exists(m.File("3.2/UserAssemblies/3.2/2.0/Debug/Syncfusion.Shared.Base.dll")), r.Output);
			}
		}

		[Fact]
		public void FailingBuildIsLoggedAsFailed()
		{
			using (Machine m = new Machine())
			{
				string dir = Studio(m);
				// Unparseable source makes the Grid solution fail to build.
				m.File("3.2/Windows/Grid.Windows/Src/Grid.cs", "class {");
				Result r = Run(m, dir, "VS.NET2.0 Grid Windows Debug False");
				Assert.Contains("ERROR - Build Failure", r.Output);
				string log = File.ReadAllText(Path.Combine(dir, "BuildManager_2005.txt"));
				Assert.Contains("Error occured during Build Process for Syncfusion.Grid.Windows_2005.sln", log);
				Assert.Contains("Build Failed for Syncfusion.Grid.Windows_2005.sln", log);
				Assert.False(File.Exists(Public(m, "Syncfusion.Grid.Windows.dll")));
			}
		}

		[Fact]
		public void WrongArgumentCountIsReported()
		{
			using (Machine m = new Machine())
			{
				string dir = Studio(m);
				// Four arguments instead of five.
				Result r = Run(m, dir, "VS.NET2.0 Grid Windows Debug");
				Assert.Contains("Input Parameters Are Wrong", r.Output);
				// The message also goes to BuildManager.txt, a log named without the _2005 suffix.
				Assert.Contains("Input Parameters Are Wrong", File.ReadAllText(Path.Combine(dir, "BuildManager.txt")));
			}
		}
	}
}
