// Stand-in for the vendor demos' DemoCommon.AboutForm: a dialog listing the names and versions of
// the assemblies it is given.
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DemoCommon
{
	public class AboutForm : Form
	{
		public AboutForm(Assembly[] assemblies)
		{
			ListView list = new ListView();
			list.Name = "assemblies";
			list.View = View.Details;
			list.Dock = DockStyle.Fill;
			list.Columns.Add("Assembly", 260, HorizontalAlignment.Left);
			list.Columns.Add("Version", 120, HorizontalAlignment.Left);
			foreach (Assembly a in assemblies)
			{
				AssemblyName name = a.GetName();
				list.Items.Add(new ListViewItem(new string[] { name.Name, name.Version.ToString() }));
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			Controls.Add(list);
			Controls.Add(ok);
			AcceptButton = ok;
			Text = "About";
			ClientSize = new Size(400, 300);
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
