// Stand-in for the vendor's task pane (Syncfusion.Windows.Forms.Tools.XPTaskPane and its pages):
// a panel whose header holds a title label and two small toolbars, Back and Next on the left,
// a menu item and a close button on the right; the pages sit in a WizardContainer.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	public class XPTaskPane : Panel, ISupportInitialize
	{
		private Panel header = new Panel();
		private Label headerLabel = new Label();
		private Button downScroll = new Button();
		private Button upScroll = new Button();
		private XPTaskPaneToolbar headerLeftToolbar = new XPTaskPaneToolbar();
		private XPTaskPaneToolbar headerRightToolbar = new XPTaskPaneToolbar();
		private XPTaskPaneMenuItem headerMenuItem = new XPTaskPaneMenuItem();
		private XPTaskPage selectedPage;
		private XPTaskPage[] taskPages = new XPTaskPage[0];
		private WizardContainer taskPanePageContainer;

		public event EventHandler Back;
		public event EventHandler Next;

		public XPTaskPane()
		{
			headerLeftToolbar.Dock = DockStyle.Left;
			headerRightToolbar.Dock = DockStyle.Right;
			headerLeftToolbar.Items.Add(ToolButton("Back", delegate { if (Back != null) Back(this, EventArgs.Empty); }));
			headerLeftToolbar.Items.Add(ToolButton("Next", delegate { if (Next != null) Next(this, EventArgs.Empty); }));
			headerMenuItem.Text = "Pages";
			headerRightToolbar.Items.Add(headerMenuItem);
			headerRightToolbar.Items.Add(ToolButton("Close", delegate { this.Visible = false; }));
			header.Controls.Add(headerLeftToolbar);
			header.Controls.Add(headerRightToolbar);
			downScroll.Text = "v";
			upScroll.Text = "^";
		}

		private static Button ToolButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Name = text;
			button.AutoSize = true;
			button.Margin = Padding.Empty;
			button.FlatStyle = FlatStyle.Flat;
			button.Click += click;
			return button;
		}

		public Panel Header { get { return header; } }
		public Label HeaderLabel { get { return headerLabel; } }
		public Button DownScroll { get { return downScroll; } }
		public Button UpScroll { get { return upScroll; } }
		public XPTaskPaneMenuItem HeaderMenuItem { get { return headerMenuItem; } }
		public XPTaskPaneToolbar HeaderLeftToolbar { get { return headerLeftToolbar; } }
		public XPTaskPaneToolbar HeaderRightToolbar { get { return headerRightToolbar; } }

		public XPTaskPage[] TaskPages
		{
			get { return taskPages; }
			set { taskPages = value; }
		}

		public WizardContainer TaskPanePageContainer
		{
			get { return taskPanePageContainer; }
			set { taskPanePageContainer = value; }
		}

		/// <summary>The page shown in the container, in front of the others.</summary>
		public XPTaskPage SelectedPage
		{
			get { return selectedPage; }
			set
			{
				selectedPage = value;
				if (value != null && taskPanePageContainer != null)
				{
					value.Parent = taskPanePageContainer;
					value.Dock = DockStyle.Fill;
					value.BringToFront();
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>A row of buttons in the pane's header.</summary>
	public class XPTaskPaneToolbar : FlowLayoutPanel
	{
		public XPTaskPaneToolbar()
		{
			AutoSize = true;
			WrapContents = false;
		}

		public Control.ControlCollection Items { get { return Controls; } }

		public BrushInfo BackgroundColor
		{
			set { BackColor = value.BackColor; }
		}
	}

	/// <summary>The header's menu entry of the pane.</summary>
	public class XPTaskPaneMenuItem : Button
	{
		private int categoryIndex;
		private string id;

		public XPTaskPaneMenuItem()
		{
			AutoSize = true;
			Margin = Padding.Empty;
			FlatStyle = FlatStyle.Flat;
		}

		public int CategoryIndex
		{
			get { return categoryIndex; }
			set { categoryIndex = value; }
		}

		public string ID
		{
			get { return id; }
			set { id = value; }
		}
	}

	/// <summary>One page of a task pane.</summary>
	public class XPTaskPage : Panel
	{
	}

	/// <summary>The panel that holds a task pane's pages.</summary>
	public class WizardContainer : Panel
	{
	}
}
