/*
 * Renders one category as a two-row table: a header row holding a CategoryLink, and a row holding
 * a collapsible panel with one SampleDirTC per sample. All controls are built inside Render and
 * added to this panel just before base.Render outputs them. The static Sample.browseSamples string
 * decides which category starts expanded and which sample is marked, and Sample.CustomersLink
 * decides whether excluded samples are hidden. Samples that list this category among their
 * additional categories are appended as duplicate rows.
 */
namespace Samples
{    
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Web;    
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class CategoryDirPanel : System.Web.UI.WebControls.Panel
    {
        private CategoryDir cDir;
        /// <summary>
        /// Holds all categories of the same product, which are searched for samples that name this
        /// category as an additional one.
        /// </summary>
        private ArrayList cDirArray;
        private ProductDir pDir;

        public CategoryDirPanel(ArrayList d, CategoryDir dir, ProductDir p)
        {
            cDirArray = d;
            cDir = dir;
            pDir = p;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Table categoryPanelTb = new Table();
            categoryPanelTb.CellPadding = 0;
            categoryPanelTb.CellSpacing = 0;
            categoryPanelTb.Width = 325;

            TableRow headerRow = new TableRow();
            headerRow.BackColor = Color.FromName("#c4cee6");
            headerRow.ID = "CategoryHeader_" + cDir.ProductName + "_" + cDir.CategoryDirName;
            TableCell headerCell = new TableCell();
            headerCell.Width = 325;
            headerCell.Height = 25;
            CategoryLink cLink = new CategoryLink(cDir.CategoryDirName, cDir.DisplayName, pDir,cDir.NewCategory);
            headerCell.Controls.Add(cLink);
            headerRow.Cells.Add(headerCell);
            categoryPanelTb.Rows.Add(headerRow);
            TableRow panelRow = new TableRow(); // This row holds all the samples of the category.
            Panel innerPanel = new Panel();
            innerPanel.ID = "CategoryPanel_" + cDir.ProductName + "_" + cDir.CategoryDirName;  // Product name is added to make it unique across the samples
            string sampleDirName = string.Empty;
            string[] catSample = null;
            if (Sample.browseSamples != null)
            {
                // browseSamples is split on '$': element 1 names the category (by folder or
                // display name) and element 2 names the sample. For "x$Grid$Basic", a category
                // named or displayed as Grid expands with an orange header and the others get
                // display:none.
                catSample = Sample.browseSamples.Split('$');
                string dirName = string.Empty;
                if (catSample.Length > 1)
                {
                    dirName = catSample[1];
                }
                if (catSample.Length > 2)
                {
                    sampleDirName = catSample[2];
                }

                // An empty element 1 still hides the panel even when it matches. When
                // browseSamples is null, no display style is added at all.
                if (((cDir.DisplayName != null) && (cDir.DisplayName == dirName)) || (cDir.CategoryDirName == dirName))
                {
                    if (dirName != string.Empty)
                    {
                        innerPanel.Style.Add("display", "");
                        headerRow.BackColor = System.Drawing.Color.FromName("#ffbb6f");
                    }
                    else
                    {
                        innerPanel.Style.Add("display", "none");
                    }
                }
                else
                {
                    innerPanel.Style.Add("display", "none");
                }
            }
            innerPanel.ForeColor = Color.Blue;
            innerPanel.BackColor = Color.FromName("#e7edf6");

            Table innerTable = new Table();
            // Sorts the shared list in place, so the new order stays with cDir after rendering.
            cDir.sampleDir.Sort(new WebForm1.GenericSort("GetSampleSortNumber", "ASC"));         
            // Iterating each sample and adding it into the table.
            foreach (SampleDir s in cDir.sampleDir)
            {
                // Without CustomersLink every sample is listed, including those marked
                // ExcludeSample.
                if (!Sample.CustomersLink)
                {
                    TableRow row = new TableRow();
                    row.Cells.Add(new SampleDirTC(s, false));
                    innerTable.Rows.Add(row);
                }
                else
                {
                    if(!s.ExcludeSample)
                    {
                        TableRow row = new TableRow();
                        row.Cells.Add(new SampleDirTC(s, false));
                        
                        // The null test must come first, because catSample is only assigned when
                        // browseSamples is set.
                        if(Sample.browseSamples != null && catSample.Length > 2)
                        {
                            if(( s.SampleDirName == sampleDirName ) || (s.DisplayName == sampleDirName))
                            {
                                // The hidden input carries the same id as the sample's SampleLink,
                                // plus class expandlink. It is written straight to the writer, so
                                // it appears before this panel's own markup.
                                writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                                writer.AddAttribute(HtmlTextWriterAttribute.Id, "SampleLink_" + s.CategoryName + s.SampleDirName);
                                writer.AddAttribute(HtmlTextWriterAttribute.Class, "expandlink");
                                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                                writer.RenderEndTag();
                            }
                        }
                        innerTable.Rows.Add(row);
                    }
                }
            }
            // These duplicate rows are not filtered by ExcludeSample or CustomersLink, and a
            // sample gets one row per matching entry in its AdditionalCategories.
            foreach (CategoryDir cdir in cDirArray) // Iterating each category of a single product
            {
                foreach (SampleDir s in cdir.sampleDir) // Iterating each sample inside the single category
                {
                    if (s.AdditionalCategories != null)
                    {
                        foreach (string str in s.AdditionalCategories)// Checks for any additional category name in each sample
                        {                                             // which equals to the current category name and if true then add it to
                            if (str == cDir.CategoryDirName)          // the innertable. It skips the main category of the sample so no duplication.
                            {
                                TableRow row = new TableRow();
                                row.Cells.Add(new SampleDirTC(s, true));
                                innerTable.Rows.Add(row);
                            }
                        }
                    }
                }
            }

            innerPanel.Controls.Add(innerTable);
            TableCell cell = new TableCell();
            cell.Controls.Add(innerPanel);
            panelRow.Cells.Add(cell);
            categoryPanelTb.Rows.Add(panelRow);
            this.Controls.Add(categoryPanelTb);
            base.Render(writer);
        }
    }
}
