extern alias ConvertResXPart;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Form1 = ConvertResXPart::Form1;

namespace Program.Tests
{
	[Collection("Windows")]
	public class ConvertResXTests
	{
		const string Tools = "Syncfusion.Tools.Windows, Version=3.300.0.30, Culture=neutral, PublicKeyToken=3d67ed1f87d44c89";
		const string Resx = "<root><resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>"
			+ "<resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms</value></resheader>"
			+ "<resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms</value></resheader>"
			+ "<data name=\"&gt;&gt;box.Type\"><value>Syncfusion.Windows.Forms.Tools.MaskedEditBox, " + Tools + "</value></data>"
			+ "<data name=\"&gt;&gt;gone.Type\"><value>Gone.Control, Gone.Windows, Version=3.300.0.30</value></data>"
			+ "<data name=\"box.ClipMode\" type=\"Syncfusion.Windows.Forms.Tools.ClipModes, " + Tools + "\"><value>ExcludeLiterals</value></data></root>";

		static T Get<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		// "Choose Resx Files To Convert": types the file's path into the open dialog and clicks Open.
		static void Choose(Form form, string path)
		{
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					Button open = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
					if (open == null) continue;
					Application.Idle -= idle;
					foreach (Control c in dialog.Controls)
						if (c is ComboBox && c.Text == "") c.Text = path;
					open.PerformClick();
					return;
				}
			};
			Application.Idle += idle;
			Get<Button>(form, "button1").PerformClick();
		}

		[Fact]
		public void ConvertsTheChosenFilesToTheLoadedAssemblies()
		{
			TextWriter output = Console.Out, error = Console.Error;
			Machine m = Machine.Desktop.Value;
			{
				string file = m.File("Form1.resx", Resx);
				string broken = m.File("Broken.resx", "<root/>");
				try
				{
					using (Form1 form = new Form1())
					{
						form.Show();
						Assert.Equal("4.400.0.51", Get<TextBox>(form, "baseVersionTextBox").Text);
						Choose(form, file);
						Choose(form, broken);
						Assert.Equal(new object[] { file, broken }, Get<ListBox>(form, "listBox1").Items.Cast<object>());
						Get<Button>(form, "button2").PerformClick();

						string loaded = typeof(Syncfusion.Windows.Forms.Tools.MaskedEditBox).Assembly.FullName;
						string converted = File.ReadAllText(file);
						Assert.Contains("Syncfusion.Windows.Forms.Tools.MaskedEditBox, " + loaded + "</value>", converted);
						Assert.Contains("type=\"Syncfusion.Windows.Forms.Tools.ClipModes, " + loaded + "\"", converted);
						Assert.Contains("<value>Gone.Control, Gone.Windows, Version=3.300.0.30</value>", converted);
						Assert.Equal(Resx, File.ReadAllText(file + ".old"));
						Assert.Equal("<root/>", File.ReadAllText(broken));
						Assert.False(File.Exists(broken + ".old"));
						Assert.Equal(new object[] { file }, Get<ListBox>(form, "listBox2").Items.Cast<object>());
						string[] log = Get<ListBox>(form, "listBox3").Items.Cast<string>().ToArray();
						Assert.Contains("*** Error resolving hierarchy type 'Gone.Control, Gone.Windows, Version=3.300.0.30'.", log);
						Assert.Contains("Form1.resx.new : 1 hierarchy entries, 3 total entries.", log);
						Assert.Contains(log, l => l.StartsWith("System.ArgumentException"));
						Assert.Empty(Get<ListBox>(form, "listBox1").Items);

						Get<Button>(form, "button3").PerformClick();
						Assert.Empty(Get<ListBox>(form, "listBox2").Items);
						Assert.Empty(Get<ListBox>(form, "listBox3").Items);
					}
				}
				finally
				{
					Console.SetOut(output);
					Console.SetError(error);
				}
			}
		}
	}
}
