// Stand-in for the vendor's Syncfusion.Drawing.BrushInfo: a solid colour brush description.
using System.Drawing;

namespace Syncfusion.Drawing
{
	public class BrushInfo
	{
		private Color backColor;

		public BrushInfo(Color color)
		{
			backColor = color;
		}

		public Color BackColor
		{
			get { return backColor; }
		}
	}
}
