/*
 * Runs the builder program in a scratch folder that holds BuildJobs and BuildOutput, drops job
 * files into BuildJobs and checks what lands in BuildOutput. One project compiles and the other
 * has a syntax error, so their result lines must differ. Job files that are empty or lack a build=
 * entry must produce no result at all. A terminate job must end the process and be removed.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Program.Tests
{
	public class StartSampleBuilderTests
	{
		[Fact]
		public void BuildsEachNewJobWithDevenvAndStopsOnTerminate()
		{
			using (Machine m = new Machine())
			{
				string dir = m.File("builder");
				Directory.CreateDirectory(Path.Combine(dir, "BuildJobs"));
				Directory.CreateDirectory(Path.Combine(dir, "BuildOutput"));
				File.Copy(Machine.ProgramPath("StartSampleBuilder"), Path.Combine(dir, "StartSampleBuilder.exe"));
				// The "bad" project's A.cs lacks its closing brace, so its build must fail, while
				// the "good" one must produce bin/Lib.dll.
				foreach (string lib in new[] { "good", "bad" })
				{
					m.File(lib + "/Lib.csproj", "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><OutputType>Library</OutputType>"
						+ "<OutputPath>bin\\</OutputPath></PropertyGroup><ItemGroup><Compile Include=\"A.cs\" /></ItemGroup>"
						+ "<Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" /></Project>");
					m.File(lib + "/A.cs", lib == "good" ? "class A { }" : "class A {");
				}
				Process builder = WebSite.Background(m, "mono StartSampleBuilder.exe", dir);
				try
				{
					// Gives the builder time to start watching BuildJobs before any job file
					// appears.
					Thread.Sleep(3000);
					// A job file left empty or without "build=" is given up on; two jobs written together each get their own result.
					File.WriteAllText(Path.Combine(dir, "BuildJobs/empty.ini"), "");
					File.WriteAllText(Path.Combine(dir, "BuildJobs/noentry.ini"), "build\n");
					// Project paths are written with backslashes, the form the build= entry is
					// given in here.
					foreach (string lib in new[] { "good", "bad" })
						File.WriteAllText(Path.Combine(dir, "BuildJobs/" + lib + ".ini"), "build=" + m.File(lib + "/Lib.csproj").Replace('/', '\\') + "\n");
					string good = Path.Combine(dir, "BuildOutput/good.txt"), bad = Path.Combine(dir, "BuildOutput/bad.txt");
					// Polls up to 120 times at 500 ms, about one minute, until both result files
					// exist.
					for (int i = 0; i < 120 && !(File.Exists(good) && File.Exists(bad)); i++)
						Thread.Sleep(500);
					// Extra pause so that a result file which has only just appeared is complete
					// before it is read.
					Thread.Sleep(500);
					Assert.Equal("result=0", File.ReadAllText(good).Trim());
					Assert.NotEqual("result=0", File.ReadAllText(bad).Trim());
					Assert.True(File.Exists(m.File("good/bin/Lib.dll")));
					Assert.False(File.Exists(Path.Combine(dir, "BuildOutput/empty.txt")));
					Assert.False(File.Exists(Path.Combine(dir, "BuildOutput/noentry.txt")));
					File.WriteAllText(Path.Combine(dir, "BuildJobs/terminate.ini"), "terminate");
					Assert.True(builder.WaitForExit(20000));
					Assert.False(File.Exists(Path.Combine(dir, "BuildJobs/terminate.ini")));
				}
				finally
				{
					// Kills the builder if the terminate job did not stop it, so that no process
					// outlives the test.
					if (!builder.HasExited)
						builder.Kill();
				}
			}
		}
	}
}
