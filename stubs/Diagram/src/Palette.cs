// Stand-in for the vendor's palette controls (Syncfusion.Windows.Forms.Diagram.Controls): a group
// bar holding palettes, and a view listing one palette's symbol models, loaded from a resource.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace Syncfusion.Windows.Forms.Diagram.Controls
{
	// EditMode is only held: these stand-ins offer no editing of palettes.
	public class PaletteGroupBar : GroupBar
	{
		public bool EditMode { get; set; }
	}

	public class GroupViewItem
	{
		internal readonly SymbolModel SymbolModel;

		internal GroupViewItem(SymbolModel symbolModel)
		{
			SymbolModel = symbolModel;
			Text = symbolModel.Name;
		}

		public string Text { get; private set; }
	}

	public class PaletteGroupView : Control
	{
		private const int ItemHeight = 26;

		public PaletteGroupView()
		{
			GroupViewItems = new List<GroupViewItem>();
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public bool ButtonView { get; set; }
		public bool EditMode { get; set; }
		public List<GroupViewItem> GroupViewItems { get; private set; }
		public SymbolModel SelectedSymbolModel { get; private set; }

		// The palette is a text resource with one symbol model a line: "name;width;height".
		public void LoadPalette(Assembly assembly, string baseName, string resourceName)
		{
			string palette = (string)new ResourceManager(baseName, assembly).GetObject(resourceName);
			GroupViewItems.Clear();
			foreach (string line in palette.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = line.Split(';');
				SizeF size = new SizeF(float.Parse(f[1], CultureInfo.InvariantCulture), float.Parse(f[2], CultureInfo.InvariantCulture));
				GroupViewItems.Add(new GroupViewItem(new SymbolModel(f[0], size)));
			}
			Invalidate();
		}

		public void SelectSymbolModel(string name)
		{
			foreach (GroupViewItem item in GroupViewItems)
				if (item.Text == name)
					SelectedSymbolModel = item.SymbolModel;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for (int i = 0; i < GroupViewItems.Count; i++)
			{
				Rectangle r = new Rectangle(2, 2 + i * ItemHeight, Width - 4, ItemHeight - 2);
				bool selected = GroupViewItems[i].SymbolModel == SelectedSymbolModel;
				if (ButtonView)
					ControlPaint.DrawButton(e.Graphics, r, selected ? ButtonState.Pushed : ButtonState.Normal);
				else if (selected)
					e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
				TextRenderer.DrawText(e.Graphics, GroupViewItems[i].Text, Font, r, ForeColor);
			}
		}

		/// <summary>
		/// A click only selects a symbol model here. Nothing can be dragged from this view onto a
		/// diagram, which the library's palette allows.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			int i = (e.Y - 2) / ItemHeight;
			if (e.Y >= 2 && i < GroupViewItems.Count)
				SelectSymbolModel(GroupViewItems[i].Text);
		}
	}
}
