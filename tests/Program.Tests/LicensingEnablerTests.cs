/*
 * Runs EnableLicensingConsole on copies of two example projects, an older project format (Old) and
 * an MSBuild one (New). It checks the edits made, the licenses.licx written beside each project,
 * the backups, the logs and the exit codes. A folder argument enables every project under it,
 * while a project path, optionally followed by silent, enables one project and repeats no edit
 * already present. Failures give exit code 255.
 */
using System.IO;
using Xunit;

namespace Program.Tests
{
	/// <summary>013 LicensingEnabler through 008 EnableLicensingConsole.</summary>
	public class LicensingEnablerTests
	{
		static readonly string Exe = Machine.ProgramPath("EnableLicensingConsole");
		/// <summary>
		/// Holds one folder per project, each with a .csproj of the same name.
		/// </summary>
		static readonly string Examples = Path.Combine(Machine.Root, "examples", "EnableLicensingConsole");

		/// <summary>
		/// Copies just the project file into &lt;work&gt;/&lt;name&gt; and returns its path.
		/// </summary>
		static string Copy(Machine m, string name)
		{
			string dir = Path.Combine(m.Work, name);
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(Examples, name, name + ".csproj"), Path.Combine(dir, name + ".csproj"));
			return Path.Combine(dir, name + ".csproj");
		}

		[Fact]
		public void FolderRunEnablesBothProjectFormats()
		{
			using (Machine m = new Machine())
			{
				string old = Copy(m, "Old"), whidbey = Copy(m, "New");
				Result r = m.Run(Exe, Machine.Quote(m.Work));
				Assert.Equal(0, r.Code);
				Assert.Contains("Operation completed", r.Output);
				Assert.Contains("<File RelPath=\"licenses.licx\" BuildAction=\"EmbeddedResource\" />", File.ReadAllText(old));
				Assert.Contains("<Reference Name=\"Syncfusion.Core\" />", File.ReadAllText(old));
				Assert.Contains("PostBuildEvent='copy \"$(TargetPath)\" ..'", File.ReadAllText(old));
				Assert.Contains("<EmbeddedResource Include=\"licenses.licx\" />", File.ReadAllText(whidbey));
				Assert.Contains("<Reference Include=\"Syncfusion.Core\">", File.ReadAllText(whidbey));
				// Only the New project is checked for a .bak copy.
				Assert.True(File.Exists(whidbey + ".bak"));
				foreach (string dir in new[] { "Old", "New" })
					Assert.Equal("Syncfusion.Core.Licensing.LicensedComponent, Syncfusion.Core", File.ReadAllText(Path.Combine(m.Work, dir, "licenses.licx")).Trim());
				// The success log in the folder that was run on lists each enabled project.
				Assert.Contains(whidbey, File.ReadAllText(Path.Combine(m.Work, "Syncfusion.LicenseEnabler.Project.Success.log")));
			}
		}

		[Fact]
		public void RelativeFileLandsBesideProjectAndRerunChangesNothing()
		{
			using (Machine m = new Machine())
			{
				string project = Copy(m, "New");
				string dir = Path.GetDirectoryName(project);
				// A relative path resolves against the working folder, so the licx file and its
				// log land beside the project.
				Assert.Equal(0, m.Run(Exe, "New.csproj silent", dir).Code);
				Assert.True(File.Exists(Path.Combine(dir, "licenses.licx")));
				Assert.True(File.Exists(Path.Combine(dir, "Syncfusion.LicenseEnabler.Licx.Success.log")));
				string text = File.ReadAllText(project);
				// Removing the backup shows whether the rerun writes a new one.
				File.Delete(project + ".bak");
				Result again = m.Run(Exe, "New.csproj silent", dir);
				Assert.Equal(0, again.Code);
				// A rerun with nothing to change prints only the project folder and writes no
				// backups.
				Assert.Equal(dir, again.Output);
				Assert.Equal(text, File.ReadAllText(project));
				Assert.False(File.Exists(project + ".bak"));
				Assert.False(File.Exists(Path.Combine(dir, "licenses.licx.bak")));
				// A licx entry in an ItemGroup of its own is found as well.
				string apart = text.Replace("<EmbeddedResource Include=\"licenses.licx\" />", "").Replace("</Project>", "<ItemGroup><EmbeddedResource Include=\"licenses.licx\" /></ItemGroup></Project>");
				File.WriteAllText(project, apart);
				Assert.Equal(0, m.Run(Exe, "New.csproj silent", dir).Code);
				Assert.Equal(apart, File.ReadAllText(project));
			}
		}

		[Fact]
		public void UnsupportedProjectVersionFails()
		{
			using (Machine m = new Machine())
			{
				string project = Copy(m, "New");
				// Raising the version string from 8.0.50727 to 9.0.30729 makes the schema too new
				// to edit.
				File.WriteAllText(project, File.ReadAllText(project).Replace("8.0.50727", "9.0.30729"));
				Result r = m.Run(Exe, Machine.Quote(project));
				Assert.Equal(255, r.Code);
				Assert.Contains("At least one operation failed", r.Output);
				// The failure log is written in the project's folder.
				Assert.Contains("Project schema is newer", File.ReadAllText(Path.Combine(m.Work, "New", "Syncfusion.LicenseEnabler.Project.Failure.log")));
			}
		}

		[Fact]
		public void WrongArgumentCountPrintsUsage()
		{
			using (Machine m = new Machine())
			{
				// No arguments at all.
				Result r = m.Run(Exe, "");
				Assert.Equal(255, r.Code);
				Assert.Contains("Usage:", r.Output);
			}
		}
	}
}
