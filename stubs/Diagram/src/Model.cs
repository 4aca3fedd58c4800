// Stand-in for the vendor's diagram model (Syncfusion.Windows.Forms.Diagram): the model holds the
// nodes in the order they were inserted and the named layers that group them; it repaints the
// views that show it.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Diagram
{
	public interface INode
	{
		Layer Layer { get; }
	}

	public class Model : ISupportInitialize, IEnumerable
	{
		internal readonly List<INode> Nodes = new List<INode>();
		internal readonly List<Control> Views = new List<Control>();
		private bool initializing;

		public Model()
		{
			HeaderFooterData = new HeaderFooterData();
			Layers = new LayerCollection();
			Width = 850f;
			Height = 1100f;
		}

		public string Name { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public HeaderFooterData HeaderFooterData { get; private set; }
		public LayerCollection Layers { get; private set; }

		internal void Add(INode node, Layer layer)
		{
			Nodes.Add(node);
			if (layer != null)
				layer.Nodes.Add(node);
		}

		public void UpdateViews()
		{
			if (initializing)
				return;
			foreach (Control view in Views)
			{
				view.PerformLayout();
				view.Invalidate();
			}
		}

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			UpdateViews();
		}

		public IEnumerator GetEnumerator()
		{
			return Nodes.GetEnumerator();
		}
	}

	public class Layer : IEnumerable
	{
		internal readonly List<INode> Nodes = new List<INode>();

		internal Layer(string name)
		{
			Name = name;
			Visible = true;
		}

		public string Name { get; private set; }
		public bool Visible { get; set; }

		public IEnumerator GetEnumerator()
		{
			return Nodes.GetEnumerator();
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class LayerCollection : System.Collections.ObjectModel.KeyedCollection<string, Layer>
	{
		public Layer Add(string name)
		{
			Layer layer = new Layer(name);
			Add(layer);
			return layer;
		}

		protected override string GetKeyForItem(Layer item)
		{
			return item.Name;
		}
	}

	// The page's header and footer areas, kept with the model.
	public class HeaderFooterData
	{
		public readonly HeaderFooterArea Header = new HeaderFooterArea();
		public readonly HeaderFooterArea Footer = new HeaderFooterArea();
	}

	public class HeaderFooterArea
	{
		public RectangleF Bounds;
	}
}
