/*
 * Runs a window that collects build choices (a studio version, a product, a product type, a debug
 * or release configuration and a prebuilt-dependencies flag) and passes them as five
 * space-separated arguments to BuildManagerConsole.exe, which is started hidden with its standard
 * output redirected. An OutputReader reads that output and calls OnUpdateStatus with each piece of
 * text, which is appended to the status box. OnUpdateStatus also runs on every application idle
 * tick until the process has exited and the reader's thread has stopped, or until the exit cookie
 * arrives. The field p holds the running build and is shared by the update, cancel and close
 * paths, and CloseProcess resets it to null. Other buttons open log files, copy the output and
 * start a separate assembly manager program.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.GroupBox gbFrameworkVersion;
		private System.Windows.Forms.RadioButton rbVS10;
		private System.Windows.Forms.RadioButton rbVS11;
		private System.Windows.Forms.RadioButton rbVS20;
		private System.Windows.Forms.GroupBox gbProduct;
		private System.Windows.Forms.GroupBox gbProductType;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox cmbProduct;
		private System.Windows.Forms.RadioButton rbWeb;
		private System.Windows.Forms.RadioButton rbWindows;
		private System.Windows.Forms.RadioButton rbRelease;
		private System.Windows.Forms.RadioButton rbDebug;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.CheckBox cbPrebuilt;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.GroupBox gbOutput;
		private System.Windows.Forms.RadioButton rbAllType;
		private System.Windows.Forms.RadioButton rbBase;
		/// <summary>
		/// The build process started by SpawnProcess, or null when none is running; DoCancel treats
		/// null as nothing to cancel.
		/// </summary>
		private Process p;
		private Button btnAssemblyManager;
		private RadioButton rbAllVersion;
		private Button btnCopy;
		private Button btnLog;
		private Button btnAction;
		private Button btnCancel;
		/// <summary>
		/// Created for each build in DoAction and cleared on completion; OnUpdateStatus asks
		/// whether its thread still runs before finishing.
		/// </summary>
		private OutputReader reader;
		private System.ComponentModel.Container components = null;

		public FormMain()
		{
			InitializeComponent();
			InitializeUI();
			// Re-checked on every idle tick so the Log button follows log files that appear or
			// vanish while the window is open.
			Application.Idle += new System.EventHandler(OnIdle);
		}

		private void OnIdle(object sender, EventArgs args)
		{
			string[] fileNames = GetLogFiles();
			if( fileNames != null && fileNames.GetLength(0) > 0 )
			{
				btnLog.Enabled = true;
			}
			else
			{
				btnLog.Enabled = false;
			}
		}

		private string[] GetLogFiles()
		{
			// Directory.GetFiles searches only the current working directory, not subfolders, and
			// returns an empty array rather than null when nothing matches.
			return Directory.GetFiles(".", "*.log");
		}

		private void InitializeUI()
		{
			Text				= Info.Title;
			lblDescription.Text	= Info.Description;
			btnCancel.Visible	= false;
			// rbAllVersion is hidden and sits in no group box with the VS buttons, so this check
			// stays set when SetStatusOfInstalledDevStudioVersions checks an installed version.
			rbAllVersion.Checked = true;
			// Selecting index 0 here raises SelectedIndexChanged, which clears the type buttons
			// and then checks All again.
			FillProductInfo();
			rbAllType.Checked			= true;
			rbDebug.Checked				= true;
			SetStatusWindowToWaitState();
			SetStatusOfInstalledDevStudioVersions();

		}

		private void SetStatusOfInstalledDevStudioVersions()
		{
			rbVS10.Tag	= "1.0";
			rbVS11.Tag	= "1.1";
			rbVS20.Tag	= "2.0";

			rbVS10.Enabled	= false;
			rbVS11.Enabled	= false;
			rbVS20.Enabled	= false;

			DevStudioEnvironment		installed	= new DevStudioEnvironment();
			DevStudioInfo[]				studios		= installed.InstalledStudioInformation;
			// Null when no studio is installed: every version button stays disabled.
			if(studios == null)
			{
				return;
			}

			string	studioVersion;
			// The version buttons share one group box, so checking a later match unchecks an
			// earlier one. With studios listed as 1.1 then 2.0, rbVS20 ends up selected; listed as
			// 2.0 then 1.1, rbVS11 does.
			foreach(DevStudioInfo studio in studios)
			{
				// Only an exact "1.0", "1.1" or "2.0" matches a Tag; any other string leaves the
				// buttons untouched.
				studioVersion	= studio.ToShortString();
				if(studioVersion == (string)rbVS20.Tag)
				{
					rbVS20.Enabled	= true;
					rbVS20.Checked	= true;
				}
				else if(studioVersion == (string)rbVS11.Tag)
				{
					rbVS11.Enabled	= true;
					rbVS11.Checked	= true;
				}
				else if(studioVersion == (string)rbVS10.Tag)
				{
					rbVS10.Enabled	= true;
					rbVS10.Checked	= true;
				}
			}
		}

		private void FillProductInfo()
		{
			foreach(string productName in Info.ProductCollection)
			{
				cmbProduct.Items.Add(productName);
			}
			// Setting index 0 throws ArgumentOutOfRangeException if ProductCollection supplied no
			// items.
			cmbProduct.SelectedIndex	= 0;
		}

		private void SetStatusWindowToWaitState()
		{
			txtStatus.Text	= Info.StatusMessageWaiting;
		}

		private void ProductConstraints()
		{
			// Runs after ProductTypeRefresh has unchecked all four type buttons, so All becomes
			// the selection for every product.
			rbAllType.Checked	= true;
		}

		private void DefaultTypeSelection()
		{
			if(rbAllType.Enabled)
			{
				rbAllType.Checked	= true;
				return;
			}
			if(cmbProduct.SelectedIndex == 6 || cmbProduct.SelectedIndex == 9 || cmbProduct.SelectedIndex == 10)
			{
				rbWindows.Checked	= true;
			}
			else
			{
				rbBase.Checked		= true;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.lblDescription = new System.Windows.Forms.Label();
			this.gbFrameworkVersion = new System.Windows.Forms.GroupBox();
			this.rbVS20 = new System.Windows.Forms.RadioButton();
			this.rbVS11 = new System.Windows.Forms.RadioButton();
			this.rbVS10 = new System.Windows.Forms.RadioButton();
			this.gbProduct = new System.Windows.Forms.GroupBox();
			this.cmbProduct = new System.Windows.Forms.ComboBox();
			this.gbProductType = new System.Windows.Forms.GroupBox();
			this.rbBase = new System.Windows.Forms.RadioButton();
			this.rbWeb = new System.Windows.Forms.RadioButton();
			this.rbWindows = new System.Windows.Forms.RadioButton();
			this.rbAllType = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbRelease = new System.Windows.Forms.RadioButton();
			this.rbDebug = new System.Windows.Forms.RadioButton();
			this.btnExit = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbPrebuilt = new System.Windows.Forms.CheckBox();
			this.gbOutput = new System.Windows.Forms.GroupBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAction = new System.Windows.Forms.Button();
			this.btnLog = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.btnAssemblyManager = new System.Windows.Forms.Button();
			this.rbAllVersion = new System.Windows.Forms.RadioButton();
			this.gbFrameworkVersion.SuspendLayout();
			this.gbProduct.SuspendLayout();
			this.gbProductType.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.gbOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblDescription.Location = new System.Drawing.Point(8, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(592, 24);
			this.lblDescription.TabIndex = 0;
			// 
			// gbFrameworkVersion
			// 
			this.gbFrameworkVersion.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.rbVS20,
																							 this.rbVS11,
																							 this.rbVS10});
			this.gbFrameworkVersion.Location = new System.Drawing.Point(8, 48);
			this.gbFrameworkVersion.Name = "gbFrameworkVersion";
			this.gbFrameworkVersion.Size = new System.Drawing.Size(128, 152);
			this.gbFrameworkVersion.TabIndex = 1;
			this.gbFrameworkVersion.TabStop = false;
			this.gbFrameworkVersion.Text = "Framework Version";
			// 
			// rbVS20
			// 
			this.rbVS20.Location = new System.Drawing.Point(16, 112);
			this.rbVS20.Name = "rbVS20";
			this.rbVS20.TabIndex = 2;
			this.rbVS20.Tag = "2.0";
			this.rbVS20.Text = "VS.NET2.0";
			// 
			// rbVS11
			// 
			this.rbVS11.Location = new System.Drawing.Point(16, 72);
			this.rbVS11.Name = "rbVS11";
			this.rbVS11.TabIndex = 1;
			this.rbVS11.Tag = "1.1";
			this.rbVS11.Text = "VS.NET1.1";
			// 
			// rbVS10
			// 
			this.rbVS10.Location = new System.Drawing.Point(16, 32);
			this.rbVS10.Name = "rbVS10";
			this.rbVS10.TabIndex = 0;
			this.rbVS10.Tag = "1.0";
			this.rbVS10.Text = "VS.NET1.0";
			// 
			// gbProduct
			// 
			this.gbProduct.Controls.AddRange(new System.Windows.Forms.Control[] {this.cmbProduct});
			this.gbProduct.Location = new System.Drawing.Point(144, 48);
			this.gbProduct.Name = "gbProduct";
			this.gbProduct.Size = new System.Drawing.Size(144, 152);
			this.gbProduct.TabIndex = 2;
			this.gbProduct.TabStop = false;
			this.gbProduct.Text = "Product";
			// 
			// cmbProduct
			// 
			this.cmbProduct.Location = new System.Drawing.Point(8, 56);
			this.cmbProduct.Name = "cmbProduct";
			this.cmbProduct.Size = new System.Drawing.Size(128, 21);
			this.cmbProduct.TabIndex = 0;
			this.cmbProduct.SelectedIndexChanged += new System.EventHandler(this.cmbProduct_SelectedIndexChanged);
			// 
			// gbProductType
			// 
			this.gbProductType.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.rbBase,
																						this.rbWeb,
																						this.rbWindows,
																						this.rbAllType});
			this.gbProductType.Location = new System.Drawing.Point(296, 48);
			this.gbProductType.Name = "gbProductType";
			this.gbProductType.Size = new System.Drawing.Size(112, 152);
			this.gbProductType.TabIndex = 3;
			this.gbProductType.TabStop = false;
			this.gbProductType.Text = "Product Type";
			// 
			// rbBase
			// 
			this.rbBase.Location = new System.Drawing.Point(16, 56);
			this.rbBase.Name = "rbBase";
			this.rbBase.Size = new System.Drawing.Size(72, 24);
			this.rbBase.TabIndex = 1;
			this.rbBase.Text = "Base";
			// 
			// rbWeb
			// 
			this.rbWeb.Location = new System.Drawing.Point(16, 120);
			this.rbWeb.Name = "rbWeb";
			this.rbWeb.Size = new System.Drawing.Size(72, 24);
			this.rbWeb.TabIndex = 3;
			this.rbWeb.Text = "Web";
			// 
			// rbWindows
			// 
			this.rbWindows.Location = new System.Drawing.Point(16, 88);
			this.rbWindows.Name = "rbWindows";
			this.rbWindows.Size = new System.Drawing.Size(72, 24);
			this.rbWindows.TabIndex = 2;
			this.rbWindows.Text = "Windows";
			// 
			// rbAllType
			// 
			this.rbAllType.Location = new System.Drawing.Point(16, 24);
			this.rbAllType.Name = "rbAllType";
			this.rbAllType.Size = new System.Drawing.Size(72, 24);
			this.rbAllType.TabIndex = 0;
			this.rbAllType.Text = "All";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.rbRelease,
																					this.rbDebug});
			this.groupBox1.Location = new System.Drawing.Point(416, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 80);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Assembly Type";
			// 
			// rbRelease
			// 
			this.rbRelease.Location = new System.Drawing.Point(24, 48);
			this.rbRelease.Name = "rbRelease";
			this.rbRelease.TabIndex = 1;
			this.rbRelease.Text = "Release";
			// 
			// rbDebug
			// 
			this.rbDebug.Location = new System.Drawing.Point(24, 24);
			this.rbDebug.Name = "rbDebug";
			this.rbDebug.TabIndex = 0;
			this.rbDebug.Text = "Debug";
			// 
			// btnExit
			// 
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnExit.Location = new System.Drawing.Point(456, 352);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(135, 32);
			this.btnExit.TabIndex = 8;
			this.btnExit.Text = "E&xit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {this.cbPrebuilt});
			this.groupBox2.Location = new System.Drawing.Point(416, 136);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(184, 64);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Dependencies";
			// 
			// cbPrebuilt
			// 
			this.cbPrebuilt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbPrebuilt.Location = new System.Drawing.Point(16, 32);
			this.cbPrebuilt.Name = "cbPrebuilt";
			this.cbPrebuilt.Size = new System.Drawing.Size(160, 24);
			this.cbPrebuilt.TabIndex = 0;
			this.cbPrebuilt.Text = "Use PreBuilt Dependencies";
			// 
			// gbOutput
			// 
			this.gbOutput.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btnCancel,
																					this.btnAction,
																					this.btnLog,
																					this.btnCopy,
																					this.txtStatus});
			this.gbOutput.Location = new System.Drawing.Point(8, 208);
			this.gbOutput.Name = "gbOutput";
			this.gbOutput.Size = new System.Drawing.Size(592, 136);
			this.gbOutput.TabIndex = 6;
			this.gbOutput.TabStop = false;
			this.gbOutput.Text = "Output";
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(229, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(135, 32);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnAction
			// 
			this.btnAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAction.Location = new System.Drawing.Point(448, 96);
			this.btnAction.Name = "btnAction";
			this.btnAction.Size = new System.Drawing.Size(135, 32);
			this.btnAction.TabIndex = 0;
			this.btnAction.Text = "Perform &Build";
			this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
			// 
			// btnLog
			// 
			this.btnLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnLog.Location = new System.Drawing.Point(448, 56);
			this.btnLog.Name = "btnLog";
			this.btnLog.Size = new System.Drawing.Size(135, 32);
			this.btnLog.TabIndex = 1;
			this.btnLog.Text = "View &Log(s)";
			this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCopy.Location = new System.Drawing.Point(448, 16);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(135, 32);
			this.btnCopy.TabIndex = 2;
			this.btnCopy.Text = "Copy &Output";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// txtStatus
			// 
			this.txtStatus.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.txtStatus.ForeColor = System.Drawing.SystemColors.Info;
			this.txtStatus.Location = new System.Drawing.Point(8, 16);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtStatus.Size = new System.Drawing.Size(432, 112);
			this.txtStatus.TabIndex = 3;
			this.txtStatus.Text = "";
			// 
			// btnAssemblyManager
			// 
			this.btnAssemblyManager.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAssemblyManager.Location = new System.Drawing.Point(8, 352);
			this.btnAssemblyManager.Name = "btnAssemblyManager";
			this.btnAssemblyManager.Size = new System.Drawing.Size(144, 32);
			this.btnAssemblyManager.TabIndex = 7;
			this.btnAssemblyManager.Text = "Launch Assembly &Manager";
			this.btnAssemblyManager.Click += new System.EventHandler(this.btnAssemblyManager_Click);
			// 
			// rbAllVersion
			// 
			this.rbAllVersion.Location = new System.Drawing.Point(252, 187);
			this.rbAllVersion.Name = "rbAllVersion";
			this.rbAllVersion.Size = new System.Drawing.Size(104, 16);
			this.rbAllVersion.TabIndex = 11;
			this.rbAllVersion.Text = "All";
			this.rbAllVersion.Visible = false;
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(608, 390);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.rbAllVersion,
																		  this.btnAssemblyManager,
																		  this.gbOutput,
																		  this.groupBox2,
																		  this.btnExit,
																		  this.groupBox1,
																		  this.gbProductType,
																		  this.gbProduct,
																		  this.gbFrameworkVersion,
																		  this.lblDescription});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.Text = "Build Manager";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.gbFrameworkVersion.ResumeLayout(false);
			this.gbProduct.ResumeLayout(false);
			this.gbProductType.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.gbOutput.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main() 
		{
			Application.Run(new FormMain());
		}

		/// <summary>
		/// Any exception from DoAction, such as a failed process start, restores the action button
		/// and shows only a generic message.
		/// </summary>
		private void btnAction_Click(object sender, System.EventArgs e)
		{
			try
			{
				DoAction();
			}
			catch(Exception)
			{
				HideCancelButton();
				DisplayGeneralError();
			}
		}

		/// <summary>
		/// Blocks the UI thread until the checker exits; if the file is absent from the current
		/// directory, the build goes ahead without it.
		/// </summary>
		private void SpawnVSNetChecker()
		{
			string exeFilename	= "checkdevenvbm.exe";
			if(!File.Exists(exeFilename))
			{
				return;
			}
			Process proc					= new Process();
			ProcessStartInfo startinfo	= new ProcessStartInfo(exeFilename);
			proc.StartInfo				= startinfo;
			proc.Start();
			proc.WaitForExit();
		}

		private void DoAction()
		{
			SpawnVSNetChecker();			
			// Show the cancel button before starting; if a later step fails, btnAction_Click
			// swaps the buttons back and shows a general error.
			ShowCancelButton();
			SetStatusWindowToWaitState();
			string studioVersion, productName, productType, configuration;
			bool prebuiltLibraries;
			ComposeArguments(out studioVersion, out productName, out productType, out configuration, out prebuiltLibraries);
			// Only a missing version stops the build; an unselected type or configuration still
			// starts it, passing an empty string in that position.
			if(studioVersion == string.Empty)
			{
				HideCancelButton();
				return;
			}
			SpawnProcess(studioVersion, productName, productType, configuration, prebuiltLibraries);
			// The reader is attached only after the process has started, because it reads that
			// process's redirected output.
			reader	= new OutputReader(this);
			reader.Read(p, new OutputNotificationDelegate(OnUpdateStatus));
		}

		private void SpawnProcess(string studioVersion, string productName, string productType, string configuration, bool prebuiltLib)
		{
			p	= new Process();
			ProcessStartInfo info	= new ProcessStartInfo("BuildManagerConsole.exe");
			// With VS.NET2.0, product P, type All, Debug and the box unchecked, this gives
			// "VS.NET2.0 P All Debug False", since a bool formats as True or False.
			info.Arguments	= studioVersion + " " + productName + " " + productType + " " + configuration + " " + prebuiltLib;
			info.UseShellExecute	= false;
			// Redirecting standard output requires UseShellExecute to be false.
			info.RedirectStandardOutput	= true;
			p.StartInfo	= info;

            //BuildManagerConsole.Exe Arguments format:
            //______________________
			//| VS Version Name
            //| Product Name 
			//| Product Type
			//| Debug / Release
			//| Prebuilt library [true / false]

			p.StartInfo.WindowStyle	= ProcessWindowStyle.Hidden;
			p.StartInfo.CreateNoWindow		= true;
			p.Start();
			// The idle subscription lets completion be noticed even when no further output
			// arrives; OnUpdateStatus removes it once the build is done.
			Application.Idle	+= new System.EventHandler(OnUpdateStatus);
		}

		private void ComposeArguments(out string studioVersion, out string productName, out string productType, out string configuration, out bool prebuiltLib)
		{
			studioVersion	= string.Empty;
			productName		= string.Empty;
			productType		= string.Empty;
			configuration	= string.Empty;
			prebuiltLib		= false;
			if(this.rbVS10.Checked)
			{
				// The version argument is the button's Text, not its Tag.
				studioVersion	= this.rbVS10.Text;
			}
			else if(this.rbVS11.Checked)
			{
				studioVersion	= this.rbVS11.Text;
			}
			else if(this.rbVS20.Checked)
			{
				studioVersion	= this.rbVS20.Text;
			}
			else
			{
				// A missing selection is reported, and DoAction then starts no build.
				System.Console.WriteLine("VS Version has not been Selected");
				DisplayStatusUpdate("VS Version has not been Selected.");
			}

			// Throws if nothing is selected; btnAction_Click catches that and shows the general
			// error.
			productName 		= this.cmbProduct.SelectedItem.ToString();

			if(this.rbAllType.Checked)
			{
				productType	= this.rbAllType.Text;
			}
			else if(this.rbBase.Checked)
			{
				productType	= this.rbBase.Text;
			}
			else if(this.rbWindows.Checked)
			{
				productType	= this.rbWindows.Text;
			}
			else if(this.rbWeb.Checked)
			{
				productType	= this.rbWeb.Text;
			}
			else
			{
				System.Console.WriteLine("Product Type has not been Selected");
				DisplayStatusUpdate("Product Type has not been Selected.");
			}
			
			if(this.rbDebug.Checked)
			{
				configuration	= this.rbDebug.Text;
			}
			else if(this.rbRelease.Checked)
			{
				configuration	= this.rbRelease.Text;
			}
			else
			{
				System.Console.WriteLine("Configuration has not been Selected");
				DisplayStatusUpdate("Configuration has not been Selected.");
			}

			if(this.cbPrebuilt.Checked)
			{
				prebuiltLib	= true;
			}
			else
			{
				prebuiltLib	= false;
			}
		}

		/// <summary>
		/// Passes empty text, so an idle tick only checks for completion and adds nothing to the
		/// status box.
		/// </summary>
		private void OnUpdateStatus(object sender, EventArgs args)
		{
			OnUpdateStatus(string.Empty);
		}

		private void OnUpdateStatus(string text)
		{		
			try
			{
				if(p == null)
				{
					return;
				}
				// Neither empty text nor the exit cookie is ever written to the status box.
				if(text != string.Empty && text != Info.ExitCookie)
				{
					DisplayStatusUpdate(text);
				}
				// Once CloseProcess has set p to null, later idle ticks or reader callbacks return
				// at the null check, so completion is shown once.
				if( (p.HasExited && !reader.IsThreadRunning() ) ||
					(text == Info.ExitCookie))
				{
					Application.Idle		-= new EventHandler(OnUpdateStatus);
					CloseProcess();
					HideCancelButton();
					DisplayCompletion();
					reader	= null;
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("Exception occured - {0}", ex.Message);
				HideCancelButton();
			}
		}

		private void CloseProcess()
		{
			if(p == null)
			{
				return;
			}
			// Close releases the handle without stopping the process; setting p to null is what
			// marks that no build is running.
			p.Close();
			p	= null;
		}

		private void DisplayStatusUpdate(string text)
		{
			this.txtStatus.Text	+= text;
			this.txtStatus.Text	+= "\r\n";
			// Moving the caret to the end and scrolling keeps the newest line visible.
			this.txtStatus.SelectionStart	= this.txtStatus.Text.Length - 1;
			this.txtStatus.ScrollToCaret();
		}

		private void HideCancelButton()
		{
			// Both buttons occupy the same spot by taking each other's location; ShowCancelButton
			// swaps them the other way.
			this.btnAction.Location	= this.btnCancel.Location;
			btnCancel.Visible		= false;
			btnAction.Visible		= true;
		}

		private void ShowCancelButton()
		{
			this.btnCancel.Location	= this.btnAction.Location;
			btnAction.Visible		= false;
			btnCancel.Visible		= true;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			DoExit();
		}

		private void DoExit()
		{
			// DoCancel returns false only when the user answers No, so that is the only answer
			// that keeps the window open.
			if(DoCancel())
			{
				Application.Exit();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DoCancel();
		}

		private bool DoCancel()
		{
			return DoCancel(false);
		}

		/// <summary>
		/// With force set, the question is skipped: modal stays None, and the "|| force" test still
		/// leads to the kill.
		/// </summary>
		private bool DoCancel(bool force)
		{
			try
			{
				if(p == null)
				{
					return true;
				}
				if(!p.HasExited )
				{
					DialogResult modal	= DialogResult.None;
					if(!force)
					{
						modal				= MessageBox.Show("Do you wish to cancel the current action?", Info.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					}
					if(modal == DialogResult.Yes || force)
					{
						// Checked again because the process may have exited while the question was
						// open.
						if(!p.HasExited)
						{
							KillProcess();
							HideCancelButton();
							DisplayStatusUpdate("Action has been cancelled.");
						}
					}
					else
					{
						return false;
					}
				}
			}
			catch(Exception)
			{
				DisplayGeneralError();
			}
			return true;
		}

		private void KillProcess()
		{
			if(p == null)
			{
				return;
			}
			p.Kill();
			// Because p becomes null, OnUpdateStatus returns early afterwards, so no completion
			// message follows a cancel.
			CloseProcess();
		}

		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The close is never refused here; a running build is killed without asking.
			DoCancel(true);
		}

		private void DisplayGeneralError()
		{
			MessageBox.Show("Unable to complete action.", Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void DisplayCompletion()
		{
			// The status box is reset to the waiting message at each build start, so these
			// searches see only the current run's output.
			if (this.txtStatus.Text.IndexOf("Express Edition") != -1)
			{
			   // Express Edition does not require the Assembly Manager as there are no build actions involved
			   btnAssemblyManager.Enabled = false;
			}
			else
			{
				if(!HasError())
				{
					MessageBox.Show("Build has been completed. You must run the Assembly Manager utility to install assemblies that have been built into the GAC & public " +
						"assemblies folder before you can debug into the Syncfusion code.", Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("Build has been completed with errors. Please review build output and log files for additional information.", Info.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private bool HasError()
		{
			// The search is case-sensitive, so "error" in lower case does not count as a failure.
			if (this.txtStatus.Text.IndexOf("ERROR") != -1)
			{
				return true;
			}

		    return false;
		}

		private void cmbProduct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ProductTypeRefresh();
			ProductConstraints();
		}

		private void ProductTypeRefresh()
		{
			string product	= cmbProduct.Text;
			// An empty or "all" product, in any letter case, enables every type button; otherwise
			// each one depends on whether that product has the named source.
			if(product.ToLower() == "all" || product.ToLower() == string.Empty)
			{
				rbAllType.Enabled			= true;
				rbBase.Enabled				= true;
				rbWindows.Enabled			= true;
				rbWeb.Enabled				= true;
			}
			else
			{
				rbAllType.Enabled			= true;
				rbBase.Enabled				= Info.IsProductSrcAvailable(product, "base");
				rbWindows.Enabled			= Info.IsProductSrcAvailable(product, "windows");
				rbWeb.Enabled				= Info.IsProductSrcAvailable(product, "web");
			}
			// All four type buttons are left unchecked so that the caller chooses the new
			// selection.
			rbAllType.Checked	= false;
			rbBase.Checked		= false;
			rbWindows.Checked	= false;
			rbWeb.Checked		= false;
		}

		private void btnAssemblyManager_Click(object sender, System.EventArgs e)
		{
			try
			{
				// After a successful start, DoExit may ask to cancel a running build; answering No
				// leaves this window open beside the manager.
				if(SpawnAssemblyManager())
				{
					DoExit();
				}
			}
			catch(Exception)
			{
				DisplayStatusUpdate("Unable to start Assembly Manager.");
			}
		}

		private bool SpawnAssemblyManager()
		{
			try
			{
				// Both paths are relative to the current directory and point into a sibling
				// folder.
				string exeFilename		= @"..\assembly manager\assemblymanagerwindows.exe";
				string workingDirectory	= @"..\assembly manager";
				if(!File.Exists(exeFilename))
				{
					DisplayAssemblyManagerStartError();
					return false;
				}
				Process proc						= new Process();
				ProcessStartInfo startinfo		= new ProcessStartInfo(exeFilename);
				// The working directory is set to the manager's own folder rather than inherited
				// from this process.
				startinfo.WorkingDirectory		= Path.GetFullPath(workingDirectory);
				startinfo.UseShellExecute 		= false;
				proc.StartInfo						= startinfo;
				proc.Start();
			}
			catch(Exception)
			{
				DisplayAssemblyManagerStartError();
				return false;
			}
			return true;
		}

		private void DisplayAssemblyManagerStartError()
		{
			MessageBox.Show("Unable to run Syncfusion Assembly Manager.", Info.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void btnLog_Click(object sender, System.EventArgs e)
		{
			try
			{
				string[] fileNames = GetLogFiles();
				// Exactly one log file opens that file; any other count opens the current folder
				// and adds the note.
				if( fileNames.GetLength(0) == 1 )
				{
					// Mono's shell-execute of a file never reaches the desktop's opener: name it.
					Process.Start("xdg-open", "\"" + fileNames[0] + "\"");
				}
				else
				{
					DisplayStatusUpdate("***Information*** More than one log file is available. Opening folder instead.");
					Process.Start("xdg-open", ".");
				}
			}
			catch(Exception)
			{
				DisplayStatusUpdate("Unable to display log file.");
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Passing true keeps the copied text on the clipboard after this application
				// exits.
				Clipboard.SetDataObject(this.txtStatus.Text, true);
			}
			catch( Exception )
			{
				DisplayStatusUpdate("***Information*** Clipboard copy operation failed.");
			}
		}
	}
}
