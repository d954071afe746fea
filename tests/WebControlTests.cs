using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Xml;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.WebControlLibrary;
using Xunit;
using static Welneria.Vtk.Tests.TestRows;

namespace Welneria.Vtk.Tests
{
	/// <summary>The ASP.NET controls as ASP.NET runs them on Mono: the pages of tests/data/web, with the scripts and images of
	/// src/Welneria/Vtk/WebControlLibrary/VTK, requested through HttpRuntime in an AppDomain made by ApplicationHost; web.config is tests/App.config.
	/// The user signs on at login.aspx (Forms authentication), so the controls get him as ASP.NET gives him: HttpContext.User, AUTH_USER.</summary>
	[Collection("Database")]
	public class WebControlTests
	{
		static readonly Lazy<WebHost> host = new Lazy<WebHost>(WebHost.Start);

		static int Station(string number) => Insert("VtkInstitutions", "NameOfInstitution, StationNumber", "'Station " + number + "', '" + number + "'");

		/// <summary>A user (NT name DOM\..) with the given roles at the given stations.</summary>
		static string User(int? defaultStation, params (int station, string role)[] roles)
		{
			string nt = "DOM\\" + U(10);
			int user = Insert("VtkUsers", "NtUserName, LastName, FirstName, DefaultInstitutionFK", "'" + nt + "', 'Web', 'User', " + (defaultStation?.ToString() ?? "NULL"));
			foreach (var (station, role) in roles)
			{
				int roleId = Insert("VtkRoles", "RoleName", "'" + role + "'");
				ApplicationConnection.ExecuteNonQuery("INSERT INTO VtkUserRoles (InstitutionFK, UserFK, RoleFK) VALUES (" + station + ", " + user + ", " + roleId + ")");
			}
			return nt;
		}

		static string Check(string html) => Regex.Match(html, "<p id=\"check\">(.*?)</p>").Groups[1].Value;

		[Fact]
		public void PageHeaderRendersTheUsersStationsVersionAndLinks()
		{
			string n = U(6);
			int north = Station("1" + n), south = Station("2" + n);
			var browser = new Browser(User(south, (north, "Clerk"), (south, "Guest")));

			string html = browser.Get("header.aspx?page=Donations");
			Assert.Equal("False|" + south + "|2" + n + "|Station 2" + n + "|False", Check(html));
			Assert.Contains("<select name=\"ChangeDivision\" Id=\"ChangeDivision\" OnChange=\"javascript:ChangeDivisions('/header.aspx?StationId=', this)\">"
				+ "<option value=\"" + north + "\">1" + n + " Station 1" + n + "</option><option value=\"" + south + "\" selected>2" + n + " Station 2" + n + "</option></select>", html);
			Assert.Contains("<B>V2.1</B>", html);
			// without an IsDivSelected call the header finds the station itself: selected in the list, or named alone
			Assert.Contains("<option value=\"" + south + "\" selected>", browser.Get("header.aspx"));
			Assert.Contains("Station: 2" + n + " Station 2" + n + "<", browser.Get("header.aspx?change=off"));
			Assert.Contains("<script language=\"javascript\" src=\"/VTK/Utility/ChangeDivisions.js\">", html);
			Assert.Contains("<script language=\"javascript\" src=\"/VTK/Utility/OpenWindow.js\">", html);
			Assert.Contains("<a href=\"javascript:OpenWindow('/Vtk/Utility/UserPreference.aspx', 400, 300)\"><img src=\"/VTK/Images/Options.gif\"", html);
			Assert.Contains("<a href=\"javascript:OpenWindow('/Vtk/Help/help.aspx?page=header_Help.htm&activepage=header.aspx')\"><img src=\"/VTK/Images/Help.gif\"", html);
			foreach (string image in new[] { "VTK/Images/Options.gif", "VTK/Images/Help.gif" })
				Assert.StartsWith("GIF89a", browser.Get(image));

			// the served scripts run the page's calls: choosing the first station goes to its page, Help opens a window
			string scripts = browser.Get("VTK/Utility/ChangeDivisions.js") + browser.Get("VTK/Utility/OpenWindow.js");
			string change = Regex.Match(html, "OnChange=\"javascript:([^\"]+)\"").Groups[1].Value;
			string help = WebUtility.HtmlDecode(Regex.Matches(html, "<a href=\"javascript:([^\"]+)\"")[1].Groups[1].Value);
			Assert.Equal(new[] { "/header.aspx?StationId=" + north, "/Vtk/Help/help.aspx?page=header_Help.htm&activepage=header.aspx width=600,height=400,resizable=yes,scrollbars=yes" },
				Node("var window = { location: {}, open: function (url, name, features) { console.log(url + ' ' + features); } };\n" + scripts
					+ "\n(function () { " + change + "; }).call({ selectedIndex: 0, options: [{ value: '" + north + "' }, { value: '" + south + "' }] });\nconsole.log(window.location.href);\n" + help + ";"));
		}

