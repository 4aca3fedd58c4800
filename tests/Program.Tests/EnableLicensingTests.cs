using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EnableLicensing;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Program.Tests
{
	// Window tests of one collection run one after another: they share Application.OpenForms.
	[Collection("Windows")]
	public class EnableLicensingTests
	{
		// A Visual Studio 2005 project that references one of the vendor's assemblies.
		public const string Project = "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n<PropertyGroup><ProductVersion>8.0.50727</ProductVersion></PropertyGroup>\n<ItemGroup><Reference Include=\"Syncfusion.Grid.Windows\" /><Compile Include=\"Form1.cs\" /></ItemGroup>\n</Project>\n";

		static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		// Each window of this thread other than the main one is handed to the action as it shows.
		static Timer Handle(Form main, Action<Form> action)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form open in new ArrayList(Application.OpenForms))
					if (open != main && !open.InvokeRequired) action(open);
			};
			timer.Start();
			return timer;
		}

		public static string MessageText(Form box)
		{
			return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		}

		[Fact]
		public void DoItEnablesLicensingOnTheProjectAndViewLogOpensItsFolder()
		{
			using (Machine m = new Machine())
			using (FormMain form = new FormMain())
			{
				string project = m.File("App/App.csproj", Project);
				string folder = m.File("App");
				string shown = "";
				System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
				using (Handle(form, box => { shown += MessageText(box); box.Close(); }))
				{
					form.Show();
					TextBox node = Find<TextBox>(form, "lblNode");
					node.Text = folder;
					node.TextChanged += delegate { texts.Add(node.Text); };
					Find<Button>(form, "btnDoIt").PerformClick();
				}
				Assert.Contains("Processing App.csproj", texts);
				Assert.Equal(folder, texts[texts.Count - 1]);
				Assert.Equal("Syncfusion.Core.Licensing.LicensedComponent, Syncfusion.Core", File.ReadAllText(m.File("App/licenses.licx")).Trim());
				Assert.Contains("<EmbeddedResource Include=\"licenses.licx\" />", File.ReadAllText(project));
				Assert.Equal("Operation completed. Details are logged in log (.log) files available under " + folder, shown);

				Application.DoEvents();
				string path = Environment.GetEnvironmentVariable("PATH");
				Environment.SetEnvironmentVariable("PATH", m.Env["PATH"]);
				try { Find<Button>(form, "btnViewLog").PerformClick(); }
				finally { Environment.SetEnvironmentVariable("PATH", path); }
				string opened = Path.Combine(m.Dir, "opened.txt");
				for (int i = 0; i < 50 && !File.Exists(opened); i++)
					Thread.Sleep(100);
				Assert.Equal(folder + "\n", File.ReadAllText(opened));
			}
		}

		[Fact]
		public void SelectFolderTakesThePathChosenInTheFolderDialog()
		{
			using (Machine m = new Machine())
			using (FormMain form = new FormMain())
			{
				string target = m.File("App");
				Directory.CreateDirectory(target);
				// Walks the dialog's tree from My Computer down to the folder, selects it, presses OK.
				using (Handle(form, dialog =>
				{
					TreeView tree = (TreeView)dialog.Controls.Cast<Control>().First(c => c is TreeView);
					TreeNode node = tree.Nodes[0];
					while ((string)node.Tag != target)
					{
						node.Expand();
						node = node.Nodes.Cast<TreeNode>().First(n => n.Tag is string && (string)n.Tag != (string)node.Tag && (target + "/").StartsWith(((string)n.Tag).TrimEnd('/') + "/"));
					}
					tree.SelectedNode = node;
					dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
				}))
				{
					form.Show();
					Find<Button>(form, "btnFolder").PerformClick();
				}
				Assert.Equal(target, Find<TextBox>(form, "lblNode").Text);
			}
		}
	}
}
