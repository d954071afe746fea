/*
 * Runs the spI_VtkAffiliatedOrganizations stored procedure using a parameters object of the same
 * name, which carries the Id, StationFK, OrganizationFK and Ver values in, and carries the return
 * value, the Id and any error back. Execute calls the private steps in a fixed order, and each
 * step reports failure by storing the exception on the parameters object and returning false
 * rather than throwing. errorSource is advanced before each step, so it names the stage where a
 * call stopped.
 */
using System;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  //===========================================================================
  // This class is generated as part of a set, for accessing SQL Server
  // stored procedures via .NET (C#). The classes are designed to avoid the 
  // hard-coding/building of SQL strings & commands to open & execute schemes,
  // in line code, and configuration files - and instead, implements a dynamic
  // opening of connections and mapping on a dataset of system objects to the 
  // SQL Server (apparently an undocumentated approach inherently supported by
  // .NET?) to dynamically align stored procedures and connections.
  //===========================================================================
  public class spI_VtkAffiliatedOrganizations
    : System.IDisposable
  {
    /// <summary>
    /// Second choice of connection string, after a non-empty Parameters.ConnectionString; if it is
    /// also "", GetConnectionStringFromRegistry supplies the string.
    /// </summary>
    private string ConnectionString = "";
    
    //-----------------------------------------------------------------------
    // On disposal of this object.
    //-----------------------------------------------------------------------
    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    //-----------------------------------------------------------------------
    // Disposal of external references used by this object.
    //-----------------------------------------------------------------------
    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
      }
    }

    //-----------------------------------------------------------------------
    // Destructor
    //-----------------------------------------------------------------------
    protected void Finalize()
    {
      Dispose(false);
    }


    //---------------------------------------------------------------------
    // This code produces an instance of SqlConnection and SqlCommand
    //---------------------------------------------------------------------
    private bool InitializeConnection(
        ref Parameters.spI_VtkAffiliatedOrganizations Parameters,
        out System.Data.SqlClient.SqlConnection SqlConnection,
        out System.Data.SqlClient.SqlCommand SqlCommand)
    
    {

      try
      {
        // When the caller supplies a connection, no connection string is read at all, and the
        // caller remains responsible for opening and closing that connection.
        if (Parameters.SqlConnection == null)
        {

          String cs;
          if(String.IsNullOrEmpty(Parameters.ConnectionString))
            if(this.ConnectionString == "")
              cs = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry(); 
            else
              cs = this.ConnectionString;
          else
            cs = Parameters.ConnectionString;

          // Thrown while errorSource is still Err1_ConnectionInitialization, so an empty string is
          // reported at that stage rather than as an opening failure.
          if(cs == "")
            throw new ArgumentException("The connection string cannot be empty.","ConnectionString");
          
          // Set just before the connection is built, so a bad connection string or an unreachable
          // server is reported as Err3_ConnectionOpening.
          Parameters.errorSource = 
              ErrorSourceEnum.Err3_ConnectionOpening;

          SqlConnection = 
              new System.Data.SqlClient.SqlConnection(cs);
          
          SqlConnection.Open();
          
          SqlCommand = SqlConnection.CreateCommand();
        }
        else
        {
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }
        
        // Attaching the caller's transaction lets this insert join the caller's other work on the
        // same connection; when none is set, the value is null.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        // Timeout in seconds, always positive, because the parameters class setter replaces zero
        // or negative values with 30.
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        
        SqlCommand.CommandType = 
            System.Data.CommandType.StoredProcedure;
        
        SqlCommand.CommandText = "spI_VtkAffiliatedOrganizations";
        
        return true;
      }
      catch (System.Data.SqlClient.SqlException e)
      {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.sqlException = e;
        return false;
      }
      catch (System.Exception e)
      {
        // Both out values are nulled so Execute returns before touching a command; the exception
        // goes to otherException, or to sqlException above for SQL errors.
        SqlConnection = null;
        SqlCommand = null;
        Parameters.otherException = e;
        return false;
      }

    }


    //---------------------------------------------------------------------
    // Parameter association to sql query.
    //---------------------------------------------------------------------
    private bool DeclareParameters(
        ref Parameters.spI_VtkAffiliatedOrganizations Parameters,
        ref System.Data.SqlClient.SqlCommand SqlCommand)
    {
      
      try
      {
        System.Data.SqlClient.SqlParameter p;
        
        p = new System.Data.SqlClient.SqlParameter(
            "@RETURN_VALUE",
            System.Data.SqlDbType.Int,
            4);
        p.Direction = 
            System.Data.ParameterDirection.ReturnValue;
        p.IsNullable = true;
        p.Value = System.DBNull.Value;
        SqlCommand.Parameters.Add(p);
        
// InputOutput: a set _Id is sent in, a null _Id is sent as SQL NULL, and in both cases
// RetrieveParameters replaces _Id with the value the procedure leaves in @Id.
p = new System.Data.SqlClient.SqlParameter(
         "@Id",
         System.Data.SqlDbType.Int,
         4);
p.SourceColumn = "Id";
p.Direction = 
         System.Data.ParameterDirection.InputOutput;
if (Parameters._Id != null)
          p.Value = Parameters._Id;
else
{
          p.IsNullable = true;
          p.Value = System.DBNull.Value;
}
SqlCommand.Parameters.Add(p);

        
// Each foreign key input is sent as DBNull when its property is null and otherwise passed through
// unchanged for SqlClient to convert to Int when the command runs.
p = new System.Data.SqlClient.SqlParameter(
         "@StationFK",
         System.Data.SqlDbType.Int,
         4);
p.SourceColumn = "StationFK";
p.Direction = 
         System.Data.ParameterDirection.Input;
if (Parameters._StationFK != null)
          p.Value = Parameters._StationFK;
else
{
          p.IsNullable = true;
          p.Value = System.DBNull.Value;
}
SqlCommand.Parameters.Add(p);

        
p = new System.Data.SqlClient.SqlParameter(
         "@OrganizationFK",
         System.Data.SqlDbType.Int,
         4);
p.SourceColumn = "OrganizationFK";
p.Direction = 
         System.Data.ParameterDirection.Input;
if (Parameters._OrganizationFK != null)
          p.Value = Parameters._OrganizationFK;
else
{
          p.IsNullable = true;
          p.Value = System.DBNull.Value;
}
SqlCommand.Parameters.Add(p);

        
p = new System.Data.SqlClient.SqlParameter(
         "@Ver",
         System.Data.SqlDbType.Int,
         4);
p.SourceColumn = "Ver";
p.Direction = 
         System.Data.ParameterDirection.Input;
if (Parameters._Ver != null)
          p.Value = Parameters._Ver;
else
{
          p.IsNullable = true;
          p.Value = System.DBNull.Value;
}
SqlCommand.Parameters.Add(p);

        
        return true;
      }
      catch (System.Data.SqlClient.SqlException e)
      {
        Parameters.sqlException = e;
        return false;
      }
      catch (System.Exception e)
      {
        Parameters.otherException = e;
        return false;
      }

    }


    //---------------------------------------------------------------------
    // Retrieving data from output parameters. Needed, since the stored 
    // procedure may change data for parameters, and pass it back.
    //---------------------------------------------------------------------
    private bool RetrieveParameters(
        ref Parameters.spI_VtkAffiliatedOrganizations Parameters,
        ref System.Data.SqlClient.SqlCommand SqlCommand)
    {
      
      try
      {
        // The return status and @Id are read by name from the command's collection, which
        // DeclareParameters filled; a DBNull value in either is stored as null.
        if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else
          Parameters.setRETURN_VALUE(null);
          
        // After a successful call _Id always holds the procedure's @Id output, so a value set
        // before the call is replaced, or cleared if the output is NULL.
        if (SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
          Parameters._Id = SqlCommand.Parameters["@Id"].Value;
        else
          Parameters._Id = null;

        return true;
      }
      catch (System.Data.SqlClient.SqlException e)
      {
        Parameters.sqlException = e;
        return false;
      }
      catch (System.Exception e)
      {
        Parameters.otherException = e;
        return false;
      }

    }


    //---------------------------------------------------------------------
    // Runs the stored procedure with the parameters object passed in, and
    // hands the output parameters back through it - no dataset return.
    //---------------------------------------------------------------------
    public bool Execute(ref Parameters.spI_VtkAffiliatedOrganizations Parameters)
    {
      System.Data.SqlClient.SqlConnection sqlConnection = null;
      System.Data.SqlClient.SqlCommand sqlCommand = null;
      bool bOk = false;
      // Stored exceptions from an earlier call stay in place until Reset is called on the
      // parameters object, so check ErrorSource and the return value before reading them.
      try
      {
        Parameters.errorSource = 
            ErrorSourceEnum.Err1_ConnectionInitialization;

        bOk = InitializeConnection(
            ref Parameters,
            out sqlConnection,
            out sqlCommand);

        if(!bOk)
          return false;

        Parameters.errorSource = 
            ErrorSourceEnum.Err2_ParametersSetting;

        bOk = DeclareParameters(
            ref Parameters,
            ref sqlCommand);

        if(!bOk)
          return false;

        Parameters.errorSource = 
            ErrorSourceEnum.Err4_QueryExecution;

        sqlCommand.ExecuteNonQuery();

        Parameters.errorSource = 
            ErrorSourceEnum.Err5_ParametersRetrieval;

        bOk = RetrieveParameters(
            ref Parameters,
            ref sqlCommand);
      }
      catch (System.Data.SqlClient.SqlException e)
      {
        // Keeps the stage already in errorSource, so a SqlException from ExecuteNonQuery reads as
        // Err4_QueryExecution.
        Parameters.sqlException = e;
        bOk = false;
      }
      catch (System.Exception e)
      {
        // Non-SQL exceptions caught here are relabelled Err6_Other, replacing the stage that was
        // recorded.
        Parameters.otherException = e;
        bOk = false;
        Parameters.errorSource = 
            ErrorSourceEnum.Err6_Other;
      }
      finally
      {
        if(sqlCommand != null)
          sqlCommand.Dispose();

        // Closing depends on two things: this call opened the connection, and the parameters
        // object has no SqlTransaction; otherwise the connection is left as it is.
        if(Parameters.SqlTransaction == null)
          if((sqlConnection != null) && 
            sqlConnection.State == System.Data.ConnectionState.Open)
              sqlConnection.Close();

        // errorSource returns to Err0_NoError only when every step succeeded, including
        // RetrieveParameters.
        if(bOk)
          Parameters.errorSource = 
              ErrorSourceEnum.Err0_NoError;
      }

      return bOk;
    }

  }
}
