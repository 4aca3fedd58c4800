// Stand-in for the vendor's diagram controller and commands (Syncfusion.Windows.Forms.Diagram):
// commands change the model when the controller executes them; the controller keeps the selection.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Diagram
{
	public abstract class Command
	{
		internal abstract void Do(Controller controller);
	}

	public class Controller
	{
		internal readonly Model Model;

		internal Controller(Model model)
		{
			Model = model;
			SelectionList = new BindingList<INode>();
			MaxHistory = 16;
		}

		// Only held: this stand-in keeps no undo history.
		public int MaxHistory { get; set; }
		public BindingList<INode> SelectionList { get; private set; }

		public void ExecuteCommand(Command command)
		{
			command.Do(this);
			Model.UpdateViews();
		}
	}

	// Inserts its nodes into the model, in the layer named by LayerName (none when it is null), and
	// selects them.
	public class InsertNodesCmd : Command
	{
		public InsertNodesCmd()
		{
			Nodes = new List<INode>();
		}

		public string LayerName { get; set; }
		public List<INode> Nodes { get; private set; }

		// Moves the node to the given point (its top left corner) and adds it to the command.
		public void AddNode(INode node, PointF location)
		{
			TextNode text = node as TextNode;
			if (text != null)
				text.Bounds = new RectangleF(location, text.Bounds.Size);
			else
				((Symbol)node).Location = location;
			Nodes.Add(node);
		}

		internal override void Do(Controller controller)
		{
			Layer layer = LayerName == null ? null : controller.Model.Layers[LayerName];
			controller.SelectionList.Clear();
			foreach (INode node in Nodes)
			{
				if (node is TextNode)
					((TextNode)node).Layer = layer;
				else
					((Symbol)node).Layer = layer;
				controller.Model.Add(node, layer);
				controller.SelectionList.Add(node);
			}
		}
	}

	// Joins the symbols of SourcePort and TargetPort with Link, as they are when it is executed.
	public class LinkCmd : Command
	{
		public Link Link { get; set; }
		public Port SourcePort { get; set; }
		public Port TargetPort { get; set; }

		internal override void Do(Controller controller)
		{
			Link.FromNode = SourcePort.Node;
			Link.ToNode = TargetPort.Node;
			SourcePort.Node.EdgeList.Add(Link);
			TargetPort.Node.EdgeList.Add(Link);
			controller.Model.Add(Link, null);
		}
	}
}
