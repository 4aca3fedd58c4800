/*
 * Serves the sample browser page and keeps each visitor's settings in session state under fixed
 * keys. On every load, Page_Load reads the exclude, version and browseto query values and stores a
 * resources folder. The static CustomersLink and Framework properties then read those session
 * values back through HttpContext.Current, so they work only while a request with a session is
 * being served.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Microsoft.Win32;


namespace Samples
{
	public class Sample : System.Web.UI.Page
	{
		// Each visitor's settings are kept in that visitor's session.
		public static bool excludeSamples
		{
			// Convert.ToBoolean of a missing entry (null) gives false.
			get { return Convert.ToBoolean(HttpContext.Current.Session["excludeSamples"]); }
			set { HttpContext.Current.Session["excludeSamples"]=value; }
		}
		public static string browseSamples
		{
			get { return (string)HttpContext.Current.Session["browseSamples"]; }
			set { HttpContext.Current.Session["browseSamples"]=value; }
		}
		public static string version
		{
			get { return (string)HttpContext.Current.Session["version"]; }
			set { HttpContext.Current.Session["version"]=value; }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["exclude"]!=null)
			{
				excludeSamples=Convert.ToBoolean(Request.QueryString["exclude"]);
			}
			else
			{
				// Without an exclude parameter, samples are excluded by default, so CustomersLink
				// is true.
				excludeSamples=true;
			}
			// Without a version parameter, the session keeps any version set earlier.
			if(Request.QueryString["version"]!=null)
			{
				version=Convert.ToString(Request.QueryString["version"]);
			}
			string resourcesPath=string.Empty;
			try
			{
				resourcesPath=Page.MapPath("/sfsamplesres");
			}
			catch
			{
			}
			// If MapPath throws, the string stays empty, and the Resources folder under the
			// application root is used instead.
			if(resourcesPath==string.Empty)
			{
				string parentPath=Page.Request.PhysicalApplicationPath;
				resourcesPath=parentPath+"\\Resources";
			}
			Session["resourcesPath"]=resourcesPath;
			browseSamples=Request.QueryString["browseto"];
		}
		#region "Internal Methods"
		public static bool CustomersLink
		{
			get
			{
				return excludeSamples;
			}
		}

		public static string Framework
		{
			get
			{
				// With no version chosen, the installed ASP.NET root version picks the folder
				// suffix; for example, a RootVer containing "2.0" gives "2_0". Any other value
				// falls through and returns version, which is null.
				if(version==null)
				{
					RegistryKey rk = Registry.LocalMachine; 
				
					rk = rk.OpenSubKey("SOFTWARE\\Microsoft\\ASP.NET"); 

					string rootVersion= rk.GetValue("RootVer").ToString(); 
					if( rootVersion.IndexOf("1.1") >= 0 )
					{
						return "1_1";
					}
					else if(rootVersion.IndexOf("2.0")>= 0 )
					{
						return "2_0";
					}
				}

				return version;
			}
		}
		#endregion
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
