/*
 * Builds a SQL connection from a configuration node and decodes a bracketed password inside its
 * connection string. It can also test the connection by querying the server version.
 */
using System;

using System.Xml;



namespace Welneria.Fennodex.Utility {



 /// <summary>

 ///   This object instantiates a SQL Connection built from information 

 ///   provided by the XmlNode. Processing takes place within the framework

 ///   of the AppConfiguration object. AppConfigurations are used to store generic 

 ///   configuration settings for a application framework. 

 /// </summary>       

 public class DBConnection: WelneriaConnection {

  

  private string dbConnectionName;

  

  private void InitializeComponent() {

  }



  public DBConnection()  {

  }



  public DBConnection(System.Xml.XmlNode DBConnectionNode)  {

   XmlAttributeCollection attributeCollection = DBConnectionNode.Attributes;

   if(attributeCollection.GetNamedItem("DBConnectionName") != null)

    dbConnectionName = attributeCollection.GetNamedItem("DBConnectionName").Value;

   if(attributeCollection.GetNamedItem("ConnectionString") != null) 

   {

    string passwordKeyWord = "Password=";

    string connectionString = attributeCollection.GetNamedItem("ConnectionString").Value;

    string password;

    // Only the first, case-sensitive "Password=" is handled, and its value runs to the next
    // semicolon or to the end of the string. For "Server=s;Password=[x];Db=d" the value is "[x]",
    // which is decoded and spliced back between "Password=" and ";Db=d".
    int passwordLocation = connectionString.IndexOf(passwordKeyWord);

    if (passwordLocation >= 0) 

    {

     passwordLocation += passwordKeyWord.Length;

     int semiColonLocation = connectionString.IndexOf(";", passwordLocation);

     if (semiColonLocation < 0) 

      semiColonLocation = connectionString.Length;

     password = connectionString.Substring(passwordLocation, semiColonLocation -passwordLocation);

     if (password.StartsWith("[") && password.EndsWith("]")) 

     {

      DataEncoder de = new DataEncoder();

      password = de.DecodeString(password.Substring(1,password.Length - 2));

     }

     connectionString = connectionString.Substring(0,passwordLocation) + password + 

      connectionString.Substring(semiColonLocation);

    }

    base.Connection.ConnectionString = connectionString; 

   }

  }

 



  public bool IsValid(out string Output) 

  {

   bool IsValid = false;

   try 

   {

    string returnValue = "";

    Command.CommandType = System.Data.CommandType.Text;

    // ExecuteSql opens the connection, joins the first column of every row and closes the
    // connection again, so each check is a full round trip.
    base.ExecuteSql(ref returnValue, "select @@Version", System.Data.CommandType.Text);

    Output = "Version of SQL Server: " + returnValue;

    IsValid = true; 

   }

   catch ( Exception Ex ) {

    // Any failure returns false with the exception type and message, as in
    // "[System.Data.SqlClient.SqlException] - ...".
    Output = "[" + Ex.GetType().ToString() + "] - " + Ex.Message;

   }

   return IsValid;

  }

 }

}