		/// <summary>The lines a script writes when run by node (a browser's JavaScript engine).</summary>
		static string[] Node(string script)
		{
			var node = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("node") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
			node.StandardInput.Write(script);
			node.StandardInput.Close();
			string output = node.StandardOutput.ReadToEnd();
			node.WaitForExit();
			return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void IsDivSelectedPicksTheStationAndGrantsThePageByTheSecurityFile()
		{
			string n = U(6);
			int north = Station("1" + n), south = Station("2" + n);
			var browser = new Browser(User(south, (north, "Clerk"), (south, "Guest")));

			// the default division, where the user is a Guest: Donations denied
			Assert.Equal("False|" + south + "|2" + n + "|Station 2" + n + "|True", Check(browser.Get("header.aspx?page=Donations&role=Guest")));
			// ?StationId picks the station, where the user is a Clerk: Donations granted
			Assert.Equal("True|" + north + "|1" + n + "|Station 1" + n + "|True", Check(browser.Get("header.aspx?page=Donations&role=Clerk&StationId=" + north)));
			Assert.Equal("True|" + north + "|1" + n + "|Station 1" + n + "|False", Check(browser.Get("header.aspx?page=Donations&role=Guest&StationId=" + north)));
			// no default division: the first station; a page the security file doesn't name is denied, AUTHORIZE is let through
			browser = new Browser(User(null, (south, "Clerk"), (north, "Clerk")));
			Assert.Equal("True|" + north + "|1" + n + "|Station 1" + n + "|True", Check(browser.Get("header.aspx?page=Donations&role=Clerk")));
			Assert.StartsWith("False|" + north + "|", Check(browser.Get("header.aspx?page=Games")));
			Assert.StartsWith("True|" + north + "|", Check(browser.Get("header.aspx?page=AUTHORIZE")));
			// a user without stations is denied
			Assert.Equal("False|-1|||False", Check(new Browser("DOM\\" + U(10)).Get("header.aspx?page=AUTHORIZE")));
		}

		[Fact]
		public void UserPageHeaderShowsStationAndVolunteerAndLogsOut()
		{
			var browser = new Browser("DOM\\" + U(10));
			string html = browser.Get("userstart.aspx?station=7&stationName=North+Station&volunteer=Doe%2C+Jane");
			Assert.Matches("<span>North Station</span>.*<span style=\"FONT-SIZE: 14pt;FONT-WEIGHT: 600;\">Doe, Jane</span>.*>Log Out</a>", html);
			Assert.Contains(">Fin de comunicación/Salir</a>", browser.Get("userstart.aspx?lang=es&station=7&stationName=Norte&volunteer=Doe%2C+Jane"));

			// Log Out: the LinkButton's postback signs out and sends the user to login.aspx of the station, with no Click handler on the page
			string target = Regex.Match(WebUtility.HtmlDecode(html), "__doPostBack\\('([^']+)'").Groups[1].Value;
			browser.Post(Regex.Match(html, "<form [^>]*action=\"([^\"]+)\"").Groups[1].Value.Replace("&amp;", "&"), html, "__EVENTTARGET", target);
			Assert.Equal(302, browser.Status);
			Assert.EndsWith("login.aspx?StationId=7", browser.Location);
			Assert.False(browser.SignedOn);
		}

		[Fact]
		public void CompositeDateRendersListsAndReturnsThePostedDate()
		{
			var browser = new Browser(null);
			string html = browser.Get("date.aspx");
			string[] lists = Regex.Matches(html, "<select name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(3, lists.Length);
			string[] options = Regex.Matches(html, "<option[^>]*value=\"([^\"]+)\">([^<]*)</option>").Cast<Match>().Select(m => m.Groups[1].Value + "=" + m.Groups[2].Value).ToArray();
			Assert.Equal(13 + 32 + 32, options.Length);
			Assert.Equal(new[] { "-1=Month", "1=January", "12=December", "-1=Day", "31=31", "-1=Year", "2000=2000", "2030=2030" },
				new[] { options[0], options[1], options[12], options[13], options[44], options[45], options[46], options[76] });

			Assert.Equal("2024-03-15|", Check(browser.Post("date.aspx", html, lists[0], "3", lists[1], "15", lists[2], "2024")));
			string[] invalid = Check(browser.Post("date.aspx", html, lists[0], "2", lists[1], "31", lists[2], "2024")).Split('|');
			Assert.Equal(DateTime.MinValue.ToString("yyyy-MM-dd"), invalid[0]);
			Assert.NotEqual("", invalid[1]);

			// Enabled="false" in a page's markup disables the three lists
			Assert.Equal(3, Regex.Matches(new Browser(null).Get("dateoff.aspx"), "<select[^>]*disabled", RegexOptions.IgnoreCase).Count);
		}

		/// <summary>Mono's System.Design stubs the ControlDesigner constructor and Initialize (NotImplementedException):
		/// the designer is made as a designer host holds it, with its component set.</summary>
		static T Designer<T>(IComponent component) where T : ComponentDesigner
		{
			T designer = (T)FormatterServices.GetUninitializedObject(typeof(T));
			typeof(ComponentDesigner).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).First(f => f.FieldType == typeof(IComponent)).SetValue(designer, component);
			return designer;
		}

		[Fact]
		public void DesignersGiveDesignTimeHtml()
		{
			string[] html = host.Value.Run(() =>
			{
				var date = new VtkCompositeDate();
				string empty = Designer<VtkCompositeDateDesigner>(date).GetDesignTimeHtml();
				date.Date = new DateTime(2024, 3, 15);
				return new[] { empty, Designer<VtkCompositeDateDesigner>(date).GetDesignTimeHtml(),
					Designer<VtkPageHeaderDesigner>(new VtkPageHeader()).GetDesignTimeHtml(), Designer<VtkUserPageHeaderDesigner>(new VtkUserPageHeader()).GetDesignTimeHtml() };
			});
			Assert.Matches("<select[^>]*>\\s*<option[^>]*value=\"-1\">Month</option>.*>Day<.*>Year<", html[0].Replace("\n", ""));
			Assert.Matches(">March<.*>15<.*>2024<", html[1].Replace("\n", ""));
			Assert.Contains("Station: not selected", html[2]);
			Assert.Contains("Volunteer Name", html[3]);
		}

		[Fact]
		public void TransactionIdsAreKeptInTheSession()
		{
			var browser = new Browser(null);
			Assert.Equal(new[] { "1", "2", "1", "3" }, new[] { "transaction.aspx", "transaction.aspx", "transaction.aspx?end=1", "transaction.aspx" }.Select(url => browser.Get(url).Trim()));
			Assert.Equal("1", new Browser(null).Get("transaction.aspx").Trim());
		}

		/// <summary>A user agent: keeps the cookies the site sets, sends GETs and form posts.</summary>
		sealed class Browser
		{
			readonly Dictionary<string, string> cookies = new Dictionary<string, string>();
			public int Status;
			public string Location;

			/// <summary>Signs the user on at login.aspx, if one is given.</summary>
			public Browser(string user)
			{
				if (user != null)
				{
					Get("login.aspx?user=" + Uri.EscapeDataString(user));
					Assert.True(SignedOn);
				}
			}

			public bool SignedOn => cookies.ContainsKey(".ASPXAUTH");

			public string Get(string url) => Send("GET", url, null);

			/// <summary>Posts the form of html back to url, with its hidden fields and the given name, value pairs.</summary>
			public string Post(string url, string html, params string[] fields)
			{
				var form = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"").Cast<Match>()
					.ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
				for (int i = 0; i < fields.Length; i += 2)
					form[fields[i]] = fields[i + 1];
				return Send("POST", url, string.Join("&", form.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
			}

			string Send(string verb, string url, string body)
			{
				string[] path = url.TrimStart('/').Split(new[] { '?' }, 2);
				WebHost.Response response = host.Value.Process(verb, path[0], path.Length > 1 ? path[1] : "", string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value)), body);
				Status = response.Status;
				Location = response.Location;
				foreach (string cookie in response.Cookies)
				{
					string[] pair = cookie.Split(';')[0].Split(new[] { '=' }, 2);
					if (pair[1] == "")
						cookies.Remove(pair[0]);
					else
						cookies[pair[0]] = pair[1];
				}
				return response.Body;
			}
		}
	}

