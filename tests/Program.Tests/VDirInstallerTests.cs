/*
 * Tests the virtual directory installer, which reads a /dir folder and writes IIS metabase entries
 * into metabase.txt under SYSTEMROOT. Each metabase line holds a key, a property and a value,
 * separated by tabs. The cases cover recursive creation, /norecurse, /filter, /remove by name or
 * by /vdir, and a repeated switch.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
	public class VDirInstallerTests
	{
		static readonly string Exe = Machine.ProgramPath("VDirInstaller");

		static string Metabase(Machine m)
		{
			return File.ReadAllText(Path.Combine(m.Env["SYSTEMROOT"], "system32/inetsrv/metabase.txt"));
		}

		/// <summary>
		/// Builds a tree in which the language folders (cs, vb) must become applications and the
		/// other Web folders plain directories. Windows/Grid lies outside Web and must not appear.
		/// Returns the quoted /dir switch.
		/// </summary>
		static string Site(Machine m)
		{
			foreach (string dir in new string[] { "Web/Grid/cs", "Web/Grid/vb", "Web/Grid/Images", "Web/Chart/cs", "Windows/Grid/cs" })
				Directory.CreateDirectory(m.File("site/" + dir));
			return Machine.Quote("/dir:" + m.File("site"));
		}

		[Fact]
		public void CreateMakesSampleFoldersApplicationsAndOtherFoldersDirectories()
		{
			using (Machine m = new Machine())
			{
				Result r = m.Run(Exe, Site(m) + " /vdir:Samples");
				string meta = Metabase(m);
				// Metabase keys are lower-cased ("Samples" becomes "samples"), while AppRoot keeps
				// the name as it was given.
				Assert.Contains("W3SVC/1/Root/samples\tPath\t" + m.File("site") + "\n", meta);
				Assert.Contains("W3SVC/1/Root/samples\tAppRoot\t/LM/W3SVC/1/Root/Samples\n", meta);
				Assert.Contains("W3SVC/1/Root/samples/web/grid\tKeyType\tIIsWebDirectory\n", meta);
				Assert.Contains("W3SVC/1/Root/samples/web/grid/images\tKeyType\tIIsWebDirectory\n", meta);
				foreach (string app in new string[] { "web/grid/cs", "web/grid/vb", "web/chart/cs" })
				{
					Assert.Contains("W3SVC/1/Root/samples/" + app + "\tKeyType\tIIsWebVirtualDir\n", meta);
					Assert.Contains("W3SVC/1/Root/samples/" + app + "\tAppIsolated\t2\n", meta);
				}
				Assert.DoesNotContain("windows", meta);
				Assert.Contains("Web/Chart\\cs has been created as an IIS application", File.ReadAllText(m.File("IISLog.log")));
			}
		}

		[Fact]
		public void NoRecurseCreatesOnlyTheVirtualDirectory()
		{
			using (Machine m = new Machine())
			{
				m.Run(Exe, Site(m) + " /vdir:Flat /norecurse");
				string meta = Metabase(m);
				Assert.Contains("W3SVC/1/Root/flat\tAppRoot\t/LM/W3SVC/1/Root/flat\n", meta);
				// With /norecurse nothing is written below the virtual directory's own key.
				Assert.DoesNotContain("flat/", meta);
			}
		}

		[Fact]
		public void FilterKeepsOnlyMatchingSamples()
		{
			using (Machine m = new Machine())
			{
				// /filter:Chart keeps Chart's cs folder and drops both Grid language folders.
				m.Run(Exe, Site(m) + " /vdir:Samples /filter:Chart");
				string meta = Metabase(m);
				Assert.Contains("W3SVC/1/Root/samples/web/chart/cs\tKeyType\tIIsWebVirtualDir\n", meta);
				Assert.DoesNotContain("grid/cs", meta);
			}
		}

		[Fact]
		public void RemoveDeletesWhatCreateMadeAndReportsAMissingOne()
		{
			using (Machine m = new Machine())
			{
				m.Run(Exe, Site(m) + " /vdir:Samples");
				// The name matches without regard to case: "SAMPLES" removes "samples", and the
				// root key stays.
				Result r = m.Run(Exe, "/remove:SAMPLES");
				Assert.Contains("Virtual Directory samples has been deleted", r.Output);
				Assert.DoesNotContain("samples", Metabase(m));
				Assert.Contains("W3SVC/1/Root\tKeyType", Metabase(m));
				// A second removal finds nothing and says so.
				Assert.Contains("Virtual directory Samples does not exist", m.Run(Exe, "/remove:Samples").Output);
				// A bare /remove takes the /vdir name.
				m.Run(Exe, Site(m) + " /vdir:Samples");
				Assert.Contains("Virtual Directory samples has been deleted", m.Run(Exe, "/remove /vdir:Samples").Output);
			}
		}

		[Fact]
		public void RepeatedSwitchIsRefused()
		{
			using (Machine m = new Machine())
			{
				Result r = m.Run(Exe, Site(m) + " /vdir:A /vdir:B");
				// Two /vdir switches are refused with an error, and nothing named a is written;
				// the check lower-cases the metabase because keys are stored lower-cased.
				Assert.Contains("Unexpected error occured", r.Output);
				Assert.DoesNotContain("/a", Metabase(m).ToLower());
			}
		}
	}
}
