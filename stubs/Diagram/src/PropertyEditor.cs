// Stand-in for the vendor's property editor (Syncfusion.Windows.Forms.Diagram.Controls): a
// property grid on the nodes selected in its diagram; a change made there repaints the diagram.
using System.Collections;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Diagram.Controls
{
	public class PropertyEditor : Panel
	{
		private PropertyGrid grid = new PropertyGrid();
		private Diagram diagram;

		public PropertyEditor()
		{
			grid.Dock = DockStyle.Fill;
			Controls.Add(grid);
		}

		public Diagram Diagram
		{
			get { return diagram; }
			set
			{
				diagram = value;
				diagram.Controller.SelectionList.ListChanged += delegate { grid.SelectedObjects = new ArrayList(diagram.Controller.SelectionList).ToArray(); };
				grid.PropertyValueChanged += delegate { diagram.Model.UpdateViews(); };
			}
		}
	}
}
