/*
 * Executes the spI_VtkVolunteerContactInformation stored procedure with the values held in a
 * Parameters.spI_VtkVolunteerContactInformation object, passed by reference so results land in the
 * same object. Execute moves through connection setup, parameter declaration, ExecuteNonQuery and
 * read-back, writing each stage into the object's errorSource before starting it. Setup either
 * borrows the caller's connection or opens its own from a chosen connection string. Declaration
 * maps every property onto a typed SqlParameter, sending null as SQL NULL. Read-back stores the
 * return value and @Id. Exceptions become a false result, with the exception kept in sqlException
 * or otherException on the parameter object.
 */
using System;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  public class spI_VtkVolunteerContactInformation : System.IDisposable
  {
    /// <summary>
    /// Consulted only when the parameter object's ConnectionString is null or empty; when this is
    /// also empty, Information.GetConnectionStringFromRegistry supplies the string.
    /// </summary>
    private string ConnectionString = "";
    public spI_VtkVolunteerContactInformation()
    {
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Nothing is held between calls, so there is nothing to release.
    /// </summary>
    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
      }

    }

    protected void Finalize()
    {
      Dispose(false);
    }

    /// <summary>
    /// Returns true with a ready command, or false with both outs null and the exception stored on
    /// the parameter object. The out connection is non-null only when it was opened here; Execute
    /// relies on that to decide what to close.
    /// </summary>
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerContactInformation Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
    {
      try
      {
        if (Parameters.SqlConnection == null)
        {
          string connectionString;

          // Example: Parameters.ConnectionString empty and the field empty gives the registry
          // value; a non-empty Parameters.ConnectionString is used as is.
          if (string.IsNullOrEmpty(Parameters.ConnectionString))
            if (ConnectionString == "")
              connectionString = Information.GetConnectionStringFromRegistry();
            else
              connectionString = ConnectionString;
          else
            connectionString = Parameters.ConnectionString;

          // Thrown only to be caught below; errorSource then still reads
          // Err1_ConnectionInitialization.
          if (connectionString == "")
            throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

          // Set before the connection is created so bad strings and failed opens report
          // Err3_ConnectionOpening.
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
          SqlConnection = new System.Data.SqlClient.SqlConnection(connectionString);
          SqlConnection.Open();
          SqlCommand = SqlConnection.CreateCommand();
        }
        else
        {
          // The caller's connection is used as given, so it must already be open for
          // ExecuteNonQuery to succeed.
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }
        // Also applied on the borrowed-connection path, where it must match any transaction
        // pending on that connection.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
        // CommandType.StoredProcedure makes CommandText the procedure name rather than SQL text.
        SqlCommand.CommandText = "spI_VtkVolunteerContactInformation";
        return true;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        // Nulling the outs lets Execute's finally block skip cleanup.
        SqlConnection = null;
        SqlCommand = null;
        Parameters.sqlException = sqlException;
        return false;
      }
      catch (System.Exception otherException)
      {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.otherException = otherException;
        return false;
      }
    }

    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerContactInformation Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
    {
      try
      {
        // ReturnValue direction: the procedure's RETURN integer lands here, and its input value is
        // ignored.
        var Param_RETURN_VALUE = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
        Param_RETURN_VALUE.Direction = System.Data.ParameterDirection.ReturnValue;
        Param_RETURN_VALUE.IsNullable = true;
        Param_RETURN_VALUE.Value = System.DBNull.Value;
        SqlCommand.Parameters.Add(Param_RETURN_VALUE);

        var Param_Id = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
        Param_Id.SourceColumn = "Id";
        // InputOutput: the caller's _Id goes in, and the procedure's @Id comes back for
        // RetrieveParameters.
        Param_Id.Direction = System.Data.ParameterDirection.InputOutput;
        if (Parameters._Id != null)
        {
          Param_Id.Value = Parameters._Id;
        }
        else
        {
          Param_Id.IsNullable = true;
          Param_Id.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_Id);

        // Int parameters receive the object as stored; the conversion to int happens in SqlClient
        // at execution, so a value that cannot convert fails during ExecuteNonQuery.
        var Param_VolunteerFK = new System.Data.SqlClient.SqlParameter("@VolunteerFK", System.Data.SqlDbType.Int, 4);
        Param_VolunteerFK.SourceColumn = "VolunteerFK";
        Param_VolunteerFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._VolunteerFK != null)
        {
          Param_VolunteerFK.Value = Parameters._VolunteerFK;
        }
        else
        {
          Param_VolunteerFK.IsNullable = true;
          Param_VolunteerFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_VolunteerFK);

        // Declared as VarChar of size 35, as is StreetAddress2.
        var Param_StreetAddress1 = new System.Data.SqlClient.SqlParameter("@StreetAddress1", System.Data.SqlDbType.VarChar, 35);
        Param_StreetAddress1.SourceColumn = "StreetAddress1";
        Param_StreetAddress1.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._StreetAddress1 != null)
        {
          Param_StreetAddress1.Value = Parameters._StreetAddress1;
        }
        else
        {
          Param_StreetAddress1.IsNullable = true;
          Param_StreetAddress1.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_StreetAddress1);

        var Param_StreetAddress2 = new System.Data.SqlClient.SqlParameter("@StreetAddress2", System.Data.SqlDbType.VarChar, 35);
        Param_StreetAddress2.SourceColumn = "StreetAddress2";
        Param_StreetAddress2.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._StreetAddress2 != null)
        {
          Param_StreetAddress2.Value = Parameters._StreetAddress2;
        }
        else
        {
          Param_StreetAddress2.IsNullable = true;
          Param_StreetAddress2.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_StreetAddress2);

        // City is declared VarChar 30, as are the three telephone parameters.
        var Param_City = new System.Data.SqlClient.SqlParameter("@City", System.Data.SqlDbType.VarChar, 30);
        Param_City.SourceColumn = "City";
        Param_City.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._City != null)
        {
          Param_City.Value = Parameters._City;
        }
        else
        {
          Param_City.IsNullable = true;
          Param_City.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_City);

        var Param_StateFK = new System.Data.SqlClient.SqlParameter("@StateFK", System.Data.SqlDbType.Int, 4);
        Param_StateFK.SourceColumn = "StateFK";
        Param_StateFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._StateFK != null)
        {
          Param_StateFK.Value = Parameters._StateFK;
        }
        else
        {
          Param_StateFK.IsNullable = true;
          Param_StateFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_StateFK);

        // Declared as VarChar of size 10.
        var Param_ZipCode = new System.Data.SqlClient.SqlParameter("@ZipCode", System.Data.SqlDbType.VarChar, 10);
        Param_ZipCode.SourceColumn = "ZipCode";
        Param_ZipCode.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._ZipCode != null)
        {
          Param_ZipCode.Value = Parameters._ZipCode;
        }
        else
        {
          Param_ZipCode.IsNullable = true;
          Param_ZipCode.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_ZipCode);

        var Param_Telephone = new System.Data.SqlClient.SqlParameter("@Telephone", System.Data.SqlDbType.VarChar, 30);
        Param_Telephone.SourceColumn = "Telephone";
        Param_Telephone.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Telephone != null)
        {
          Param_Telephone.Value = Parameters._Telephone;
        }
        else
        {
          Param_Telephone.IsNullable = true;
          Param_Telephone.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_Telephone);

        var Param_AlternateTelephone = new System.Data.SqlClient.SqlParameter("@AlternateTelephone", System.Data.SqlDbType.VarChar, 30);
        Param_AlternateTelephone.SourceColumn = "AlternateTelephone";
        Param_AlternateTelephone.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._AlternateTelephone != null)
        {
          Param_AlternateTelephone.Value = Parameters._AlternateTelephone;
        }
        else
        {
          Param_AlternateTelephone.IsNullable = true;
          Param_AlternateTelephone.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_AlternateTelephone);

        var Param_AlternateTelephone2 = new System.Data.SqlClient.SqlParameter("@AlternateTelephone2", System.Data.SqlDbType.VarChar, 30);
        Param_AlternateTelephone2.SourceColumn = "AlternateTelephone2";
        Param_AlternateTelephone2.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._AlternateTelephone2 != null)
        {
          Param_AlternateTelephone2.Value = Parameters._AlternateTelephone2;
        }
        else
        {
          Param_AlternateTelephone2.IsNullable = true;
          Param_AlternateTelephone2.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_AlternateTelephone2);

        // Declared as VarChar of size 50, the widest text parameter here.
        var Param_EMailAddress = new System.Data.SqlClient.SqlParameter("@EMailAddress", System.Data.SqlDbType.VarChar, 50);
        Param_EMailAddress.SourceColumn = "EMailAddress";
        Param_EMailAddress.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._EMailAddress != null)
        {
          Param_EMailAddress.Value = Parameters._EMailAddress;
        }
        else
        {
          Param_EMailAddress.IsNullable = true;
          Param_EMailAddress.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_EMailAddress);

        // Passed in only; the value is not read back after execution.
        var Param_Ver = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
        Param_Ver.SourceColumn = "Ver";
        Param_Ver.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Ver != null)
        {
          Param_Ver.Value = Parameters._Ver;
        }
        else
        {
          Param_Ver.IsNullable = true;
          Param_Ver.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_Ver);
        return true;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        Parameters.sqlException = sqlException;
        return false;
      }
      catch (System.Exception otherException)
      {
        Parameters.otherException = otherException;
        return false;
      }
    }

    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerContactInformation Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
    {
      try
      {
        if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else
          Parameters.setRETURN_VALUE(null);
        if (SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
          Parameters._Id = SqlCommand.Parameters["@Id"].Value;
        else
          Parameters._Id = null;
        return true;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        Parameters.sqlException = sqlException;
        return false;
      }
      catch (System.Exception otherException)
      {
        Parameters.otherException = otherException;
        return false;
      }
    }

    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerContactInformation Parameters)
    {
      System.Data.SqlClient.SqlConnection SqlConnection = null;
      System.Data.SqlClient.SqlCommand SqlCommand = null;
      bool retVal = false;
      try
      {
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        retVal = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
        // Returning here still runs finally; with a null command and connection there is nothing
        // to dispose or close.
        if (retVal == false)
          return false;
        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        retVal = DeclareParameters(ref Parameters, ref SqlCommand);
        if (retVal == false)
          return false;
        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        // Any rows the procedure returns are discarded; only the return value and @Id come back.
        SqlCommand.ExecuteNonQuery();
        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        retVal = RetrieveParameters(ref Parameters, ref SqlCommand);
      }
      catch (System.Data.SqlClient.SqlException ex1)
      {
        // errorSource is not changed, so an SQL error during execution still reads
        // Err4_QueryExecution.
        Parameters.sqlException = ex1;
        retVal = false;
      }
      catch (System.Exception ex2)
      {
        Parameters.otherException = ex2;
        retVal = false;
        // Other exception types replace the stage with Err6_Other.
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      }
      finally
      {
        if (SqlCommand != null)
          SqlCommand.Dispose();
        // A supplied transaction keeps a connection opened here open for the caller to commit on;
        // a caller-supplied connection is never closed, because the local variable is null on that
        // path.
        if (Parameters.SqlTransaction == null)
        {
          if (SqlConnection != null)
          {
            if (SqlConnection.State == System.Data.ConnectionState.Open)
              SqlConnection.Close();
          }
        }
        // Only a full success resets errorSource to Err0_NoError.
        if (retVal == true)
          Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      }
      return retVal;
    }

  }

}
