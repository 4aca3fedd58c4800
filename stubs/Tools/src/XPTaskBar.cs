// Stand-in for the vendor's task bar (Syncfusion.Windows.Forms.Tools.XPTaskBar, XPTaskBarBox,
// XPTaskBarItem): a panel of boxes, each a title over a column of item buttons; clicking an item
// raises the box's ItemClick.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class XPTaskBar : Panel, ISupportInitialize
	{
		private bool autoPersistStates;

		public bool AutoPersistStates
		{
			get { return autoPersistStates; }
			set { autoPersistStates = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public delegate void XPTaskBarItemClickHandler(object sender, XPTaskBarItemClickArgs e);

	public class XPTaskBarItemClickArgs : EventArgs
	{
		private XPTaskBarItem item;

		public XPTaskBarItemClickArgs(XPTaskBarItem item)
		{
			this.item = item;
		}

		public XPTaskBarItem XPTaskBarItem { get { return item; } }
	}

	public class XPTaskBarBox : Panel
	{
		private Label title = new Label();
		private FlowLayoutPanel itemPanel = new FlowLayoutPanel();
		private XPTaskBarItemCollection items;
		private ImageList imageList;
		private bool showCollapseButton;

		public event XPTaskBarItemClickHandler ItemClick;

		public XPTaskBarBox()
		{
			items = new XPTaskBarItemCollection(this);
			Dock = DockStyle.Top;
			title.Dock = DockStyle.Top;
			title.Height = 26;
			title.TextAlign = ContentAlignment.MiddleLeft;
			itemPanel.Dock = DockStyle.Fill;
			itemPanel.FlowDirection = FlowDirection.TopDown;
			itemPanel.WrapContents = false;
			itemPanel.AutoScroll = true;
			Controls.Add(itemPanel);
			Controls.Add(title);
			PreferredChildPanelHeight = 100;
		}

		public override string Text
		{
			get { return title.Text; }
			set { title.Text = value; }
		}

		public bool ShowCollapseButton
		{
			get { return showCollapseButton; }
			set { showCollapseButton = value; }
		}

		public int PreferredChildPanelHeight
		{
			get { return Height - title.Height; }
			set { Height = title.Height + value; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set
			{
				imageList = value;
				foreach (XPTaskBarItem item in items)
					item.Button.ImageList = value;
			}
		}

		public XPTaskBarItemCollection Items { get { return items; } }

		internal void AddItem(XPTaskBarItem item)
		{
			item.Button.ImageList = imageList;
			item.Button.Click += delegate
			{
				if (ItemClick != null)
					ItemClick(this, new XPTaskBarItemClickArgs(item));
			};
			itemPanel.Controls.Add(item.Button);
		}
	}

	public class XPTaskBarItemCollection : Collection<XPTaskBarItem>
	{
		private XPTaskBarBox owner;

		internal XPTaskBarItemCollection(XPTaskBarBox owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, XPTaskBarItem item)
		{
			base.InsertItem(index, item);
			owner.AddItem(item);
		}
	}

	/// <summary>One entry of a task bar box, shown as a flat button with its image and text.</summary>
	public class XPTaskBarItem
	{
		internal readonly Button Button = new Button();

		public XPTaskBarItem(string text, Color foreColor, int imageIndex, object tag, string toolTipText, bool visible, bool enabled, string name, Font font)
		{
			Button.Text = text;
			Button.ForeColor = foreColor;
			Button.ImageIndex = imageIndex;
			Button.Tag = tag;
			Button.Visible = visible;
			Button.Enabled = enabled;
			Button.Name = name;
			Button.Font = font;
			Button.AutoSize = true;
			Button.FlatStyle = FlatStyle.Flat;
			Button.FlatAppearance.BorderSize = 0;
			Button.TextAlign = ContentAlignment.MiddleLeft;
			Button.ImageAlign = ContentAlignment.MiddleLeft;
			Button.TextImageRelation = TextImageRelation.ImageBeforeText;
			new ToolTip().SetToolTip(Button, toolTipText);
		}

		public string Text
		{
			get { return Button.Text; }
			set { Button.Text = value; }
		}

		public Color ForeColor
		{
			get { return Button.ForeColor; }
			set { Button.ForeColor = value; }
		}

		public Font ItemFont
		{
			get { return Button.Font; }
			set { Button.Font = value; }
		}
	}
}
