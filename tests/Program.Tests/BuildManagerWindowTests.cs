extern alias BuildManagerWindow;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using FormMain = BuildManagerWindow::Syncfusion.Install.Utils.FormMain;

namespace Program.Tests
{
	/// <summary>
	/// The example studio with the console program and the window two levels below its root; the
	/// window reads the root from the working directory once per process, so its tests share one.
	/// </summary>
	public class BuildManagerStudio : IDisposable
	{
		public readonly Machine M = Machine.Desktop.Value;
		public readonly string Dir;
		readonly string oldDirectory = Environment.CurrentDirectory;

		public BuildManagerStudio()
		{
			Dir = BuildManagerConsoleTests.Studio(M);
			Environment.CurrentDirectory = Dir;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDirectory;
		}
	}

	[Collection("Windows")]
	public class BuildManagerWindowTests : IClassFixture<BuildManagerStudio>
	{
		readonly BuildManagerStudio studio;

		public BuildManagerWindowTests(BuildManagerStudio studio)
		{
			this.studio = studio;
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void ListsTheProductsFoundUnderTheRoot()
		{
			using (FormMain form = new FormMain())
			{
				ComboBox products = Find<ComboBox>(form, "cmbProduct");
				Assert.Equal(new object[] { "All", "Grid", "Shared" }, new ArrayList(products.Items).ToArray());
				Assert.Equal("Syncfusion Build Manager 3.2", form.Text);
				Assert.True(Find<RadioButton>(form, "rbVS20").Checked);
			}
		}

		[Fact]
		public void PerformBuildStreamsTheConsoleOutputIntoTheWindow()
		{
			using (FormMain form = new FormMain())
			using (Timer closer = new Timer())
			{
				// The completion message box is closed as soon as it shows.
				closer.Interval = 200;
				closer.Tick += delegate
				{
					foreach (Form open in new ArrayList(Application.OpenForms))
						if (open != form) open.Close();
				};
				closer.Start();
				form.Show();
				Find<ComboBox>(form, "cmbProduct").SelectedItem = "Grid";
				Find<RadioButton>(form, "rbWindows").Checked = true;
				Find<Button>(form, "btnAction").PerformClick();
				TextBox status = Find<TextBox>(form, "txtStatus");
				DateTime end = DateTime.Now.AddSeconds(60);
				while (!Find<Button>(form, "btnAction").Visible && DateTime.Now < end)
					Application.DoEvents();
				Assert.Contains("Syncfusion.Grid.Windows_2005.sln Built Successfully", status.Text);
				Assert.Contains("Please run Syncfusion Assembly Manager", status.Text);
				Assert.True(File.Exists(studio.M.File("3.2/UserAssemblies/3.2/2.0/Debug/Syncfusion.Grid.Windows.dll")));

				// View Log hands the build's log (or the folder, when there are several) to the opener.
				string opened = Path.Combine(studio.M.Dir, "opened.txt");
				int before = File.Exists(opened) ? File.ReadAllLines(opened).Length : 0;
				Find<Button>(form, "btnLog").PerformClick();
				for (int i = 0; i < 50 && !(File.Exists(opened) && File.ReadAllLines(opened).Length > before); i++)
					System.Threading.Thread.Sleep(100);
				Assert.Matches(@"(\.log|^\.)$", File.ReadAllLines(opened).Last());
			}
		}

		[Fact]
		public void ClosingTheWindowStopsTheBuild()
		{
			string built = studio.M.File("3.2/UserAssemblies/3.2/2.0/Debug/Syncfusion.Shared.Base.dll");
			using (FormMain form = new FormMain())
			{
				form.Show();
				Find<ComboBox>(form, "cmbProduct").SelectedItem = "Shared";
				Find<RadioButton>(form, "rbBase").Checked = true;
				Find<Button>(form, "btnAction").PerformClick();
				form.Close();
			}
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!File.Exists(built) && DateTime.Now < end)
				System.Threading.Thread.Sleep(200);
			Assert.False(File.Exists(built));
		}
	}
}
