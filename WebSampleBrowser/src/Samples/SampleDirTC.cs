/*
 * A table cell for one sample row. At render time it sets its ID, colour, height and no-wrap, adds
 * a tooltip naming the original category and sample when the row is a duplicate, and then renders
 * a SampleLink as its child.
 */
namespace Samples
{    
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class SampleDirTC : TableCell
    {
        private SampleDir sDir;
        private bool duplicate;
        public SampleDirTC(SampleDir d, bool dup)
        {
            sDir = d;
            duplicate = dup;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.ID = sDir.SampleDirName;
            this.BackColor = Color.FromName("#e7edf6");
            this.Height = 25;
            this.Wrap = false;
            if (this.duplicate)
            {
                this.ToolTip = "Duplicate link to the " + sDir.CategoryName + "/" + sDir.DisplayName;
            }
            this.Controls.Add(new SampleLink(sDir, duplicate));
            base.Render(writer);
        }
    }
}
