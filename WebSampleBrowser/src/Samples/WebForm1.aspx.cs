/*
 * Builds the sample browser's navigation tree from the folder layout on disk. On the first load,
 * and again when CategoryList changes, CreateTable reads samplebrowser.ini for paths, mode and
 * waiting time. It then walks each product folder and that product's samples folder for the
 * current framework version, turning folders into ProductDir, CategoryDir and SampleDir objects.
 * The lists are ordered by GenericSort, and each product is rendered by a WebProductPanel inside
 * one table added to Panel1. The static productNames, WaitingTime and ServerPath are shared across
 * all requests with other pages and the build handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Sample;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Samples
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.HtmlControls.HtmlTable Links;

		protected System.Web.UI.WebControls.Label lblFramework;
		/// <summary>
		/// Static default of 20, replaced by the waitingtime entry of samplebrowser.ini and
		/// appended by SampleBrowserHandler to every response.
		/// </summary>
		public static int  WaitingTime=20;


		#region Member Variables
		/// <summary>
		/// Index of the CategoryList filter that GetCategoryDisplay maps to a label; each new page
		/// object starts at 0 and only the list's change handler sets it.
		/// </summary>
		protected int selectIndex=0;
		public string versionNo;
		public string mode;
		public string physicalPath;
		public string rootUri;
		private ArrayList productArray=new ArrayList();
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
        public static String ServerPath;
		protected System.Web.UI.WebControls.Label lbPickSample;
		protected System.Web.UI.WebControls.DropDownList CategoryList;
		/// <summary>
		/// Replaced and refilled with every product folder name on each CreateTable call, so it
		/// holds whatever the last built page in the whole application found.
		/// </summary>
		public static ArrayList productNames;
		#endregion

		#region "Initialize Commp"
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.CategoryList.SelectedIndexChanged += new System.EventHandler(this.CategoryList_SelectedIndexChanged_1);
			this.Init += new System.EventHandler(this.WebForm1_Init);


		}
		#endregion

		#region "Retrieving Path Details"

		/// <summary>
		/// Reads samplebrowser.ini from the folder of the requested page; each non-empty line is
		/// split at '=' into a key, matched case-insensitively, and a value, and unknown keys are
		/// skipped.
		/// </summary>
		private void GetPathDetails()
		{
			String path=Request.PhysicalPath;
			DirectoryInfo dir=new DirectoryInfo(path.Substring(0,path.LastIndexOf(Path.DirectorySeparatorChar)));
			FileInfo[] files=dir.GetFiles("samplebrowser.ini");

			StreamReader srFile=File.OpenText(files[0].FullName);
			string input="";
			while(input!=null)
			{
				input=srFile.ReadLine();
				if(input!=null&&input!="")
				{
					String[] splitInput=null;
					splitInput=input.Split('=');

					switch(splitInput[0].ToLower())
					{
						case "virtualdirname" :
							if(splitInput[0].ToLower()=="virtualdirname")
							{
                                try
                                {
                                    // Cleared before the lookup, so a MapPath that throws leaves
                                    // it empty and the fallback below runs.
                                    physicalPath = String.Empty;
                                    physicalPath= Page.MapPath("/syncfusion");
                                }
                                catch
                                {
                                }
                                if (physicalPath == String.Empty)
                                {
                                    // The fallback climbs from the application folder: for
                                    // C:\a\b\c\ the first cut only drops the trailing separator,
                                    // giving C:\a\b\c, then C:\a\b, so physicalPath ends as C:\a.
                                    string parentPath = Page.Request.PhysicalApplicationPath;
                                    string activePath = parentPath.Substring(0, parentPath.LastIndexOf(Path.DirectorySeparatorChar));
                                    string framworkPath = activePath.Substring(0, activePath.LastIndexOf(Path.DirectorySeparatorChar));
                                    string webPath = framworkPath.Substring(0, framworkPath.LastIndexOf(Path.DirectorySeparatorChar));
                                    physicalPath = webPath;
                                }
								// The configured value with Sample.Framework appended, so /x with
								// 1_1 gives /x1_1; it prefixes every sample URL built in
								// CreateTable.
								rootUri=splitInput[1]+Sample.Framework;
								Samples.WebForm1.ServerPath=splitInput[1];
								break;
							}
							break;
						case "mode" :
							mode=splitInput[1];
							break;
						case "waitingtime" :
							// Convert.ToInt32 throws on text that is not a whole number, so such a
							// value stops the page load.
							WaitingTime=System.Convert.ToInt32(splitInput[1]);
							break;
					}
				}

			}
			srFile.Close();

		}

		#endregion

		#region "Page Load"
		/// <summary>
		/// The tree is built here only on the first request; on a postback only
		/// CategoryList_SelectedIndexChanged_1 builds it.
		/// </summary>
		private void WebForm1_Init(object sender, EventArgs e)
		{
			//	
			// Put user code to initialize the page here
			//
			if(!Page.IsPostBack)
			{
				CreateTable();
			}

		}

		#endregion 

		#region "CreateTable"

		protected void CreateTable()
		{	
			// Depends only on selectIndex, and every SampleDir and ProductDir built below receives
			// this label.
			string categoryDisplay=GetCategoryDisplay();
			productNames=new ArrayList();
			SampleDir tempSampleDir;
			ProductDir pd;
			CategoryDir tempCatDir;
			int  featureLength=0;
			// Any Framework value other than 1_1 counts as 2.0; versionNo names the samples
			// subfolder scanned below and decides whether CheckDllExists looks for a DLL at all.
			if(Sample.Framework=="1_1")
			{
				versionNo="1.1";
			}
			else
			{
				versionNo="2.0";
			}
			// Must run before the folder scan, since it sets physicalPath, rootUri and mode, which
			// the walk and the SampleDir constructors use.
			GetPathDetails();
			lblFramework.Text="[Framework: "+versionNo+" ]";
			lblFramework.ToolTip="To switch framework, choose the Switch SampleBrowser Framework option from the Start Menu.";
			{
				string sampleUrl;
				string webFolder=physicalPath+"\\Web";
				DirectoryInfo winDir = new DirectoryInfo(webFolder);
				DirectoryInfo[] productSubFolder = winDir.GetDirectories();
				foreach(DirectoryInfo dr in productSubFolder)
				{
					bool hasLeastSample=false;
					ArrayList catDirList=new ArrayList();
					// Every product folder is recorded, even one with no samples for this version,
					// so DependencyMissing counts it as present.
					productNames.Add(dr.Name);
					if(Directory.Exists(webFolder+"/"+dr.Name+"/samples/"+versionNo))
					{
						#region product Panel Creation
						pd=new ProductDir(dr.Name);
						pd.GetUrlDetails(dr);
						DirectoryInfo dirInfo=new DirectoryInfo(webFolder+"/"+dr.Name+"/samples/"+versionNo);
						DirectoryInfo[] CategoryFolder=dirInfo.GetDirectories();
                        ArrayList sampleDirList = new ArrayList();
                        foreach (DirectoryInfo dri in CategoryFolder)
                        {
                            sampleUrl = webFolder + "/" + dr.Name + "/samples/" + versionNo + "/" + dri.Name + "/cs";
                            // A folder holding a cs subfolder is a sample directly under the
                            // product; any other folder is a category whose own subfolders are the
                            // samples.
                            if (Directory.Exists(sampleUrl))
                            {
                                tempSampleDir = new SampleDir(rootUri + "/Web/" + dr.Name, versionNo, mode, categoryDisplay);
                                tempSampleDir.SampleDirName = dri.Name;
                                tempSampleDir.GetSampleDetails(dri);
                                tempSampleDir.CategoryName = dr.Name;
                                tempSampleDir.ProductName = dr.Name;
                                tempSampleDir.DllExist = CheckDllExists(sampleUrl);
                                if (!tempSampleDir.ExcludeSample)
                                {
                                    sampleDirList.Add(tempSampleDir);
                                    // Marks that the product has at least one direct sample, which
                                    // later turns its tooltip off.
                                    hasLeastSample = true;
                                }
                            }
                            else
                            {
                                ArrayList sampleList = new ArrayList();
                                featureLength = 0;
                                tempCatDir = new CategoryDir();
                                tempCatDir.ProductName = pd.ProductName;
                                tempCatDir.CategoryDirName = dri.Name;
                                DirectoryInfo[] subsubfolder = dri.GetDirectories();
                                // Counts every subfolder, including any without a cs folder that
                                // never becomes a sample.
                                tempCatDir.NoOfSamples = subsubfolder.Length;
                                tempCatDir.GetIniDetails(dri);
                                DirectoryInfo sampleMainFolder = new DirectoryInfo(webFolder + "/" + dr.Name + "/samples/" + versionNo + "/" + dri.Name);
                                DirectoryInfo[] sampleSubFolder = sampleMainFolder.GetDirectories();
                                foreach (DirectoryInfo drii in sampleSubFolder)
                                {
                                    featureLength++;
                                    sampleUrl = webFolder + "/" + dr.Name + "/samples/" + versionNo + "/" + dri.Name + "/" + drii.Name + "/cs";
                                    if (Directory.Exists(sampleUrl))
                                    {
                                        tempSampleDir = new SampleDir(rootUri + "/Web/" + dr.Name, versionNo, mode, categoryDisplay);
                                        tempSampleDir.SampleDirName = drii.Name;
                                        tempSampleDir.GetSampleDetails(drii);
                                        tempSampleDir.CategoryName = tempCatDir.CategoryDirName;
                                        tempSampleDir.DllExist = CheckDllExists(sampleUrl);
                                        tempSampleDir.ProductName = pd.ProductName;
                                        if (!tempSampleDir.ExcludeSample)
                                        {
                                            sampleList.Add(tempSampleDir);
                                        }
                                    }
                                }
                                // A category whose samples are all missing or excluded is marked
                                // Exclude and kept out of catDirList, so it is never shown.
                                if (sampleList.Count != 0)
                                {
                                    tempCatDir.sampleDir = sampleList;
                                    catDirList.Add(tempCatDir);
                                }
                                else
                                {
                                    tempCatDir.Exclude = true;
                                }
                            }
                        }
                        // Categories are ordered by GetSortNumber ascending before the extra
                        // categories below are appended, so those come after the sorted ones, in
                        // the order they are found.
                        IComparer c = new GenericSort("GetSortNumber", "ASC");
                        catDirList.Sort(c);
                        ArrayList finalCatDir = new ArrayList();
                        // The loops walk this shallow copy because they append to catDirList, and
                        // adding to an ArrayList while a foreach enumerates it throws.
                        finalCatDir = (ArrayList)catDirList.Clone();

                        //To Add the additional category entry  
                        string madeNames = "";
                        foreach (CategoryDir cd in finalCatDir)
                        {
                            foreach (SampleDir sd in cd.sampleDir)
                            {
                                if (sd.AdditionalCategories != null)
                                {
                                    String[] additionalCategories = sd.AdditionalCategories;
                                    foreach (String category in additionalCategories)
                                    {
                                        bool isThere = false;
                                        foreach (CategoryDir cdir in finalCatDir)
                                        {
                                            // A name is skipped if a real category already has it
                                            // or an earlier sample created it; wrapping names in
                                            // commas means a search for ,Grid, never matches
                                            // inside ,DataGrid,.
                                            if ((category == cdir.CategoryDirName) || (madeNames.IndexOf("," + category + ",") >= 0))
                                            {
                                                isThere = true;
                                            }
                                        }
                                        if (isThere == false)
                                        {
                                            madeNames += "," + category + ",";
                                            // Built from the first sample that names the category;
                                            // later samples naming the same category do not add to
                                            // it here.
                                            CategoryDir catDir = new CategoryDir(category, sd, dr.Name);
                                            catDirList.Add(catDir);
                                        }
                                    }
                                }
                            }
                        }
                        if (catDirList.Count > 0 || hasLeastSample)
                        {
                            pd.IncludeToolTip = false;
                        }
                        pd.DisplayString = categoryDisplay;

                        pd.categoryDir = catDirList;

                        pd.GetIniDetails(dr);
                        pd.sampleDir = sampleDirList;

                        productArray.Add(pd);
                        #endregion
					}
					
				}
				// Products are ordered the same way as categories, by GetSortNumber ascending.
				IComparer productComparer = new GenericSort("GetSortNumber", "ASC");
				productArray.Sort(productComparer);
			}

			#region "Creating Product Panel"
			Table Links1=new Table();
			Links1.ID="TreeView";
			Links1.CellPadding=0;
			Links1.CellSpacing=0;
			
			TableRow blank=new TableRow();
			TableCell blankCell=new TableCell();
			blankCell.Height=5;
			blank.Cells.Add(blankCell);
			Links1.Rows.Add(blank);
			
			foreach(ProductDir prod in productArray)
			{
				// With Sample.CustomersLink false every product is listed; with it true, products
				// marked Exclude are left out.
				if(!Sample.CustomersLink)
				{
					TableRow pRow=new TableRow();
					TableCell pCell=new TableCell();
					pCell.Controls.Add(new WebProductPanel(prod));
					pRow.Cells.Add(pCell);
					Links1.Rows.Add(pRow);
				}
				else 
				{
					if(!prod.Exclude)
					{
						TableRow pRow=new TableRow();
						TableCell pCell=new TableCell();
						pCell.Controls.Add(new WebProductPanel(prod));
						pRow.Cells.Add(pCell);
						Links1.Rows.Add(pRow);
					}
				}

			}
			
			Panel1.Controls.Add(this.lblFramework);
			Panel1.Controls.Add(new LiteralControl("<br>"));
			Panel1.Controls.Add(Links1);

			#endregion
			// RegisterStartupScript puts the script at the end of the form, so it runs after the
			// form's elements are in the page.
			if(Sample.browseSamples!=null)
			{
				Page.RegisterStartupScript("DisplaySample", ExpandPanel(Sample.browseSamples));
			}


		}

		#region "Expand Panel"
		private string ExpandPanel(string browseto)
		{
			StringBuilder strBuild=new StringBuilder();
			strBuild.Append("\n<script language=\"javascript\">\n<!--\n");
			// JavaScriptStringEncode escapes quotes and backslashes so the value stays inside the
			// single-quoted literal.
			strBuild.Append("document.getElementById('hdnBrowseto').value='"+HttpUtility.JavaScriptStringEncode(browseto)+"';");
			strBuild.Append("\n// -->\n</script>\n");

			return strBuild.ToString();
		}
		#endregion

		#region "Check if Sample exists"
		/// <summary>
		/// Only for framework 1.1: the first .csproj name has its extension swapped, so Grid.csproj
		/// requires bin/Grid.dll. For 2.0 the result is always false. With no .csproj the path
		/// names the bin folder itself, which File.Exists reports as false.
		/// </summary>
		private bool CheckDllExists(string csPath)
		{
            string dllName = "";
            if (versionNo == "1.1")
            {
                DirectoryInfo dInfo = new DirectoryInfo(csPath);
                FileInfo[] files = dInfo.GetFiles("*.csproj");
                foreach (FileInfo csfile in files)
                {
                    dllName = csfile.Name.Replace(".csproj", ".dll");
                    break;
                }
                if (File.Exists(csPath + "/bin/" + dllName))
                {
                    return true;
                }
            }
            return false;
		}
		#endregion
		
		#endregion

		#region "Get Category Display"
		/// <summary>
		/// Maps selectIndex 0 to 5 to the label handed to the directory objects; any other index
		/// yields a single space.
		/// </summary>
		protected string GetCategoryDisplay()
		{
			string strVal=" ";
			switch(selectIndex)
			{
				case 0:
					strVal="Select ALL";
					break;
				case 1:
					strVal="Featured Samples";
					break;
				case 2:
					strVal="AJAX";
					break;
				case 3:
					strVal="DataBound";
					break;
				case 4:
					strVal="ProgrammaticCreation";
					break;
				case 5:
					strVal="ClientFeature";
					break;
			}
			return strVal;
		}
		#endregion

		#region "Generic Sort"

		/// <summary>
		/// Compares any two objects by calling, through reflection, a public parameterless method
		/// named at construction, then comparing the returned values. ASC in any letter case sorts
		/// ascending; any other text or null sorts descending. Under ASC, results 3 and 1 compare
		/// positive, so the item returning 1 comes first.
		/// </summary>
		public class GenericSort: IComparer
		{
			private string sortMethodName;
			private string sortOrder;

			public GenericSort(string sortMethodName, string sortOrder)
			{
				this.sortMethodName = sortMethodName;
				this.sortOrder = sortOrder;
			}

			public int Compare(object x, object y)
			{
				// Both objects must have the method, and their results must be IComparable values
				// that accept each other in CompareTo.
				IComparable result = (IComparable)(x.GetType().GetMethod(sortMethodName).Invoke(x, null));
				IComparable result1 = (IComparable)(y.GetType().GetMethod(sortMethodName).Invoke(y, null));
				if (sortOrder != null && sortOrder.ToUpper().Equals("ASC"))
				{
					return result.CompareTo(result1);
				}
				else
				{
					return result1.CompareTo(result);
				}
			}
		}

		#endregion

		#region "Category List Change"

		/// <summary>
		/// Stores the chosen filter and rebuilds the whole tree, which rereads the ini file and
		/// rescans the folders.
		/// </summary>
		private void CategoryList_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			selectIndex=CategoryList.SelectedIndex;
			CreateTable();
		}

		#endregion

	}
}
