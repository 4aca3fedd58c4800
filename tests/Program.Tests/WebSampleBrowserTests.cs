/*
 * Hosts the sample browser site once per test class through xUnit's class fixture. WebSite copies
 * the example studio, picks a free loopback port, starts the host script in the background and
 * waits until Sample.aspx answers. Tests request pages through a cookie-keeping Visitor, so
 * session state set by one request is seen by the next, and a second Visitor gets a session of its
 * own. The build tests also run StartSampleBuilder on the site's BuildJobs folder and follow the
 * handler's polling until a result comes back. Dispose sends TERM to the host, then disposes the
 * Machine.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// The web sample browser (007) in nginx and Mono's FastCGI server, started by
	/// WebSampleBrowser/host/start on a free loopback port for a copy of examples/WebSampleBrowser (products Grid and
	/// Chart, Grid's category Editing, Chart's Pie sample needing the absent product Gauge).
	/// </summary>
	public class WebSite : IDisposable
	{
		public readonly Machine Machine = new Machine();
		public readonly string Studio;
		public readonly string Url;
		readonly Process host;

		public WebSite()
		{
			Studio = Path.Combine(Machine.Work, "studio");
			Machine.Copy(Path.Combine(Machine.Root, "examples/WebSampleBrowser"), Studio);
			// Binding to port 0 lets the system choose a free port; the listener stops at once so
			// the host can bind that port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			// CONFIGURATION is the name of the parent of the folder holding the builder program;
			// for a/Release/x/StartSampleBuilder.exe it is Release.
			Machine.Env["CONFIGURATION"] = new FileInfo(Machine.ProgramPath("StartSampleBuilder")).Directory.Parent.Name;
			host = Background(Machine, Path.Combine(Machine.Root, "WebSampleBrowser/host/start") + " " + Machine.Quote(Studio) + " " + port, Machine.Work);
			// Retries Sample.aspx once a second; after 121 failed tries (i runs 0 to 120) it
			// disposes the site and rethrows the last WebException, so the host is stopped.
			for (int i = 0; ; i++)
			{
				try { Get("Sample.aspx"); break; }
				catch (WebException) { if (i == 120) { Dispose(); throw; } Thread.Sleep(1000); }
			}
		}

		/// <summary>A visitor: a client that keeps its session cookie, as a browser does.</summary>
		public class Visitor : WebClient
		{
			readonly CookieContainer cookies = new CookieContainer();

			/// <summary>
			/// Every request from this client shares one CookieContainer, so the session cookie set
			/// by the first response is sent back afterwards.
			/// </summary>
			protected override WebRequest GetWebRequest(Uri address)
			{
				HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
				request.CookieContainer = cookies;
				return request;
			}
		}

		readonly Visitor visitor = new Visitor();

		/// <summary>
		/// Without other, all tests share the fixture's one visitor, so a request in one test can
		/// change the session state that the next test sees.
		/// </summary>
		public string Get(string path, Visitor other = null)
		{
			return (other ?? visitor).DownloadString(Url + path);
		}

		public string Post(string path, NameValueCollection form)
		{
			return Encoding.UTF8.GetString(visitor.UploadValues(Url + path, form));
		}

		/// <summary>Runs a bash command line in the machine's environment, its output in a log beside it.</summary>
		public static Process Background(Machine m, string command, string dir)
		{
			// exec makes bash replace itself with the command, so the returned process is the
			// command and TERM or Kill reaches it directly. Double quotes are escaped before
			// quoting, and all output is appended to host.log in dir.
			ProcessStartInfo info = new ProcessStartInfo("bash", "-c " + Machine.Quote("exec " + command.Replace("\"", "\\\"") + " >> host.log 2>&1"));
			info.UseShellExecute = false;
			info.WorkingDirectory = dir;
			// The machine's variables override the same names in the inherited environment.
			foreach (var pair in m.Env)
				info.EnvironmentVariables[pair.Key] = pair.Value;
			return Process.Start(info);
		}

		public void Dispose()
		{
			// TERM goes to the host first so it can shut down; after at most 20 s the Machine is
			// disposed either way.
			Process.Start("kill", "-TERM " + host.Id).WaitForExit();
			host.WaitForExit(20000);
			Machine.Dispose();
		}
	}

	public class WebSampleBrowserTests : IClassFixture<WebSite>
	{
		readonly WebSite site;

		public WebSampleBrowserTests(WebSite site)
		{
			this.site = site;
		}

		[Fact]
		public void EntryPageFramesTheTreeThatShowsProductsCategoriesAndLinks()
		{
			string entry = site.Get("Sample.aspx");
			Assert.Contains("src=\"WebForm1.aspx\"", entry);
			Assert.Contains("name=\"sampleframe\"", entry);
			string tree = site.Get("WebForm1.aspx");
			// Version 1.1 from the registry's RootVer; Grid (sortorder 1) before Chart (2).
			Assert.Contains("[Framework: 1.1 ]", tree);
			Assert.True(tree.IndexOf("ProductHeader_Grid") < tree.IndexOf("ProductHeader_Chart"));
			Assert.Contains("id=\"CategoryHeader_Grid_Editing\"", tree);
			Assert.Contains("Inline Editing", tree);
			// Install mode without a built dll: the link asks for a build of the sample's folder.
			Assert.Contains("RequestOutputFileStatus(&#39;/sfsamples1_1/Web/Grid/samples/1.1/Basic/cs/Default.aspx&#39;", tree);
			Assert.Contains("href=\"DependencyMissing.aspx?dependentDlls=Gauge\"", tree);
			Assert.Contains("Need to install Gauge to view this sample", site.Get("DependencyMissing.aspx?dependentDlls=Grid,Gauge"));
			Assert.Contains("GridBasic sample", site.Get("sfsamples1_1/Web/Grid/samples/1.1/Basic/cs/Default.aspx"));
		}

		[Fact]
		public void CategoryFilterPostbackKeepsOnlyItsSamples()
		{
			site.Get("Sample.aspx");
			string tree = site.Get("WebForm1.aspx");
			NameValueCollection form = new NameValueCollection();
			foreach (string name in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
				form[name] = WebUtility.HtmlDecode(Regex.Match(tree, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
			// Setting __EVENTTARGET to CategoryList acts as the drop-down's postback that selects
			// the AJAX category.
			form["__EVENTTARGET"] = "CategoryList";
			form["CategoryList"] = "AJAX";
			string ajax = site.Post("WebForm1.aspx", form);
			Assert.Contains("id=\"SampleLink_EditingInline\"", ajax);
			Assert.DoesNotContain("SampleLink_GridBasic", ajax);
			// Grid's Inline sample stays, Basic is dropped, and Chart shows the no-sample message
			// instead.
			Assert.Contains("No AJAX sample found in this product", ajax);
		}

		[Fact]
		public void EachVisitorKeepsItsOwnQuerySettings()
		{
			WebSite.Visitor other = new WebSite.Visitor();
			// browseto, sent by the shared visitor, expands the tree only in that visitor's
			// session.
			site.Get("Sample.aspx?browseto=Grid$Editing$Inline");
			site.Get("Sample.aspx", other);
			Assert.Contains("class=\"expandlink\"", site.Get("WebForm1.aspx"));
			Assert.DoesNotContain("expandlink", site.Get("WebForm1.aspx", other));
		}

		[Fact]
		public void ShownValuesAreEncodedAndBuildJobsStayInTheSiteFolders()
		{
			site.Get("Sample.aspx?browseto=Grid$Editing$Bob's");
			Assert.Contains("value='Grid$Editing$Bob\\u0027s';", site.Get("WebForm1.aspx"));
			Assert.Contains("Need to install A &lt; B to view this sample", site.Get("DependencyMissing.aspx?dependentDlls=Grid,A%20%3C%20B"));
			string jobs = Path.Combine(site.Studio, "infrastructure/samplebrowserasp/resources/BuildJobs");
			string[] queued = Directory.GetFiles(jobs);
			string sample = Path.Combine(site.Studio, "infrastructure/samplebrowserasp/syncfusion/Web/Grid/samples/1.1/Editing/Inline/cs");
			string other = Path.Combine(site.Machine.Work, "other");
			Directory.CreateDirectory(Path.Combine(other, "BuildJobs"));
			// The answer is split on '|'. Field 1 echoes linkId HTML-encoded, and field 5 is the
			// guid that names the job file. The job lands in the studio's BuildJobs, not in the
			// resourcesPath that was passed.
			string[] answer = site.Get("SampleBrowserHandler.ashx?absoluteUrl=a&linkId=Inline%20%3C%201&guid=null&csPath=" + Uri.EscapeDataString(sample) + "&resourcesPath=" + Uri.EscapeDataString(other)).Split('|');
			Assert.Equal("Inline &lt; 1", answer[1]);
			string job = Path.Combine(jobs, answer[5] + ".ini");
			Assert.True(File.Exists(job));
			// The queued job is deleted so a builder started later does not pick it up.
			File.Delete(job);
			Assert.Empty(Directory.GetFiles(Path.Combine(other, "BuildJobs")));
			// A project outside the studio's Web folder is not queued.
			File.Copy(Path.Combine(sample, "GridInline.csproj"), Path.Combine(other, "Other.csproj"));
			WebException refused = Assert.Throws<WebException>(() => site.Get("SampleBrowserHandler.ashx?absoluteUrl=a&linkId=b&guid=null&csPath=" + Uri.EscapeDataString(other) + "&resourcesPath=" + Uri.EscapeDataString(other)));
			Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)refused.Response).StatusCode);
			// The refused request must leave BuildJobs exactly as it was when this test began.
			Assert.Equal(queued, Directory.GetFiles(jobs));
		}

		[Fact]
		public void BuildRequestThroughTheHandlerEndsInSuccessOrFailure()
		{
			string resources = Path.Combine(site.Studio, "infrastructure/samplebrowserasp/resources");
			// The builder runs in resources so it serves the BuildJobs the handler writes to; the
			// finally stops it with a terminate job and kills it after 20 s.
			Process builder = WebSite.Background(site.Machine, "mono StartSampleBuilder.exe", resources);
			try
			{
				site.Get("Sample.aspx");
				string tree = site.Get("WebForm1.aspx");
				Assert.Equal("Success", Build(tree, "SampleLink_EditingInline"));
				Assert.Equal("Failure", Build(tree, "SampleLink_EditingBroken"));
				Assert.True(File.Exists(Path.Combine(site.Studio, "Web/Grid/samples/1.1/Editing/Inline/cs/bin/GridInline.dll")));
				// Built now, the sample is linked directly.
				Assert.Contains("href=\"/sfsamples1_1/Web/Grid/samples/1.1/Editing/Inline/cs/Default.aspx\"", site.Get("WebForm1.aspx"));
			}
			finally
			{
				File.WriteAllText(Path.Combine(resources, "BuildJobs/terminate.ini"), "terminate");
				if (!builder.WaitForExit(20000))
					builder.Kill();
			}
		}

		/// <summary>Does what the link's RequestOutputFileStatus does: queues the build, polls to the end.</summary>
		string Build(string tree, string linkId)
		{
			// Decodes the tree, finds the link with that id and takes its four quoted
			// RequestOutputFileStatus arguments, URL-escaping each for the query.
			string[] args = Regex.Match(WebUtility.HtmlDecode(tree), "id=\"" + linkId + "\"[^>]*RequestOutputFileStatus\\('([^']*)','([^']*)','([^']*)','([^']*)'").Groups
				.Cast<Group>().Skip(1).Select(g => Uri.EscapeDataString(g.Value)).ToArray();
			string query = "SampleBrowserHandler.ashx?absoluteUrl=" + args[0] + "&linkId=" + args[1] + "&csPath=" + args[2] + "&resourcesPath=" + args[3];
			// The first request, with guid=null, queues the build; answer[4] holds the status and
			// answer[5] the guid.
			string[] answer = site.Get(query + "&guid=null").Split('|');
			// While the status is "Not Found", polls once a second with CheckResultStatus and the
			// guid, at most 120 times, then returns the last status.
			for (int i = 0; answer[4] == "Not Found" && i < 120; i++)
			{
				Thread.Sleep(1000);
				answer = site.Get(query + "&guid=" + answer[5] + "&query=CheckResultStatus&incrementvalue=" + i).Split('|');
			}
			return answer[4];
		}
	}
}
