/*
 * Renders the clickable header text for a category, or for a product when the category name is
 * empty, as an anchor whose href calls ChangePanelSettings with the category, the product and
 * WebForm1.ServerPath. Product headers are white, indented two spaces and show the product name,
 * and they also call ChangeResourceUrls with the product's four resource URLs. Category headers
 * are black, indented six spaces and show the display name.
 */
namespace Samples
{    
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class CategoryLink : System.Web.UI.Control
    {
        private string categoryName;
        private ProductDir pDir;
        private string categoryDisplayName;
        private bool newCategory;

        public CategoryLink(string cName,string cdispName, ProductDir p,bool newCategoryValue)
        {
            // A null display name falls back to the folder name.
            if (cdispName == null)
                this.categoryDisplayName = cName;
            else
                this.categoryDisplayName = cdispName;

            this.categoryName = cName;
            this.pDir = p;
            this.newCategory = newCategoryValue;
        }

        protected override void Render(HtmlTextWriter writer)
        {           
            // Styles and attributes added before RenderBeginTag are attached to the anchor that
            // tag opens.
            writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");

            if (this.categoryName != "")
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
            }
            else
            {                
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "white");
				writer.AddAttribute("onclick", "ChangeResourceUrls('" + this.pDir.ProductName + "','" + this.pDir.ProductSiteUrl + "','" + this.pDir.BrochureUrl + "','" + this.pDir.ForumsUrl + "','" + this.pDir.KbUrl + "','" + WebForm1.ServerPath + "')");                
            }

            // Adds a title tooltip built from DisplayString; IncludeToolTip is true unless a
            // caller turns it off.
            if (this.pDir.IncludeToolTip)  // indicator for the product which doesnt have any sample
            {
                string tooltipString = "No " + this.pDir.DisplayString + " sample found in this product";
                writer.AddAttribute(HtmlTextWriterAttribute.Title, tooltipString);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:ChangePanelSettings('" + this.categoryName+ "','" + this.pDir.ProductName + "','" + WebForm1.ServerPath +"');");
            writer.RenderBeginTag(HtmlTextWriterTag.A);			

            if (this.categoryName != "")
            {
                writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + this.categoryDisplayName);
            }
            else
            {
                writer.Write("&nbsp;&nbsp;" + this.pDir.ProductName);
            }

            writer.RenderEndTag();

            // The new-item image is written after the anchor closes, so it is not part of the
            // link.
            if (this.newCategory)
            {
                writer.Write("&nbsp;&nbsp;");
                writer.AddAttribute("src", "/syncfusion/infrastructure/samplebrowserasp/resources/images/new.gif");
                writer.AddStyleAttribute("border", "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }

            base.Render(writer);
        }
    }
}
