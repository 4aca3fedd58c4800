/*
 * Runs ReplaceTool with a list file, a base folder, a pattern and a replacement, and checks that
 * each listed file gets at most its first match replaced.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
	public class ReplaceToolTests
	{
		static readonly string Exe = Machine.ProgramPath("ReplaceTool");

		[Fact]
		public void ReplacesFirstMatchInEachListedFile()
		{
			using (Machine m = new Machine())
			{
				string a = m.File(@"base/a.txt", "Version=1.0; version=1.0");
				string b = m.File(@"base/sub/b.txt", "no match here");
				// Listed paths are relative to the base folder; the list includes a backslash
				// subpath and a missing file.
				m.File("list.ini", @"a.txt;sub\b.txt;missing.txt");
				// The escaped dot matches a literal dot, and "VERSION" still matches "Version", so
				// case is ignored; even so, the lowercase second occurrence stays unchanged.
				Result r = m.Run(Exe, "list.ini " + Machine.Quote(m.File("base")) + " \"VERSION=1\\.0\" Version=2.0");
				Assert.Equal(0, r.Code);
				Assert.Contains("Done.", r.Output);
				Assert.Equal("Version=2.0; version=1.0", File.ReadAllText(a));
				Assert.Equal("no match here", File.ReadAllText(b));
			}
		}

		[Fact]
		public void WrongArgumentCountPrintsUsage()
		{
			using (Machine m = new Machine())
			{
				// Three arguments instead of four.
				Result r = m.Run(Exe, "list.ini base x");
				Assert.Contains("Usage - ReplaceTool.exe", r.Output);
			}
		}
	}
}
