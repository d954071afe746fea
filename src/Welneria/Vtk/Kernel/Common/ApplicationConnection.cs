/*
 * Reads the SQL Server connection string from the FennodexConfiguration/DBConnection configuration
 * section and turns a bracketed pwd= value back into plain text. Static helpers run queries,
 * commands and stored procedures, each on a fresh SqlConnection per call. Instances carry
 * per-session state instead: the connect string, the Windows user name, validation flags, and a
 * connection and transaction pair whose nesting depth MsSqlTransaction tracks through
 * TransactionLevel. EntityBase and the data service base classes hold one instance and share it,
 * so the connections and transaction they create live on this object. The paging helpers copy a
 * window of rows into a new table and report through a SelectCriteria whether more rows remained.
 */
namespace Welneria.Vtk.Kernel.Common
{
	using System;
	using System.Collections;
	using System.Configuration;
	using System.Data;
	using System.Security.Principal;
	using System.Xml;
	using Microsoft.Win32;
	using System.Data.SqlClient;
	using System.Threading;
	using System.Xml.Serialization;
	using Welneria.Fennodex.Utility;
	
	public class ApplicationConnection
	{
		/// <summary>
		/// Shared by all instances and static calls; every constructor and each GetConnectionString
		/// call reloads it from configuration.
		/// </summary>
		static IDictionary		config;
		protected string		connectString;
		protected string		windowsUserName;
		bool					doForeignKeyChecks;
		bool					bypassValidation;
		IDbConnection			connection;
		IDbConnection			transactionConnection;
		IDbTransaction			transaction;
		/// <summary>
		/// Static and shared: the ExecuteQuery overload without an out parameter and the string
		/// ExecuteNonQuery store their row counts here.
		/// </summary>
		static int				Success;
		/// <summary>
		/// Nesting depth of the open transaction: 0 means none, 1 means the live transaction is
		/// owned here, and higher values count inner begins not yet committed.
		/// </summary>
		int						transactionLevel;

		public string ConnectString
		{
			get
			{
				return connectString;
			}

			set
			{
				connectString = value;
			}
		}

		public string WindowsUserName
		{
			get
			{
				return windowsUserName;
			}

			set
			{
				windowsUserName = value;
			}
		}

		public bool DoForeignKeyChecks
		{
			get
			{
				return doForeignKeyChecks;
			}

			set
			{
				doForeignKeyChecks = value;
			}
		}

		public bool BypassValidation
		{
			get
			{
				return bypassValidation;
			}

			set
			{
				bypassValidation = value;
			}
		}

		/// <summary>
		/// XmlSerializer cannot serialize interface-typed members, so the live connection and
		/// transaction are excluded when this object is serialized.
		/// </summary>
		[XmlIgnore]
		public IDbConnection Connection
		{
			get
			{
				return connection;
			}

			set
			{
				connection = value;
			}
		}

		[XmlIgnore]
		public IDbConnection TransactionConnection
		{
			get
			{
				return transactionConnection;
			}

			set
			{
				transactionConnection = value;
			}
		}

		[XmlIgnore]
		public IDbTransaction Transaction
		{
			get
			{
				return transaction;
			}

			set
			{
				transaction = value;
			}
		}

		public int TransactionLevel
		{
			get
			{
				return transactionLevel;
			}

			set
			{
				transactionLevel = value;
			}
		}

		public ApplicationConnection()
		{
			Initialize();
		}

		/// <summary>
		/// Initialize still runs first, so the configuration section must exist even when a connect
		/// string is passed; the argument then replaces the configured value as given, without
		/// password decoding.
		/// </summary>
		public ApplicationConnection(string connectString)
		{
			Initialize();
			this.connectString = connectString;
		}

		private void Initialize()
		{
			// A missing section leaves config null, and the indexer on the next line then throws.
			config = (IDictionary)ConfigurationSettings.GetConfig("FennodexConfiguration/DBConnection");
			this.connectString = DecryptPassword((string)config["ConnectionString"]);

			// Records the identity the process runs under, not a login name from the connect
			// string.
			this.windowsUserName = WindowsIdentity.GetCurrent().Name;
			this.doForeignKeyChecks = true;
			this.bypassValidation = false;
			this.connection = null;
			this.TransactionConnection = null;
			this.transaction = null;
			this.transactionLevel = 0;
		}

		/// <summary>
		/// Creates the connection lazily and only once; it is not opened here.
		/// </summary>
		public void Connect()
		{
			if(this.connection == null)
				this.connection = new SqlConnection(connectString);
		}


