/*
 * Shows a fixed-size dialog whose title is passed in and whose body is rich text read from an RTF
 * resource embedded in this assembly. The constructor builds the controls first, because the text
 * box must exist before its Rtf is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace CallEnableLicensing
{
	public class MessageForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.RichTextBox rtfMessage;
        private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// resourceName is a bare file name such as message.rtf, and LoadRTFFromResource adds the
        /// namespace prefix.
        /// </summary>
        public MessageForm(string title, string resourceName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.Text = title;
            rtfMessage.Rtf = LoadRTFFromResource(resourceName);
            rtfMessage.SelectedText = "";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.rtfMessage = new System.Windows.Forms.RichTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtfMessage
            // 
            this.rtfMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtfMessage.Location = new System.Drawing.Point(16, 16);
            this.rtfMessage.Name = "rtfMessage";
            this.rtfMessage.ReadOnly = true;
            this.rtfMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtfMessage.Size = new System.Drawing.Size(456, 256);
            this.rtfMessage.TabIndex = 1;
            this.rtfMessage.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(360, 288);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // MessageForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(482, 320);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.rtfMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "[Title]";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Closing a form shown with ShowDialog ends that modal call and returns control to the
        /// caller.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// For failed.rtf the stream looked up is CallEnableLicensing.failed.rtf. Any failure while
        /// reading, including a resource that is not found, is caught, and a short plain error
        /// message is returned in place of the RTF.
        /// </summary>
        public string LoadRTFFromResource(string name)
        {
            string rtf = string.Empty;
            string fqname = string.Format("CallEnableLicensing.{0}", name);
            try
            {
                using (Stream s = GetType().Assembly.GetManifestResourceStream(fqname))
                {
                    using (StreamReader rtfreader = new StreamReader(s))
                    {
                        rtf = rtfreader.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                rtf = string.Format("Unable to load text. Error message: {0}.", e.Message);
            }

            return rtf;
        }
        
    }
}
