/*
 * Exercises the kernel's database helpers against the VtkKernelNote table and its stored
 * procedures. It covers static ApplicationConnection calls for queries, readers, non-queries and
 * XML, MsSqlDataSrv row checks and transactions, DBConnection and WelneriaConnection built from a
 * connection string, and XmlTransformer finding its connection in a config file. Each test makes
 * its own rows under a fresh title from NewTitle, so tests sharing the Database collection match
 * only their own data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Xunit;

namespace Welneria.Vtk.Tests
{
	/// <summary>The kernel's database jobs (ApplicationConnection, MsSqlDataSrv, MsSqlTransaction; DBConnection, WelneriaConnection, XmlTransformer) against the stand-in.</summary>
	[Collection("Database")]
	public class KernelDatabaseTests
	{
		static string NewTitle() => "k-" + TestRows.U(12);

		/// <summary>
		/// Builds the SQL by concatenating the title, so a title must not contain a single quote.
		/// Amount is always 12.5, which the first test reads back.
		/// </summary>
		static int AddNote(string title, int priority = 1)
		{
			ApplicationConnection.ExecuteNonQuery("INSERT INTO VtkKernelNote (Title, Priority, Amount) VALUES ('" + title + "', " + priority + ", 12.5)");
			// Finds the new Id by title, so the title must be unique for the right row to be
			// returned.
			return (int)ApplicationConnection.ExecuteQuery("SELECT Id FROM VtkKernelNote WHERE Title = '" + title + "'", "Id").Tables[0].Rows[0]["Id"];
		}

		[Fact]
		public void ExecuteQueryReadsTypedRowsByTextAndByCommand()
		{
			string title = NewTitle();
			int id = AddNote(title, 3);

			DataRow row = ApplicationConnection.ExecuteQuery("SELECT TOP 1 Id, Title, Priority, Amount, IsDone, EnteredOn FROM dbo.VtkKernelNote WHERE Title = N'" + title + "'", "Notes").Tables["Notes"].Rows[0];
			Assert.Equal(id, (int)row["Id"]);
			// The unboxing casts must match the column types: Priority unboxes as short and Amount
			// as decimal. Unboxing to any other type throws InvalidCastException.
			Assert.Equal((short)3, (short)row["Priority"]);
			Assert.Equal(12.5m, (decimal)row["Amount"]);
			// AddNote sets neither IsDone nor EnteredOn, so false and today's date come from the
			// database side.
			Assert.False((bool)row["IsDone"]);
			Assert.Equal(DateTime.Today, ((DateTime)row["EnteredOn"]).Date);

			SqlCommand cmd = new SqlCommand("SELECT Title + ' (' + CONVERT(varchar, Id) + ')' AS DisplayName FROM VtkKernelNote WHERE Id = @Id");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = id;
			int rows;
			// This overload also returns, through the out parameter, the number of rows read.
			DataSet ds = ApplicationConnection.ExecuteQuery(cmd, "Names", out rows);
			Assert.Equal(1, rows);
			Assert.Equal(title + " (" + id + ")", ds.Tables["Names"].Rows[0]["DisplayName"]);
		}

		[Fact]
		public void ExecuteQueryTimeoutFillsTheNamedTable()
		{
			string title = NewTitle();
			AddNote(title);
			DataSet ds = ApplicationConnection.ExecuteQueryTimeout("SELECT COUNT(*) AS Notes FROM VtkKernelNote WHERE Title = '" + title + "'", "Count");
			Assert.Equal(1, (int)ds.Tables["Count"].Rows[0]["Notes"]);
		}

		[Fact]
		public void ExecuteReaderKeysRowsAndColumnsByNumber()
		{
			string title = NewTitle();
			AddNote(title + "b", 2);
			AddNote(title + "a", 1);
			SqlCommand cmd = new SqlCommand("SELECT Title, Priority FROM VtkKernelNote WHERE Title LIKE @Title ORDER BY Priority");
			cmd.Parameters.Add("@Title", SqlDbType.VarChar, 50).Value = title + "%";

			// Returns nested NameObjectCollections: rows keyed "1", "2" and so on in reader order,
			// and columns keyed "Column1", "Column2" by position, not by name. ORDER BY Priority
			// puts the "a" note (priority 1) under key "1".
			NameObjectCollection rows = ApplicationConnection.ExecuteReader(cmd);

			Assert.Equal(2, rows.Count);
			NameObjectCollection first = (NameObjectCollection)rows.Get("1");
			Assert.Equal(title + "a", first.Get("Column1"));
			Assert.Equal((short)1, first.Get("Column2"));
			Assert.Equal(title + "b", ((NameObjectCollection)rows.Get("2")).Get("Column1"));
		}

		[Fact]
		public void ExecuteNonQueryRunsAProcedureAndCountsRows()
		{
			int id = AddNote(NewTitle());
			// A procedure name plus one SqlParameter runs the procedure and returns the rows it
			// affected, here 1 for an existing Id.
			Assert.Equal(1, ApplicationConnection.ExecuteNonQuery("spU_VtkKernelNoteDone", new SqlParameter("@Id", id)));

			SqlParameterCollection prams = new SqlCommand().Parameters;
			prams.Add("@Id", SqlDbType.Int).Value = -1;
			// A whole parameter collection can be passed instead. Id -1 matches no row, so the
			// count is 0.
			Assert.Equal(0, ApplicationConnection.ExecuteNonQuery("spU_VtkKernelNoteDone", prams));
			// Confirms the first procedure call set IsDone.
			Assert.True((bool)ApplicationConnection.ExecuteQuery("SELECT IsDone FROM VtkKernelNote WHERE Id = " + id, "Note").Tables[0].Rows[0][0]);
			// a statement gives the rows it changed
			Assert.Equal(1, ApplicationConnection.ExecuteNonQuery("UPDATE VtkKernelNote SET Priority = 2 WHERE Id = " + id));
		}

		[Fact]
		public void ReturnXmlDataGivesTheRowsAsXml()
		{
			string title = NewTitle();
			AddNote(title);
			string xml = ApplicationConnection.ReturnXmlData("SELECT Title FROM VtkKernelNote WHERE Title = '" + title + "'");
			Assert.Contains("<Title>" + title + "</Title>", xml);
		}

		[Fact]
		public void DoesExistFindsARowByIdColumn()
		{
			int id = AddNote(NewTitle());
			Assert.True(MsSqlDataSrv.DoesExist(id, "VtkKernelNote"));
			// DoesExist looks in the Id column by default. A third argument names another column,
			// and the table name may carry its schema.
			Assert.True(MsSqlDataSrv.DoesExist(id, "dbo.VtkKernelNote", "[Id]"));
			Assert.False(MsSqlDataSrv.DoesExist(-id, "VtkKernelNote"));
		}

		/// <summary>A data service as the generated ones use the kernel's transaction.</summary>
		class NoteSrv : MsSqlDataSrv
		{
			/// <summary>
			/// Sets the inherited appCon and gives it its own SqlConnection. DoBeginTransaction and
			/// the commands in Insert then work on that connection and on appCon.Transaction.
			/// </summary>
			public NoteSrv(ApplicationConnection appCon)
			{
				this.appCon = appCon;
				appCon.TransactionConnection = new SqlConnection(appCon.ConnectString);
			}

			public void Insert(string title, bool commit)
			{
				DoBeginTransaction();
				// The command is bound to both the transaction connection and its current
				// transaction. A command on a connection with a pending local transaction but no
				// Transaction set is rejected by SqlClient.
				new SqlCommand("INSERT INTO VtkKernelNote (Title) VALUES ('" + title + "')", (SqlConnection)appCon.TransactionConnection, (SqlTransaction)appCon.Transaction).ExecuteNonQuery();
				if (commit)
					DoCommitTransaction();
				else
					DoRollbackTransaction();
			}

			/// <summary>Runs an insert inside a transaction of its own.</summary>
			public void InsertNested(string title, bool commit)
			{
				// Opens an outer level before Insert opens the inner one, so TransactionLevel
				// reaches 2 inside.
				DoBeginTransaction();
				Insert(title, commit);
				DoCommitTransaction();
			}

			/// <summary>
			/// Empty override, so disposing the service leaves appCon and its transaction
			/// connection as they are.
			/// </summary>
			public override void Dispose()
			{
			}
		}

		[Fact]
		public void TransactionKeepsACommittedInsertAndDropsARolledBackOne()
		{
			string kept = NewTitle(), dropped = NewTitle();
			ApplicationConnection appCon = new ApplicationConnection();
			NoteSrv srv = new NoteSrv(appCon);
			srv.Insert(kept, true);
			srv.Insert(dropped, false);
			// Each begin was matched by a commit or a rollback, so the level is back at 0.
			Assert.Equal(0, appCon.TransactionLevel);
			string count = "SELECT COUNT(*) FROM VtkKernelNote WHERE Title = '{0}'";
			Assert.Equal(1, ApplicationConnection.ExecuteQuery(string.Format(count, kept), "C").Tables[0].Rows[0][0]);
			Assert.Equal(0, ApplicationConnection.ExecuteQuery(string.Format(count, dropped), "C").Tables[0].Rows[0][0]);

			// an inner rollback ends the whole transaction; the outer commit after it leaves the next one whole
			string afterwards = NewTitle();
			srv.InsertNested(NewTitle(), false);
			Assert.Equal(0, appCon.TransactionLevel);
			// A fresh committed insert shows that the connection is usable again after the nested
			// rollback.
			srv.Insert(afterwards, true);
			Assert.Equal(1, ApplicationConnection.ExecuteQuery(string.Format(count, afterwards), "C").Tables[0].Rows[0][0]);
		}

		/// <summary>
		/// Builds a DBConnection element named Vtk with the test connection string. DBConnection
		/// reads the element directly, and XmlTransformer finds it by name inside a config file.
		/// </summary>
		static XmlNode ConnectionNode()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<DBConnection DBConnectionName=\"Vtk\" ConnectionString=\"" + ApplicationConnection.GetConnectionString() + "\" />");
			return doc.DocumentElement;
		}

		[Fact]
		public void DBConnectionIsValidAsksTheServerVersion()
		{
			string output;
			// IsValid reports through output, which also serves as the assertion's failure
			// message. On success, output starts with the server version text.
			Assert.True(new DBConnection(ConnectionNode()).IsValid(out output), output);
			Assert.StartsWith("Version of SQL Server: Microsoft SQL Server", output);
		}

		[Fact]
		public void WelneriaConnectionRunsAProcedureWithParameters()
		{
			string title = NewTitle();
			int id = AddNote(title);
			WelneriaConnection con = new WelneriaConnection(ApplicationConnection.GetConnectionString());
			// The four-argument overload takes a size before the value; the three-argument call
			// for @IsDone takes none.
			con.AddCommandParameter("@Prefix", 50, title, SqlDbType.NVarChar);
			con.AddCommandParameter("@IsDone", false, SqlDbType.Bit);
			string xml = "";
			// ExecuteSql writes the procedure's XML result into the ref string.
			con.ExecuteSql(ref xml, "spS_VtkKernelNoteXml");
			Assert.Equal("<Notes><Note Id=\"" + id + "\">" + title + "</Note></Notes>", xml);

			// a negative int is sent as NULL, not left to the procedure's default (@IsDone = 0): no note is done NULL
			con = new WelneriaConnection(ApplicationConnection.GetConnectionString());
			con.AddCommandParameter("@Prefix", 50, title, SqlDbType.NVarChar);
			con.AddCommandParameter("@IsDone", -1, SqlDbType.Bit);
			string nulled = "";
			con.ExecuteSql(ref nulled, "spS_VtkKernelNoteXml");
			Assert.Equal("<Notes></Notes>", nulled);
		}

		[Fact]
		public void XmlTransformerTransformsXmlThatAQueryReturns()
		{
			string title = NewTitle();
			AddNote(title);
			// A unique temp directory holds the config file and the stylesheet, and it is deleted
			// after the assertion.
			string dir = Path.Combine(Path.GetTempPath(), "vtk-xml-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string config = Path.Combine(dir, "app.xml"), xsl = Path.Combine(dir, "notes.xsl");
			File.WriteAllText(config, "<configuration>" + ConnectionNode().OuterXml + "</configuration>");
			File.WriteAllText(xsl, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:output method=\"text\"/>" +
				"<xsl:template match=\"/\">Notes: <xsl:value-of select=\"count(Notes/Note)\"/>, <xsl:value-of select=\"Notes/Note\"/></xsl:template></xsl:stylesheet>");

			XmlTransformer transformer = new XmlTransformer();
			// XmlTransformer loads the connection named by DBConnectionName from
			// AppConfigFilename, runs SqlQuery for the XML, then applies the stylesheet at
			// Filename.
			transformer.XmlDataSourceParms.AppConfigFilename = config;
			transformer.XmlDataSourceParms.DBConnectionName = "Vtk";
			transformer.XmlDataSourceParms.SqlQuery = "EXEC spS_VtkKernelNoteXml N'" + title + "'";
			transformer.XslDataSourceParms.Filename = xsl;

			// With one matching note, count() gives 1 and value-of gives the note's text, the
			// title.
			Assert.Equal("Notes: 1, " + title, transformer.Transform());
			Directory.Delete(dir, true);
		}

		[Fact]
		public void BadStatementComesBackAsSqlExceptionWithTheMessage()
		{
			SqlException e = Assert.Throws<SqlException>(() => ApplicationConnection.ExecuteQuery(new SqlCommand("SELECT NoSuchColumn FROM VtkKernelNote"), "Bad"));
			Assert.Contains("Invalid column name 'NoSuchColumn'", e.Message);
			// A plain query afterwards shows that the failed command left ApplicationConnection
			// usable.
			Assert.Equal(1, ApplicationConnection.ExecuteQuery("SELECT 1", "Still").Tables[0].Rows[0][0]);
		}
	}
}
