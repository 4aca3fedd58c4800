/*
 * Shows a waiting page for a sample that is being compiled. On load it copies six query-string
 * values into fields. RegisterScriptVariables then turns them into a startup script that declares
 * matching JavaScript variables, writes a status message into the BuildingStatus element and calls
 * StartTimer(). Every value passes through EncodeScriptString first so it can sit inside a quoted
 * script literal.
 */
namespace Sample
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class BuildingSample : System.Web.UI.Page
	{
		private string absoluteUrl;
		private string linkId;
		private string csPath;
		private string resourcesPath;
		private string guid;
		private string csprojName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			absoluteUrl = Request.QueryString["absoluteUrl"];
			linkId = Request.QueryString["linkId"];
			csPath = Request.QueryString["csPath"];
			resourcesPath = Request.QueryString["resourcesPath"];
			guid = Request.QueryString["guid"];
			csprojName = Request.QueryString["csprojName"];
			// The key "BuildingSampleInit" registers the block once per page. Startup scripts are
			// emitted at the end of the form, so BuildingStatus already exists when the script
			// runs. A missing parameter arrives as null and becomes an empty string.
			this.Page.RegisterStartupScript("BuildingSampleInit",RegisterScriptVariables());
        }

 	 	private string RegisterScriptVariables()
        {
 	 	    System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("\n<script language=\"javascript\">\n<!--\n");

            sb.Append("var absoluteUrl='" + EncodeScriptString(absoluteUrl) + "';");
			sb.Append("var linkId='" + EncodeScriptString(linkId) + "';");
			sb.Append("var csPath='" + EncodeScriptString(csPath) + "';");
			sb.Append("var resourcesPath='" + EncodeScriptString(resourcesPath) + "';");
			sb.Append("var guid='" + EncodeScriptString(guid) + "';");
			sb.Append("var csprojName='" + EncodeScriptString(csprojName) + "';");		
			sb.Append("document.getElementById('BuildingStatus').innerText=\"Sample '" + EncodeScriptString(csprojName) + "' is currently being compiled. This page will automatically refresh after compilation.\";");
			sb.Append("StartTimer();");

            sb.Append("\n// -->\n</script>\n");
            return sb.ToString();
        }

		private static string EncodeScriptString(string value)
		{
			if (value == null)
				return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c < ' ' || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
