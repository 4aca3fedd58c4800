/*
 * Handles a build request and answers with one pipe-separated line. When the guid value is the
 * text "null", it writes a new job file named after a fresh GUID into BuildJobs. Then, on every
 * request, it reports whether BuildOutput holds a result file for the guid. The GUID, resources
 * path and .csproj name pass between the methods through instance fields.
 */
using System;
using System.IO;
using System.Web;
using Samples;

namespace Samples
{
	/// <summary>
	/// Summary description for SampleBrowserHandler.
	/// </summary>
	public class SampleBrowserHandler : System.Web.IHttpHandler
	{
		private string csPath;
		private string guid;
		private string ResourcesPath;
		private string csprojFileName;
		
		public void ProcessRequest( HttpContext con )
		{
			string response="";
			csPath=con.Request.QueryString["csPath"];
			// The jobs go to the site's own resources folder, as the sample links name it.
			try
			{
				ResourcesPath=con.Server.MapPath("/sfsamplesres");
			}
			catch
			{
				ResourcesPath=con.Request.PhysicalApplicationPath+"\\Resources";
			}
			guid=con.Request.QueryString["guid"];

			response+=HttpUtility.HtmlEncode(con.Request.QueryString["absoluteUrl"])+"|";
			response+=HttpUtility.HtmlEncode(con.Request.QueryString["linkId"])+"|";
			response+=HttpUtility.HtmlEncode(csPath)+"|";
			response+=HttpUtility.HtmlEncode(ResourcesPath)+"|";

			if(guid=="null")
			{
				CreateIniFile();
			}
			// Runs after CreateIniFile, so a new job is looked up under its new GUID;
			// csprojFileName is set only on that path, so on later polls it appends as an empty
			// string.
			response+=CheckStatus()+"|";
			response+=HttpUtility.HtmlEncode(guid)+"|";
			response+=csprojFileName+"|";

			if(con.Request.QueryString["query"]=="CheckResultStatus")
				response+=Convert.ToInt32(con.Request.QueryString["incrementvalue"])+1;
			response+="|"+WebForm1.WaitingTime;
		
			con.Response.Write(response);
		}

		private void CreateIniFile()
		{
			string resultPath=ResourcesPath;
			// Only a sample under the studio's Web folder is built.
			if(!Path.GetFullPath(csPath).StartsWith(Path.GetFullPath(HttpContext.Current.Server.MapPath("/syncfusion")+"/Web")+Path.DirectorySeparatorChar))
				throw new HttpException(403,"Forbidden");
			// Create Guid and create ini file
			guid=System.Guid.NewGuid().ToString();
			// The job file holds one line, build= followed by the project path with every forward
			// slash turned into a backslash.
			StreamWriter sw = File.CreateText(resultPath+"\\BuildJobs\\"+guid+".ini");
			string projectPath= csPath+"/"+GetCsProjName();
			projectPath=projectPath.Replace("/","\\");
			sw.WriteLine("build="+ projectPath);
			sw.Close();
		}
		private string GetCsProjName()
		{
			DirectoryInfo dInfo = new DirectoryInfo(csPath);
							
			FileInfo[] files = dInfo.GetFiles("*.csproj");
			csprojFileName=files[0].Name;
			return csprojFileName;
		}

		public string CheckStatus()
		{
			if(File.Exists(ResourcesPath+"/BuildOutput/"+guid+".txt"))
			{
				StreamReader srFile=File.OpenText(ResourcesPath+"/BuildOutput/"+guid+".txt");
				string result="";
				result=srFile.ReadLine();
				srFile.Close();

				string []splitResult=null;
				splitResult=result.Split('=');
				// Only the text between the first and second '=' counts: a first line x=0 gives
				// Success and x=1 gives Failure.
				if(splitResult[1]=="0")
				{
					return "Success";
				}
				else
				{
					return "Failure";
				}

			}
			return "Not Found";
		}


		public bool IsReusable
		{
			// The handler keeps each request's values in its fields, so an instance serves
			// one request only.
			get { return false; }
		}
	}
}
