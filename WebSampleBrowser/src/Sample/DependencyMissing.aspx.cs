/*
 * Lists which required product folders are not present for a sample. The comma-separated
 * dependentDlls query value is checked name by name against WebForm1.productNames, a static list
 * of product folder names filled by WebForm1.CreateTable. The names not found are HTML-encoded
 * into lblMissingDll.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Samples;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Sample
{
	public class DependencyMissing : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblMissingDll;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			ArrayList products=WebForm1.productNames;

			// Appending an empty string turns a missing query value into an empty string, so Split
			// never gets called on null.
			String dllnames=Request.QueryString["dependentDlls"]+"";

			String missingDlls="";
			String[] dlls=null;
			dlls=dllnames.Split(',');
			
			// Marks whether a name has been written yet, so only later names get a separator:
			// absent A and B give "A , B".
			int anyMissing=0;
			
			foreach(string s in dlls)
			{
				if(products.IndexOf(s)<0)
				{
					if(anyMissing==0)
					{
						missingDlls+=s;
						anyMissing=1;
					}
					else
					{
						missingDlls=missingDlls+" , "+s;
					}
				}
			}

			lblMissingDll.Text="Need to install "+HttpUtility.HtmlEncode(missingDlls)+" to view this sample";
		}

		#region Web Form Designer generated code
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
