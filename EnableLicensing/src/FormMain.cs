/*
 * Presents a small window where the user picks a .csproj/.vbproj file or a folder and then runs an
 * Enabler on it. The text box serves both as the input path and as a progress display. Progress
 * comes from the enabler's FileFound event, and the box is restored to the path afterwards. When
 * the prompt text is still showing, the form treats it as "nothing chosen". View log is enabled
 * only while the log folder from the last run exists.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EnableLicensing
{
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.TextBox lblNode;
		private System.Windows.Forms.GroupBox grpBoxOps;
		private System.Windows.Forms.Button btnFolder;
		private System.Windows.Forms.Button btnDoIt;
		private System.Windows.Forms.Button btnSingleFile;
		private System.Windows.Forms.Button btnViewLog;
		private static string ApplicationCaption = "Syncfusion Licensing Enabler";
		private static string InfoCaption = "Please select or enter a project file or folder name (.csproj\\.vbproj).";
		private string currentFileSystemNode = string.Empty;
		/// <summary>
		/// Empty until a run finishes, then set to the enabler's log folder; it drives whether View
		/// log is enabled and which folder it opens.
		/// </summary>
		public string logPath = string.Empty;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public FormMain()
		{
			// Required for Windows Form Designer support.
			InitializeComponent();
 
			//Sets the caption and Node
			this.Text = FormMain.ApplicationCaption;
			lblNode.Text = InfoCaption;

			// Idle fires whenever the message queue empties, so the View log button follows the
			// folder's existence without any explicit refresh.
			Application.Idle += new EventHandler(Application_Idle);
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			btnViewLog.Enabled = System.IO.Directory.Exists(logPath);
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.btnExit = new System.Windows.Forms.Button();
			this.lblNode = new System.Windows.Forms.TextBox();
			this.grpBoxOps = new System.Windows.Forms.GroupBox();
			this.btnViewLog = new System.Windows.Forms.Button();
			this.btnFolder = new System.Windows.Forms.Button();
			this.btnDoIt = new System.Windows.Forms.Button();
			this.btnSingleFile = new System.Windows.Forms.Button();
			this.grpBoxOps.SuspendLayout();
			this.SuspendLayout();

			//
			// btnExit
			//
			this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExit.Location = new System.Drawing.Point(480, 120);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(96, 24);
			this.btnExit.TabIndex = 4;
			this.btnExit.Text = "E&xit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);

			//
			// lblNode 
			//
			this.lblNode.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblNode.Location = new System.Drawing.Point(16, 8);
			this.lblNode.Name = "lblNode";
			this.lblNode.Size = new System.Drawing.Size(568, 20);
			this.lblNode.TabIndex = 0;
			this.lblNode.Text = "";

			//
			// grpBoxOps 
			//
			this.grpBoxOps.Controls.Add(this.btnViewLog);
			this.grpBoxOps.Controls.Add(this.btnFolder);
			this.grpBoxOps.Controls.Add(this.btnDoIt);
			this.grpBoxOps.Controls.Add(this.btnSingleFile);
			this.grpBoxOps.Location = new System.Drawing.Point(16, 40);
			this.grpBoxOps.Name = "grpBoxOps";
			this.grpBoxOps.Size = new System.Drawing.Size(568, 64);
			this.grpBoxOps.TabIndex = 6;
			this.grpBoxOps.TabStop = false;


			//
			// btnViewLog
			// 
			this.btnViewLog.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnViewLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnViewLog.Location = new System.Drawing.Point(16, 20);
			this.btnViewLog.Name = "btnViewLog";
			this.btnViewLog.Size = new System.Drawing.Size(96, 24);
			this.btnViewLog.TabIndex = 7;
			this.btnViewLog.Text = "View log";
			this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);

			//
			// btnFolder
			//
			this.btnFolder.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFolder.Location = new System.Drawing.Point(360, 20);
			this.btnFolder.Name = "btnFolder";
			this.btnFolder.Size = new System.Drawing.Size(96, 24);
			this.btnFolder.TabIndex = 5;
			this.btnFolder.Text = "Select folder";
			this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);

			//
			// btnDoIt
			//
			this.btnDoIt.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnDoIt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDoIt.Location = new System.Drawing.Point(464, 20);
			this.btnDoIt.Name = "btnDoIt";
			this.btnDoIt.Size = new System.Drawing.Size(96, 24);
			this.btnDoIt.TabIndex = 6;
			this.btnDoIt.Text = "Do it";
			this.btnDoIt.Click += new System.EventHandler(this.btnDoIt_Click);

			//
			// btnSingleFile
			//
			this.btnSingleFile.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnSingleFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSingleFile.Location = new System.Drawing.Point(256, 20);
			this.btnSingleFile.Name = "btnSingleFile";
			this.btnSingleFile.Size = new System.Drawing.Size(96, 24);
			this.btnSingleFile.TabIndex = 4;
			this.btnSingleFile.Text = "Select single file";
			this.btnSingleFile.Click += new System.EventHandler(this.btnSingleFile_Click);
							
			//
			// FormMain
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(586, 152);
			this.Controls.Add(this.grpBoxOps);
			this.Controls.Add(this.lblNode);
			this.Controls.Add(this.btnExit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.grpBoxOps.ResumeLayout(false);
			this.ResumeLayout(false);
		} 

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run( new FormMain());
		}

		private void btnSingleFile_Click(object sender, System.EventArgs e)
		{
	       OpenFileDialog dlg = new OpenFileDialog();
           dlg.CheckFileExists = true;
	       dlg.Filter = "C# projects(*.csproj)|*.csproj|VB.NET projects(*.vbproj)|*.vbproj";
           if (dlg.ShowDialog() == DialogResult.OK)
           {                
              // Writing into the text box is what selects the target, since btnDoIt_Click reads
              // the box; a typed path works the same way.
              SetNodeValue (dlg.FileName);                                
           }
		}

		private void SetNodeValue(string node)
		{
			lblNode.Text = node;
		}

		private string GetNodeValue()
		{
			return this.currentFileSystemNode;
		}

		private void SetButtonState(bool state)
		{
			this.btnDoIt.Enabled = state;
			this.btnExit.Enabled = state;
			this.btnFolder.Enabled = state;
			this.btnSingleFile.Enabled = state;
		}

		private void btnDoIt_Click(object sender, System.EventArgs e)
		{
			string node = lblNode.Text;

			// Only the untouched prompt is rejected; any other text, even empty, is passed to
			// Enabler as is.
			if (node == FormMain.InfoCaption)
			{
				MessageBox.Show (FormMain.InfoCaption, FormMain.ApplicationCaption,  MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// OnProjectFileFound pumps messages, so without this a click could start a second run
			// or close the form mid-run; View log is left to the idle check instead.
			this.SetButtonState(false);
			// Actual call
			try 
			{
				Enabler enabler = new Enabler(node);
				enabler.FileFound +=new FileFoundDelegate(OnProjectFileFound);
				bool succeeded = enabler.DoIt();
				enabler.FileFound -=new FileFoundDelegate(OnProjectFileFound);
				// The box held "Processing …" text during the run; putting the path back lets the
				// same target be run again.
				lblNode.Text = node;

				this.logPath = enabler.GetLogFilesPath();
				string msg = string.Empty;
				if (succeeded)
				{
					msg = string.Format("Operation completed. Details are logged in log (.log) files available under {0}", this.logPath);
				}
				else
				{
					msg = string.Format("At least one operation failed. Details are logged in log (.log) files available under {0}", this.logPath);
				}
				MessageBox.Show (msg, FormMain.ApplicationCaption,  MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
			catch (Exception ex)
			{
				// Restored here too, so a failed run leaves the path in place and re-enabling
				// below happens on both paths.
				lblNode.Text = node;
				string msg = string.Format("Error occured: {0}", ex.Message);
				MessageBox.Show (msg, FormMain.ApplicationCaption,  MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.SetButtonState(true);
		}

		private void btnFolder_Click(object sender, System.EventArgs e)
		{
			DirectoryBrowser db =  new DirectoryBrowser ();
			if (db.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.SetNodeValue (db.ReturnPath); 
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OnProjectFileFound(object sender, FileFoundEventArgs args)
		{
			string processingMsg = string.Format("Processing {0}", System.IO.Path.GetFileName (args.Path));
			this.lblNode.Text = processingMsg;
			// The enabler runs on the UI thread, so this lets the new status text repaint before
			// the next file.
			Application.DoEvents();
		}

		private void btnViewLog_Click(object sender, System.EventArgs e)
		{
			if (!System.IO.Directory.Exists (logPath))
				return;
			// The desktop's opener shows the folder; Mono's shell-execute of a folder never reaches it.
			System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + logPath + "\"");
			System.Diagnostics.Process.Start (processInfo);
		}
	}
}
