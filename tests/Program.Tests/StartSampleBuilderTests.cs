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
				File.Copy(Machine.ProgramPath("012_11SamplesBuilder", "StartSampleBuilder"), Path.Combine(dir, "StartSampleBuilder.exe"));
				m.File("lib/Lib.csproj", "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><OutputType>Library</OutputType>"
					+ "<OutputPath>bin\\</OutputPath></PropertyGroup><ItemGroup><Compile Include=\"A.cs\" /></ItemGroup>"
					+ "<Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" /></Project>");
				m.File("lib/A.cs", "class A { }");
				Process builder = WebSite.Background(m, "mono StartSampleBuilder.exe", dir);
				try
				{
					Thread.Sleep(3000);
					File.WriteAllText(Path.Combine(dir, "BuildJobs/job1.ini"), "build=" + m.File("lib/Lib.csproj").Replace('/', '\\') + "\n");
					string output = Path.Combine(dir, "BuildOutput/job1.txt");
					for (int i = 0; i < 120 && !File.Exists(output); i++)
						Thread.Sleep(500);
					Thread.Sleep(500);
					Assert.Equal("result=0", File.ReadAllText(output).Trim());
					Assert.True(File.Exists(m.File("lib/bin/Lib.dll")));
					File.WriteAllText(Path.Combine(dir, "BuildJobs/terminate.ini"), "terminate");
					Assert.True(builder.WaitForExit(20000));
					Assert.False(File.Exists(Path.Combine(dir, "BuildJobs/terminate.ini")));
				}
				finally
				{
					if (!builder.HasExited)
						builder.Kill();
				}
			}
		}
	}
}
