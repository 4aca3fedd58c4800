/*
 * Code-behind whose Page_Load does nothing. Its two public helpers each take a row wrapped as a
 * DataRowView and return HTML for it. Each helper reads a display text and a URL from the row by
 * column position. It returns the text alone when the URL is empty, and otherwise an anchor that
 * opens the URL in a new window.
 */
using System;
using System.ComponentModel;
using Samples;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace Sample
{
	/// <summary>
	/// Summary description for WebList.
	/// </summary>
	public class sample : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected Syncfusion.Web.UI.WebControls.Tools.Rotator Rotator1;
		protected System.Web.UI.WebControls.Label Label2;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region "Triggered Events"
		public string DisplayContentLink(object obj)
		{
			// The cast throws unless the argument is a DataRowView; column 0 gives the text and
			// column 2 the URL, so the row needs at least three columns.
			DataRowView row=(DataRowView)obj;
			String href;
			String content=row.Row.ItemArray[0].ToString();
			String link=row.Row.ItemArray[2].ToString();
			if(link==String.Empty)
			{
				href=content;
			}
			else
			{
				href="<a style='color:#f6f9ff' target='_blank' href='"+link+"'>"+content+"</a>";

			}
			return href;

		}
		public string DisplaySourceLink(object obj)
		{
			DataRowView row=(DataRowView)obj;
			String href;
			// Same scheme with column 1 for the text and column 3 for the URL, and a darker link
			// colour; the row needs at least four columns.
			String content=row.Row.ItemArray[1].ToString();
			String link=row.Row.ItemArray[3].ToString();
			if(link==String.Empty)
			{
				href=content;
			}
			else
			{
				href="<a  style='color:#333365' target='_blank' href='"+link+"'>"+content+"</a>";

			}
			return href;

		}
		#endregion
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