	/// <summary>The ASP.NET application of WebControlTests, living in the AppDomain that ApplicationHost makes for it.</summary>
	public class WebHost : MarshalByRefObject
	{
		[Serializable]
		public class Response
		{
			public int Status;
			public string Location;
			public List<string> Cookies = new List<string>();
			public string Body;
		}

		/// <summary>Lays the site out in the test output directory (pages, VTK scripts and images, bin, web.config) and starts its application.</summary>
		public static WebHost Start()
		{
			string output = AppDomain.CurrentDomain.BaseDirectory, root = output;
			while (!File.Exists(Path.Combine(root, "Database", "Vtk.sql")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			string site = Path.Combine(output, "site");
			if (Directory.Exists(site))
				Directory.Delete(site, true);
			Copy(Path.Combine(output, "data", "web"), site);
			Copy(Path.Combine(root, "src", "Welneria", "Vtk", "WebControlLibrary", "VTK"), Path.Combine(site, "VTK"));
			Directory.CreateDirectory(Path.Combine(site, "bin"));
			foreach (string dll in new[] { "Welneria.Vtk.Backend.dll", typeof(WebHost).Assembly.GetName().Name + ".dll" })
				File.Copy(Path.Combine(output, dll), Path.Combine(site, "bin", dll));

			// web.config: App.config with the connection string in effect (the stand-in's port) and the security file's full path
			XmlDocument config = new XmlDocument();
			config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			XmlElement db = (XmlElement)config.SelectSingleNode("configuration/FennodexConfiguration/DBConnection");
			db.SetAttribute("ConnectionString", (string)((IDictionary)ConfigurationSettings.GetConfig("FennodexConfiguration/DBConnection"))["ConnectionString"]);
			XmlElement application = (XmlElement)config.SelectSingleNode("configuration/FennodexConfiguration/Application");
			application.SetAttribute("Security", Path.Combine(output, application.GetAttribute("Security")));
			config.Save(Path.Combine(site, "web.config"));
			return (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", site);
		}

		static void Copy(string from, string to)
		{
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(to, file.Substring(from.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
		}

		public override object InitializeLifetimeService() => null;

		/// <summary>Runs a job in the application's AppDomain (System.Web.UI touched in the test domain would take over its configuration on Mono).</summary>
		public string[] Run(Func<string[]> job) => job();

		public Response Process(string verb, string page, string query, string cookies, string form)
		{
			var request = new Request(verb, page, query, cookies, form);
			HttpRuntime.ProcessRequest(request);
			request.Done.WaitOne(TimeSpan.FromSeconds(60));
			request.Response.Body = request.Output.ToString();
			return request.Response;
		}

		/// <summary>A request as a web server hands it to ASP.NET: verb, cookies and form body in; status, headers and body out.</summary>
		class Request : SimpleWorkerRequest
		{
			readonly string verb, page, cookies;
			readonly byte[] body;
			public readonly StringWriter Output;
			public readonly Response Response = new Response();
			public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

			public Request(string verb, string page, string query, string cookies, string form) : this(verb, page, query, cookies, form, new StringWriter())
			{
			}

			Request(string verb, string page, string query, string cookies, string form, StringWriter output) : base(page, query, output)
			{
				this.verb = verb;
				this.page = "/" + page;
				this.cookies = cookies;
				body = form == null ? null : Encoding.ASCII.GetBytes(form);
				Output = output;
			}

			public override string GetHttpVerbName() => verb;

			// the whole path names the file (Mono's SimpleWorkerRequest takes what follows the first directory as path info)
			public override string GetUriPath() => page;

			public override string GetFilePath() => page;

			public override string GetPathInfo() => "";

			public override string GetKnownRequestHeader(int index)
			{
				switch (index)
				{
					case HeaderCookie: return cookies;
					case HeaderContentType: return body == null ? null : "application/x-www-form-urlencoded";
					case HeaderContentLength: return body?.Length.ToString();
					default: return base.GetKnownRequestHeader(index);
				}
			}

			public override byte[] GetPreloadedEntityBody() => body;

			public override bool IsEntireEntityBodyIsPreloaded() => true;

			public override void SendStatus(int statusCode, string statusDescription) => Response.Status = statusCode;

			public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

			public override void SendUnknownResponseHeader(string name, string value)
			{
				if (name.Equals("Location", StringComparison.OrdinalIgnoreCase))
					Response.Location = value;
				else if (name.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase))
					Response.Cookies.Add(value);
			}

			// static files (the VTK scripts and images) come this way
			public override void SendResponseFromFile(string filename, long offset, long length)
			{
				byte[] data = File.ReadAllBytes(filename);
				SendResponseFromMemory(data.Skip((int)offset).ToArray(), (int)(length < 0 ? data.Length - offset : length));
			}

			public override void EndOfRequest()
			{
				base.EndOfRequest();
				Done.Set();
			}
		}
	}
}
