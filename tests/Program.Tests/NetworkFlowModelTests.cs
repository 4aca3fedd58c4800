/*
 * Tests the network diagram window in-process through the nested Window helper. The helper reads
 * the form's private fields by reflection, takes the model from diagram1, and clicks toolbar
 * buttons with a mouse down and up at their centre. The tests check what loading builds (layers,
 * nodes, links and their ends) and how toggling the layer buttons changes which links are visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using Xunit;
using DiagramControl = Syncfusion.Windows.Forms.Diagram.Controls.Diagram;

namespace Program.Tests
{
	[Collection("Windows")]
	public class NetworkFlowModelTests
	{
		// The window shown (so Form1_Load builds the diagram), its model, and its toolbar clicked
		// with the mouse as a user would.
		class Window : IDisposable
		{
			readonly NetworkFlowModel.Form1 form = new NetworkFlowModel.Form1();

			public Window()
			{
				form.Show();
			}

			T Field<T>(string name)
			{
				// This throws NullReferenceException when the form has no field of that name.
				return (T)typeof(NetworkFlowModel.Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			}

			public Model Model
			{
				get { return Field<DiagramControl>("diagram1").Model; }
			}

			public List<T> All<T>()
			{
				// The results keep model order, and Shown and the link index pairs depend on that
				// order.
				return Model.OfType<T>().ToList();
			}

			public void Click(string button)
			{
				ToolBar bar = Field<ToolBar>("toolBar1");
				Rectangle r = Field<ToolBarButton>(button).Rectangle;
				// A button's Rectangle is in toolbar coordinates, so the centre is computed there.
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
				foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
					typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { e });
			}

			// One character a link, in the order Form1_Load made them: 1 shown, 0 hidden.
			public string Shown
			{
				// For example, "0011" means the first two links are hidden and the last two are
				// shown.
				get { return string.Concat(All<Link>().Select(l => l.Visible ? "1" : "0")); }
			}

			public void Dispose()
			{
				form.Dispose();
			}
		}

		[Fact]
		public void LoadBuildsThreeLayersOfNodesJoinedByLinks()
		{
			using (Window w = new Window())
			{
				Assert.Equal(new[] { "EtherNet Layer", "ControlNet Layer", "DeviceNet Layer" }, w.Model.Layers.Select(l => l.Name));
				Assert.Equal(22, w.All<TextNode>().Count);
				List<Symbol> symbols = w.All<Symbol>();
				Assert.Equal(26, symbols.Count);
				// Links are INodes too, so the 20 links are subtracted to leave the 48 other
				// nodes.
				Assert.Equal(48, w.All<INode>().Count - w.All<Link>().Count);
				Assert.Equal(new[] { 26, 6, 15 }, w.Model.Layers.Select(l => l.Cast<INode>().Count()));
				Assert.Equal(new[] { 15, 3, 8 }, w.Model.Layers.Select(l => l.OfType<Symbol>().Count()));
				// The title text node belongs to no layer.
				Assert.Null(w.All<TextNode>().Single(t => t.Text == "WIRELESS NETWORK FLOW DIAGRAM").Layer);
				// Symbols by their place in the model: symbol0-symbol12, symbol25, symbol13-symbol24.
				string joins = string.Join(" ", w.All<Link>().Select(l => symbols.IndexOf((Symbol)l.FromNode) + "-" + symbols.IndexOf((Symbol)l.ToNode)));
				Assert.Equal("0-1 1-2 11-0 0-13 2-3 3-4 3-11 5-4 5-6 8-7 10-9 10-11 8-11 12-13 12-18 13-15 12-17 13-16 14-19 14-18", joins);
				// Each of the 20 links appears in the Edges of both of its end symbols, giving 40.
				Assert.Equal(40, symbols.Sum(s => s.Edges.Count));
				Assert.Equal(new string('1', 20), w.Shown);
			}
		}

		[Fact]
		public void EtherNetOffHidesItsLayerAndTheLinksTouchingItAndOnBringsThemBack()
		{
			using (Window w = new Window())
			{
				w.Click("EtherNet");
				Assert.False(w.Model.Layers["EtherNet Layer"].Visible);
				Assert.True(w.Model.Layers["ControlNet Layer"].Visible);
				// With EtherNet off, the first 13 links are hidden and the last 7 stay shown.
				Assert.Equal("00000000000001111111", w.Shown);
				w.Click("EtherNet");
				Assert.True(w.Model.Layers["EtherNet Layer"].Visible);
				Assert.Equal(new string('1', 20), w.Shown);
			}
		}

		[Fact]
		public void ALayerBackOnShowsOnlyTheLinksWhoseFarLayerIsVisible()
		{
			using (Window w = new Window())
			{
				w.Click("EtherNet");
				w.Click("ControlNet");
				Assert.Equal("00000000000000000011", w.Shown);
				w.Click("EtherNet");
				// Turning EtherNet back on restores 12 of its 13 links. The fourth link (0-13) and
				// links 14 to 18 stay hidden while ControlNet is off.
				Assert.Equal("11101111111110000011", w.Shown);
				w.Click("DeviceNet");
				w.Click("ControlNet");
				Assert.False(w.Model.Layers["DeviceNet Layer"].Visible);
				// With DeviceNet off and ControlNet back on, the first 14 links show and the last
				// six stay hidden.
				Assert.Equal("11111111111111000000", w.Shown);
			}
		}
	}
}
