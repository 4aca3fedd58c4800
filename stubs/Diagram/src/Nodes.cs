// Stand-in for the vendor's diagram nodes (Syncfusion.Windows.Forms.Diagram): text nodes, symbols
// made from palette symbol models (painted as labelled blank placeholders), their centre ports,
// the links between them and the palette of link end decorators.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Windows.Forms.Diagram
{
	// What a view needs of a node: to paint it and to find it under the mouse.
	internal interface IDrawn
	{
		void Draw(Graphics g);
		RectangleF Extent { get; }
	}

	public class TextNode : INode, IDrawn
	{
		public TextNode()
		{
			Text = "";
			FontStyle = new TextFont();
			FillStyle = new TextFill();
		}

		public string Text { get; set; }
		public RectangleF Bounds { get; set; }
		public TextFont FontStyle { get; private set; }
		public TextFill FillStyle { get; private set; }
		public Layer Layer { get; internal set; }

		RectangleF IDrawn.Extent
		{
			get { return Bounds; }
		}

		void IDrawn.Draw(Graphics g)
		{
			System.Drawing.FontStyle style = (FontStyle.Bold ? System.Drawing.FontStyle.Bold : 0) | (FontStyle.Italic ? System.Drawing.FontStyle.Italic : 0);
			using (Font font = new Font(FontStyle.Family, FontStyle.Size, style))
			using (Brush brush = new SolidBrush(FillStyle.Color))
				g.DrawString(Text, font, brush, Bounds);
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TextFont
	{
		public TextFont()
		{
			Family = "Arial";
			Size = 8f;
		}

		public string Family { get; set; }
		public float Size { get; set; }
		public bool Bold { get; set; }
		public bool Italic { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TextFill
	{
		public TextFill()
		{
			Color = Color.Black;
		}

		public Color Color { get; set; }
	}

	// One entry of a palette: a named kind of symbol with its size.
	public class SymbolModel
	{
		internal readonly string Name;
		internal readonly SizeF Size;

		internal SymbolModel(string name, SizeF size)
		{
			Name = name;
			Size = size;
		}

		public Symbol CreateSymbol()
		{
			return new Symbol(Name, Size);
		}
	}

	public class Symbol : INode, IDrawn
	{
		internal readonly string Name;
		internal PointF Location;
		private SizeF size;
		private float angle;
		internal readonly List<Link> EdgeList = new List<Link>();

		internal Symbol(string name, SizeF size)
		{
			Name = name;
			this.size = size;
			CenterPort = new Port(this);
		}

		public Port CenterPort { get; private set; }
		public Layer Layer { get; internal set; }

		// The links that start or end here.
		public ICollection Edges
		{
			get { return EdgeList; }
		}

		internal PointF Center
		{
			get { return new PointF(Location.X + size.Width / 2, Location.Y + size.Height / 2); }
		}

		// Turns the symbol clockwise about its centre by the given degrees.
		public void Rotate(float degrees)
		{
			angle = (angle + degrees) % 360;
		}

		RectangleF IDrawn.Extent
		{
			get
			{
				double a = angle * System.Math.PI / 180;
				float w = (float)(System.Math.Abs(size.Width * System.Math.Cos(a)) + System.Math.Abs(size.Height * System.Math.Sin(a)));
				float h = (float)(System.Math.Abs(size.Width * System.Math.Sin(a)) + System.Math.Abs(size.Height * System.Math.Cos(a)));
				return new RectangleF(Center.X - w / 2, Center.Y - h / 2, w, h);
			}
		}

		void IDrawn.Draw(Graphics g)
		{
			GraphicsState state = g.Save();
			g.TranslateTransform(Center.X, Center.Y);
			g.RotateTransform(angle);
			RectangleF r = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
			g.FillRectangle(Brushes.White, r);
			g.DrawRectangle(Pens.DimGray, r.X, r.Y, r.Width, r.Height);
			using (Font font = new Font("Arial", 7f))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = format.LineAlignment = StringAlignment.Center;
				g.DrawString(Name, font, Brushes.DimGray, r, format);
			}
			g.Restore(state);
		}
	}

	public class Port
	{
		internal readonly Symbol Node;

		internal Port(Symbol node)
		{
			Node = node;
		}
	}

	public class Link : INode, IDrawn
	{
		public enum Shapes
		{
			Polyline
		}

		private Shapes shape;

		public Link(Shapes shape)
		{
			this.shape = shape;
			Visible = true;
		}

		public INode FromNode { get; internal set; }
		public INode ToNode { get; internal set; }
		public bool Visible { get; set; }

		// Links belong to no layer: Visible alone shows or hides them.
		public Layer Layer
		{
			get { return null; }
		}

		RectangleF IDrawn.Extent
		{
			get { return RectangleF.Empty; }
		}

		// A polyline through the two ports; with no points between them it is one straight line.
		void IDrawn.Draw(Graphics g)
		{
			if (Visible)
				g.DrawLine(Pens.Black, ((Symbol)FromNode).Center, ((Symbol)ToNode).Center);
		}
	}

	public class EndPointDecoratorModel
	{
	}

	public static class Global
	{
		// The end decorators that links can take, by name.
		public static readonly Dictionary<string, EndPointDecoratorModel> EndPointDecoratorPalette = new Dictionary<string, EndPointDecoratorModel>
		{
			{ "Open Arrow", new EndPointDecoratorModel() }
		};
	}
}