		public static SqlConnection GetSqlConnection()
		{
			return new SqlConnection(GetConnectionString());
		}

		public static SqlConnection GetSqlConnection(string ConnectionString)
		{
			return new SqlConnection(ConnectionString);
		}

		/// <summary>
		/// Rereads configuration on every call, so each static query helper picks up the current
		/// setting; any failure is rethrown as a plain Exception carrying only the message.
		/// </summary>
		public static string GetConnectionString()
		{

			try
			{
				config = (IDictionary)ConfigurationSettings.GetConfig("FennodexConfiguration/DBConnection");
				return DecryptPassword((string)config["ConnectionString"]);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}


		/// <summary>
		/// Returns the text between "pwd=" and the next semicolon, matched case-sensitively: for
		/// "server=x;pwd=abc;" start is 9, end is 16, length is 7, and Substring(13, 3) yields
		/// "abc". Without "pwd=", start is -1 and the search for ";" throws; without a following
		/// semicolon, end is -1 and Substring throws; both surface as a plain Exception.
		/// </summary>
		public static string GetPassword(string ConnectionString)
		{
			try
			{
				// extract password from ConnectionString
				int start = ConnectionString.IndexOf  ("pwd=",0);
				int end = ConnectionString.IndexOf(";",start);
				int	length = end - start;

				return ConnectionString.Substring(start + 4,length - 4);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}

		}

		/// <summary>
		/// Leaves a password already wrapped in square brackets untouched; otherwise it replaces
		/// the password with its DataEncoder encoding wrapped in brackets, the form DecryptPassword
		/// recognises.
		/// </summary>
		public static string EncryptPassword(string ConnectionString)
		{
			DataEncoder encoder = new DataEncoder();
			string OldPassword = ApplicationConnection.GetPassword(ConnectionString);

			if (OldPassword.StartsWith("[") && OldPassword.EndsWith("]"))
			{
				if (OldPassword == string.Empty)
				{
					throw new Exception("Password is empty: " + OldPassword);
				}
				else
				{
					return ConnectionString;
				}
			}
			else
			{
				// String.Replace swaps every occurrence of the password text in the whole connect
				// string, not only the pwd= value.
				return ConnectionString.Replace(OldPassword,"[" + encoder.EncodeString(OldPassword) + "]");
			}
		}

		/// <summary>
		/// Inverse of EncryptPassword: a password not wrapped in brackets is treated as plain text
		/// and the string is returned unchanged, while a bracketed one has its brackets stripped
		/// and the inner text decoded. An empty connect string throws before any parsing.
		/// </summary>
		public static string DecryptPassword(string ConnectionString)
		{
			if (ConnectionString == string.Empty)
			{
				throw new Exception("Connection string is empty");
			}
			
			DataEncoder encoder = new DataEncoder();
			string EncyptedPassword = ApplicationConnection.GetPassword(ConnectionString);

			// is already decrypted
			if (!EncyptedPassword.StartsWith("[") || !EncyptedPassword.EndsWith("]"))
			{
				return ConnectionString;
			}

			if (EncyptedPassword == string.Empty)
			{
				throw new Exception("Password is empty: " + EncyptedPassword);
			}

			// For pwd=[X], the inner X is decoded and the whole bracketed token, brackets
			// included, is replaced by the result.
			return ConnectionString.Replace(EncyptedPassword,encoder.DecodeString(EncyptedPassword.Substring(1,EncyptedPassword.Length - 2)));

		}

		/// <summary>
		/// The adapter opens and closes its own connection; the result table is named TableName,
		/// and any failure is rethrown as a plain Exception with only the message.
		/// </summary>
		public static System.Data.DataSet ExecuteQuery(string sqlCommand, string TableName) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				myDataAdapter = new SqlDataAdapter(sqlCommand, ApplicationConnection.GetConnectionString());
				myDataSet = new DataSet();
				myDataAdapter.Fill(myDataSet, TableName);
				myDataAdapter.Dispose();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
			return myDataSet;

		}

		/// <summary>
		/// Same as ExecuteQuery but lets the select run up to 300 seconds instead of the provider
		/// default.
		/// </summary>
		public static DataSet ExecuteQueryTimeout(string sqlCommand, string TableName) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				myDataAdapter = new SqlDataAdapter(sqlCommand, ApplicationConnection.GetConnectionString());
				myDataSet = new DataSet();
				myDataAdapter.SelectCommand.CommandTimeout=300;	//five minutes
				myDataAdapter.Fill(myDataSet, TableName);
				myDataAdapter.Dispose();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
			return myDataSet;
		}

