/*
 * Runs three license console programs with the key SOMEKEY, which they refuse, and checks exit
 * codes, console text and merged ini files. MergeIni runs in the work folder, where it combines
 * the semicolon lists of the ini files into assemblies.ini, both there and in each subfolder.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
	/// <summary>002's Checker behind the refusing key decoder, through 019, 023 and 024.</summary>
	public class LicenseCheckTests
	{
		static readonly string Component = Machine.ProgramPath("ComponentLicenseCheck");
		static readonly string KeyValidity = Machine.ProgramPath("KeyValidityCheck");
		static readonly string MergeIni = Machine.ProgramPath("MergeIni");

		[Fact]
		public void ComponentIsNotLicensedAndBadArgumentsExit1()
		{
			using (Machine m = new Machine())
			{
				// Arguments are key, version and component: the refused component exits with 1,
				// and so does a call missing the third argument.
				Assert.Equal(1, m.Run(Component, "SOMEKEY 4.1.0.0 GridBin").Code);
				Assert.Equal(1, m.Run(Component, "SOMEKEY 4.1.0.0").Code);
			}
		}

		[Fact]
		public void KeyIsInvalidAndBadArgumentsExit1()
		{
			using (Machine m = new Machine())
			{
				Result r = m.Run(KeyValidity, "SOMEKEY 4.1.0.0");
				Assert.Equal(1, r.Code);
				Assert.Equal("Key validity: False", r.Output.Trim());
				r = m.Run(KeyValidity, "SOMEKEY");
				Assert.Equal(1, r.Code);
				// Too few arguments exit with 1 without printing anything.
				Assert.Equal("", r.Output);
			}
		}

		[Fact]
		public void MergeIniMergesListsIntoEverySubfolder()
		{
			using (Machine m = new Machine())
			{
				// A trailing separator and line break must not add empty entries.
				m.File("windowsgrid.ini", "Grid.dll;Shared.dll;\r\n");
				m.File("tools.ini", "Tools.dll;Shared.dll");
				Directory.CreateDirectory(Path.Combine(m.Work, "sub"));
				Result r = m.Run(MergeIni, "");
				Assert.Contains("Merged contents", r.Output);
				string merged = File.ReadAllText(m.File("assemblies.ini"));
				// Shared.dll appears in both lists but only once in the result.
				Assert.Equal(new[] { "Grid.dll", "Shared.dll", "Tools.dll" }, Sorted(merged));
				Assert.Equal(merged, File.ReadAllText(m.File("sub/assemblies.ini")));
			}
		}

		[Fact]
		public void MergeIniWithRefusedKeyMergesNothing()
		{
			using (Machine m = new Machine())
			{
				m.File("windowsgrid.ini", "Grid.dll;");
				// With a version and a refused key, nothing is merged and no file is written.
				Result r = m.Run(MergeIni, "4.1.0.0 SOMEKEY");
				Assert.Contains("Failed to merge contents", r.Output);
				Assert.False(File.Exists(m.File("assemblies.ini")));
			}
		}

		static string[] Sorted(string list)
		{
			// For example, "Grid.dll;Shared.dll;\r\n" becomes {"Grid.dll", "Shared.dll"}; sorting
			// keeps the test independent of merge order.
			string[] entries = list.Replace("\r\n", "").TrimEnd(';').Split(';');
			System.Array.Sort(entries);
			return entries;
		}
	}
}
