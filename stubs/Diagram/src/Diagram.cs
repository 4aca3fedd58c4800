// Stand-in for the vendor's diagram control (Syncfusion.Windows.Forms.Diagram.Controls.Diagram):
// shows its model on a white page, scrolled, with nothing of a hidden layer or a hidden link, and
// selects the node clicked.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Diagram
{
	public class View
	{
		public View()
		{
			Grid = new PageGrid();
			ShowPageBounds = true;
		}

		public PageGrid Grid { get; private set; }
		public bool ShowPageBounds { get; set; }
	}

	public class PageGrid
	{
		internal const int Spacing = 20;

		public PageGrid()
		{
			Visible = true;
		}

		public bool Visible { get; set; }
	}
}

namespace Syncfusion.Windows.Forms.Diagram.Controls
{
	public class Diagram : Panel
	{
		private bool hScroll;
		private bool vScroll;

		public Diagram()
		{
			Model = new Model();
			Model.Views.Add(this);
			Controller = new Controller(Model);
			View = new View();
			Controller.SelectionList.ListChanged += delegate { Invalidate(); };
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public Model Model { get; private set; }
		public Controller Controller { get; private set; }
		public View View { get; private set; }
		// Only held: this stand-in has no sizing box and lays out no nodes itself.
		public bool SmartSizeBox { get; set; }
		public object LayoutManager { get; set; }

		public new bool HScroll
		{
			get { return hScroll; }
			set { hScroll = value; PerformLayout(); }
		}

		public new bool VScroll
		{
			get { return vScroll; }
			set { vScroll = value; PerformLayout(); }
		}

		// The page scrolls in the directions that HScroll and VScroll allow.
		protected override void OnLayout(LayoutEventArgs e)
		{
			Size page = new Size(hScroll ? (int)Model.Width : 0, vScroll ? (int)Model.Height : 0);
			if (AutoScroll != (hScroll || vScroll))
				AutoScroll = hScroll || vScroll;
			if (AutoScrollMinSize != page)
				AutoScrollMinSize = page;
			base.OnLayout(e);
		}

		private static bool Shown(INode node)
		{
			return node.Layer == null || node.Layer.Visible;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			g.FillRectangle(Brushes.White, 0, 0, Model.Width, Model.Height);
			if (View.Grid.Visible)
			{
				for (int x = PageGrid.Spacing; x < Model.Width; x += PageGrid.Spacing)
					g.DrawLine(Pens.Gainsboro, x, 0, x, Model.Height);
				for (int y = PageGrid.Spacing; y < Model.Height; y += PageGrid.Spacing)
					g.DrawLine(Pens.Gainsboro, 0, y, Model.Width, y);
			}
			if (View.ShowPageBounds)
				g.DrawRectangle(Pens.Gray, 0, 0, Model.Width, Model.Height);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (INode node in Model.Nodes)
				if (Shown(node))
					((IDrawn)node).Draw(g);
			using (Pen pen = new Pen(Color.Blue))
			{
				pen.DashStyle = DashStyle.Dash;
				foreach (INode node in Controller.SelectionList)
				{
					RectangleF r = ((IDrawn)node).Extent;
					if (Shown(node))
						g.DrawRectangle(pen, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
				}
			}
		}

		// Selects the topmost shown node under the mouse, or nothing.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Clicking only replaces the selection here. Links have an empty extent, so a click
			// never hits one, and nothing is dragged or resized, whereas the library's diagram
			// also selects links and moves nodes with the mouse.
			base.OnMouseDown(e);
			PointF p = new PointF(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
			INode hit = null;
			foreach (INode node in Model.Nodes)
				if (Shown(node) && ((IDrawn)node).Extent.Contains(p))
					hit = node;
			Controller.SelectionList.Clear();
			if (hit != null)
				Controller.SelectionList.Add(hit);
			Focus();
		}
	}
}