		/// <summary>
		/// Retries only when the first Fill leaves the DataSet with no tables. It waits one second
		/// between attempts and makes at most RetryCount - 1 more, so RetryCount 3 means up to
		/// three fills in all and RetryCount 1 or less means a single fill. A result holding an
		/// empty table counts as success.
		/// </summary>
		public static DataSet ExecuteQueryRetry(string sqlCommand, string TableName, int RetryCount)
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;
			Thread	myThread=Thread.CurrentThread;
			int		i=0;

			try
			{
				string		myConnectionString;
				SqlConnection myConnection;

				myConnectionString=ApplicationConnection.GetConnectionString();
				myConnection = new SqlConnection(myConnectionString);
				myDataAdapter = new SqlDataAdapter();
				myDataAdapter.SelectCommand = new SqlCommand(sqlCommand,myConnection);
				myDataSet = new DataSet();
				i=myDataAdapter.Fill(myDataSet, TableName);

				if (myDataSet.Tables.Count==0)
				{
					for (int l=0;l<(RetryCount-1);l++)
					{
						System.Threading.Thread.Sleep(1000);
						myDataSet.Clear();
						myDataAdapter.Fill(myDataSet, TableName);
						if (myDataSet.Tables.Count>0)
						{
							break;
						}
					}
				}

				myDataAdapter.Dispose();
				myConnection.Dispose();
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
			return myDataSet;
		}

		/// <summary>
		/// Runs cmd on a new connection and returns one entry per row, keyed "1", "2", and so on,
		/// each holding the row's values keyed "Column1", "Column2", and so on by ordinal position.
		/// Any failure closes the connection and is wrapped with a fixed message, keeping the
		/// original as InnerException.
		/// </summary>
		public static NameObjectCollection ExecuteReader(SqlCommand cmd)
		{
			NameObjectCollection returnHash= new NameObjectCollection();
			object   colvalue=new object();

			int colcount=0;
			int rwcount=0; 
			string ApplConnString=ApplicationConnection.GetConnectionString();
			SqlConnection ApplConn= new SqlConnection(ApplConnString);

			try
			{
				ApplConn=new SqlConnection(ApplConnString);
				ApplConn.Open();
	
				cmd.Connection = ApplConn;
				SqlDataReader dr=cmd.ExecuteReader();
				if (dr==null)
					throw new Exception("Unable to populate reader obj");

				cmd.Dispose();
	
				while (dr.Read()) 
				{
				
					NameObjectCollection row = new NameObjectCollection();
					// Reads columns by index until the indexer throws past the last one; any
					// exception here ends the row. A row with three columns yields Column1 to
					// Column3, and colcount is reset for the next row.
					while (true)
					{
						try
						{
							colvalue = dr[colcount];
							// Incremented before the key is built, so names are 1-based while
							// reader ordinals are 0-based.
							colcount++;
							row.Add("Column" + colcount.ToString(), colvalue);
						}
						catch(Exception)
						{
							break;
						}
					}

					colcount=0;
					rwcount++;

					returnHash.Add(rwcount.ToString(), row);
				}
				dr.Close();
				ApplConn.Dispose();
				return returnHash;
			}
			catch (Exception e)
			{
				if (ApplConn.State==ConnectionState.Open)
					ApplConn.Close();
				throw new Exception("Unable to populate reader obj or server is too busy.", e);
			}

		}


		/// <summary>
		/// Fill error handler: overflow errors are skipped and filling continues, while any other
		/// error is rethrown with " FillError - (1008.0)" appended.
		/// </summary>
		protected static void FillError(object sender, FillErrorEventArgs args)
		{
			if (args.Errors.GetType() == typeof(OverflowException))
				// we dont really care....
				// set Continue to true to keep processing errors
				args.Continue = true; 
			else
				throw new Exception(args.Errors.Message + " FillError - (1008.0)");
		}

