// Stand-in for the vendor's GroupBar and GroupBarItem (Syncfusion.Windows.Forms.Tools): a bar of
// item headers, each item showing its client control below its header when selected.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class GroupBarItem : Component
	{
		public string Text { get; set; }
		public Control Client { get; set; }
	}

	public class GroupBar : Control
	{
		private int selectedItem;

		public GroupBar()
		{
			GroupBarItemHeight = 24;
			GroupBarItems = new GroupBarItemCollection(this);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public int GroupBarItemHeight { get; set; }
		public GroupBarItemCollection GroupBarItems { get; private set; }

		public int SelectedItem
		{
			get { return selectedItem; }
			set { selectedItem = value; PerformLayout(); Invalidate(); }
		}

		// Headers of the items up to the selected one sit at the top, the others at the bottom; the
		// selected item's client fills the space between.
		private Rectangle HeaderBounds(int i)
		{
			int h = GroupBarItemHeight;
			if (i <= selectedItem)
				return new Rectangle(0, i * h, Width, h);
			return new Rectangle(0, Height - (GroupBarItems.Count - i) * h, Width, h);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			for (int i = 0; i < GroupBarItems.Count; i++)
			{
				Control client = GroupBarItems[i].Client;
				if (client == null)
					continue;
				client.Visible = i == selectedItem;
				int top = (selectedItem + 1) * GroupBarItemHeight;
				client.Bounds = new Rectangle(2, top + 2, Width - 4, Height - top - (GroupBarItems.Count - selectedItem - 1) * GroupBarItemHeight - 4);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for (int i = 0; i < GroupBarItems.Count; i++)
			{
				Rectangle r = HeaderBounds(i);
				ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
				TextRenderer.DrawText(e.Graphics, GroupBarItems[i].Text, Font, r, ForeColor);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			for (int i = 0; i < GroupBarItems.Count; i++)
				if (HeaderBounds(i).Contains(e.Location))
					SelectedItem = i;
		}
	}

	public class GroupBarItemCollection : System.Collections.ObjectModel.Collection<GroupBarItem>
	{
		private GroupBar bar;

		internal GroupBarItemCollection(GroupBar bar)
		{
			this.bar = bar;
		}

		public void AddRange(GroupBarItem[] items)
		{
			foreach (GroupBarItem item in items)
				Add(item);
			bar.PerformLayout();
			bar.Invalidate();
		}
	}
}
