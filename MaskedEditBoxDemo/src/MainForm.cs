/*
 * Runs a Windows Forms demo in which four Syncfusion MaskedEditBox controls each pair with a
 * TextBox and a Button. On load, each box's current mask is copied into its TextBox, and clicking
 * the matching button writes the edited text back as the new mask. Controls that raise events are
 * held behind properties whose setters detach the handler from the old control and attach it to
 * the new one, so event wiring follows assignment. All four boxes report ValidationError to one
 * shared handler, which appends a line to a log TextBox and flags the offending box through an
 * ErrorProvider. Menu items open an About dialog and exit the application.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System.Reflection;
using System.Runtime.CompilerServices;
using DemoCommon;

namespace MaskedEditBoxDemo
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container for designer-created components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;	    
        private System.Windows.Forms.TextBox textBox4;
        internal System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Log of validation errors, built up line by line by the shared ValidationError handler.
        /// </summary>
        internal System.Windows.Forms.TextBox textBox5;
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            this.Load += new System.EventHandler(this.MainForm_Load);
            InitializeComponent();
        }
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose; on the finalizer path,
            // disposing is false and they are left alone.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

            }
            // Always runs, so the base Form releases its own handle whether or not disposing is
            // true.
            base.Dispose( disposing );
        }
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for COM-based features such as the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        public static void Main() 
        {
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Assigning through the maskedEditBox1 property rather than its field also attaches the
        /// shared ValidationError handler. MaxLength 13 equals the number of '?' characters in the
        /// mask.
        /// </summary>
        protected void CodeGen_InitializeComponent()
        {
            this.maskedEditBox1 = new Syncfusion.Windows.Forms.Tools.MaskedEditBox();
            this.maskedEditBox1.AllowPrompt = false;
            this.maskedEditBox1.Mask = ">?<????????????";
            this.maskedEditBox1.MaxLength = 13;
            this.maskedEditBox1.ClipMode = Syncfusion.Windows.Forms.Tools.ClipModes.ExcludeLiterals;
            this.maskedEditBox1.TimeSeparator = ':';
            this.maskedEditBox1.DateSeparator = '-';
            this.maskedEditBox1.DecimalSeparator = '.';
            this.maskedEditBox1.ThousandSeparator = ',';
            this.Controls.Add(this.maskedEditBox1);


        }
		
        /// <summary>
        /// Seeds each editable TextBox with the mask its box currently uses, so the Apply buttons
        /// start from the existing mask.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            textBox1.Text = maskedEditBox1.Mask;
            textBox2.Text = maskedEditBox2.Mask;
            textBox3.Text = maskedEditBox3.Mask;
            textBox4.Text = maskedEditBox4.Mask;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Replaces the mask with whatever the user typed, unchecked; the other three buttons
            // do the same for their own pairs.
            maskedEditBox1.Mask = textBox1.Text;
        }

        private Button _button4;
        
        private Button button4
        {
            get
            {
                return _button4;
            }

            // Synchronized locks on this form instance for the whole setter, so the unhook, store
            // and rehook steps of one assignment do not interleave with another.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching from the previous button first means reassigning the property never
                // leaves two Click subscriptions, and assigning null simply unhooks.
                if (_button4 != null)
                {
                    _button4.Click -= new EventHandler(this.button4_Click);
                }
                _button4 = value;
                if (_button4 != null)
                {
                    _button4.Click += new EventHandler(this.button4_Click);
                }
            }
        }
        private MaskedEditBox _maskedEditBox1;
        
        private MaskedEditBox maskedEditBox1
        {
            get
            {
                return _maskedEditBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_maskedEditBox1 != null)
                {
                    // Each of the four masked boxes points at this same handler, which tells them
                    // apart by its sender argument.
                    _maskedEditBox1.ValidationError -= new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
                _maskedEditBox1 = value;
                if (_maskedEditBox1 != null)
                {
                    _maskedEditBox1.ValidationError += new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
            }
        }
        private MaskedEditBox _maskedEditBox2;
        
        private MaskedEditBox maskedEditBox2
        {
            get
            {
                return _maskedEditBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_maskedEditBox2 != null)
                {
                    // Uses the handler named for box 1 on purpose; the handler works on whichever
                    // control raised the event.
                    _maskedEditBox2.ValidationError -= new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
                _maskedEditBox2 = value;
                if (_maskedEditBox2 != null)
                {
                    _maskedEditBox2.ValidationError += new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
            }
        }
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _button3;
        
        private Button button3
        {
            get
            {
                return _button3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_button3 != null)
                {
                    _button3.Click -= new EventHandler(this.button3_Click);
                }
                _button3 = value;
                if (_button3 != null)
                {
                    _button3.Click += new EventHandler(this.button3_Click);
                }
            }
        }
        private MaskedEditBox _maskedEditBox3;
        
        private MaskedEditBox maskedEditBox3
        {
            get
            {
                return _maskedEditBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_maskedEditBox3 != null)
                {
                    _maskedEditBox3.ValidationError -= new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
                _maskedEditBox3 = value;
                if (_maskedEditBox3 != null)
                {
                    _maskedEditBox3.ValidationError += new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
            }
        }
        private MaskedEditBox _maskedEditBox4;
        
        private MaskedEditBox maskedEditBox4
        {
            get
            {
                return _maskedEditBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_maskedEditBox4 != null)
                {
                    _maskedEditBox4.ValidationError -= new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
                _maskedEditBox4 = value;
                if (_maskedEditBox4 != null)
                {
                    _maskedEditBox4.ValidationError += new ValidationErrorEventHandler(this.maskedEditBox1_ValidationError);
                }
            }
        }
		
        private Button _button2;
        
        private Button button2
        {
            get
            {
                return _button2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_button2 != null)
                {
                    _button2.Click -= new EventHandler(this.button2_Click);
                }
                _button2 = value;
                if (_button2 != null)
                {
                    _button2.Click += new EventHandler(this.button2_Click);
                }
            }
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            maskedEditBox2.Mask = textBox2.Text;
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            maskedEditBox3.Mask = textBox3.Text;	
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            maskedEditBox4.Mask = textBox4.Text;
        }
        private ErrorProvider errorProvider1;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Backing field for the menu item that closes the demo; its setter wires menuItem2_Click.
        /// </summary>
        private MenuItem _menuItem2;
        
        private MenuItem menuItem2
        {
            get
            {
                return _menuItem2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_menuItem2 != null)
                {
                    _menuItem2.Click -= new EventHandler(this.menuItem2_Click);
                }
                _menuItem2 = value;
                if (_menuItem2 != null)
                {
                    _menuItem2.Click += new EventHandler(this.menuItem2_Click);
                }
            }
        }
        
        /// <summary>
        /// Backing field for the menu item that opens the About dialog; its setter wires
        /// menuItem4_Click.
        /// </summary>
        private MenuItem _menuItem4;
        
        private MenuItem menuItem4
        {
            get
            {
                return _menuItem4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_menuItem4 != null)
                {
                    _menuItem4.Click -= new EventHandler(this.menuItem4_Click);
                }
                _menuItem4 = value;
                if (_menuItem4 != null)
                {
                    _menuItem4.Click += new EventHandler(this.menuItem4_Click);
                }
            }
        }
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // Every assembly loaded into the current AppDomain at this moment is passed to the
            // About dialog.
            Assembly[] loadedAssemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            AboutForm aboutdlg = new AboutForm(loadedAssemblies);
            aboutdlg.ShowDialog();
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // released explicitly here.
            aboutdlg.Dispose();
        }

        //This event is for closing the demo
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // Closes all message loops and windows rather than just this form.
            Application.Exit();
        }

        private Button _button1;
        
        private Button button1
        {
            get
            {
                return _button1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_button1 != null)
                {
                    _button1.Click -= new EventHandler(this.button1_Click);
                }
                _button1 = value;
                if (_button1 != null)
                {
                    _button1.Click += new EventHandler(this.button1_Click);
                }
            }
        }

        private void maskedEditBox1_ValidationError(object sender, Syncfusion.Windows.Forms.Tools.ValidationErrorArgs e)
        {
            string message;
            // StartPosition is where the rejected input begins in the box's text.
            string position = e.StartPosition.ToString();
            // For example, InvalidText "x" at StartPosition 3 yields "Event: ValidationError
            // InvalidText: x Position: 3" followed by CRLF.
            message = "Event: "+ "ValidationError" + " InvalidText: " + e.InvalidText + " " + "Position: " + position + "\r\n";           
            // Appends rather than replaces, so the log keeps every error raised since the form
            // opened.
            textBox5.Text = textBox5.Text + message;
            // The sender cast picks out the box that failed. Its error icon keeps the latest
            // message, and a later SetError on the same box replaces it.
            errorProvider1.SetError((Control)sender, message);	
            return;

        }
    }
}
