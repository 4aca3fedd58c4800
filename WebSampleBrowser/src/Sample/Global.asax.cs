/*
 * Application events for the sample site, of which only two do anything. When a session ends, its
 * resourcesPath value is copied into a static field that the whole application shares. When the
 * application ends, that path is used to write terminate.ini into a BuildJobs folder, the same
 * folder name SampleBrowserHandler writes build job files into. Application_End therefore relies
 * on some Session_End having run before it.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.IO;
using System.Data.SqlClient;
using Sample;
using Microsoft.Win32;


namespace Sample
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// Static and overwritten by each ending session, so Application_End sees the path from the
		/// last session that ended.
		/// </summary>
		public static string resourcesPath;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{

		}

		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			resourcesPath=Session["resourcesPath"].ToString();
			
		}

		protected void Application_End(Object sender, EventArgs e)
		{
			StreamWriter sw=File.CreateText(resourcesPath+"\\BuildJobs\\"+"terminate.ini");
			sw.WriteLine("terminate");
			sw.Close();
		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
