// Stand-in for the vendor's Syncfusion.Web.UI.WebControls.Tools.Rotator web control: the page
// only declares it, so it is a plain container that renders the content written inside its tag.
namespace Syncfusion.Web.UI.WebControls.Tools
{
	public class Rotator : System.Web.UI.WebControls.Panel
	{
	}
}
