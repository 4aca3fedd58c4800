/*
 * Drives the sample browser form in-process and checks its tree, its HTML pages, its navigation
 * and the programs it starts. The fixture copies the samples, templates and images into the shared
 * desktop machine once for the class and moves the working folder into its bin folder. Each test
 * opens a fresh FormMain, finds controls by walking the control tree, and pumps the message loop
 * with Application.DoEvents after each action so handlers run before the checks. Programs the
 * browser starts are watched through the files they write, polled with a timeout, and MessageOf
 * reads and closes message boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Install.Utils;
using Syncfusion.Windows.Forms.HTMLUI;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// The 004 sample browser in-process under Xvfb, on a copy of examples/SampleBrowser in one stand-in
	/// machine (the registry and the page templates are read once per process); App.config gives
	/// it SamplesPath ..\samples from the working folder <work>/bin.
	/// </summary>
	public class SampleBrowserFixture : IDisposable
	{
		/// <summary>
		/// Desktop is shared by the whole process, so this fixture copies into it but never
		/// disposes it.
		/// </summary>
		public readonly Machine M = Machine.Desktop.Value;
		public readonly string Samples;
		/// <summary>
		/// Saved so that Dispose can restore the working folder changed below.
		/// </summary>
		readonly string cwd = Environment.CurrentDirectory;

		public SampleBrowserFixture()
		{
			Samples = Path.Combine(M.Work, "samples");
			Machine.Copy(Path.Combine(Machine.Root, "examples/SampleBrowser"), Samples);
			foreach (string dir in new[] { "templates", "images" })
				Machine.Copy(Path.Combine(Machine.Root, "SampleBrowser", dir), Path.Combine(M.Work, dir));
			Directory.CreateDirectory(Path.Combine(M.Work, "bin"));
			// Set last, once the copies exist, because the browser resolves its relative paths
			// from here.
			Environment.CurrentDirectory = Path.Combine(M.Work, "bin");
		}

		public void Dispose()
		{
			// Any window the browser leaves open goes before the process ends.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			// Makes finalizers of the disposed forms run now rather than during a later test.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Environment.CurrentDirectory = cwd;
		}
	}

	/// <summary>
	/// Tests in the same xUnit collection never run in parallel, so these form tests run one at a
	/// time.
	/// </summary>
	[Collection("Windows")]
	public class SampleBrowserTests : IClassFixture<SampleBrowserFixture>
	{
		readonly SampleBrowserFixture fx;

		public SampleBrowserTests(SampleBrowserFixture fx)
		{
			this.fx = fx;
		}

		static FormMain Open()
		{
			FormMain form = new FormMain(new string[0]);
			form.Show();
			// Lets the form's load handlers fill the tree and the first page before a test
			// inspects them.
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Yields descendants depth first, each control before its children.
		/// </summary>
		static IEnumerable<Control> All(Control root)
		{
			foreach (Control c in root.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		static T Find<T>(Control root, Func<T, bool> match) where T : Control
		{
			// First throws when no control matches, which fails the test.
			return All(root).OfType<T>().First(match);
		}

		static TreeView Tree(FormMain form) { return Find<TreeView>(form, t => true); }

		static string Shape(TreeNodeCollection nodes)
		{
			// For example, a root "A" with children "B" (which has child "C") and "D" gives
			// "A(B(C),D)".
			return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Shape(n.Nodes) + ")" : "")));
		}

		/// <summary>What the HTML pane shows: its labels and buttons, in order.</summary>
		static string Page(FormMain form)
		{
			HTMLUIControl html = Find<HTMLUIControl>(form, h => true);
			// Only the pane's direct children are read.
			return string.Join("|", html.Controls.Cast<Control>().Select(c => c.Text));
		}

		static void Select(FormMain form, string path)
		{
			TreeView tree = Tree(form);
			TreeNode node = tree.Nodes[0];
			// Paths start with "/", so the first, empty part is skipped and the walk starts at the
			// root node; "/Grid samples/Hello Grid" visits "Grid samples" and then "Hello Grid".
			foreach (string name in path.Split('/').Skip(1))
				node = node.Nodes.Cast<TreeNode>().First(n => n.Text == name);
			// Setting SelectedNode raises the selection events that load the page, and DoEvents
			// lets the page render.
			tree.SelectedNode = node;
			Application.DoEvents();
		}

		static void ClickPage(FormMain form, string text)
		{
			// Only buttons inside the HTML pane are searched, so toolbar buttons with the same
			// text are never hit.
			Find<Button>(Find<HTMLUIControl>(form, h => true), b => b.Text == text).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Runs the action and returns the text of the message box it shows, closing it.</summary>
		static string MessageOf(Action action)
		{
			string text = null;
			// A Windows Forms timer ticks on the UI thread, which keeps pumping while the modal
			// message box is open, so the tick can find and close it.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// Nothing happens until a form with that type name is open; the timer keeps
				// polling every 100 ms.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box == null) return;
				// The text is read from the box's private field before the box is closed.
				text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
				box.Close();
			};
			timer.Start();
			// The action returns only once the box is closed. The timer is disposed even if the
			// action throws, and the text stays null if no box appeared.
			try { action(); } finally { timer.Dispose(); }
			return text;
		}

		[Fact]
		public void ShowsTheSamplesTreeInItsOrderWithItsNames()
		{
			using (FormMain form = Open())
			{
				// The root holds Tools samples before Grid samples, in the order the samples tree
				// gives.
				Assert.Equal("Essential Studio Samples(Tools samples(Docking),Grid samples(Hello Grid))", Shape(Tree(form).Nodes));
				Assert.Equal("Home Page|Company Brochure|No description is available for this folder.", Page(form));
			}
		}

		[Fact]
		public void FilterAndProductItemRebuildTheTree()
		{
			using (FormMain form = Open())
			{
				ComboBox filter = Find<ComboBox>(form, c => c.Name == "filterComboBx");
				Action<int> choose = delegate(int index)
				{
					// What a user's pick does: select, then commit.
					filter.SelectedIndex = index;
					// Setting SelectedIndex from code does not raise SelectionChangeCommitted, so
					// its protected raiser is invoked directly.
					typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(filter, new object[] { EventArgs.Empty });
					Application.DoEvents();
				};
				choose(1);
				// Index 1 keeps only the Grid product, under an All Products root.
				Assert.Equal("All Products(Grid samples(Hello Grid))", Shape(Tree(form).Nodes));

				choose(0);
				// The product item button's text starts with two spaces.
				Find<Button>(form, b => b.Text == "  Tools samples").PerformClick();
				Application.DoEvents();
				Assert.Equal("Tools samples(Docking)", Shape(Tree(form).Nodes));
			}
		}

		[Fact]
		public void PagesAreMergedIntoTheirTemplates()
		{
			using (FormMain form = Open())
			{
				Select(form, "/Grid samples/Hello Grid");
				// A sample page shows its template's title and buttons, followed by the sample's
				// own description.
				Assert.Equal("Grid sample|Run Sample|C# source|VB.NET source|The Hello sample writes hello.txt beside itself when it runs.", Page(form));
				Select(form, "/Grid samples");
				Assert.Equal("Grid|Product Site|Brochure|Grid samples: a grid that shows and edits tables.", Page(form));
			}
		}

		[Fact]
		public void BackAndNextStepThroughTheTree()
		{
			using (FormMain form = Open())
			{
				XPTaskPane pane = Find<XPTaskPane>(form, p => true);
				Button back = (Button)pane.HeaderLeftToolbar.Items[0], next = (Button)pane.HeaderLeftToolbar.Items[1];
				// From the root, two steps reach Tools samples and then its Docking sample.
				next.PerformClick();
				next.PerformClick();
				Assert.Equal("Docking", Tree(form).SelectedNode.Text);
				Assert.Contains("Docking windows.", Page(form));
				// Next followed by back returns to the same node.
				next.PerformClick();
				back.PerformClick();
				Assert.Equal("Docking", Tree(form).SelectedNode.Text);
				back.PerformClick();
				Assert.Equal("Tools samples", Tree(form).SelectedNode.Text);
				// Back from a product folder opens the collapsed folder above it at its last sample.
				Tree(form).SelectedNode.Collapse();
				Select(form, "/Grid samples");
				back.PerformClick();
				Assert.Equal("Docking", Tree(form).SelectedNode.Text);
			}
		}

		[Fact]
		public void RunSampleBuildsItWithDevenvAndStartsIt()
		{
			using (FormMain form = Open())
			{
				Select(form, "/Grid samples/Hello Grid");
				ClickPage(form, "Run Sample");
				string hello = Path.Combine(fx.Samples, "Grid.Windows/Hello/cs/bin/release/hello.txt");
				// The sample is built and run in the background, so the test waits up to 10
				// seconds (100 × 100 ms) for the file it writes.
				for (int i = 0; i < 100 && !File.Exists(hello); i++)
					System.Threading.Thread.Sleep(100);
				// The build log serves as the failure message.
				Assert.True(File.Exists(hello), File.ReadAllText(Path.Combine(fx.M.Work, "bin/build.log")));
				Assert.Contains("Build succeeded", File.ReadAllText(Path.Combine(fx.M.Work, "bin/build.log")));
			}
		}

		[Fact]
		public void ProductPageButtonsOpenTheirSitesInTheBrowser()
		{
			using (FormMain form = Open())
			{
				Select(form, "/Grid samples");
				ClickPage(form, "Brochure");
				ClickPage(form, "Product Site");
				string opened = Path.Combine(fx.M.Dir, "opened.txt");
				// Another program opens both links; the wait ends once two http lines are logged
				// or after 5 seconds.
				for (int i = 0; i < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Count(l => l.StartsWith("http")) < 2); i++)
					System.Threading.Thread.Sleep(100);
				// Sorted, because the two openings may finish in either order.
				Assert.Equal(new[] { "http://www.vendor.example/Products/Grid/windows/default.aspx", "http://www.vendor.example/squiffler/2005/brochures/essential_grid.pdf" },
					File.ReadAllLines(opened).Where(l => l.StartsWith("http")).OrderBy(l => l).ToArray());
			}
		}

		[Fact]
		public void FailedBuildOffersItsLog()
		{
			// A sample folder with a page and an unbuildable solution is added for this test only.
			string broken = Path.Combine(fx.Samples, "Grid.Windows/Broken");
			Directory.CreateDirectory(Path.Combine(broken, "cs"));
			File.WriteAllText(Path.Combine(broken, "sample.htm"), "<p>Broken</p>");
			File.WriteAllText(Path.Combine(broken, "cs/Broken_2005.sln"), "not a solution");
			try
			{
				using (FormMain form = Open())
				{
					Select(form, "/Grid samples/Broken");
					string message = MessageOf(() => ClickPage(form, "Run Sample"));
					Assert.StartsWith("Sample compilation failed. Details have been logged to " + Path.Combine(fx.M.Work, "bin") + "\\build.log.", message);
				}
			}
			finally
			{
				// Removed even on failure, so other tests see the usual tree.
				Directory.Delete(broken, true);
			}
		}

		[Fact]
		public void WithoutSamplesTreeSaysSoAndEnds()
		{
			string cwd = Environment.CurrentDirectory;
			// The machine folder has no samples beside it, so the browser finds no installation.
			Environment.CurrentDirectory = fx.M.Dir;
			try
			{
				// Main is private, so it is invoked through reflection with no arguments.
				MethodInfo main = typeof(FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
				Assert.Equal("Unable to locate Syncfusion Essential Studio installation. Application will now close.",
					MessageOf(() => main.Invoke(null, new object[] { new string[0] })));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void SourceLinkOpensItsFolderOrSaysItIsMissing()
		{
			using (FormMain form = Open())
			{
				Select(form, "/Tools samples/Docking");
				// Docking has no C# source folder.
				Assert.Equal("C# source code is not available for this sample.", MessageOf(() => ClickPage(form, "C# source")));
				Select(form, "/Grid samples/Hello Grid");
				ClickPage(form, "C# source");
				string opened = Path.Combine(fx.M.Dir, "opened.txt");
				// Waits up to 5 seconds for the opener to log the Hello sample's path.
				for (int i = 0; i < 50 && !(File.Exists(opened) && File.ReadAllText(opened).Contains("Hello")); i++)
					System.Threading.Thread.Sleep(100);
				// The opener is another program: it gets a path without backslashes.
				Assert.Contains(File.ReadAllLines(opened), l => !l.Contains("\\") && Path.GetFullPath(l) == Path.Combine(fx.Samples, "Grid.Windows/Hello/cs"));
			}
		}
	}
}
