using System;

using System.Data;

using System.Data.SqlClient;

using System.Collections.Specialized;



namespace Welneria.Fennodex.Utility {

 /// <summary>

 /// provides the basic services to execute sql statements.

 /// </summary>

 public class WelneriaConnection {

  private SqlCommand m_SqlCommand;



  public WelneriaConnection() {

   InitializeComponent();

  }



  public WelneriaConnection(string strConnection) {

   InitializeComponent();	

   m_SqlCommand.Connection.ConnectionString = strConnection;

  }

 

  /// <summary>
  /// Commands default to StoredProcedure until an overload that takes a CommandType changes it.
  /// That setting then persists for later calls.
  /// </summary>
  private void InitializeComponent() {

   m_SqlCommand = new System.Data.SqlClient.SqlCommand();

   m_SqlCommand.Connection = new System.Data.SqlClient.SqlConnection();

   m_SqlCommand.CommandType = CommandType.StoredProcedure;

  }



  public SqlConnection Connection {

   get { return Command.Connection; }

  }



  public SqlCommand Command {

   get { return m_SqlCommand; }

  }



  /// <summary>
  /// Column 0 of every row is appended in order, so a result split over several rows is joined into
  /// one string. Any value already passed in is kept as a prefix.
  /// </summary>
  public void ExecuteSql(ref string xmlReturnValue) {

   SqlDataReader dataReader = null;



   try {

    ExecuteSql(ref dataReader);

    while(dataReader.Read()) {

     //Note: The addition of a large object

     //segment of XML causes large duration times here.

     xmlReturnValue= xmlReturnValue + dataReader.GetString(0);

    }

   }

   catch(Exception Ex) {

    throw Ex;

   }

   finally {

    // Runs on success and on failure, so this overload always leaves the reader and the connection
    // closed.
    if (dataReader != null && !dataReader.IsClosed ) {

     dataReader.Close();

    }

    if (Connection.State == ConnectionState.Open) {

     Connection.Close();

    }

   }

  }



  public void ExecuteSql(ref string xmlReturnValue, string sqlQuery) {

   Command.CommandText = sqlQuery;

   ExecuteSql(ref xmlReturnValue);

  }



  public void ExecuteSql(ref string xmlReturnValue, string sqlQuery, CommandType commandType) {

   Command.CommandType = commandType;

   ExecuteSql(ref xmlReturnValue, sqlQuery);

  }




  public void ExecuteSql(ref SqlDataReader dataReader) {

   if (Command.CommandText.Length <= 0) {

    throw new System.InvalidOperationException("ExecuteSQL requires a sql query string to execute");

   }



   try {

    // On success the connection stays open for the reader. Closing the reader does not close it,
    // so the caller must close the connection as well.
    Connection.Open();

    dataReader = Command.ExecuteReader();

   }

   catch(Exception Ex) {

    if (Connection.State == ConnectionState.Open) {

     Connection.Close();

    }

    throw Ex;

   }

 

  }



  public void ExecuteSql(ref SqlDataReader dataReader, string sqlQuery) {

   Command.CommandText = sqlQuery;

   ExecuteSql(ref dataReader);

  }

 


  public void ExecuteSql(ref SqlDataReader dataReader, string sqlQuery, CommandType commandType) {

   Command.CommandType = commandType;

   ExecuteSql(ref dataReader, sqlQuery);

  }

 

  public void AddCommandParameter( string name, int size, string value, SqlDbType dataType ) {

   // Parameters accumulate on the shared command across calls. A repeated name adds a second
   // parameter, and the indexer returns the first one.
   Command.Parameters.Add(new SqlParameter(name, dataType, size));

   // An empty string is sent as NULL. A null value throws here.
   if (value.Length == 0) {

    Command.Parameters[name].Value = DBNull.Value;

   }

   else {

    Command.Parameters[name].Value = value;

   }

  }

 

  public void AddCommandParameter( string name, int iValue, SqlDbType dataType ) {

   Command.Parameters.Add(new SqlParameter(name, dataType));

   // Any negative value is sent as NULL, so negative numbers cannot be passed through this
   // overload.
   if (iValue < 0) {

    Command.Parameters[name].Value = DBNull.Value;

   }

   else {

    Command.Parameters[name].Value = iValue;

   }

  }



  public void AddCommandParameter( string name, bool bValue , SqlDbType dataType ) {

   Command.Parameters.Add(new SqlParameter(name, dataType));

   Command.Parameters[name].Value = bValue;

  }



  //For connection strings with an embedded = in the value of the name (AttachDBFileName & Password)

  // We build an array that contains the name of the value (i.e. Connection Timeout) and its value.

  //We return the array for use in other methods within this class

		//We assume that the connection string passed s always in the format:

		//	ConnectionName=Value;ConnectionName=Value;ConnectionName=Value;ConnectionName=Value;ConnectionName=Value;

		//	Name=Value...;Name=Value.

  public static string[] GetConnectionStringAsArray(string connectionString )

  {

   string tempValue="";

   int iPasswordStart;

   int iPasswordEnd =-1;

   connectionString = connectionString.TrimEnd(';');

   iPasswordStart = connectionString.IndexOf("Password=[");

   if (iPasswordStart >= 0) 

    iPasswordEnd = connectionString.IndexOf("]", iPasswordStart);

   if( iPasswordEnd > 0 )

   {

    // A bracketed password may contain ';' or '=', so it is swapped for a placeholder before
    // splitting. "Server=a;Password=[x=y]" splits as Server, a, Password, bogus, and "[x=y]",
    // brackets included, is then put back.
    iPasswordStart = iPasswordStart + 9;

    tempValue = connectionString.Substring(iPasswordStart, iPasswordEnd - iPasswordStart+1);

    connectionString = connectionString.Replace(tempValue,"bogus");		

   }



   char[] separatorArray= { ';', '=' };



   string[] parameters = connectionString.Split((char[]) separatorArray);

   // Assumes strict name/value alternation. A stray ';' or '=' outside the brackets shifts every
   // later pair.
   for (int i=0; tempValue != "" && i<parameters.Length; i+=2)

    if (parameters[i] == "Password")

   {

    parameters[i+1] = tempValue;

    tempValue="";

   }

   return parameters;

  }


  //Get connection string as string dictionary

  //We update the dictionary based on the value returned from the GetConnectionStringAsArray method

  public static StringDictionary GetConnectionStringAsDictionary(string connectionString) 

  {

   StringDictionary dictionaryConnection = new StringDictionary();

   string[] parameters = GetConnectionStringAsArray(connectionString);



   for (int i=0; i<parameters.Length; i+=2)

   {

    // StringDictionary stores keys in lower case. A repeated key throws, and an odd element count
    // runs past the end of the array.
    dictionaryConnection.Add(parameters[i], parameters[i+1]);

   }

   return dictionaryConnection;

  }



  //Convert the valus in a dictionary back to a connection string

 

  public static string GetConnectionStringFromDictionary(StringDictionary theDictionary)

  {

   string connectionString="";



   if( theDictionary.Count > 0 )

   {

    // Keys come back lower-cased, in no defined order.
    foreach(string theKey in theDictionary.Keys )

     connectionString += theKey + "=" + theDictionary[theKey] +  ";";

    connectionString= connectionString.Remove(connectionString.Length - 1,1);

   }

   return connectionString;



  }

 }

}
