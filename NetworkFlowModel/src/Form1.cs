/*
 * Shows a fixed sample network drawing split across three named diagram layers, and lets three
 * toolbar toggle buttons hide or show each layer together with the links that touch it.
 * InitializeComponent builds the controls and loads the symbol palette from an embedded resource.
 * The Load handler then creates the layers and inserts text labels and palette symbols, each
 * through an InsertNodesCmd run on the diagram's controller. After that it joins symbols with
 * polyline links through one LinkCmd. A toolbar click finds a layer by name, sets its Visible
 * flag, has SetConnectingLinksVisibility recheck every link attached to that layer's symbols, and
 * repaints. The layer name strings and the button Tag strings are shared by these methods and must
 * stay in step.
 */
namespace NetworkFlowModel
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using Syncfusion.Windows.Forms.Diagram;
    using Syncfusion.Windows.Forms.Diagram.Controls;
    using System.Reflection;

    /// <summary>
    /// Main window. It holds a palette of network symbols on the left, the diagram in the middle
    /// and a property editor on the right. A toolbar with three toggle buttons shows or hides the
    /// three network layers that Form1_Load fills.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Toolbar icons read from the form's resources. The buttons pick them by ImageIndex 0, 1
        /// and 2, so the image stream must hold at least three images in that order.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Top-docked toolbar holding the three toggle buttons. Its ButtonClick event is the only
        /// path into toolBar1_ButtonClick.
        /// </summary>
        private System.Windows.Forms.ToolBar toolBar1;
        /// <summary>
        /// Toggle button whose Tag "EtherNet" selects the first branch in toolBar1_ButtonClick. Its
        /// Pushed state is read there as "layer hidden".
        /// </summary>
        private System.Windows.Forms.ToolBarButton EtherNet;
        /// <summary>
        /// Toggle button whose Tag "ControlNet" selects the second branch in toolBar1_ButtonClick.
        /// </summary>
        private System.Windows.Forms.ToolBarButton ControlNet;
        /// <summary>
        /// Toggle button whose Tag "DeviceNet" is not tested by name. It reaches the DeviceNet
        /// layer only because it falls through to the final else branch.
        /// </summary>
        private System.Windows.Forms.ToolBarButton DeviceNet;
        /// <summary>
        /// Left-docked container for the palette. It holds a single group bar item whose client is
        /// paletteGroupView1.
        /// </summary>
        private Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupBar paletteGroupBar1;
        /// <summary>
        /// The one group in the palette bar. Its Client is paletteGroupView1, so the symbol list is
        /// what this group shows.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.GroupBarItem groupBarItem1;
        /// <summary>
        /// Right-docked editor attached to diagram1 through its Diagram property in
        /// InitializeComponent.
        /// </summary>
        private Syncfusion.Windows.Forms.Diagram.Controls.PropertyEditor propertyEditor1;
        /// <summary>
        /// Fill-docked diagram. Its Model owns the three layers and every node and link that
        /// Form1_Load adds, and its Controller runs every insert and link command.
        /// </summary>
        private Syncfusion.Windows.Forms.Diagram.Controls.Diagram diagram1;
        /// <summary>
        /// Palette list that Form1_Load reads by index through GroupViewItems to create symbols. It
        /// is filled by LoadPalette in InitializeComponent, which must finish before the Load event
        /// reads items 0 to 8.
        /// </summary>
        private Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupView paletteGroupView1;
        /// <summary>
        /// Container passed to the ImageList constructor, so it owns imageList1 and releases it in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Only runs InitializeComponent. The diagram stays empty until the Load event fires,
        /// because all nodes, layers and links are added in Form1_Load.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the image list. Disposing it releases the toolbar icons.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Form dispose runs after components is released. It disposes the child
            // controls added to Controls in InitializeComponent, including the diagram and its
            // model.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup of the controls. The order matters: layout and model initialization
        /// are suspended first, every control is configured, and layout and initialization are
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.EtherNet = new System.Windows.Forms.ToolBarButton();
            this.ControlNet = new System.Windows.Forms.ToolBarButton();
            this.DeviceNet = new System.Windows.Forms.ToolBarButton();
            this.paletteGroupBar1 = new Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupBar();
            this.paletteGroupView1 = new Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupView();
            this.paletteGroupView1.ButtonView = true;
            this.groupBarItem1 = new Syncfusion.Windows.Forms.Tools.GroupBarItem();
            this.propertyEditor1 = new Syncfusion.Windows.Forms.Diagram.Controls.PropertyEditor();
            this.diagram1 = new Syncfusion.Windows.Forms.Diagram.Controls.Diagram();
            this.paletteGroupBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.diagram1.Model)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolBar1
            // 
            this.toolBar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] { this.EtherNet, this.ControlNet, this.DeviceNet });
            this.toolBar1.ButtonSize = new System.Drawing.Size(56, 36);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(896, 43);
            this.toolBar1.TabIndex = 0;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // EtherNet
            // 
            this.EtherNet.ImageIndex = 0;
            this.EtherNet.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.EtherNet.Tag = "EtherNet";
            this.EtherNet.Text = "EtherNet";
            this.EtherNet.ToolTipText = "EtherNet";
            // 
            // ControlNet
            // 
            this.ControlNet.ImageIndex = 1;
            this.ControlNet.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.ControlNet.Tag = "ControlNet";
            this.ControlNet.Text = "ControlNet";
            this.ControlNet.ToolTipText = "ControlNet";
            // 
            // DeviceNet
            // 
            this.DeviceNet.ImageIndex = 2;
            this.DeviceNet.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.DeviceNet.Tag = "DeviceNet";
            this.DeviceNet.Text = "DeviceNet";
            this.DeviceNet.ToolTipText = "DeviceNet";
            // 
            // paletteGroupBar1
            // 
            this.paletteGroupBar1.AllowDrop = true;
            this.paletteGroupBar1.Controls.Add(this.paletteGroupView1);
            this.paletteGroupBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.paletteGroupBar1.EditMode = false;
            this.paletteGroupBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.paletteGroupBar1.GroupBarItemHeight = 30;
            this.paletteGroupBar1.GroupBarItems.AddRange(new Syncfusion.Windows.Forms.Tools.GroupBarItem[] { this.groupBarItem1 });
            this.paletteGroupBar1.Location = new System.Drawing.Point(0, 43);
            this.paletteGroupBar1.Name = "paletteGroupBar1";
            this.paletteGroupBar1.SelectedItem = 0;
            this.paletteGroupBar1.Size = new System.Drawing.Size(128, 635);
            this.paletteGroupBar1.TabIndex = 1;
            this.paletteGroupBar1.Tag = "Network Symbols";
            this.paletteGroupBar1.Text = "Network Symbols";
            // 
            // paletteGroupView1
            // 
            this.paletteGroupView1.EditMode = false;
            this.paletteGroupView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.paletteGroupView1.Location = new System.Drawing.Point(2, 32);
            this.paletteGroupView1.Name = "paletteGroupView1";
            this.paletteGroupView1.Size = new System.Drawing.Size(124, 601);
            this.paletteGroupView1.TabIndex = 0;
            this.paletteGroupView1.Text = "paletteGroupView1";
            this.paletteGroupView1.LoadPalette(System.Reflection.Assembly.GetAssembly(Type.GetType("NetworkFlowModel.Form1")), "NetworkFlowModel.Form1", "paletteGroupView1.Palette");
            // 
            // groupBarItem1
            // 
            this.groupBarItem1.Client = this.paletteGroupView1;
            this.groupBarItem1.Text = "Network Symbols";
            // 
            // propertyEditor1
            // 
            this.propertyEditor1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.propertyEditor1.Diagram = this.diagram1;
            this.propertyEditor1.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyEditor1.Location = new System.Drawing.Point(752, 43);
            this.propertyEditor1.Name = "propertyEditor1";
            this.propertyEditor1.Size = new System.Drawing.Size(144, 635);
            this.propertyEditor1.TabIndex = 2;
            // 
            // diagram1
            // 
            this.diagram1.AllowDrop = true;
            this.diagram1.BackColor = System.Drawing.SystemColors.Highlight;
            this.diagram1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.diagram1.Controller.MaxHistory = 256;
            this.diagram1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagram1.HScroll = true;
            this.diagram1.LayoutManager = null;
            this.diagram1.Location = new System.Drawing.Point(128, 43);
            this.diagram1.Model.HeaderFooterData.Footer.Bounds.Width = 650f;
            this.diagram1.Model.HeaderFooterData.Header.Bounds.Width = 650f;
            this.diagram1.Model.Height = 1056f;
            this.diagram1.Model.Name = "Model";
            this.diagram1.Model.Width = 1050f;
            this.diagram1.Name = "diagram1";
            this.diagram1.Size = new System.Drawing.Size(624, 635);
            this.diagram1.SmartSizeBox = false;
            this.diagram1.TabIndex = 3;
            this.diagram1.Text = "diagram1";
            this.diagram1.View.Grid.Visible = false;
            this.diagram1.View.ShowPageBounds = false;
            this.diagram1.VScroll = true;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(896, 678);
            this.Controls.Add(this.diagram1);
            this.Controls.Add(this.propertyEditor1);
            this.Controls.Add(this.paletteGroupBar1);
            this.Controls.Add(this.toolBar1);
            this.Name = "Form1";
            this.Text = "Network Flow Model";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.paletteGroupBar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.diagram1.Model)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Windows Forms needs the single-threaded apartment that STAThread on Main provides.
            System.Windows.Forms.Application.Run(new Form1());
        }

        /// <summary>
        /// Builds the whole sample diagram. It creates three layers, adds heading and label text,
        /// places palette symbols on the layers, then joins them with links. The layers must exist
        /// before any command names them through LayerName.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            //Adding layer for the Diagram

            Layer etherNetLayer = this.diagram1.Model.Layers.Add("EtherNet Layer");
            // Every LayerName set below and every lookup in toolBar1_ButtonClick finds a layer by
            // this exact string. A typo in any one of them would leave that node or lookup without
            // its layer.
            Layer controlNetLayer = this.diagram1.Model.Layers.Add("ControlNet Layer");
            // After these three calls the model holds the layers EtherNet, ControlNet and
            // DeviceNet. Later code refers to them only by their names.
            Layer deviceNetLayer = this.diagram1.Model.Layers.Add("DeviceNet Layer");


            // First of three layer headings. Each is a green bold 15 point TextNode inserted into
            // the layer it names, so the heading hides and shows with its layer.
            TextNode headingText1 = new TextNode();
            headingText1.Text = "Ether Net";
            // Bounds gives the heading a 120 by 25 box at (100, 120). The two later headings use a
            // width of 150 for their longer text.
            headingText1.Bounds = new RectangleF(100, 120, 120, 25);
            // The sizes set the visual order of the text: 17 for the main title, 15 for layer
            // headings and 10 for device labels.
            headingText1.FontStyle.Size = 15;
            headingText1.FontStyle.Bold = true;
            headingText1.FontStyle.Family = "Bitstream Vera Sans";
            // Green marks layer headings. The main title uses purple and the device labels use
            // royal blue.
            headingText1.FillStyle.Color = Color.Green;

            // A new command is created for each node, so each insert carries its own LayerName.
            // Nodes bound for the same layer could share one command, but here every node gets its
            // own.
            InsertNodesCmd insertNode1 = new InsertNodesCmd();
            // This is the point at which the command inserts the node. It is given together with
            // the Bounds set above.
            insertNode1.AddNode(headingText1, new PointF(130, 300));
            // Places the node in the named layer. This is what lets the toolbar hide it along with
            // that layer.
            insertNode1.LayerName = "EtherNet Layer";
            // The command runs at once, so headingText1 is already in the model and its layer
            // before the next node is built.
            diagram1.Controller.ExecuteCommand(insertNode1);

            
            // Heading for the ControlNet layer. It has the same style as the EtherNet heading with
            // a wider 150 point box.
            TextNode headingText2 = new TextNode();
            headingText2.Text = "Control Net";
            headingText2.Bounds = new RectangleF(200, 500, 150, 25);
            headingText2.FontStyle.Size = 15;
            headingText2.FontStyle.Bold = true;
            headingText2.FontStyle.Family = "Bitstream Vera Sans";
            headingText2.FillStyle.Color = Color.Green;

            InsertNodesCmd insertNode2 = new InsertNodesCmd();
            insertNode2.AddNode(headingText2, new PointF(200, 590));
            // This name places the heading in the layer that the ControlNet toolbar button
            // toggles.
            insertNode2.LayerName = "ControlNet Layer";
            diagram1.Controller.ExecuteCommand(insertNode2);

           
            // Heading for the DeviceNet layer. At y 930 it sits below the DeviceNet devices and
            // their labels, which span y 660 to 900.
            TextNode headingText3 = new TextNode();
            headingText3.Text = "Device Net";
            headingText3.Bounds = new RectangleF(300, 930, 150, 25);
            headingText3.FontStyle.Size = 15;
            headingText3.FontStyle.Bold = true;
            headingText3.FontStyle.Family = "Bitstream Vera Sans";
            headingText3.FillStyle.Color = Color.Green;

            InsertNodesCmd insertNode3 = new InsertNodesCmd();
            // Here the insert point matches the Bounds location of (300, 930).
            insertNode3.AddNode(headingText3, new PointF(300, 930));
            // Ties this heading to the DeviceNet layer, which the final else branch of the toolbar
            // handler toggles.
            insertNode3.LayerName = "DeviceNet Layer";

            // we insert the nodes using the Diagram.Controller.Execute method
            diagram1.Controller.ExecuteCommand(insertNode3);

            //Code for WIRELESS NETWORK FLOW DIAGRAM
            TextNode headingText = new TextNode();
            // This title is inserted without a LayerName, so it belongs to none of the three
            // toggled layers and stays visible when they are hidden.
            headingText.Text = "WIRELESS NETWORK FLOW DIAGRAM";
            // A 500 by 35 box, larger than the headings, holds the longer 17 point title.
            headingText.Bounds = new RectangleF(215, 25, 500, 35);
            headingText.FontStyle.Size = 17;
            headingText.FontStyle.Bold = true;
            headingText.FontStyle.Family = "Bitstream Vera Sans";
            // Purple sets the title apart from the green layer headings and the royal blue labels.
            headingText.FillStyle.Color = Color.Purple;

            InsertNodesCmd insertNode = new InsertNodesCmd();
            // The insert point matches the Bounds location of (215, 25), and no LayerName follows.
            insertNode.AddNode(headingText, new PointF(215, 25));

            // we insert the nodes using the Diagram.Controller.Execute method
            diagram1.Controller.ExecuteCommand(insertNode);
            

            // clearing earlier selections which has been already inserted
            this.diagram1.Controller.SelectionList.Clear();

            // First of eighteen device labels. Each is an italic bold 10 point Arial TextNode in
            // royal blue. Labels 1 to 10 go to the EtherNet layer, 11 and 12 to ControlNet, and 13
            // to 18 to DeviceNet, so each label hides with the symbols near it.
            TextNode text1 = new TextNode();
            text1.Text= "Servers";
            // The "Servers" label at (70, 70) sits just above the two palette item 0 symbols
            // placed later at (50, 100) and (100, 100).
            text1.Bounds= new RectangleF(70,70,60 ,20);
            text1.FontStyle.Size=10;
            text1.FontStyle.Italic= true;
            text1.FontStyle.Bold= true;
            text1.FontStyle.Family= "Arial";
            text1.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd1 = new InsertNodesCmd();
            // The insert point equals the Bounds location, as it does for most labels here.
            insertTextCmd1.AddNode(text1, new PointF(70,70));
            insertTextCmd1.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertTextCmd1);


            TextNode text2 = new TextNode();
            // Placed at (280, 70), above symbol2 and symbol3, which are inserted later at (220,
            // 100) and (320, 100).
            text2.Text= "WorkStations";
            text2.Bounds= new RectangleF(280,70,90 ,20);
            text2.FontStyle.Size=10;
            text2.FontStyle.Italic= true;
            text2.FontStyle.Bold= true;
            text2.FontStyle.Family= "Arial";
            text2.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd2 = new InsertNodesCmd();
            insertTextCmd2.AddNode(text2, new PointF(280,70));
            insertTextCmd2.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd2);

            TextNode text3 = new TextNode();
            // Bounds puts this label at y 200 while the insert point below uses y 235. The same
            // split occurs for Modem1, with 300 against 325.
            text3.Text= "Modem";
            text3.Bounds= new RectangleF(390,200,65 ,20);
            text3.FontStyle.Size=10;
            text3.FontStyle.Italic= true;
            text3.FontStyle.Bold= true;
            text3.FontStyle.Family= "Arial";
            text3.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd3 = new InsertNodesCmd();
            insertTextCmd3.AddNode(text3, new PointF(390,235));
            insertTextCmd3.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd3);



            
            TextNode text4 = new TextNode();
            // Placed near symbol5, which is inserted later at (520, 250).
            text4.Text= "Modem1";
            text4.Bounds= new RectangleF(520, 300, 65 ,20);
            text4.FontStyle.Size=10;
            text4.FontStyle.Italic= true;
            text4.FontStyle.Bold= true;
            text4.FontStyle.Family= "Arial";
            text4.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd4 = new InsertNodesCmd();
            insertTextCmd4.AddNode(text4, new PointF(520, 325));
            insertTextCmd4.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd4);


            TextNode text5 = new TextNode();
            // Placed near symbol6, a palette item 3 symbol inserted later at (650, 160).
            text5.Text= "RemoteController";
            text5.Bounds= new RectangleF(660, 220, 130, 20);
            text5.FontStyle.Size=10;
            text5.FontStyle.Italic= true;
            text5.FontStyle.Bold= true;
            text5.FontStyle.Family= "Arial";
            text5.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd5 = new InsertNodesCmd();
            insertTextCmd5.AddNode(text5, new PointF(660, 220));
            insertTextCmd5.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd5);



            TextNode text6 = new TextNode();
            // Widths follow text length: 150 here for the longest labels, against 65 for the Modem
            // labels.
            text6.Text= "Remote WorkStations";
            text6.Bounds= new RectangleF(590, 425, 150, 20);
            text6.FontStyle.Size=10;
            text6.FontStyle.Italic= true;
            text6.FontStyle.Bold= true;
            text6.FontStyle.Family= "Arial";
            text6.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd6 = new InsertNodesCmd();
            insertTextCmd6.AddNode(text6, new PointF(590, 425));
            insertTextCmd6.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd6);


            TextNode text7 = new TextNode();
            text7.Text= "Modem2";
            text7.Bounds= new RectangleF(450, 455, 65 ,20);
            text7.FontStyle.Size=10;
            text7.FontStyle.Italic= true;
            text7.FontStyle.Bold= true;
            text7.FontStyle.Family= "Arial";
            text7.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd7 = new InsertNodesCmd();
            insertTextCmd7.AddNode(text7, new PointF(450, 455));
            insertTextCmd7.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd7);


            TextNode text8 = new TextNode();
            // Label at (580, 540), the lowest of the EtherNet labels.
            text8.Text= "Portable WorkStation";
            text8.Bounds= new RectangleF(580, 540, 150, 20);
            text8.FontStyle.Size=10;
            text8.FontStyle.Italic= true;
            text8.FontStyle.Bold= true;
            text8.FontStyle.Family= "Arial";
            text8.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd8 = new InsertNodesCmd();
            insertTextCmd8.AddNode(text8, new PointF(580, 540));
            insertTextCmd8.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd8);

            TextNode text9 = new TextNode();
            // Modem3 and Modem4 stay in the EtherNet layer even though they sit lower on the page
            // at y 525 and 375.
            text9.Text= "Modem3";
            text9.Bounds= new RectangleF(300, 525, 65 ,20);
            text9.FontStyle.Size=10;
            text9.FontStyle.Italic= true;
            text9.FontStyle.Bold= true;
            text9.FontStyle.Family= "Arial";
            text9.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd9 = new InsertNodesCmd();
            insertTextCmd9.AddNode(text9, new PointF(300, 525));
            insertTextCmd9.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd9);

            TextNode text10 = new TextNode();
            text10.Text= "Modem4";
            text10.Bounds= new RectangleF(260, 375, 65 ,20);
            text10.FontStyle.Size=10;
            text10.FontStyle.Italic= true;
            text10.FontStyle.Bold= true;
            text10.FontStyle.Family= "Arial";
            text10.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd10 = new InsertNodesCmd();
            insertTextCmd10.AddNode(text10, new PointF(260, 375));
            insertTextCmd10.LayerName = "EtherNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd10);

            TextNode text11 = new TextNode();
            // ControlLogic sits near symbol12 at (600, 600), a palette item 3 symbol in the
            // ControlNet layer.
            text11.Text= "ControlLogic";
            text11.Bounds= new RectangleF(650, 570, 100, 20);
            text11.FontStyle.Size=10;
            text11.FontStyle.Italic= true;
            text11.FontStyle.Bold= true;
            text11.FontStyle.Family= "Arial";
            text11.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd11 = new InsertNodesCmd();
            insertTextCmd11.AddNode(text11, new PointF(650, 570));
            insertTextCmd11.LayerName = "ControlNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd11);

            TextNode text12 = new TextNode();
            // ControlLogic1 sits at the left edge near symbol25 at (50, 600), the other ControlNet
            // symbol.
            text12.Text= "ControlLogic1";
            text12.Bounds= new RectangleF(10, 570, 100, 20);
            text12.FontStyle.Size=10;
            text12.FontStyle.Italic= true;
            text12.FontStyle.Bold= true;
            text12.FontStyle.Family= "Arial";
            text12.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd12 = new InsertNodesCmd();
            insertTextCmd12.AddNode(text12, new PointF(10, 570));
            insertTextCmd12.LayerName = "ControlNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd12);

            TextNode text13 = new TextNode();
            // A narrow 35 point box for a three-letter label near symbol13 at (650, 700).
            text13.Text= "HMI";
            text13.Bounds= new RectangleF(680, 670, 35, 20);
            text13.FontStyle.Size=10;
            text13.FontStyle.Italic= true;
            text13.FontStyle.Bold= true;
            text13.FontStyle.Family= "Arial";
            text13.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd13 = new InsertNodesCmd();
            insertTextCmd13.AddNode(text13, new PointF(680, 670));
            insertTextCmd13.LayerName = "DeviceNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd13);

            TextNode text14 = new TextNode();
            // DriveC, DriveB and DriveA sit at y 900, just below the three palette item 7 symbols
            // at (600, 800), (450, 800) and (350, 800).
            text14.Text= "DriveC";
            text14.Bounds= new RectangleF(600, 900, 50, 20);
            text14.FontStyle.Size=10;
            text14.FontStyle.Italic= true;
            text14.FontStyle.Bold= true;
            text14.FontStyle.Family= "Arial";
            text14.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd14 = new InsertNodesCmd();
            insertTextCmd14.AddNode(text14, new PointF(600, 900));
            insertTextCmd14.LayerName = "DeviceNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd14);

            TextNode text15 = new TextNode();
            text15.Text= "DriveB";
            text15.Bounds= new RectangleF(450, 900, 50, 20);
            text15.FontStyle.Size=10;
            text15.FontStyle.Italic= true;
            text15.FontStyle.Bold= true;
            text15.FontStyle.Family= "Arial";
            text15.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd15 = new InsertNodesCmd();
            insertTextCmd15.AddNode(text15, new PointF(450, 900));
            insertTextCmd15.LayerName = "DeviceNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd15);

            TextNode text16 = new TextNode();
            text16.Text= "DriveA";
            text16.Bounds= new RectangleF(350, 900, 50, 20);
            text16.FontStyle.Size=10;
            text16.FontStyle.Italic= true;
            text16.FontStyle.Bold= true;
            text16.FontStyle.Family= "Arial";
            text16.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd16 = new InsertNodesCmd();
            insertTextCmd16.AddNode(text16, new PointF(350, 900));
            insertTextCmd16.LayerName = "DeviceNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd16);

            TextNode text17 = new TextNode();
            // Sensor sits near symbol15 at (250, 800), the palette item 6 symbol.
            text17.Text= "Sensor";
            text17.Bounds= new RectangleF(280, 780, 55, 20);
            text17.FontStyle.Size=10;
            text17.FontStyle.Italic= true;
            text17.FontStyle.Bold= true;
            text17.FontStyle.Family= "Arial";
            text17.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd17 = new InsertNodesCmd();
            insertTextCmd17.AddNode(text17, new PointF(280, 780));
            insertTextCmd17.LayerName = "DeviceNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd17);

            TextNode text18 = new TextNode();
            // Analog I/O Device sits under symbol14 at (50, 800), the palette item 5 symbol.
            text18.Text= "Analog I/O Device";
            text18.Bounds= new RectangleF(50, 855, 125, 20);
            text18.FontStyle.Size=10;
            text18.FontStyle.Italic= true;
            text18.FontStyle.Bold= true;
            text18.FontStyle.Family= "Arial";
            text18.FillStyle.Color= Color.RoyalBlue;

            InsertNodesCmd insertTextCmd18 = new InsertNodesCmd();
            insertTextCmd18.AddNode(text18, new PointF(50, 855));
            insertTextCmd18.LayerName = "DeviceNet Layer";
            this.diagram1.Controller.ExecuteCommand(insertTextCmd18);

            // The symbols follow the same order as the text labels: EtherNet layer first, then
            // ControlNet, then DeviceNet.
            InsertNodesCmd insertNodesCmd = new InsertNodesCmd();
            // Symbols are picked by position in the loaded palette. Indices 0 to 8 must exist, and
            // their order fixes which symbol appears at each spot. Reordering the palette resource
            // changes every symbol here.
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[0].Text);
            // SelectSymbolModel marks the palette item whose Text matches, and SelectedSymbolModel
            // then reads that selection back. The select call must therefore come right before
            // each read, or the previous item's model would be used.
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel1 = this.paletteGroupView1.SelectedSymbolModel;
            // CreateSymbol gives a new symbol each time, so two inserts from the same palette item
            // still produce separate nodes. For example, symbol and symbol1 both come from item 0.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol = symbolModel1.CreateSymbol();
            // symbol sits at (50, 100) in the EtherNet layer. Four links use it later, more than
            // any other EtherNet symbol.
            insertNodesCmd.AddNode(symbol, new PointF(50, 100));
            insertNodesCmd.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd);

            InsertNodesCmd insertNodesCmd1 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[0].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel2 = this.paletteGroupView1.SelectedSymbolModel;
            // A second symbol from item 0, at (100, 100). Together with symbol it forms the pair
            // that link1 joins.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol1 = symbolModel2.CreateSymbol();
            insertNodesCmd1.AddNode(symbol1, new PointF(100, 100));
            insertNodesCmd1.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd1);

            InsertNodesCmd insertNodesCmd2 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[1].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel3 = this.paletteGroupView1.SelectedSymbolModel;
            // The first of four symbols from palette item 1. symbol2, symbol3, symbol7 and symbol9
            // all come from it.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol2 = symbolModel3.CreateSymbol();
            insertNodesCmd2.AddNode(symbol2, new PointF(220, 100));
            insertNodesCmd2.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd2);

            InsertNodesCmd insertNodesCmd3 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[1].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel4 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol3 = symbolModel4.CreateSymbol();
            insertNodesCmd3.AddNode(symbol3, new PointF(320, 100));
            insertNodesCmd3.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd3);


            InsertNodesCmd insertNodesCmd4 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[2].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel5 = this.paletteGroupView1.SelectedSymbolModel;
            // The first of five symbols from palette item 2: symbol4, symbol5, symbol8, symbol10
            // and symbol11.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol4 = symbolModel5.CreateSymbol();
            insertNodesCmd4.AddNode(symbol4, new PointF(430, 160));
            insertNodesCmd4.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd4);

            InsertNodesCmd insertNodesCmd5 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[2].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel6 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol5 = symbolModel6.CreateSymbol();
            insertNodesCmd5.AddNode(symbol5, new PointF(520, 250));
            insertNodesCmd5.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd5);

            InsertNodesCmd insertNodesCmd6 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[3].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel7 = this.paletteGroupView1.SelectedSymbolModel;
            // Palette item 3 is used three times: here in the EtherNet layer, and for symbol12 and
            // symbol25 in the ControlNet layer.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol6 = symbolModel7.CreateSymbol();
            insertNodesCmd6.AddNode(symbol6, new PointF(650, 160));
            insertNodesCmd6.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd6);

            InsertNodesCmd insertNodesCmd7 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[1].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel8 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol7 = symbolModel8.CreateSymbol();
            insertNodesCmd7.AddNode(symbol7, new PointF(630, 320));
            insertNodesCmd7.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd7);

            InsertNodesCmd insertNodesCmd8 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[2].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel9 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol8 = symbolModel9.CreateSymbol();
            insertNodesCmd8.AddNode(symbol8, new PointF(450, 380));
            insertNodesCmd8.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd8);

            InsertNodesCmd insertNodesCmd9 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[1].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel10 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol9 = symbolModel10.CreateSymbol();
            insertNodesCmd9.AddNode(symbol9, new PointF(600, 450));
            insertNodesCmd9.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd9);

            InsertNodesCmd insertNodesCmd10 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[2].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel11 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol10 = symbolModel11.CreateSymbol();
            insertNodesCmd10.AddNode(symbol10, new PointF(300, 450));
            insertNodesCmd10.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd10);

            InsertNodesCmd insertNodesCmd11 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[2].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel12 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol11 = symbolModel12.CreateSymbol();
            // symbol11 at (300, 300) is linked to symbol, symbol3, symbol10 and symbol8. It is the
            // EtherNet symbol with the most links.
            insertNodesCmd11.AddNode(symbol11, new PointF(300, 300));
            insertNodesCmd11.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd11);


            InsertNodesCmd insertNodesCmd12 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[3].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel13 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol12 = symbolModel13.CreateSymbol();
            // symbol12 and symbol25 sit in the ControlNet layer, while the links below tie them to
            // symbols in the EtherNet and DeviceNet layers. These are the links that cross between
            // layers.
            insertNodesCmd12.AddNode(symbol12, new PointF(600, 600));
            insertNodesCmd12.LayerName = "ControlNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd12);

            // symbol25 is inserted right after symbol12 and before symbol13, so its number does
            // not follow insertion order.
            InsertNodesCmd insertNodesCmd25 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[3].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel26 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol25 = symbolModel26.CreateSymbol();
            insertNodesCmd25.AddNode(symbol25, new PointF(50, 600));
            insertNodesCmd25.LayerName = "ControlNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd25);

            InsertNodesCmd insertNodesCmd13 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[4].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel14 = this.paletteGroupView1.SelectedSymbolModel;
            // Items 4, 5 and 6 are each used once, for symbol13, symbol14 and symbol15 in the
            // DeviceNet layer.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol13 = symbolModel14.CreateSymbol();
            insertNodesCmd13.AddNode(symbol13, new PointF(650, 700));
            insertNodesCmd13.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd13);

            InsertNodesCmd insertNodesCmd14 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[5].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel15 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol14 = symbolModel15.CreateSymbol();
            insertNodesCmd14.AddNode(symbol14, new PointF(50, 800));
            insertNodesCmd14.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd14);

            InsertNodesCmd insertNodesCmd15 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[6].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel16 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol15 = symbolModel16.CreateSymbol();
            insertNodesCmd15.AddNode(symbol15, new PointF(250, 800));
            insertNodesCmd15.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd15);

            InsertNodesCmd insertNodesCmd16 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[7].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel17 = this.paletteGroupView1.SelectedSymbolModel;
            // Item 7 is used for three symbols in a row at y 800, with x 350, 450 and 600. The
            // Drive labels sit under them.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol16 = symbolModel17.CreateSymbol();
            insertNodesCmd16.AddNode(symbol16, new PointF(350, 800));
            insertNodesCmd16.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd16);

            InsertNodesCmd insertNodesCmd17 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[7].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel18 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol17 = symbolModel18.CreateSymbol();
            insertNodesCmd17.AddNode(symbol17, new PointF(450, 800));
            insertNodesCmd17.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd17);


            InsertNodesCmd insertNodesCmd18 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[7].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel19 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol18 = symbolModel19.CreateSymbol();
            insertNodesCmd18.AddNode(symbol18, new PointF(600, 800));
            insertNodesCmd18.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd18);


            InsertNodesCmd insertNodesCmd19 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[8].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel20 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol19 = symbolModel20.CreateSymbol();
            // symbol19 is the only palette item 8 symbol inserted without rotation.
            insertNodesCmd19.AddNode(symbol19, new PointF(220, 190));
            insertNodesCmd19.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd19);


            // clearing earlier node insertion
            insertNodesCmd19.Nodes.Clear();

            // Items at index 8 are inserted several times with different rotations and layers, one
            // for each place where they appear in the drawing.
            InsertNodesCmd insertNodesCmd20 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[8].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel21 = this.paletteGroupView1.SelectedSymbolModel;
            // Item 8 symbols, symbol19 to symbol24, are never linked. SetConnectingLinksVisibility
            // finds no edges on them, so they follow only their layer's Visible flag.
            Syncfusion.Windows.Forms.Diagram.Symbol symbol20 = symbolModel21.CreateSymbol();
            // Rotation is in degrees. 270 and 180 turn this palette item to fit a vertical or
            // reversed position at its spot.
            symbol20.Rotate(270);
            insertNodesCmd20.AddNode(symbol20, new PointF(130, 430));
            insertNodesCmd20.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd20);

            InsertNodesCmd insertNodesCmd21 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[8].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel22 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol21 = symbolModel22.CreateSymbol();
            // symbol21 is the only item 8 symbol in the ControlNet layer. A 180 degree turn sets
            // it in a reversed position at (380, 580).
            symbol21.Rotate(180);
            insertNodesCmd21.AddNode(symbol21, new PointF(380, 580));
            insertNodesCmd21.LayerName = "ControlNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd21);

            InsertNodesCmd insertNodesCmd22 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[8].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel23 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol22 = symbolModel23.CreateSymbol();
            symbol22.Rotate(270);
            // Two item 8 symbols turned 270 degrees go to the DeviceNet layer, at x 130 and 430 on
            // the line y 660.
            insertNodesCmd22.AddNode(symbol22, new PointF(130, 660));
            insertNodesCmd22.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd22);

            InsertNodesCmd insertNodesCmd23 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[8].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel24 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol23 = symbolModel24.CreateSymbol();
            symbol23.Rotate(270);
            insertNodesCmd23.AddNode(symbol23, new PointF(430, 660));
            insertNodesCmd23.LayerName = "DeviceNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd23);

            InsertNodesCmd insertNodesCmd24 = new InsertNodesCmd();
            paletteGroupView1.SelectSymbolModel(this.paletteGroupView1.GroupViewItems[8].Text);
            Syncfusion.Windows.Forms.Diagram.SymbolModel symbolModel25 = this.paletteGroupView1.SelectedSymbolModel;
            Syncfusion.Windows.Forms.Diagram.Symbol symbol24 = symbolModel25.CreateSymbol();
            symbol24.Rotate(270);
            // The last item 8 symbol returns to the EtherNet layer at (80, 190), turned 270
            // degrees like symbol20.
            insertNodesCmd24.AddNode(symbol24, new PointF(80, 190));
            insertNodesCmd24.LayerName = "EtherNet Layer";
            diagram1.Controller.ExecuteCommand(insertNodesCmd24);



            // This looks up a named end-point decorator from the global palette.
            EndPointDecoratorModel arrow = Syncfusion.Windows.Forms.Diagram.Global.EndPointDecoratorPalette["Open Arrow"];

            // One LinkCmd is reused for every link. Each call sets a new Link object and new ports
            // before ExecuteCommand runs, so no two links share a Link instance. Reusing a Link
            // object would not add a second line.
            LinkCmd link = new LinkCmd();
            // Every link here is a polyline created fresh just before its command runs. The arrow
            // decorator looked up above is never set on any of them.
            Link link1 = new Link(Link.Shapes.Polyline);
            link.Link = link1;
            // Links join symbols at their centre ports. The symbol variables above must already be
            // inserted, because their ports are what the links attach to.
            link.SourcePort = symbol.CenterPort;
            // SourcePort and TargetPort fix FromNode and ToNode on the created link.
            // SetConnectingLinksVisibility checks both ends either way, so direction does not
            // change visibility.
            link.TargetPort = symbol1.CenterPort;
            // Both symbols are in the EtherNet layer, so only the EtherNet toggle rechecks this
            // link.
            diagram1.Controller.ExecuteCommand(link);

            Link link2 = new Link(Link.Shapes.Polyline);
            link.Link = link2;
            link.SourcePort = symbol1.CenterPort;
            link.TargetPort = symbol2.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link3 = new Link(Link.Shapes.Polyline);
            link.Link = link3;
            // The source here is symbol11, so in link3 symbol is the ToNode. This is the case the
            // direction check in SetConnectingLinksVisibility handles.
            link.SourcePort = symbol11.CenterPort;
            link.TargetPort = symbol.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link4 = new Link(Link.Shapes.Polyline);
            link.Link = link4;
            link.SourcePort = symbol.CenterPort;
            // This link runs from an EtherNet layer symbol to a ControlNet layer symbol. Hiding
            // either layer hides it.
            link.TargetPort = symbol25.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link5 = new Link(Link.Shapes.Polyline);
            link.Link = link5;
            link.SourcePort = symbol2.CenterPort;
            link.TargetPort = symbol3.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link6 = new Link(Link.Shapes.Polyline);
            link.Link = link6;
            link.SourcePort = symbol3.CenterPort;
            link.TargetPort = symbol4.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link7 = new Link(Link.Shapes.Polyline);
            link.Link = link7;
            link.SourcePort = symbol3.CenterPort;
            // symbol3 now has three edges: link5 from symbol2, link6 to symbol4 and this one to
            // symbol11.
            link.TargetPort = symbol11.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link8 = new Link(Link.Shapes.Polyline);
            link.Link = link8;
            link.SourcePort = symbol5.CenterPort;
            // link8 and link9 both start at symbol5, which joins symbol4 on one side and symbol6
            // on the other.
            link.TargetPort = symbol4.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link9 = new Link(Link.Shapes.Polyline);
            link.Link = link9;
            link.SourcePort = symbol5.CenterPort;
            link.TargetPort = symbol6.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link10 = new Link(Link.Shapes.Polyline);
            link.Link = link10;
            link.SourcePort = symbol8.CenterPort;
            // symbol8 links to symbol7 here and to symbol11 in link13.
            link.TargetPort = symbol7.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link11 = new Link(Link.Shapes.Polyline);
            link.Link = link11;
            link.SourcePort = symbol10.CenterPort;
            link.TargetPort = symbol9.CenterPort;
            // symbol10 links to symbol9 here and to symbol11 in link12.
            diagram1.Controller.ExecuteCommand(link);

            Link link12 = new Link(Link.Shapes.Polyline);
            link.Link = link12;
            link.SourcePort = symbol10.CenterPort;
            link.TargetPort = symbol11.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link13 = new Link(Link.Shapes.Polyline);
            link.Link = link13;
            link.SourcePort = symbol8.CenterPort;
            link.TargetPort = symbol11.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link14 = new Link(Link.Shapes.Polyline);
            link.Link = link14;
            // Both ends sit in the ControlNet layer. Only the ControlNet toggle visits this link,
            // and it shows exactly when that layer is visible.
            link.SourcePort = symbol12.CenterPort;
            link.TargetPort = symbol25.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link15 = new Link(Link.Shapes.Polyline);
            link.Link = link15;
            link.SourcePort = symbol12.CenterPort;
            // This link runs from ControlNet to DeviceNet, so it follows the visibility of both of
            // those layers.
            link.TargetPort = symbol17.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link16 = new Link(Link.Shapes.Polyline);
            link.Link = link16;
            link.SourcePort = symbol25.CenterPort;
            // symbol25 joins its ControlNet layer to two DeviceNet symbols, symbol14 here and
            // symbol15 in link18.
            link.TargetPort = symbol14.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link17 = new Link(Link.Shapes.Polyline);
            link.Link = link17;
            link.SourcePort = symbol12.CenterPort;
            // symbol12 links to symbol25, symbol17 and symbol16, so hiding ControlNet hides all
            // three of those links.
            link.TargetPort = symbol16.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link18 = new Link(Link.Shapes.Polyline);
            link.Link = link18;
            link.SourcePort = symbol25.CenterPort;
            link.TargetPort = symbol15.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link19 = new Link(Link.Shapes.Polyline);
            link.Link = link19;
            link.SourcePort = symbol13.CenterPort;
            // Both ends are DeviceNet symbols, so only the DeviceNet toggle rechecks link19 and
            // link20.
            link.TargetPort = symbol18.CenterPort;
            diagram1.Controller.ExecuteCommand(link);

            Link link20 = new Link(Link.Shapes.Polyline);
            link.Link = link20;
            link.SourcePort = symbol13.CenterPort;
            // symbol17 now has two edges, link15 from symbol12 and this one from symbol13.
            link.TargetPort = symbol17.CenterPort;
            diagram1.Controller.ExecuteCommand(link);
        }

        /// <summary>
        /// Hides or shows one layer, rechecks the links touching that layer's symbols, then
        /// repaints. Example: pushing ControlNet makes that layer invisible. Visiting symbol25 then
        /// finds link4 from symbol in the EtherNet layer and hides it, even though EtherNet is
        /// still visible.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // These strings must match the Tag values set on the toolbar buttons in
            // InitializeComponent. Renaming a tag there without changing it here sends the click
            // to the final branch.
            if (e.Button.Tag.ToString() == "EtherNet")
            {
                // The layer is looked up by the exact name given to it in Form1_Load. The name
                // must match that string.
                Layer etherNetLayer = this.diagram1.Model.Layers["EtherNet Layer"];
                // A toggle button that is pushed means the layer is hidden, so visibility is the
                // inverse of Pushed. Each click flips both the button and the layer.
                etherNetLayer.Visible = !e.Button.Pushed;
                // Runs after Visible is set, because the link check reads the new layer state.
                // Example: with EtherNet and ControlNet both hidden, showing EtherNet again leaves
                // link4 hidden, because its other end, symbol25, is still on a hidden layer.
                this.SetConnectingLinksVisibility(etherNetLayer);
            }
            else if (e.Button.Tag.ToString() == "ControlNet")
            {
                // The ControlNet layer holds symbol12, symbol25 and symbol21. Hiding it also hides
                // their links up to EtherNet and down to DeviceNet.
                Layer controlNetLayer = this.diagram1.Model.Layers["ControlNet Layer"];
                // Hiding this layer makes link4, link14, link15, link16, link17 and link18
                // invisible, since each has an end on symbol12 or symbol25.
                controlNetLayer.Visible = !e.Button.Pushed;
                // Passing the ControlNet layer makes the check visit symbol12, symbol25 and
                // symbol21. symbol21 has no edges.
                this.SetConnectingLinksVisibility(controlNetLayer);
            }
            else
            {
                // The DeviceNet layer holds the device symbols and their labels. Hiding it also
                // hides the links from the ControlNet symbols.
                Layer deviceNetLayer = this.diagram1.Model.Layers["DeviceNet Layer"];
                // Any button whose tag is neither "EtherNet" nor "ControlNet" toggles this layer.
                deviceNetLayer.Visible = !e.Button.Pushed;
                // Visits the DeviceNet symbols. link15 to link20 each have an end there and are
                // set from the visibility of both end layers.
                this.SetConnectingLinksVisibility(deviceNetLayer);
            }           
            // Changing Visible on layers and links does not repaint by itself. The views are
            // refreshed once after all changes are made.
            this.diagram1.Model.UpdateViews();
        }

        /// <summary>
        /// Sets each link attached to a symbol in the given layer so that it shows only when the
        /// layers at both of its ends are visible. A link between two layers is checked again
        /// whenever either layer is toggled. Showing one layer therefore brings back only the links
        /// whose other end is also on a visible layer.
        /// </summary>
        private void SetConnectingLinksVisibility(Layer layer)
        {
            // Only members of this layer are visited. Links whose ends both lie in other layers
            // keep their current visibility.
            IEnumerator layerEnumerator = layer.GetEnumerator();
            // The loop steps through every member of the layer, text nodes included. Those are
            // filtered out just below.
            while (layerEnumerator.MoveNext())
            {
                // The as cast yields null for a member that is not an INode. A null then fails the
                // is Symbol test, so such members are skipped without error.
                Syncfusion.Windows.Forms.Diagram.INode node = layerEnumerator.Current as Syncfusion.Windows.Forms.Diagram.INode;
                // Only symbols are handled. Text labels are inserted without links, so they have
                // no edges to update.
                if (node is Symbol)
                {
                    // From here the symbol's Layer and Edges are read. Its own Layer is the one
                    // passed in, so thisSymbol.Layer.Visible below reflects the value the caller
                    // just set.
                    Symbol thisSymbol = node as Symbol;
                    // This is reset for each link in the loop below, so a value is never carried
                    // over from one link to the next.
                    Symbol otherSymbol=null;

                    // Edges holds every link touching this symbol, whichever end it sits on. That
                    // is why the direction is checked below.
                    foreach (Link currentLink in thisSymbol.Edges)
                    {
                        // Picks the far end of the link, whichever end this symbol is. For
                        // example, link3 runs from symbol11 to symbol. Visiting symbol gives
                        // symbol11 as the other end, and visiting symbol11 gives symbol.
                        if (currentLink.FromNode == thisSymbol)
                            otherSymbol = (currentLink.ToNode)  as Syncfusion.Windows.Forms.Diagram.Symbol; 
                        else
                            otherSymbol = (currentLink.FromNode) as Syncfusion.Windows.Forms.Diagram.Symbol; 

                        // The link is shown only when both ends are visible. Hiding either layer
                        // hides every link that crosses into it.
                        if (thisSymbol.Layer.Visible && otherSymbol.Layer.Visible)
                            currentLink.Visible = true;
                        else
                            currentLink.Visible = false;                        
                    }
                }
            }
        }
    }
}
