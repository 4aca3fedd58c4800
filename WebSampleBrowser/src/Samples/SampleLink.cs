/*
 * Renders one sample entry as an anchor targeting the sampleframe frame, choosing its href or
 * click handler from the sample's state. Samples with missing dependent DLLs link to
 * DependencyMissing.aspx. Version 1.1 samples in install mode whose DLL is absent get a
 * RequestOutputFileStatus click handler instead of a href. All others link straight to the
 * sample's aspx page. The link text is a ten-space indent, the display name and optional AJAX and
 * new icons.
 */
namespace Samples
{    
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class SampleLink : System.Web.UI.Control
    {
        private SampleDir sDir;
        private bool duplicate;
        public SampleLink(SampleDir s , bool dup)
        {
            sDir = s;
            duplicate = dup;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string linkId = "";
            // CategoryDirPanel writes a hidden input with this same id for the sample it marks.
            linkId = "SampleLink_" + sDir.CategoryName + sDir.SampleDirName;
            writer.AddAttribute("id", linkId);
            // Duplicate links get no hover handlers and are coloured green.
            if (!duplicate)
            {
                writer.AddAttribute("onmouseover", "MouseOver('" + linkId + "')");
                writer.AddAttribute("onmouseout", "MouseOut('" + linkId + "')");
            }
            writer.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
            if (duplicate)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "green");
            }
            // Samples whose category equals their product use the URL without a category segment.
            // Otherwise, with SampleDirUrl "/web", Version "1.1", category "Sorting", sample
            // "Basic" and aspx "Default.aspx", the link is
            // /web/samples/1.1/Sorting/Basic/cs/Default.aspx.
            string aspxFileUrl = "/samples/" + sDir.Version + "/" + sDir.SampleDirName + "/cs";
            string sampleFilePath = sDir.SampleDirUrl + aspxFileUrl;

            string categoryFileUrl = "/samples/" + sDir.Version + "/" + sDir.CategoryName + "/" + sDir.SampleDirName + "/cs";
            string categorySampleFilePath = sDir.SampleDirUrl + categoryFileUrl;
            
            if (sDir.IsDependentDllsMissing())
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Href, "DependencyMissing.aspx?dependentDlls=" + sDir.DependentDlls);
			}
            else if (this.sDir.Mode == "install" && this.sDir.Version == "1.1")
            {				
				string resourcesFolderPath = string.Empty;
				try
				{
					// If MapPath throws, the path stays empty and the next block falls back to the
					// Resources folder under the application's physical path.
					resourcesFolderPath = Page.MapPath("/sfsamplesres");
				}
				catch
				{					
				}
				if (resourcesFolderPath == string.Empty)
				{
					string physicalPath = Page.Request.PhysicalApplicationPath;
					resourcesFolderPath = physicalPath + "\\Resources";
                }
				// Backslashes become forward slashes so the path can sit inside a single-quoted
				// script literal without being read as escapes.
				resourcesFolderPath = resourcesFolderPath.Replace("\\", "/");
			   if (sDir.CategoryName == sDir.ProductName)
                {
                    if (sDir.DllExist)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, sampleFilePath + "/" + sDir.AspxFileName);
                    }
                    else
                    {
                        // No href is added here; the pointer cursor keeps the anchor looking
                        // clickable. The script receives the page URL, the link id, the physical
                        // sample folder under /syncfusion/Web, the resources path and the literal
                        // 'null'.
                        writer.AddStyleAttribute("cursor", "pointer");
                        string path = Page.MapPath("/syncfusion") + "/Web/" + sDir.ProductName + aspxFileUrl;
                        path = path.Replace("\\", "/");
						writer.AddAttribute("onclick", "RequestOutputFileStatus(" + "'" + sampleFilePath + "/" + sDir.AspxFileName + "','" + linkId + "','" + path +"','"+resourcesFolderPath+"','null'" + ");ChangeSampleLinkColor('" + linkId + "')");
                    }
                }
                else
                {
                    if (sDir.DllExist)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Href, categorySampleFilePath + "/" + sDir.AspxFileName);
                    }
                    else
                    {
                        writer.AddStyleAttribute("cursor", "pointer");
                        string path = Page.MapPath("/syncfusion") + "/Web/" + sDir.ProductName + categoryFileUrl;
                        path = path.Replace("\\", "/");
						writer.AddAttribute("onclick", "RequestOutputFileStatus(" + "'" + categorySampleFilePath + "/" + sDir.AspxFileName + "','" + linkId + "','" + path + "','"+resourcesFolderPath+"','null'" + ");ChangeSampleLinkColor('" + linkId + "')");
                    }
                }
            }
            else
            {
                if (sDir.CategoryName == sDir.ProductName)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, sampleFilePath + "/" + sDir.AspxFileName);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, categorySampleFilePath + "/" + sDir.AspxFileName);
                }
            }
                        
            writer.AddAttribute(HtmlTextWriterAttribute.Target, "sampleframe");
            // Where a RequestOutputFileStatus handler came first, browsers keep only that one, so it
            // calls ChangeSampleLinkColor itself.
            writer.AddAttribute("onclick", "ChangeSampleLinkColor('" + linkId + "')");
            writer.RenderBeginTag(HtmlTextWriterTag.A);

            // Ten non-breaking spaces indent samples deeper than category headers.
            for (int i = 0; i < 10; i++)
                writer.Write("&nbsp;");

            // Write link for the sample display name.
            writer.Write(sDir.DisplayName);

            //If the sample Item is an AJAX sample, ajax.gif will be added beside the sample 
            if (sDir.AJAX)
            {
                // Both icons are written before the closing tag, so unlike CategoryLink's new
                // image they sit inside the link.
                writer.Write("&nbsp;&nbsp;");
                writer.AddAttribute("src", "/syncfusion/infrastructure/samplebrowserasp/resources/images/ajax_icon.gif");
                writer.AddStyleAttribute("border", "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
                        
            //If the sample Item is a new Item, new.gif will be added beside the sample
            if (sDir.NewItem)
            {
                writer.Write("&nbsp;&nbsp;");
                writer.AddAttribute("src", "/syncfusion/infrastructure/samplebrowserasp/resources/images/new.gif");
                writer.AddStyleAttribute("border", "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }

            writer.RenderEndTag();

            base.Render(writer);
        }
    }
}
