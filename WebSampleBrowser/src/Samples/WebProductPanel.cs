/*
 * Renders one product: a header row holding a CategoryLink, then a body panel listing the
 * product's direct samples followed by its categories. The child controls are built inside Render
 * from the ProductDir passed to the constructor. Sample.browseSamples, a $-separated
 * product$category$sample path, decides which product is open and which sample is marked to
 * expand. OnPreRender registers two client script files for the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Samples
{
	/// <summary>
	/// Summary description for WebProductPanel.
	/// </summary>
	public class WebProductPanel:System.Web.UI.WebControls.Panel
	{
		private ProductDir pDir;

		public WebProductPanel(ProductDir pd)
		{
			pDir=pd;
		}

		protected override void Render(HtmlTextWriter output)
		{
			HtmlTextWriter hOutput=new HtmlTextWriter(output);
			this.AddAttributesToRender(hOutput);
			Table mainTable=new Table();
			mainTable.CellPadding=0;
			mainTable.CellSpacing=0;
			mainTable.Width=325;
			TableRow pRow=new TableRow();
			pRow.BackColor=System.Drawing.Color.FromName("#666E98");
			pRow.ID="ProductHeader_"+pDir.ProductName;
			TableCell pCell=new TableCell();
			pCell.Width=325;
			pCell.Height=25;
			pCell.Font.Bold=true;
			CategoryLink cLink=new CategoryLink("","",pDir,false);
			pCell.Controls.Add(cLink);
			pRow.Cells.Add(pCell);
			mainTable.Rows.Add(pRow);

			#region RenderBody
			TableRow bRow=new TableRow();
			TableCell bCell=new TableCell();
			Panel bPanel=new Panel();
			bPanel.ForeColor=System.Drawing.Color.Blue;
			bPanel.BackColor=System.Drawing.Color.FromName("#e7edf6");
			bPanel.ID="ProductPanel_"+pDir.ProductName;
			String categoryVariable=String.Empty;
			String sampleVariable=String.Empty;
			String[] param=null;
			// For a target P$C$S, every product other than P gets its body hidden with
			// display:none and P's header gets the highlight colour; without a target, param stays
			// null and is not read.
			if(Sample.browseSamples!=null)
			{
				param=Sample.browseSamples.Split('$');
				String pname=param[0];
				if(pDir.ProductName!=pname)
				{
					bPanel.Style.Add("display","none");
				}
				else
				{
					pRow.BackColor=System.Drawing.Color.FromName("#f29734");
				}
				if(param.Length>1)
				{
					categoryVariable=param[1];
				}
				if(param.Length>2)
				{
					sampleVariable=param[2];
				}
					
			}
				
			Table bTable=new Table();

			bTable.CellSpacing=0;
			bTable.CellPadding=0;
			IComparer c = new WebForm1.GenericSort("GetSampleSortNumber", "ASC");
			// Sorts the product's sample list in place by GetSampleSortNumber ascending, so the
			// new order stays in the ProductDir after rendering.
			pDir.sampleDir.Sort(c);
            
			foreach(SampleDir sd in pDir.sampleDir)
			{
				// As for products, CustomersLink true leaves out excluded samples and categories,
				// while false shows them all.
				if(!Sample.CustomersLink)
				{
					TableRow bRow1=new TableRow();
					bRow1.Cells.Add(new SampleDirTC(sd,false));
					bTable.Rows.Add(bRow1);
				}
				else 
				{
					if(!sd.ExcludeSample)
					{
						TableRow bRow1=new TableRow();
						bRow1.Cells.Add(new SampleDirTC(sd,false));
						if((Sample.browseSamples!=null)&&(param.Length>2))
						{
							// Only when CustomersLink is true: a sample matches the target's third
							// part by folder name or display name. For that sample, a hidden input
							// with id expandlink and value SampleLink_ plus category and folder
							// name is written straight to the output, ahead of the panel's own
							// markup.
							if((sd.SampleDirName==sampleVariable)||(sd.DisplayName==sampleVariable))
							{
								if(sampleVariable!=String.Empty)
								{
									hOutput.AddAttribute(HtmlTextWriterAttribute.Type,"hidden");
									hOutput.AddAttribute(HtmlTextWriterAttribute.Value,"SampleLink_"+sd.CategoryName+sd.SampleDirName);
									hOutput.AddAttribute(HtmlTextWriterAttribute.Id,"expandlink");
									hOutput.RenderBeginTag(HtmlTextWriterTag.Input);
									hOutput.RenderEndTag();
								}
							}
						}
						bTable.Rows.Add(bRow1);
					}
				}
			}
			foreach(CategoryDir cd in pDir.categoryDir)
			{
				if(!Sample.CustomersLink)
				{
					TableRow bRow2=new TableRow();
					TableCell bCell1=new TableCell();
					bCell1.Controls.Add(new CategoryDirPanel(pDir.categoryDir,cd,pDir));
					bRow2.Cells.Add(bCell1);
					bTable.Rows.Add(bRow2);
				}
				else 
				{
					if(!cd.Exclude)
					{
						TableRow bRow2=new TableRow();
						TableCell bCell1=new TableCell();
						bCell1.Controls.Add(new CategoryDirPanel(pDir.categoryDir,cd,pDir));
						bRow2.Cells.Add(bCell1);
						bTable.Rows.Add(bRow2);
					}
				}
			}
			
			bPanel.Controls.Add(bTable);
			bCell.Controls.Add(bPanel);
			bRow.Cells.Add(bCell);
			mainTable.Rows.Add(bRow);
			this.Controls.Add(mainTable);
			#endregion 
			base.Render(hOutput);
		}
		protected override void OnPreRender(EventArgs e)
		{
			// The fixed keys clicked and handler register each script include only once per page,
			// however many product panels there are; registration must happen before rendering,
			// hence OnPreRender.
			this.Page.RegisterClientScriptBlock("clicked",
				"<script language=\"javascript\" src=\"/syncfusion/infrastructure/samplebrowserasp/resources/SampleBrowserScript.js\">"+
				"\n<!--\n// -->\n</script>"); 
			this.Page.RegisterClientScriptBlock("handler",
				"<script language=\"javascript\" src=\"/syncfusion/infrastructure/samplebrowserasp/resources/SampleBrowserHandler.js\">"+
				"\n<!--\n// -->\n</script>"); 
			base.OnPreRender (e);
		}
	}
}
