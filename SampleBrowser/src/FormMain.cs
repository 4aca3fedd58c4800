/*
 * Main window of a sample browser that lists sample folders in a tree and shows the selected
 * folder's HTML page in an HTMLUI panel. Main first checks that the configured samples folder
 * exists. The constructor then shows a progress form, builds the designer layout, and fills the
 * tree and a task bar box of products from that folder. productNodes maps product names to tree
 * nodes, currItemNode holds the last product picked, and category holds the filter.
 * SelectMenuDisplay rebuilds the tree from those three whenever the product or filter changes, and
 * Back and Next move the selection and display the page through the FormController made on load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Syncfusion.Windows.Forms.HTMLUI;
using Syncfusion.Windows.Forms.Tools;


namespace Syncfusion.Install.Utils
{
    /// <summary>
    /// Summary description for FormMain.
    /// </summary>
    #region Public class FormMain : Form
    public class FormMain : System.Windows.Forms.Form
    {
        #region FormMain Class - Member Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeHtmlView assigns a new control to this field before the form loads, so
        /// HtmlView returns that later instance.
        /// </summary>
        private HTMLUIControl htmlui = new Syncfusion.Windows.Forms.HTMLUI.HTMLUIControl();

        private System.Windows.Forms.ImageList imgListMain;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox pbHeader;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.Panel pnlHtmlView;
        private System.Windows.Forms.TreeView treeViewMain;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox filterComboBx;
        private System.Windows.Forms.Label label1;

        private FormController controller;
        /// <summary>
        /// Filter handed to FolderInitializer; it starts as "all" and is later replaced by the
        /// combo box item text, such as "Featured".
        /// </summary>
        private string category = "all";

        /// <summary>
        /// Keys are product names ("All Products" or a first-level folder's text) and values are
        /// the tree nodes SelectMenuDisplay reuses as the tree's single root.
        /// </summary>
        private System.Collections.Hashtable productNodes = new System.Collections.Hashtable();
        /// <summary>
        /// Stays null until a task bar item is clicked; SelectMenuDisplay then falls back to the
        /// "All Products" node.
        /// </summary>
        private TreeNode currItemNode = null;

        private Syncfusion.Windows.Forms.Tools.XPTaskPane xpTaskPane1;
        private Syncfusion.Windows.Forms.Tools.WizardContainer wizardContainer1;
        private System.Windows.Forms.Panel pnlView;
        private Syncfusion.Windows.Forms.Tools.XPTaskBar xpTaskBar1;
        private Syncfusion.Windows.Forms.Tools.XPTaskBarBox xpTaskBarBox1;
        private System.Windows.Forms.ImageList imageListIcons;
        /// <summary>
        /// Static so that the constructor, ConfigureUI and the folder setup can all advance one
        /// bar; FormMain_Load closes it.
        /// </summary>
        private static ProgressForm progressForm=null;



        #endregion

        #region FormMain Class - Constructors

        /// <summary>
        /// This is only used for Designer view purposes.
        /// </summary>
        public FormMain()
        {
        }

        /// <summary>
        /// This constructor is used for setting of variables.
        /// </summary>
        /// <param name="commandLineArgument">Command line arguments.</param>
        public FormMain(string[] commandLineArgument)
        {
            // Shown before InitializeComponent so it stays visible through layout and the folder
            // scan; each Increment marks one finished step.
            progressForm = new ProgressForm();
            progressForm.Show();
            progressForm.progressBar.Increment();


            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            progressForm.progressBar.Increment();

            // Must follow InitializeComponent, because it configures the designer-made tree, combo
            // box and panels.
            ConfigureUI();
            progressForm.progressBar.Increment();
        }

        #endregion


        #region FormMain Class - Designer generated code
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
            this.imgListMain = new System.Windows.Forms.ImageList(this.components);
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pbHeader = new System.Windows.Forms.PictureBox();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.xpTaskPane1 = new Syncfusion.Windows.Forms.Tools.XPTaskPane();
            this.wizardContainer1 = new Syncfusion.Windows.Forms.Tools.WizardContainer();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.pnlHtmlView = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.filterComboBx = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlView = new System.Windows.Forms.Panel();
            this.xpTaskBar1 = new Syncfusion.Windows.Forms.Tools.XPTaskBar();
            this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
            this.pnlHeader.SuspendLayout();
            this.pnlTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskPane1)).BeginInit();
            this.xpTaskPane1.SuspendLayout();
            this.wizardContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // imgListMain
            // 
            this.imgListMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListMain.ImageSize = new System.Drawing.Size(16, 16);
            this.imgListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListMain.ImageStream")));
            this.imgListMain.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(237)), ((System.Byte)(246)));
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.AddRange(new System.Windows.Forms.Control[] {                     this.pbHeader});
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(968, 72);
            this.pnlHeader.TabIndex = 3;
            // 
            // pbHeader
            // 
            this.pbHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left)));
            this.pbHeader.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.pbHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbHeader.BackgroundImage")));
            this.pbHeader.Name = "pbHeader";
            this.pbHeader.Size = new System.Drawing.Size(696, 72);
            this.pbHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbHeader.TabIndex = 1;
            this.pbHeader.TabStop = false;
            // 
            // pnlTree
            // 
            this.pnlTree.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232)));
            this.pnlTree.Controls.AddRange(new System.Windows.Forms.Control[] {
                            this.xpTaskPane1});
            this.pnlTree.Location = new System.Drawing.Point(0, 128);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(288, 400);
            this.pnlTree.TabIndex = 9;

            // 
            // xpTaskPane1
            // 
            this.xpTaskPane1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.wizardContainer1,
                                                                                      this.xpTaskPane1.Header,
                                                                                      this.xpTaskPane1.DownScroll,
                                                                                      this.xpTaskPane1.UpScroll});
            this.xpTaskPane1.Dock = System.Windows.Forms.DockStyle.Fill;
            
            this.xpTaskPane1.DownScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.xpTaskPane1.DownScroll.Name = "DownScrollBar";
            this.xpTaskPane1.DownScroll.Size = new System.Drawing.Size(192, 10);
            this.xpTaskPane1.DownScroll.TabIndex = 5;
            this.xpTaskPane1.DownScroll.Visible = false;
            this.xpTaskPane1.Header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.xpTaskPane1.Header.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                             this.xpTaskPane1.HeaderLabel});
            this.xpTaskPane1.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpTaskPane1.Header.Name = "header";
            this.xpTaskPane1.Header.Size = new System.Drawing.Size(288, 22);
            this.xpTaskPane1.Header.TabIndex = 2;
            this.xpTaskPane1.HeaderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xpTaskPane1.HeaderLabel.Name = "titleLabel";
            this.xpTaskPane1.HeaderLabel.Size = new System.Drawing.Size(286, 20);
            this.xpTaskPane1.HeaderLabel.TabIndex = 0;
            this.xpTaskPane1.HeaderLabel.Text = "Samples Collection";
            this.xpTaskPane1.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.xpTaskPane1.HeaderMenuItem.CategoryIndex = -1;
            this.xpTaskPane1.HeaderMenuItem.ID = "Samples";
            this.xpTaskPane1.HeaderMenuItem.ImageIndex = 2;
            this.xpTaskPane1.HeaderMenuItem.Visible = false;       
            this.xpTaskPane1.Name = "xpTaskPane1";
            this.xpTaskPane1.SelectedPage = null;
            this.xpTaskPane1.Size = new System.Drawing.Size(288, 400);
            this.xpTaskPane1.TabIndex = 12;
            this.xpTaskPane1.TaskPages = new Syncfusion.Windows.Forms.Tools.XPTaskPage[] {
																							   };
            this.xpTaskPane1.TaskPanePageContainer = this.wizardContainer1;
            this.xpTaskPane1.UpScroll.Location = new System.Drawing.Point(0, 22);
            this.xpTaskPane1.UpScroll.Name = "UpScrollBar";
            this.xpTaskPane1.UpScroll.Size = new System.Drawing.Size(192, 10);
            this.xpTaskPane1.UpScroll.TabIndex = 4;
            this.xpTaskPane1.UpScroll.Visible = false;
            this.xpTaskPane1.Back += new System.EventHandler(this.xpTaskPane1_Back);
            this.xpTaskPane1.Next += new System.EventHandler(this.xpTaskPane1_Next);
            // 
            // wizardContainer1
            // 
            this.wizardContainer1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.treeViewMain});
            this.wizardContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.wizardContainer1.Location = new System.Drawing.Point(0, 22);
            this.wizardContainer1.Name = "wizardContainer1";
            this.wizardContainer1.Size = new System.Drawing.Size(288, 378);
            this.wizardContainer1.TabIndex = 6;
            // 
            // treeViewMain
            // 
            this.treeViewMain.AllowDrop = true;
            this.treeViewMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewMain.HideSelection = false;
            this.treeViewMain.HotTracking = true;
            this.treeViewMain.ImageIndex = -1;
            this.treeViewMain.Name = "treeViewMain";
            this.treeViewMain.SelectedImageIndex = -1;
            this.treeViewMain.Size = new System.Drawing.Size(288, 378);
            this.treeViewMain.TabIndex = 11;
            // 
            // pnlHtmlView
            // 
            this.pnlHtmlView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.pnlHtmlView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232)));
            this.pnlHtmlView.Location = new System.Drawing.Point(288, 72);
            this.pnlHtmlView.Name = "pnlHtmlView";
            this.pnlHtmlView.Size = new System.Drawing.Size(680, 656);
            this.pnlHtmlView.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232)));
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.filterComboBx,
                                                                                 this.label1});
            this.panel1.Location = new System.Drawing.Point(0, 72);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(288, 56);
            this.panel1.TabIndex = 11;
            // 
            // filterComboBx
            // 
            this.filterComboBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterComboBx.Items.AddRange(new object[] {
                                                               "All",
                                                               "Featured",
                                                               "Financial",
                                                               "Performance"});
            this.filterComboBx.Location = new System.Drawing.Point(80, 18);
            this.filterComboBx.Name = "filterComboBx";
            this.filterComboBx.Size = new System.Drawing.Size(176, 21);
            this.filterComboBx.TabIndex = 14;
            this.filterComboBx.SelectionChangeCommitted += new System.EventHandler(this.filterComboBx_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232)));
            this.label1.Location = new System.Drawing.Point(16, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 19);
            this.label1.TabIndex = 15;
            this.label1.Text = "Filter By : ";

            // 
            // pnlView
            // 
            this.pnlView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlView.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.xpTaskBar1});
            this.pnlView.Location = new System.Drawing.Point(0, 528);
            this.pnlView.Name = "pnlView";
            this.pnlView.Size = new System.Drawing.Size(288, 200);
            this.pnlView.TabIndex = 12;
            // 
            // xpTaskBar1
            // 
            this.xpTaskBar1.AutoPersistStates = true;
            this.xpTaskBar1.AutoScroll = true;
            this.xpTaskBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.xpTaskBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xpTaskBar1.MinimumSize = new System.Drawing.Size(0, 0);
            this.xpTaskBar1.Name = "xpTaskBar1";
            this.xpTaskBar1.Size = new System.Drawing.Size(288, 200);
            this.xpTaskBar1.TabIndex = 0;

            // 
            // imageListIcons
            // 
            this.imageListIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcons.ImageStream")));
            this.imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232)));
            this.ClientSize = new System.Drawing.Size(968, 726);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.pnlView,
                                                                          this.panel1,
                                                                          this.pnlHtmlView,
                                                                          this.pnlTree,
                                                                          this.pnlHeader});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskPane1)).EndInit();
            this.xpTaskPane1.ResumeLayout(false);
            this.wizardContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xpTaskBar1)).EndInit();
            this.ResumeLayout(false);



        }
        #endregion




        #endregion

        #region FormMain Class - Properties
        internal System.Windows.Forms.TreeView FolderView
        {
            get
            {
                return this.treeViewMain;
            }
        }

        internal HTMLUIControl HtmlView
        {
            get
            {
                return htmlui;
            }
        }
        
        #endregion
        
        #region FormMain Class - Methods

        private void ConfigureUI()
        {
            progressForm.progressBar.Increment();
            // Replaces the designer's "Form1" title.
            this.Text = SampleInfo.ApplicationName;

            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the tree
            // is not rebuilt here and category stays "all".
            filterComboBx.SelectedIndex= 0;
            progressForm.progressBar.Increment();
            InitializeFolderView();
            progressForm.progressBar.Increment();
            InitializeHtmlView();
            progressForm.progressBar.Increment();
            
        }

        private void InitializeHtmlView()
        {
            // With the designer panel size of 680 x 656, the control is 660 x 636 at (15, 15),
            // leaving 5 pixels on the right and bottom. Anchoring on all four sides keeps those
            // margins when the panel resizes.
            this.htmlui = new HTMLUIControl();
            this.pnlHtmlView.Controls.Add(this.htmlui);
            progressForm.progressBar.Increment();
            htmlui.Left = 15;
            htmlui.Top  = 15;
            htmlui.Width = pnlHtmlView.Width - 20;
            htmlui.Height = pnlHtmlView.Height - 20;
            htmlui.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            progressForm.progressBar.Increment();
            htmlui.BackColor = Color.FromArgb(246,249,255);
            htmlui.ShowTitle = false;
            htmlui.AutoScroll = true;
        }
        
        private void InitializeFolderView()
        {
            
            this.treeViewMain.Nodes.Clear();
            this.treeViewMain.Dock             = DockStyle.None;
            this.treeViewMain.ShowPlusMinus    = true;
            this.treeViewMain.ImageList        = this.imgListMain;
            this.treeViewMain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
           
            this.treeViewMain.ImageIndex = 0;
            

            progressForm.progressBar.Increment();
            // Image 0 is shown normally and image 1 when selected.
            TreeNode rootFolderNode    = new TreeNode(SampleInfo.RootFolderText, 0, 1);
            rootFolderNode.Tag         = new Node(SampleInfo.SamplesPath);
            progressForm.progressBar.Increment();
            
            treeViewMain.Nodes.Add(rootFolderNode);
            // The instance is not kept; the loop below reads the child nodes it leaves under
            // rootFolderNode.
            new FolderInitializer(rootFolderNode, SampleInfo.SamplesPath, category);
            
            progressForm.progressBar.Increment();
            
            // A new box is created on each call, with every item click routed to SelectMenu.
            xpTaskBarBox1 = new Syncfusion.Windows.Forms.Tools.XPTaskBarBox();
            xpTaskBarBox1.ItemClick += new Syncfusion.Windows.Forms.Tools.XPTaskBarItemClickHandler(SelectMenu);

            // Added first and drawn bold dark blue, the same look SelectMenu gives the item the
            // user clicks.
            xpTaskBarBox1.Items.Add(new Syncfusion.Windows.Forms.Tools.XPTaskBarItem("  All Products", Color.DarkBlue, SampleInfo.ImageIndex("All Products"), "tag1", "tooltip", true, true, "Item", new System.Drawing.Font("MS Sans Serif", 9.5f, System.Drawing.FontStyle.Bold)));
            // A separate node pointing at the whole samples folder, so picking "All Products"
            // refills from the top. Its text also selects the one-level expansion in
            // SelectMenuDisplay.
            TreeNode tnode = new TreeNode ("All Products",0,1);
            tnode.Tag = new Node (SampleInfo.SamplesPath);
            // The box is built each call but productNodes lasts for the form, so duplicate keys are skipped
            // to avoid Hashtable.Add throwing.
            if(!productNodes.Contains("All Products"))
            {
                productNodes.Add("All Products",tnode);
            }
            
            // Each first-level folder becomes a task bar item whose text, once trimmed, is its key
            // in productNodes.
            foreach (TreeNode tn in rootFolderNode.Nodes)
            {                
                if(!productNodes.Contains(tn.Text))
                {
                    // The first-level node itself is stored. SelectMenuDisplay later clears its
                    // children and makes it the tree root.
                    productNodes.Add(tn.Text ,tn);

                    // These settings repeat on every new product. Because the parent is set only
                    // here, the box, including its "All Products" item, joins the task bar only if
                    // at least one first-level folder exists.
                    this.xpTaskBarBox1.Text = "Other Product Samples";
                    this.xpTaskBarBox1.Font = new System.Drawing.Font("Times New Roman",12.5f);
                    this.xpTaskBarBox1.ShowCollapseButton = false;
                    this.xpTaskBarBox1.PreferredChildPanelHeight = 200;
                    this.xpTaskBarBox1.ImageList = imgListMain;
                    //Pass the parameters
                    Syncfusion.Windows.Forms.Tools.XPTaskBarItem item = 
                        new Syncfusion.Windows.Forms.Tools.XPTaskBarItem("  " + tn.Text, Color.Black, SampleInfo.ImageIndex(tn.Text), "tag1", "tooltip", true, true, "XPTaskBarItem", new System.Drawing.Font("MS Sans Serif", 9.5f));
                    xpTaskBarBox1.Items.Add(item);
                    this.xpTaskBarBox1.Parent = this.xpTaskBar1;
                   
                }

            }
            
            // A depth of 1 expands only the root, showing the product folders.
            this.ExpandTree(this.treeViewMain.Nodes[0], 1);
            progressForm.progressBar.Increment();
        }
        

        #endregion

        #region FormMain Class - All events
        /// <summary>
        /// levelsLeft counts levels including root. With 1, root expands and the count falls to 0,
        /// so children are skipped. With 2, root and each child expand. A start of 0 or less never
        /// reaches 0 and expands the whole subtree.
        /// </summary>
        private void ExpandTree (TreeNode root, int levelsLeft)
        {
            root.Expand();
            levelsLeft--;

            foreach (TreeNode tnode in root.Nodes)
            {
                if (levelsLeft!=0)
                ExpandTree(tnode,levelsLeft);
            }
        }
        private void FormMain_Load(object sender, System.EventArgs e)
        {   
            // Startup work ends here, so the progress form is closed as the main form loads.
            progressForm.Close();

            // DisplaySample sends pages through this controller, so Back and Next display pages
            // only after the form has loaded.
            controller = new FormController(this);
            this.xpTaskPane1.HeaderRightToolbar.Items[1].Visible = false;
            this.xpTaskPane1.HeaderRightToolbar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232))));
            this.xpTaskPane1.HeaderLeftToolbar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Color.FromArgb(((System.Byte)(212)), ((System.Byte)(218)), ((System.Byte)(232))));
            this.xpTaskPane1.HeaderLabel.BringToFront();
            
        }
        #endregion


        #region FormMain Class - Main method and command line processing functions
        //Main event - This will call other functions to process command line and to configure the UI.
        [STAThread]
        private static void Main(string[] args) 
        {
            // SamplesPath rereads the "SamplesPath" app setting and resolves it to a full path on
            // each access. Stopping here keeps the form from scanning a folder that is not there.
            if(!System.IO.Directory.Exists(SampleInfo.SamplesPath))
            {
                string message = "Unable to locate Syncfusion Essential Studio installation. Application will now close.";
                MessageBox.Show(message, SampleInfo.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new FormMain(args));

        }

 
		
        
        #endregion 
        #region Filter combo event
        /// <summary>
        /// Runs only when the user commits a choice. DoEvents lets the feedback form and wait
        /// cursor paint before the slow rebuild, and finally restores them even if it throws.
        /// </summary>
        private void filterComboBx_SelectionChangeCommitted(object sender, System.EventArgs e)
        {

            IDisplayFeedback feedbackForm = new FeedbackForm();

            try
            {
            feedbackForm.Display("Populating the Tree. Please Wait...");
            feedbackForm.Show();
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // For example, choosing "Financial" rebuilds the current product's tree with only that
            // category's samples.
            this.category = filterComboBx.SelectedItem.ToString();
            Application.DoEvents();
            
            SelectMenuDisplay();
            
            }
            finally
            {
                feedbackForm.Close();
                Application.DoEvents();
                this.Cursor = Cursors.Default;

            }
            
        }
        #endregion

        #region Recursion routine for collapsing the folders in case of Back and Next Button clicks
        /// <summary>
        /// Finds the node shown just above the current one once folders are open. A collapsed node
        /// is expanded, and the search then moves to its last child repeatedly. For example, if
        /// collapsed A has children A1 and A2, and A2 has none, the result is A2. An expanded node
        /// is returned as it is.
        /// </summary>
        private TreeNode Recursion(TreeNode tnode)
        {
            if(tnode != null && !tnode.IsExpanded)
            {
                tnode.Expand();
                if(tnode.Nodes.Count == 0)
                {
                    return tnode;
                    
                }
                else
                {
                    return Recursion(tnode.LastNode);
                }
            }
            else
            {
                return tnode;
            }

        }   
        #endregion
        #region DisplaySample  - Routine for html display panel

        /// <summary>
        /// Builds the folder path plus "\" plus SampleInfo.HtmlFileName; a "Grid" folder gives
        /// "Grid\sample.htm". If that file is missing, the HtmlProcessor not-found page is shown.
        /// Nodes without a Node tag show nothing.
        /// </summary>
        private void DisplaySample(TreeNode tnode)
        {
            
            object tag = tnode.Tag;
            if (tag != null && tag is Node)
            {
                Node node = tag as Node;
                string folderPath = node.Path;
                String filename = String.Format ("{0}\\{1}", folderPath, SampleInfo.HtmlFileName );
                
                if (File.Exists(filename))
                {
                    controller.DisplayHtmlFile(filename);
                }
                else
                {
                        filename = String.Format("{0}", HtmlProcessor.HtmlFileNameNotFound);
                        controller.DisplayHtmlFile(filename);
                }
            }
            
            
        }
        #endregion

        #region xpTaskPane back routine
        private void xpTaskPane1_Back(object sender, System.EventArgs e)
        {
            if(treeViewMain.SelectedNode != null)
            {
                
                // PrevVisibleNode skips children of collapsed nodes, which is why Recursion opens
                // them to reach the true predecessor.
                TreeNode prevNode = treeViewMain.SelectedNode.PrevVisibleNode;
                
                TreeNode tn = null;
                
                if(prevNode != null )
                {
                    tn = Recursion(prevNode);
                    treeViewMain.SelectedNode = tn;
                    DisplaySample(tn);
                }
                // tn is only set when prevNode is not null, so prevNode.Collapse is reached only
                // with a previous node.
                if (tn != null && tn.IsExpanded && tn.Nodes.Count > 0)
                {
                    prevNode.Collapse();
                }
            }
        }
        #endregion
        #region xptaskpane next routine

        private void xpTaskPane1_Next(object sender, System.EventArgs e)
        {
            if(treeViewMain.SelectedNode != null)
            {

                // Expanding first makes NextVisibleNode the first child when the node has
                // children. Otherwise it is the next sibling or the next node further down.
                treeViewMain.SelectedNode.Expand();
                TreeNode nextNode = treeViewMain.SelectedNode.NextVisibleNode;
                if(nextNode != null)
                {   
                    // Opened now so that its children are reached on the following Next.
                    nextNode.Expand();
                    treeViewMain.SelectedNode = nextNode;
                    DisplaySample(nextNode);
                }
            }
        
        }
        #endregion
        #region SelectMenu event is the event handler for all the items in the xptaskbar

        private void SelectMenu(Object sender,Syncfusion.Windows.Forms.Tools.XPTaskBarItemClickArgs e)
        {
            currItemNode=null;
            // Item text has two leading spaces added for display, so it is trimmed before the
            // lookup in productNodes.
            currItemNode = (TreeNode)productNodes[ e.XPTaskBarItem.Text.Trim()];

            // Resets every item to black regular text, so only the clicked item ends up bold dark
            // blue.
            foreach(Syncfusion.Windows.Forms.Tools.XPTaskBarItem xp in xpTaskBarBox1.Items )
            {
                xp.ForeColor = Color.Black;
                xp.ItemFont = new System.Drawing.Font("MS Sans Serif", 9.5f);
            }
            e.XPTaskBarItem.ItemFont = new System.Drawing.Font("Ms Sans Serif", 9.5f, System.Drawing.FontStyle.Bold);
            e.XPTaskBarItem.ForeColor = Color.DarkBlue;
            SelectMenuDisplay();

        }
        #endregion
        #region SelectMenuDisplay : helper method

        /// <summary>
        /// Replaces the whole tree with one product node, refilled from that node's folder path
        /// using the current category.
        /// </summary>
        private void SelectMenuDisplay()
        {
            IDisplayFeedback feedbackForm = new FeedbackForm();

            try
            {
                feedbackForm.Display("Loading Samples. Please Wait...");
                feedbackForm.Show();
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                treeViewMain.Nodes.Clear();
                
                // Covers a filter change made before any task bar item has been clicked.
                if(currItemNode == null )
                {
                    currItemNode = (TreeNode)productNodes[ "All Products"];
                }
                // Without this, a refill would add the folder children a second time under the
                // reused node.
                currItemNode.Nodes.Clear();//Make sure that it is cleared up previously generated data.
                Node node = (Node)currItemNode.Tag;
                    
                treeViewMain.Nodes.Add(currItemNode);
                new FolderInitializer(currItemNode, node.Path, category);
                this.treeViewMain.Focus();
            }

            finally
            {
                feedbackForm.Close();
                Application.DoEvents();
                this.Cursor = Cursors.Default;

                // "All Products" opens one level to list the products. A single product opens two
                // levels, showing its folders and their contents.
                if(currItemNode.Text == "All Products")
                    this.ExpandTree(this.treeViewMain.Nodes[0], 1);
                else
                    this.ExpandTree(this.treeViewMain.Nodes[0], 2);
            }
        }
        #endregion	
    }
    #endregion
}
