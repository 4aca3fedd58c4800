/*
 * Provides a window front end that converts a list of chosen .resx files in place with
 * ConvertResX.Run. The constructor prefills the base version from a registry key and hooks
 * AssemblyResolve. Clicking start copies that version into the static baseVersion, which the type
 * loader reads, and loads three prefixed assemblies at that version. It then converts each listed
 * file and keeps the previous content as ".old". The console output for each file is captured into
 * the lower log list. AssemblyResolver answers later load requests for those assemblies with the
 * copies loaded here.
 */
using System;


using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;

using System.IO;

using System.Reflection;


using System.Resources;

using Microsoft.Win32;



	public class Form1 : System.Windows.Forms.Form

	{

		private System.Windows.Forms.Button button1;

		private System.Windows.Forms.ListBox listBox1;

		private System.Windows.Forms.Button button2;

		private System.Windows.Forms.Button button3;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.ListBox listBox2;

		private System.Windows.Forms.ListBox listBox3;

		
		/// <summary>
		/// Read by the type loader in ConvertResX while it rebuilds assembly names, and overwritten
		/// from the text box on every start click.
		/// </summary>
		public static string baseVersion = "4.4.0.50";
		/// <summary>

		/// Required designer variable.

		/// </summary>

		private System.ComponentModel.IContainer components = null;


		private static System.Reflection.Assembly sharedAssembly;
		private static System.Reflection.Assembly gridAssembly;
		private System.Windows.Forms.TextBox baseVersionTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolTip toolTip1;
		private static System.Reflection.Assembly toolsAssembly;

		public Form1()

		{

			//

			// Required for Windows Form Designer support

			//

			InitializeComponent();


			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Syncfusion\Essential Suite\InstalledVersions");

			if(key != null)

			{

				string[] subkeys = key.GetSubKeyNames();

				if(subkeys.Length > 0)

				{

					//Sort the subkeys

					Array.Sort(subkeys);

					//Select the latest version

					for(int i = subkeys.Length - 1; i >= 0; i--)

					{

						string subkey = subkeys[i];

						// Only names starting with a digit are taken, so the highest sorted
						// version-like key wins. The sort compares text, not numbers, so
						// "10.x" sorts before "4.x".
						if(subkey.Length > 0 && char.IsDigit(subkey, 0))

						{									

							string bootstrapper = "00";

							if ((Environment.Version.Major == 1) && (Environment.Version.Minor == 1) )

							{

								bootstrapper = "01";

							}

							else if (Environment.Version.Major == 2)

							{

								bootstrapper = "02";

							}

							baseVersionTextBox.Text = subkey.Substring(0, 3) + bootstrapper + subkey.Substring(3);

							break;

						}

					}

				}

				key.Close();

			}


			// ADDED THIS EVENT FOR RESOLVING ASSEMBLIES THAT ARE NOT FOUND.

			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolver);


		}



		/// <summary>

		/// Clean up any resources being used.

		/// </summary>

		protected override void Dispose( bool disposing )

		{

			if( disposing )

			{

				if (components != null) 

				{

					components.Dispose();

				}

			}

			base.Dispose( disposing );

		}



		#region Windows Form Designer generated code

		/// <summary>

		/// Required method for Designer support - do not modify

		/// the contents of this method with the code editor.

		/// </summary>

		private void InitializeComponent()

		{

			this.components = new System.ComponentModel.Container();

			this.button1 = new System.Windows.Forms.Button();

			this.listBox1 = new System.Windows.Forms.ListBox();

			this.button2 = new System.Windows.Forms.Button();

			this.button3 = new System.Windows.Forms.Button();

			this.groupBox1 = new System.Windows.Forms.GroupBox();

			this.groupBox2 = new System.Windows.Forms.GroupBox();

			this.listBox2 = new System.Windows.Forms.ListBox();

			this.listBox3 = new System.Windows.Forms.ListBox();

			this.baseVersionTextBox = new System.Windows.Forms.TextBox();

			this.label1 = new System.Windows.Forms.Label();

			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);

			this.SuspendLayout();

			// 

			// button1

			// 

			this.button1.Location = new System.Drawing.Point(40, 32);

			this.button1.Name = "button1";

			this.button1.Size = new System.Drawing.Size(200, 32);

			this.button1.TabIndex = 0;

			this.button1.Text = "Choose Resx Files To Convert";

			this.button1.Click += new System.EventHandler(this.button1_Click);

			// 

			// listBox1

			// 

			this.listBox1.Location = new System.Drawing.Point(40, 112);

			this.listBox1.Name = "listBox1";

			this.listBox1.Size = new System.Drawing.Size(480, 108);

			this.listBox1.TabIndex = 1;

			// 

			// button2

			// 

			this.button2.Location = new System.Drawing.Point(40, 256);

			this.button2.Name = "button2";

			this.button2.Size = new System.Drawing.Size(200, 32);

			this.button2.TabIndex = 0;

			this.button2.Text = "Start converting Files";

			this.button2.Click += new System.EventHandler(this.button2_Click);

			// 

			// button3

			// 

			this.button3.Location = new System.Drawing.Point(320, 32);

			this.button3.Name = "button3";

			this.button3.Size = new System.Drawing.Size(200, 32);

			this.button3.TabIndex = 0;

			this.button3.Text = "Clear List of Files";

			this.button3.Click += new System.EventHandler(this.button3_Click);

			// 

			// groupBox1

			// 

			this.groupBox1.Location = new System.Drawing.Point(24, 88);

			this.groupBox1.Name = "groupBox1";

			this.groupBox1.Size = new System.Drawing.Size(512, 152);

			this.groupBox1.TabIndex = 2;

			this.groupBox1.TabStop = false;

			this.groupBox1.Text = "Original Files";

			// 

			// groupBox2

			// 

			this.groupBox2.Location = new System.Drawing.Point(32, 304);

			this.groupBox2.Name = "groupBox2";

			this.groupBox2.Size = new System.Drawing.Size(512, 144);

			this.groupBox2.TabIndex = 2;

			this.groupBox2.TabStop = false;

			this.groupBox2.Text = "Converted Files";

			// 

			// listBox2

			// 

			this.listBox2.Location = new System.Drawing.Point(40, 328);

			this.listBox2.Name = "listBox2";

			this.listBox2.Size = new System.Drawing.Size(480, 95);

			this.listBox2.TabIndex = 1;

			// 

			// listBox3

			// 

			this.listBox3.Location = new System.Drawing.Point(40, 480);

			this.listBox3.Name = "listBox3";

			this.listBox3.Size = new System.Drawing.Size(504, 134);

			this.listBox3.TabIndex = 3;

			// 

			// baseVersionTextBox

			// 

			this.baseVersionTextBox.Location = new System.Drawing.Point(456, 264);

			this.baseVersionTextBox.Name = "baseVersionTextBox";

			this.baseVersionTextBox.Size = new System.Drawing.Size(72, 20);

			this.baseVersionTextBox.TabIndex = 4;

			this.baseVersionTextBox.Text = "";

			this.toolTip1.SetToolTip(this.baseVersionTextBox, "This must be the version number of Essential Suite to compile the resx file with.");

			// 

			// label1

			// 

			this.label1.Location = new System.Drawing.Point(352, 264);

			this.label1.Name = "label1";

			this.label1.Size = new System.Drawing.Size(88, 16);

			this.label1.TabIndex = 5;

			this.label1.Text = "BaseVersion";

			this.toolTip1.SetToolTip(this.label1, "This must be the version number of Essential Suite to compile the resx file with.");

			// 

			// Form1

			// 

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

			this.ClientSize = new System.Drawing.Size(584, 654);

			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1,
           this.baseVersionTextBox,
           this.listBox3,
           this.listBox1,
           this.button1,
           this.button2,
           this.button3,
           this.listBox2,
           this.groupBox1,
           this.groupBox2});

			this.Name = "Form1";

			this.Text = "Convert Syncfusion .resx files";

			this.ResumeLayout(false);


		}

		#endregion



		/// <summary>

		/// The main entry point for the application.

		/// </summary>

		[STAThread]

		static void Main() 

		{

			Application.Run(new Form1());

		}



		private void button1_Click(object sender, System.EventArgs e)

		{

			// Displays an OpenFileDialog so the user can select the resx files.
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.AddExtension=true; 
			openFileDialog1.CheckFileExists=true; 
			openFileDialog1.CheckPathExists=true; 
			openFileDialog1.DefaultExt=".resx"; 
			openFileDialog1.Filter="resx files (*.resx)|*.resx|All files (*.*)|*.*";
			openFileDialog1.Multiselect=true;
			openFileDialog1.Title="Choose Fileds To Convert";



			if(openFileDialog1.ShowDialog() == DialogResult.OK)

			{

				foreach(string name in openFileDialog1.FileNames)

				{

					this.listBox1.Items.Add(name);

				}

			}

		}


		private void button2_Click(object sender, System.EventArgs e)

		{
			// This must be set before any conversion, because the type loader reads baseVersion
			// for every prefixed assembly it rebuilds.
			baseVersion = baseVersionTextBox.Text;

			if(sharedAssembly == null)

			{

				// Unlike the two loads below, this load is not wrapped in try. Each cached
				// assembly is kept for the process, so a later click with a different version
				// still uses the first one loaded.
				sharedAssembly = Assembly.Load("Syncfusion.Shared.Base, version="+baseVersion+", Culture=Neutral, PublicKeyToken=3d67ed1f87d44c89");

			}

			try

			{

				if(gridAssembly == null)

				{

					gridAssembly = Assembly.Load("Syncfusion.Grid.Windows, version="+baseVersion+", Culture=Neutral, PublicKeyToken=3d67ed1f87d44c89");

				}

			}

			catch(Exception){}


			try
			{

				if(toolsAssembly == null)

				{

					toolsAssembly = Assembly.Load("Syncfusion.Tools.Windows, version="+baseVersion+", Culture=Neutral, PublicKeyToken=3d67ed1f87d44c89");

				}

			}

			catch(Exception){}


			foreach(string name in this.listBox1.Items)

			{

				StringWriter sw = new StringWriter();

				// Both streams go to a fresh writer for each file, so each file's messages are
				// logged separately.
				Console.SetOut(sw);

				Console.SetError(sw);

				try

				{

					// Conversion writes to a ".new" sibling, so the original stays untouched if
					// Run throws.
					ConvertResX.Run(name, name+".new");


					

					File.Delete(name+".old");


					// The original becomes ".old" and then the new file takes its name. Any
					// earlier ".old" was removed just above, because File.Move fails when the
					// target exists.
					File.Move(name,name+".old");


					File.Move(name+".new", name);


	

					this.listBox2.Items.Add(name);


				}

				catch(Exception ex)

				{

					sw.WriteLine(ex.ToString());

				}

				// TrimEnd strips the '\r' left behind when CRLF output is split on '\n'.
				foreach(string line in sw.ToString().Split('\n'))

					this.listBox3.Items.Add(line.TrimEnd());

			}

			// Failed files are cleared from the list too; they appear only in the log.
			this.listBox1.Items.Clear();

		}
		

		private void button3_Click(object sender, System.EventArgs e)

		{

			this.listBox1.Items.Clear();

			this.listBox2.Items.Clear();

			this.listBox3.Items.Clear();


		}



		/// <summary>

		/// This method is called when an assembly could not be located. It checks existing assemblies for references.

		/// </summary>

		public static System.Reflection.Assembly AssemblyResolver(Object sender , ResolveEventArgs e)

		{
			// Requests are matched by name prefix, and the matching cached assembly is returned
			// even when it is still null.
			if(e.Name.StartsWith("Syncfusion.Shared"))

			{

				return sharedAssembly;

			}

			else if(e.Name.StartsWith("Syncfusion.Grid"))

			{

				return gridAssembly;

			}

			else if(e.Name.StartsWith("Syncfusion.Tools"))

			{

				return toolsAssembly;

			}

			else

			{

				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies() ;	

				for(int i=0; i< assemblies.Length; i++)

				{

					// Compares simple names, so a loaded assembly answers a request by its full
					// display name too.
					if(assemblies[i].GetName().Name == new AssemblyName(e.Name).Name)

					{

						return assemblies[i];

					}



				}

			}


			// Returning null tells the runtime that this handler found no assembly.
			return null;

		}

	}