		/// <summary>
		/// Success receives the number of rows Fill added; unlike the overload without it, the
		/// original exception is rethrown as is.
		/// </summary>
		public static System.Data.DataSet ExecuteQuery(string sqlCommand, string TableName, out int Success) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				myDataAdapter = new SqlDataAdapter(sqlCommand, ApplicationConnection.GetConnectionString());
				myDataSet = new DataSet();
				Success=myDataAdapter.Fill(myDataSet, TableName);
				myDataAdapter.Dispose();
			}
			catch (Exception e)
			{
				throw e;
			}
			return myDataSet;

		}

		/// <summary>
		/// Replaces any connection already set on sqlCommand with a new one from configuration.
		/// Only SqlException is caught and rethrown; other exceptions pass through unchanged.
		/// </summary>
		public static System.Data.DataSet ExecuteQuery(System.Data.SqlClient.SqlCommand sqlCommand, string TableName, out int Success) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				sqlCommand.Connection = new SqlConnection(ApplicationConnection.GetConnectionString());
				myDataAdapter = new SqlDataAdapter(sqlCommand);
				myDataSet = new DataSet();
				Success = myDataAdapter.Fill(myDataSet, TableName);
				myDataAdapter.Dispose();
			}
			catch (SqlException e)
			{
				throw e;
			}
			return myDataSet;

		}

		/// <summary>
		/// Like the overload above, but the row count goes to the static Success field instead of
		/// an out parameter.
		/// </summary>
		public static System.Data.DataSet ExecuteQuery(System.Data.SqlClient.SqlCommand sqlCommand, string TableName) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				sqlCommand.Connection = new SqlConnection(ApplicationConnection.GetConnectionString());
				myDataAdapter = new SqlDataAdapter(sqlCommand);
				myDataSet = new DataSet();
				Success = myDataAdapter.Fill(myDataSet, TableName);
				myDataAdapter.Dispose();
			}
			catch (SqlException e)
			{
				throw e;
			}
			return myDataSet;
		}

		/// <summary>
		/// Opens the connection explicitly and closes it in finally even when the command fails;
		/// the affected-row count is stored in Success and then returned.
		/// </summary>
		public static int ExecuteNonQuery(string sqlCommand) 
		{ 
			try
			{
				SqlCommand myDataCommand = new SqlCommand(sqlCommand, new SqlConnection(ApplicationConnection.GetConnectionString()));
				myDataCommand.Connection.Open();
				try
				{
					Success = myDataCommand.ExecuteNonQuery();
				}
				finally
				{
					myDataCommand.Connection.Close();
				}
			}
			catch(SqlException e){
				throw e;
			}
			return Success;
		}

		/// <summary>
		/// Runs StoredProc as a stored procedure with one parameter; sqlParam is added directly, so
		/// it must not already belong to another command's parameter collection.
		/// </summary>
		public static int ExecuteNonQuery(string StoredProc, SqlParameter sqlParam) 
		{ 
			try
			{
				SqlCommand myDataCommand = new SqlCommand(StoredProc);
				myDataCommand.CommandType = CommandType.StoredProcedure;
				myDataCommand.Connection = new SqlConnection(ApplicationConnection.GetConnectionString());
				myDataCommand.Parameters.Add(sqlParam);
				myDataCommand.Connection.Open();
				try
				{
					return myDataCommand.ExecuteNonQuery();
				}
				finally
				{
					myDataCommand.Connection.Close();
				}
			}
			catch(SqlException e){
				throw e;
			}
		}

		public static int ExecuteNonQuery(string StoredProc, SqlParameterCollection sqlParams) 
		{ 
			try
			{
				SqlCommand myDataCommand = new SqlCommand(StoredProc);
				myDataCommand.CommandType = CommandType.StoredProcedure;
				myDataCommand.Connection = new SqlConnection(ApplicationConnection.GetConnectionString());
				// Each parameter is cloned because a SqlParameter can sit in only one
				// SqlParameterCollection at a time, and the originals stay in sqlParams.
				foreach(SqlParameter p in sqlParams)
					myDataCommand.Parameters.Add(((ICloneable)p).Clone());
				myDataCommand.Connection.Open();
				try
				{
					return myDataCommand.ExecuteNonQuery();
				}
				finally
				{
					myDataCommand.Connection.Close();
				}
			}
			catch(SqlException e){
				throw e;
			}
		}

		/// <summary>
		/// Fill without a table name names the tables Table, Table1 and so on; only the schema of
		/// the result is returned, as XSD text.
		/// </summary>
		public static string ReturnXmlSchema(string SqlCommand) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				myDataAdapter = new SqlDataAdapter(SqlCommand, ApplicationConnection.GetConnectionString());
				myDataSet = new DataSet();
				myDataAdapter.Fill(myDataSet);
				myDataAdapter.Dispose();
			}
			catch (Exception e)
			{
				throw e;
			}
			return myDataSet.GetXmlSchema();

		}

		/// <summary>
		/// Returns the filled rows as the DataSet's XML text, without the schema.
		/// </summary>
		public static string ReturnXmlData(string SqlCommand) 
		{
			SqlDataAdapter myDataAdapter;
			DataSet myDataSet;

			try 
			{
				myDataAdapter = new SqlDataAdapter(SqlCommand, ApplicationConnection.GetConnectionString());
				myDataSet = new DataSet();
				myDataAdapter.Fill(myDataSet);
				myDataAdapter.Dispose();
			}
			catch (Exception e)
			{
				throw e;
			}
			return myDataSet.GetXml();

		}

		/// <summary>
		/// Copies rows StartAt through EndAt inclusive into a new table named sc.TableName with the
		/// same column names and types, stopping once MaxRecords rows are copied. With StartAt 0,
		/// EndAt 10 and MaxRecords 5, rows 0 to 4 are copied, the check at i = 5 sets AtEnd to
		/// false, and Count ends at 5. With the defaults (0, 10, 9999), all 11 rows are copied and
		/// AtEnd stays true. An EndAt past the last row makes Rows[i] throw.
		/// </summary>
		private static DataSet PageDataSet(DataSet dsCommand, string TableName, SelectCriteria sc) 
		{
			// Return a DataSet based on the SelectCriteria
			DataTable dt = new DataTable(sc.TableName);
			foreach (DataColumn col in dsCommand.Tables[TableName].Columns) dt.Columns.Add(col.ColumnName, col.DataType);

			sc.Count = 0;
			sc.AtEnd = true;

			for (int i = sc.StartAt; i < sc.EndAt+1; i++)
			{
				// The check runs before each copy, so when the range holds exactly MaxRecords rows
				// the loop ends normally and AtEnd stays true.
				if (sc.Count == sc.MaxRecords)
				{
					sc.AtEnd = false;
					break;
				}

				sc.Count = sc.Count+1;
				dt.ImportRow(dsCommand.Tables[TableName].Rows[i]);
			}

			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			return ds;
		}

		/// <summary>
		/// Same paging as the overload above, taken from the first table of dsCommand.
		/// </summary>
		private static DataSet PageDataSet(DataSet dsCommand, SelectCriteria sc) 
		{
			// Return a DataSet based on the SelectCriteria
			DataTable dt = new DataTable(sc.TableName);
			foreach (DataColumn col in dsCommand.Tables[0].Columns) dt.Columns.Add(col.ColumnName, col.DataType);

			sc.Count = 0;
			sc.AtEnd = true;

			for (int i = sc.StartAt; i < sc.EndAt+1; i++)
			{
				if (sc.Count == sc.MaxRecords)
				{
					sc.AtEnd = false;
					break;
				}

				sc.Count = sc.Count+1;
				dt.ImportRow(dsCommand.Tables[0].Rows[i]);
			}

			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			return ds;
		}

		/// <summary>
		/// Runs Command through ExecuteQuery into a table named QueryResult, then pages its first
		/// table as the overloads above do; the whole result is fetched before the window is cut.
		/// </summary>
		private static DataSet PageDataSet(string Command, SelectCriteria sc) 
		{
			// Return a DataSet based on the SelectCriteria
			DataTable dt = new DataTable(sc.TableName);

			sc.Count = 0;
			sc.AtEnd = true;

			DataSet dsCommand = ApplicationConnection.ExecuteQuery(Command, "QueryResult");
			foreach (DataColumn col in dsCommand.Tables[0].Columns) dt.Columns.Add(col.ColumnName, col.DataType);

			for (int i = sc.StartAt; i < sc.EndAt+1; i++)
			{
				if (sc.Count == sc.MaxRecords)
				{
					sc.AtEnd = false;
					break;
				}

				sc.Count = sc.Count+1;
				dt.ImportRow(dsCommand.Tables[0].Rows[i]);
			}

			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			return ds;
		}

		public static XmlDocument GetXmlDivisionList(string Auth_User)
		{
			XmlDocument myXmlDocument;
		
			using (SqlConnection myConnection = new SqlConnection(GetConnectionString()))
			{
				try 
				{
					SqlCommand myCommand = new SqlCommand("VtkDivisionList");
					myCommand.CommandType = CommandType.StoredProcedure;

					SqlParameter myLoginNameParm = new SqlParameter("@NtUserName", SqlDbType.VarChar);
					myLoginNameParm.Direction = ParameterDirection.Input;
					myLoginNameParm.Value = Auth_User;
					myCommand.Parameters.Add(myLoginNameParm);

					myConnection.Open();
					myCommand.Connection = myConnection;
					myXmlDocument = new XmlDocument();
					myXmlDocument.Load(myCommand.ExecuteXmlReader());
					myConnection.Close();
				}
				catch(Exception e)
				{
					throw e;
				}
				return myXmlDocument;
			}
		}
	}
}
