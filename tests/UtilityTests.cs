/*
 * Exercises the shared utility classes: the connection-string helpers with their encoded
 * passwords, the XML configuration reader, the XSLT transformer, the role check, the message-box
 * error display and the event log writer. Input files are read from a "data" folder beside the
 * test assembly. Encoded builds the expected encoded form of a password, so the tests compare
 * against the encoder's own output instead of a fixed string. The static constructor points Mono's
 * event log at a local folder before any test writes to it, and Logged reads that log back.
 */
using System;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Xunit;

namespace Welneria.Vtk.Tests
{
	public class UtilityTests
	{
		static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		static string Data(string name) => Path.Combine(Dir, "data", name);
		/// <summary>
		/// The expected encoded password is the encoder's output wrapped in square brackets, as the
		/// connection and DBConnection tests both expect.
		/// </summary>
		static string Encoded(string plain) => "[" + new DataEncoder().EncodeString(plain) + "]";

		// Mono keeps the event log in files under this folder; it reads the variable on each use
		static UtilityTests() => Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Dir, "eventlog"));

		/// <summary>
		/// Scans every entry of the Application log, so a match needs both the source and the exact
		/// message text.
		/// </summary>
		static bool Logged(string source, string message) =>
			new EventLog("Application").Entries.Cast<EventLogEntry>().Any(e => e.Source == source && e.Message == message);

		[Fact]
		public void ConnectionStringComesFromConfigAndItsPasswordEncrypts()
		{
			string plain = ApplicationConnection.GetConnectionString();
			Assert.Contains("pwd=secret;", plain);
			string encrypted = ApplicationConnection.EncryptPassword(plain);
			// Only the password value changes; every other part of the connection string must come
			// back unchanged, and decrypting must restore the original exactly.
			Assert.Equal(plain.Replace("pwd=secret;", "pwd=" + Encoded("secret") + ";"), encrypted);
			Assert.Equal(plain, ApplicationConnection.DecryptPassword(encrypted));
		}

		[Fact]
		public void AppConfigurationReadsItsFile()
		{
			var config = new AppConfiguration();
			config.Load(Data("Config.xml"));
			Assert.Equal("White", config["BackColor"]);
			Assert.Equal("Data Source=127.0.0.1,14330;Initial Catalog=Vtk;User ID=sa;Password=secret;", config.GetDBConnection("Vtk").Connection.ConnectionString);
			Assert.Equal("127.0.0.1", config.GetDSNConfigData("FennodexConfiguration", "Reports").Attributes["Server"].Value);
			Assert.Equal("Vtk", config.GetDBConfigData("FennodexConfiguration", "Vtk").Attributes["DBConnectionName"].Value);
			Assert.Equal("1.0", config.GetAppConfigData("FennodexConfiguration", "Vtk").Attributes["Version"].Value);
			Assert.Equal("North", config.GetCustomConfigData("FennodexConfiguration", "Station", "Id", "101").Attributes["Name"].Value);
			// An empty attribute name and value are still expected to return the same North
			// station element as the lookup by Id 101.
			Assert.Equal("North", config.GetCustomConfigData("FennodexConfiguration", "Station", "", "").Attributes["Name"].Value);
		}

		[Fact]
		public void DBConnectionDecodesItsPassword()
		{
			var doc = new XmlDocument();
			doc.LoadXml("<DBConnection DBConnectionName='Vtk' ConnectionString='Data Source=127.0.0.1,14330;Password=" + Encoded("secret") + ";User ID=sa' />");
			Assert.Equal("Data Source=127.0.0.1,14330;Password=secret;User ID=sa", new DBConnection(doc.DocumentElement).Connection.ConnectionString);
		}

		[Fact]
		public void XmlTransformerTransformsToStringAndDocument()
		{
			const string stations = "<Stations><Station>North Station</Station><Station>South Station</Station></Stations>";
			var transformer = new XmlTransformer();
			Assert.Equal(stations, transformer.Transform(Data("Divisions.xml"), Data("Stations.xsl")));
			var doc = new XmlDocument();
			transformer.Transform(doc, Data("Divisions.xml"), Data("Stations.xsl"));
			Assert.Equal(stations, doc.OuterXml);
		}

		[Fact]
		public void IsInRoleGrantsOnlyARoleOfTheDivisionWithAccessGrant()
		{
			var divisions = new XmlDocument();
			divisions.Load(Data("Divisions.xml"));
			var security = new XmlDocument();
			security.Load(Data("Security.xml"));
			// The same role is granted with "1" and refused with "2"; a role name holding an
			// apostrophe is also expected to be granted.
			Assert.True(Welneria.Fennodex.Security.Security.IsInRole("Donations", divisions, security, "1"));
			Assert.False(Welneria.Fennodex.Security.Security.IsInRole("Donations", divisions, security, "2"));
			Assert.True(Welneria.Fennodex.Security.Security.IsInRole("Donor's List", divisions, security, "1"));
		}

		[Fact]
		public void ConnectionStringSplitsAndJoinsWithEncodedPassword()
		{
			string password = Encoded("secret");
			string connection = "Data Source=127.0.0.1,14330;User ID=sa;Password=" + password + ";";
			// The array alternates key and value, and the trailing semicolon adds no empty pair.
			// The encoded password, brackets included, comes back untouched.
			Assert.Equal(new[] { "Data Source", "127.0.0.1,14330", "User ID", "sa", "Password", password }, WelneriaConnection.GetConnectionStringAsArray(connection));
			StringDictionary pairs = WelneriaConnection.GetConnectionStringAsDictionary(connection);
			Assert.Equal(password, pairs["Password"]);
			// Parsing the joined string with SqlConnectionStringBuilder compares values only, so
			// key order and quoting in the rebuilt string don't affect the result.
			var joined = new SqlConnectionStringBuilder(WelneriaConnection.GetConnectionStringFromDictionary(pairs));
			Assert.Equal(new[] { "127.0.0.1,14330", "sa", password }, new[] { joined.DataSource, joined.UserID, joined.Password });
		}

		[Fact]
		public void DisplayErrorInfoShowsTheErrorTextInAMessageBox()
		{
			string shown = null;
			var closer = new Thread(() =>
			{
				// Polls up to 100 times, 100 ms apart (about ten seconds), and stops once a box's
				// text has been read. Running as a background thread means it can't keep the test
				// process alive.
				for (int i = 0; i < 100 && shown == null; i++, Thread.Sleep(100))
					foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
					{
						// Mono's MessageBoxForm keeps its text in this field
						shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
						// The box belongs to the thread that showed it, so Close is marshalled
						// there. Closing it lets the blocking DisplayErrorInfo call return.
						box.Invoke((MethodInvoker)box.Close);
					}
			}) { IsBackground = true };
			closer.Start();
			new ReturnStatus { Status = ReturnStatusIndicator.Fail, ErrorText = "Hours are missing" }.DisplayErrorInfo();
			Assert.Equal("Hours are missing", shown);
		}

		[Fact]
		public void WriteLogAndThrowAndLogExceptionWriteToTheEventLog()
		{
			// A fresh Guid keeps entries left by earlier runs from matching.
			string message = "Entry " + Guid.NewGuid();
			WelneriaLog.WriteLog("Vtk.Tests", "Application", message);
			Assert.True(Logged("Vtk.Tests", message));
			// The thrown exception keeps the given message, and it is logged under
			// "Welneria.Fennodex" rather than the caller's source.
			Assert.Equal(message, Assert.Throws<WelneriaException>(() => WelneriaException.ThrowAndLogException(300, message, null)).Message);
			Assert.True(Logged("Welneria.Fennodex", message));
		}
	}
}
