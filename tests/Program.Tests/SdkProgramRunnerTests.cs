using System.IO;
using Xunit;

namespace Program.Tests
{
	/// <summary>015: runs the program in each installed SDK's folder with the same arguments.</summary>
	public class SdkProgramRunnerTests
	{
		[Fact]
		public void RunsEachSdkFolderProgramInThatFolder()
		{
			using (Machine m = new Machine())
			{
				// ReplaceTool stands for the per-framework program: its list file is found only
				// when it runs in its own folder.
				foreach (string v in new[] { "1.1", "2.0" })
				{
					Directory.CreateDirectory(Path.Combine(m.Work, v));
					File.Copy(Machine.ProgramPath("ReplaceTool"), Path.Combine(m.Work, v, "ReplaceTool.exe"));
					m.File(v + "/list.ini", "t" + v + ".txt");
					m.File("t" + v + ".txt", "old");
				}
				Directory.CreateDirectory(Path.Combine(m.Work, "3.0"));
				Result r = m.Run(Machine.ProgramPath("SdkProgramRunner"), "list.ini " + Machine.Quote(m.Work) + " old \"new text\"");
				Assert.Equal(0, r.Code);
				Assert.Equal("new text", File.ReadAllText(m.File("t1.1.txt")));
				Assert.Equal("new text", File.ReadAllText(m.File("t2.0.txt")));
				Assert.True(r.Output.IndexOf("Running 1.1") < r.Output.IndexOf("Running 2.0"));
			}
		}
	}
}
