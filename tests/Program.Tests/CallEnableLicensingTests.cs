using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CallEnableLicensing;
using Xunit;

namespace Program.Tests
{
	[Collection("Windows")]
	public class CallEnableLicensingTests
	{
		// Runs the program in-process; each window it shows is read and closed as soon as it shows.
		static string Run(params string[] args)
		{
			string shown = "";
			using (Timer closer = new Timer())
			{
				closer.Interval = 200;
				closer.Tick += delegate
				{
					foreach (Form open in new ArrayList(Application.OpenForms))
					{
						if (open.InvokeRequired) continue;
						Control[] rtf = open.Controls.Find("rtfMessage", true);
						shown += open.Text + ": " + (rtf.Length > 0 ? rtf[0].Text : EnableLicensingTests.MessageText(open));
						open.Close();
					}
				};
				closer.Start();
				typeof(MessageForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
			}
			return shown;
		}

		[Fact]
		public void FromBinDebugEnablesTheProjectTwoLevelsUp()
		{
			using (Machine m = new Machine())
			{
				m.File("App/App.csproj", EnableLicensingTests.Project);
				string output = m.File("App/bin/Debug");
				Directory.CreateDirectory(output);
				string shown = Run(output);
				Assert.StartsWith("Syncfusion Licensing Enabler: Licensing has been enabled", shown);
				Assert.True(File.Exists(m.File("App/licenses.licx")));
			}
		}

		[Fact]
		public void FolderWithTrailingBackslashIsEnabled()
		{
			using (Machine m = new Machine())
			{
				m.File("projects/App/App.csproj", EnableLicensingTests.Project);
				Assert.StartsWith("Syncfusion Licensing Enabler: Licensing has been enabled", Run(m.File("projects") + "\\"));
				Assert.True(File.Exists(m.File("projects/App/licenses.licx")));
			}
		}

		[Fact]
		public void ConsoleFailureShowsFailedText()
		{
			using (Machine m = new Machine())
			{
				Assert.StartsWith("Syncfusion Licensing Enabler: Licensing could not be enabled", Run(m.File("missing/bin/Debug")));
			}
		}

		[Fact]
		public void NoArgumentShowsInvalidUsage()
		{
			Assert.Equal("Syncfusion Licensing Enabler: Invalid usage", Run());
		}
	}
}
