/*
 * Drives the main form: selecting a tree node shows that folder's sample page in the HTML view.
 * Clicks inside the page open links, source folders or the sample itself. The path of the page on
 * show is kept in HtmlView.Tag, and GetProductInfoHelper builds every product lookup from it, so
 * those actions need a page to have been displayed first. Running a sample looks for its
 * executable and, if it is missing, builds the solution with the last listed IDE. It may place a
 * manifest beside the executable, then launches it.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.Diagnostics;

	using Syncfusion.Windows.Forms.HTMLUI;

	public class FormController
	{
		FormMain frmMain;
		/// <summary>
		/// IDs of page images that get a hand cursor after each load; body_OnClick acts on the same
		/// IDs.
		/// </summary>
		string[] navElements = new string[] {"brochure","company_brochure","productsite","runsample","syncfusion_home"};
		public FormController(FormMain frmMain)
		{
			this.frmMain = frmMain;
			WireEvents();
			// Selecting the first node after wiring fires OnAfterSelect, so a page shows at
			// startup; the tree must hold at least one node.
			frmMain.FolderView.SelectedNode = frmMain.FolderView.Nodes[0];
		}
		void WireEvents()
		{
			frmMain.FolderView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			frmMain.Closed += new EventHandler(OnFormClosed);
			frmMain.HtmlView.LoadFinished+=new EventHandler(OnLoadFinished);
		}
		void OnLoadFinished(object sender, EventArgs args)
		{
			// Expects the loaded page to have an element named "body". A single click handler
			// there serves every element through bubbling.
			IHTMLElement bodyElement =  frmMain.HtmlView.Document.GetElementsByName("body")[0];
			bodyElement.Click+=new EventHandler(body_OnClick);

			foreach (string navElement in navElements)
			{
				IHTMLElement element = frmMain.HtmlView.Document.GetElementByUserId(navElement);
				if (element != null)
				{
					element.Format.Cursor = Cursors.Hand;
				}
			}
				// Taken off before it is added again, so each load leaves it attached once.
				frmMain.HtmlView.LinkClicked -= new LinkForwardEventHandler(OnLinkClicked);
				frmMain.HtmlView.LinkClicked += new LinkForwardEventHandler(OnLinkClicked);
		}

		/// <summary>
		/// Cancelling stops the view from following any link itself; body_OnClick opens links
		/// instead.
		/// </summary>
		void OnLinkClicked(object sender, LinkForwardEventArgs args)
		{
			args.Cancel = true;
		}
		void UnWireEvents()
		{
			frmMain.FolderView.AfterSelect -= new TreeViewEventHandler(OnAfterSelect);
			frmMain.Closed -= new EventHandler(OnFormClosed);
		}
		void OnFormClosed(object sender, EventArgs args)
		{
			UnWireEvents();
		}
		/// <summary>
		/// Nodes whose Tag is not a Node leave the view unchanged. A folder without the sample page
		/// file shows the not-found page instead.
		/// </summary>
		void OnAfterSelect(object sender, TreeViewEventArgs e) 
		{
			TreeNode treeNode = e.Node;
			object tag = treeNode.Tag;
			if (tag != null && tag is Node)
			{
				Node node = tag as Node;
				string folderPath = node.Path;
				string htmlFilePath = string.Format("{0}\\{1}",folderPath,SampleInfo.HtmlFileName);
				if (File.Exists(htmlFilePath))
				{
					DisplayHtmlFile(htmlFilePath);
				}
				else
				{
					// The fallback page path is also stored in Tag, so later product lookups are
					// built from it.
					htmlFilePath = string.Format("{0}",HtmlProcessor.HtmlFileNameNotFound);
					DisplayHtmlFile(htmlFilePath);
				}
			}
		}
		public void DisplayHtmlFile(string htmlFilePath)
		{
			string text = HtmlProcessor.LoadHtml(htmlFilePath);
			frmMain.HtmlView.Text = text;
			// GetProductInfoHelper reads this Tag to locate product and sample paths.
			frmMain.HtmlView.Tag = htmlFilePath;
		}
		private void body_OnClick(object sender,EventArgs e)
		{
			try
			{
				// RootSender is the element originally clicked, not the body the handler is
				// attached to.
				BubblingEventArgs args = HTMLUIControl.GetBublingEventArgs(e);
				BaseElement sourceElement = args.RootSender as BaseElement;
				// Images act by ID; anchors with ID csharp or vb open source folders, and any
				// other anchor opens its href. Any exception from these actions is shown in an
				// error box instead of leaving the handler.
				if (sourceElement != null && sourceElement is IMGElementImpl)
				{
					if (sourceElement.ID == "brochure")
					{
						string brochureUrl = GetBrochureUrl();
						OpenSite(brochureUrl);
					} 
					else if (sourceElement.ID == "company_brochure")
					{
						string brochureUrl = GetCompanyBrochureUrl();
						OpenSite(brochureUrl);
					}
					else if (sourceElement.ID == "productsite")
					{
						string productUrl = GetProductUrl();
						OpenSite(productUrl);
					}
					else if (sourceElement.ID == "syncfusion_home")
					{
						OpenSite("http://www.vendor.example");
					}
					else if (sourceElement.ID == "runsample")
					{
						RunSample();
					}
				}
				else if (sourceElement != null && sourceElement is AElementImpl)
				{
					if (sourceElement.ID == "csharp")
					{
						DisplayCodeFolder("C#",GetCSFolder());
					}
					else if (sourceElement.ID == "vb")
					{
						DisplayCodeFolder("Visual Basic.NET",GetVBFolder());
					}
					else
					{
						AElementImpl anchor = sourceElement as AElementImpl;
						OpenSite(anchor.Attributes["href"].Value.ToString());
					}
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,SampleInfo.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}


			
		}
		/// <summary>
		/// An empty folder string, returned when no page has been shown, fails Directory.Exists and
		/// gives the not-available message.
		/// </summary>
		void DisplayCodeFolder(string type, string folder)
		{
			if (!Directory.Exists(folder))
			{
				string message = string.Format("{0} source code is not available for this sample.",type);
				MessageBox.Show(message,SampleInfo.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
			else
			{
				// Mono's shell-execute of a folder never reaches the desktop's opener: name it, with
				// '/' separators, since MONO_IOMAP maps paths only inside this program.
				StartProcess("xdg-open","\"" + folder.Replace('\\', '/') + "\"");
			}
		}
		/// <summary>
		/// The last entry of InstalledStudioInformation decides the language: one fixed Express
		/// executable path selects the VB sample, and anything else selects the C# one. The finally
		/// block resets the cursor on every path, including the early returns.
		/// </summary>
		void RunSample()
		{
			this.frmMain.Cursor = Cursors.WaitCursor;
			try
			{
				ProductInfoHelper helper = GetProductInfoHelper();
				if (helper == null)
					return ;
				DevStudioEnvironment environment = new DevStudioEnvironment();
				DevStudioInfo[] installedStudios = environment.InstalledStudioInformation;
				DevStudioInfo lastInstalledStudio = installedStudios[installedStudios.GetUpperBound(0)];
				string sampleExePath = null;
				bool vb = false;
				if (lastInstalledStudio.DevEnvLocation == @"C:\Program Files\Microsoft Visual Studio 8\Common7\IDE\VBExpress.exe")
				{
					sampleExePath = helper.GetVBSampleExePath();
					vb = true;
				}
				else
				{
					sampleExePath = helper.GetSampleExePath();
				}
				// A missing executable triggers a build; after a successful build the path of the
				// language built is looked up again, with the VB path used when it is empty.
				if (!File.Exists(sampleExePath))
				{
					bool buildSuccessful = BuildSample();
					if (buildSuccessful)
					{
						sampleExePath = vb ? helper.GetVBSampleExePath() : helper.GetSampleExePath();
						if(sampleExePath == "")
						{
							sampleExePath = helper.GetVBSampleExePath();
							vb = true;

						}
					}
		
					else
						return;
				}

	#region "UAC manifest file copy"
								
					// The template path is relative to the working directory. For three fixed IDE
					// locations, ManifestCheck handles the manifest. Otherwise the template is
					// copied to the executable path plus ".manifest", overwriting any existing
					// file.
					string template = @"..\templates\template.manifest";
					if (File.Exists(template))
					{
						
						if( lastInstalledStudio.DevEnvLocation == @"C:\Program Files (x86)\Microsoft Visual Studio 8\Common7\IDE\devenv.exe"
							||lastInstalledStudio.DevEnvLocation == @"C:\Program Files (x86)\Microsoft Visual Studio .NET 2003\Common7\IDE\devenv.exe"
							||lastInstalledStudio.DevEnvLocation == @"C:\Program Files (x86)\Microsoft Visual Studio .NET\Common7\IDE\devenv.exe")
						{
						
					    Check(template, sampleExePath);
						}else
						{

							File.Copy(template,sampleExePath + ".manifest" , true);
						}
						
					}
					
	#endregion

				// StartProcess sets the executable's own folder as the working directory.
				StartProcess(sampleExePath,string.Empty);
			
			}
			finally
			{
				this.frmMain.Cursor = Cursors.Default;
			}
	
		}
		  /// <summary>
		  /// Runs the checker with no window, passing the quoted template path and the executable
		  /// name without extension, and blocks until it exits.
		  /// </summary>
		  private void Check(string file, string exePath)
		  {
		      Process p = new Process();
		      ProcessStartInfo info = new ProcessStartInfo("ManifestCheck.exe");
		      string filestring = "\"" + file + "\"";
		      info.Arguments = filestring + " " + Path.GetFileNameWithoutExtension(exePath);
		      info.UseShellExecute = false;
		      info.RedirectStandardOutput = true;
		      p.StartInfo = info;
		      p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
		      p.StartInfo.CreateNoWindow = true;
		      p.Start();
		      p.WaitForExit();
		
		  }
		/// <summary>
		/// Shows a feedback form, builds the solution in release mode through the IDE command line,
		/// and returns whether the IDE exited with code 0. DoEvents lets the form paint before the
		/// blocking build, and again after it closes in finally.
		/// </summary>
		bool BuildSample()
		{
			IDisplayFeedback feedback = new FeedbackForm();
			try
			{
				feedback.Display("Compiling sample. Please wait...");
				feedback.Show();
				Application.DoEvents();
				DevStudioEnvironment environment = new DevStudioEnvironment();
				DevStudioInfo[] installedStudios = environment.InstalledStudioInformation;
				ProductInfoHelper helper = GetProductInfoHelper();
				if (helper == null)
					return false;
				DevStudioInfo lastInstalledStudio = installedStudios[installedStudios.GetUpperBound(0)];
				string sampleSolutionPath = null;
				bool vb = false;
				if (lastInstalledStudio.DevEnvLocation == @"C:\Program Files\Microsoft Visual Studio 8\Common7\IDE\VBExpress.exe")
				{
					sampleSolutionPath = helper.GetVBSampleSolutionPath(lastInstalledStudio.Descriptor);
					vb = true;
				}
				else
				{
					sampleSolutionPath = helper.GetSampleSolutionPath(lastInstalledStudio.Descriptor);
				}

				// The solution path depends on the IDE descriptor, so a missing file means there
				// is no solution for this IDE version.
				if (!File.Exists(sampleSolutionPath))
				{
					string devEnvMessage = string.Format("This sample cannot be compiled with the Visual Studio.NET version(s) installed on this computer.",new object[]{});
					MessageBox.Show(devEnvMessage,SampleInfo.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
				sampleSolutionPath = "\"" + sampleSolutionPath + "\"";
				// The IDE writes build.log relative to the inherited current directory. The old
				// copy is deleted first, so the log offered after a failure comes from this build.
				string logFileName = Environment.CurrentDirectory + "\\build.log";
				string args = sampleSolutionPath + " /build release /out build.log";
				if(File.Exists(logFileName))
				{
					File.Delete(logFileName);
				}

				string folderPath = null;
				if (vb)
				{
					folderPath = helper.GetVBSampleFolderPath() + @"\bin";
				}
				else
				{
					folderPath = helper.GetSampleFolderPath() + @"\bin";
				}
				if (!File.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
				bool buildSucceeded = StartProcessAndWait(lastInstalledStudio.DevEnvLocation, args);
				if (!buildSucceeded)
				{
					// When the dependency message is shown, it comes before the general failure
					// prompt; its return value is not used here.
					CheckDependencyError();
					DisplayGeneralCompilerErrorMessage(logFileName);
					return false;
				}
				return true;
			}
			finally
			{
				feedback.Close();
				Application.DoEvents();
			}
		}
		/// <summary>
		/// Reads a comma-separated depends.txt under the install root and lists each entry with its
		/// first letter capitalised; e.g. "grid,chart" lists "Essential Grid" and "Essential
		/// Chart". Returns true only when the message was shown.
		/// </summary>
		bool CheckDependencyError()
		{
			ProductInfoHelper productInfo = GetProductInfoHelper();
			if (productInfo == null)
				return false;
			string productName = productInfo.GetProductName();
			string studioPath = GetStudioPath();
			if (productName == string.Empty || studioPath == string.Empty)
				return false;
			string dependPath = string.Format("{0}/Windows/{1}.Windows/samples/depends.txt",studioPath,productName);
			if (!File.Exists(dependPath))
				return false;
			string fileContent = string.Empty;
			using (StreamReader reader = new StreamReader(dependPath))
			{
				fileContent = reader.ReadToEnd();
			}
			if (fileContent == string.Empty || fileContent.Trim().Length == 0)
				return false;

			string[] depends = fileContent.Split(',');
			string displayContent = string.Empty;
			foreach(string depend in depends)
			{
				displayContent += string.Format("Essential {0}\r\n",FolderInitializer.MakeCharAtPosUpperCase(depend,0));
			}

			string displayMessage = string.Format(@"This sample could not be compiled. Some samples installed with this product require the use of at least one of the following products which do not appear to be installed on this machine.

{0}
Log file will be displayed next and will provide additional details.",displayContent);
		
			MessageBox.Show(displayMessage,SampleInfo.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			return true;
		}
		string GetStudioPath()
		{
			string entryPath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
			entryPath = entryPath.Replace("file://","");
			int foundIndex = entryPath.ToLower().IndexOf("/infrastructure/samplebrowser");
			if (foundIndex != -1)
			{
				return entryPath.Remove(foundIndex,entryPath.Length - foundIndex);
			}
			return string.Empty;
		}
		void DisplayGeneralCompilerErrorMessage(string logFileName)
		{
			string displayMessage = string.Format(@"Sample compilation failed. Details have been logged to {0}.
 Do you wish to view this log file now?",logFileName);
			DialogResult result = MessageBox.Show(displayMessage,SampleInfo.ApplicationName,MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk);
			if (result == DialogResult.Yes)
				Process.Start("xdg-open", "\"" + logFileName.Replace('\\', '/') + "\"");
		}
		/// <summary>
		/// The product name comes from the page on show; when none has been shown it is empty and
		/// the URL lacks that part.
		/// </summary>
		string GetProductUrl()
		{
			return string.Format("http://www.vendor.example/Products/{0}/windows/default.aspx",GetProductName());
		}

		string GetCompanyBrochureUrl()
		{
          return "http://www.vendor.example/squiffler/2005/brochures/vendor_company.pdf";
		}

		string GetBrochureUrl()
		{
			return string.Format("http://www.vendor.example/squiffler/2005/brochures/essential_{0}.pdf",GetProductName().ToLower());
		}
		string GetCSFolder()
		{
			ProductInfoHelper helper = GetProductInfoHelper();
			if (helper == null)
				return string.Empty;
			return helper.GetSampleFolderPath();
		}
		string GetVBFolder()
		{
			ProductInfoHelper helper = GetProductInfoHelper();
			if (helper == null)
				return string.Empty;
			return helper.GetVBSampleFolderPath();
		}
		string GetProductName()
		{
			ProductInfoHelper helper = GetProductInfoHelper();
			if (helper == null)
				return string.Empty;
			return helper.GetProductName();

		}
		/// <summary>
		/// Returns null until a page has been displayed, since the helper is built from the path in
		/// HtmlView.Tag; each caller here checks for null.
		/// </summary>
		ProductInfoHelper GetProductInfoHelper()
		{
			string sampleFile = frmMain.HtmlView.Tag as string;
			if (sampleFile == null)
				return null;
			return new ProductInfoHelper(sampleFile);
		}

		void OpenSite(string site)
		{
			StartProcess("iexplore.exe",site);
		}

		/// <summary>
		/// Does not wait for exit. For a bare name such as xdg-open, GetDirectoryName gives an
		/// empty string, so the working directory is left to the default.
		/// </summary>
		void StartProcess(string exePath, string args)
		{
			Process process = new Process();
			ProcessStartInfo inf = new ProcessStartInfo(exePath, args);
			inf.WorkingDirectory = Path.GetDirectoryName(exePath);
			process.StartInfo = inf;
			process.Start();
		}
		/// <summary>
		/// Success needs both a started process and exit code 0; the caller blocks until the
		/// process ends.
		/// </summary>
		bool StartProcessAndWait(string exePath, string args)
		{
			Process procDevEnv = new Process();
			ProcessStartInfo inf = new ProcessStartInfo(exePath, args);
			inf.WindowStyle = ProcessWindowStyle.Hidden;
			procDevEnv.StartInfo = inf;
			
			bool started = procDevEnv.Start();
			if (!started)
				return false;
			procDevEnv.WaitForExit();
			if (procDevEnv.ExitCode != 0)
				return false;
			return true;
		}

	}
}
