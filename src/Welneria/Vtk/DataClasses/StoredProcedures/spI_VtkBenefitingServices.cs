/*
 * Runs the spI_VtkBenefitingServices stored procedure with the values held in a matching
 * Parameters object and copies the results back into it. Execute drives three helpers in order:
 * InitializeConnection picks or opens a connection and prepares the command, DeclareParameters
 * adds one SqlParameter per argument, and after ExecuteNonQuery RetrieveParameters copies back the
 * return value and @Id. Before each stage Execute writes a stage code into Parameters.errorSource,
 * and each helper catches its own exceptions into the Parameters object and returns false, so
 * failure arrives as a false result rather than a throw.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  using System.Data.SqlClient;
  using System.Data;
  using Welneria.Vtk.DataClasses.Parameters;
  using System;

  /// <summary>
  /// Summary description for spI_VtkBenefitingServices.
  /// </summary>
  public class spI_VtkBenefitingServices : IDisposable
  {
    /// <summary>
    /// Fallback used only when the Parameters object has neither a connection nor a connection
    /// string; while it is empty, the registry is read instead.
    /// </summary>
    private string ConnectionString = "";

    #region Helper funcs
    #region Dispose support
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// This class holds nothing that needs releasing, so both paths do nothing.
    /// </summary>
    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
      }
    }
    protected void Finalize()
    {
      this.Dispose(false);
    }
    #endregion
    /// <summary>
    /// Picks the connection in this order: the caller's SqlConnection, Parameters.ConnectionString,
    /// this class's ConnectionString, then the registry. The out SqlConnection is non-null only
    /// when the connection was opened here, which is how Execute knows it may close it.
    /// </summary>
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkBenefitingServices Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
    {
      string connectionString = "";
      try
      {
        if (Parameters.SqlConnection == null)
        {
          if (string.IsNullOrEmpty(Parameters.ConnectionString))
          {
            if (this.ConnectionString == "")
            {
              connectionString = Information.GetConnectionStringFromRegistry();
            }
            else
            {
              connectionString = this.ConnectionString;
            }
          }
          else
          {
            connectionString = Parameters.ConnectionString;
          }
          // An empty string throws ArgumentException, which the general catch stores in
          // otherException; errorSource then still reads Err1_ConnectionInitialization, because
          // Err3 is set only after this check.
          if ((connectionString == ""))
          {
            throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
          }
          // Set before Open so that a failure to reach the server leaves Err3_ConnectionOpening as
          // the reported stage.
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
          SqlConnection = new System.Data.SqlClient.SqlConnection(connectionString);
          SqlConnection.Open();
          SqlCommand = SqlConnection.CreateCommand();
        }
        else
        {
          // Null here marks the connection as caller-owned, so Execute's finally block will not
          // close it.
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }
        // A null transaction leaves the command outside any transaction.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
        SqlCommand.CommandText = "spI_VtkBenefitingServices";
        return true;
      }
      catch (SqlException sqlException)
      {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.sqlException = sqlException;
        return false;
      }
      catch (Exception exception)
      {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.otherException = exception;
        return false;
      }
    }
    #endregion
    #region Parameters helper funcs
    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkBenefitingServices Parameters, ref SqlCommand SqlCommand)
    {
      try
      {
        // Receives the procedure's return value; nothing is sent in it, so it starts as DBNull and
        // RetrieveParameters reads it afterwards.
        SqlParameter RETURN_VALUE = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
        RETURN_VALUE.Direction = System.Data.ParameterDirection.ReturnValue;
        // Mark as Nullable.
        RETURN_VALUE.IsNullable = true;
        RETURN_VALUE.Value = System.DBNull.Value;
        SqlCommand.Parameters.Add(RETURN_VALUE);
        #region _Id
        SqlParameter _Id = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
        _Id.SourceColumn = "Id";
        // InputOutput lets the procedure hand a value back in @Id, which RetrieveParameters then
        // copies to Parameters._Id.
        _Id.Direction = System.Data.ParameterDirection.InputOutput;
        // A null property is sent as DBNull.Value, the database NULL; every parameter below
        // follows the same rule.
        if (Parameters._Id != null)
        {
          _Id.Value = Parameters._Id;
        }
        else
        {
          // Mark as Nullable.
          _Id.IsNullable = true;
          _Id.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Id);
        #endregion
        #region _Code
        // For the NVarChar parameters the size argument is the maximum length in characters: 4
        // here, then 35, 30, 7 and 1 below.
        SqlParameter _Code = new SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 4);
        _Code.SourceColumn = "Code";
        _Code.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Code != null)
        {
          _Code.Value = Parameters._Code;
        }
        else
        {
          // Mark as Nullable.
          _Code.IsNullable = true;
          _Code.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Code);
        #endregion
        #region _ServiceName
        SqlParameter _ServiceName = new SqlParameter("@ServiceName", System.Data.SqlDbType.NVarChar, 35);
        _ServiceName.SourceColumn = "ServiceName";
        _ServiceName.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._ServiceName != null)
        {
          _ServiceName.Value = Parameters._ServiceName;
        }
        else
        {
          // Mark as Nullable.
          _ServiceName.IsNullable = true;
          _ServiceName.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_ServiceName);
        #endregion
        #region _Subdivision
        SqlParameter _Subdivision = new SqlParameter("@Subdivision", System.Data.SqlDbType.NVarChar, 30);
        _Subdivision.SourceColumn = "Subdivision";
        _Subdivision.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Subdivision != null)
        {
          _Subdivision.Value = Parameters._Subdivision;
        }
        else
        {
          // Mark as Nullable.
          _Subdivision.IsNullable = true;
          _Subdivision.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Subdivision);
        #endregion
        #region _Abbreviation
        SqlParameter _Abbreviation = new SqlParameter("@Abbreviation", System.Data.SqlDbType.NVarChar, 7);
        _Abbreviation.SourceColumn = "Abbreviation";
        _Abbreviation.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Abbreviation != null)
        {
          _Abbreviation.Value = Parameters._Abbreviation;
        }
        else
        {
          // Mark as Nullable.
          _Abbreviation.IsNullable = true;
          _Abbreviation.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Abbreviation);
        #endregion
        #region _Scope
        SqlParameter _Scope = new SqlParameter("@Scope", System.Data.SqlDbType.NVarChar, 1);
        _Scope.SourceColumn = "Scope";
        _Scope.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Scope != null)
        {
          _Scope.Value = Parameters._Scope;
        }
        else
        {
          // Mark as Nullable.
          _Scope.IsNullable = true;
          _Scope.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Scope);
        #endregion
        #region _StationFK
        SqlParameter _StationFK = new SqlParameter("@StationFK", System.Data.SqlDbType.Int, 4);
        _StationFK.SourceColumn = "StationFK";
        _StationFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._StationFK != null)
        {
          _StationFK.Value = Parameters._StationFK;
        }
        else
        {
          // Mark as Nullable.
          _StationFK.IsNullable = true;
          _StationFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_StationFK);
        #endregion
        #region _Ver
        SqlParameter _Ver = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
        _Ver.SourceColumn = "Ver";
        _Ver.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Ver != null)
        {
          _Ver.Value = Parameters._Ver;
        }
        else
        {
          // Mark as Nullable.
          _Ver.IsNullable = true;
          _Ver.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Ver);
        #endregion
        
        return true;
      }
      catch (SqlException sqlException)
      {
        Parameters.sqlException = sqlException;
        return false;
      }
      catch (Exception exception)
      {
        Parameters.otherException = exception;
        return false;
      }
    }
    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkBenefitingServices Parameters, ref SqlCommand SqlCommand)
    {
      try
      {
        if (((SqlCommand.Parameters["@RETURN_VALUE"].Value == DBNull.Value) || (SqlCommand.Parameters["@RETURN_VALUE"].Value == null)))
        {
          Parameters.setRETURN_VALUE(null);
        }
        else
        {
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        }
        if (((SqlCommand.Parameters["@Id"].Value == DBNull.Value) || (SqlCommand.Parameters["@Id"].Value == null)))
        {
          Parameters._Id = null;
        }
        else
        {
          Parameters._Id = SqlCommand.Parameters["@Id"].Value;
        }
        return true;
      }
      catch (SqlException sqlException)
      {
        Parameters.sqlException = sqlException;
        return false;
      }
      catch (Exception exception)
      {
        Parameters.otherException = exception;
        return false;
      }
    }
    #endregion
    #region Execute method
    /// <summary>
    /// Returns true only when every stage succeeds; on false the caller reads ErrorSource,
    /// SqlException and OtherException on the Parameters object. Exception fields from an earlier
    /// call are not cleared here, so calling Reset between calls keeps old and new errors apart.
    /// </summary>
    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkBenefitingServices Parameters)
    {
      SqlConnection SqlConnection = null;
      SqlCommand SqlCommand = null;
      bool Success = false;
      try
      {
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        Success = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
        
        if (!(Success))
        {
          // Returning inside try still runs the finally block, so the command and any connection
          // opened here are cleaned up.
          return false;
        }
        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        Success = this.DeclareParameters(
                    ref Parameters,
                    ref SqlCommand);
        
        if (!(Success))
        {
          return false;
        }
        // A SqlException from ExecuteNonQuery leaves this stage code in place, which lets
        // ErrorSource tell a failed query from a failed parameter read.
        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        SqlCommand.ExecuteNonQuery();
        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        Success = this.RetrieveParameters(ref Parameters, ref SqlCommand);
        
      }
      catch (SqlException sqlException)
      {
        Parameters.sqlException = sqlException;
        Success = false;
      }
      catch (Exception exception)
      {
        Parameters.otherException = exception;
        Success = false;
        // Only non-SQL exceptions that reach this catch overwrite the stage with Err6_Other.
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      }
      finally
      {
        if (SqlCommand != null)
        {
          SqlCommand.Dispose();
        }
        // Closes the connection only when it was opened here (non-null) and still open, and no
        // transaction is set; a caller's connection is never closed, and when
        // Parameters.SqlTransaction is set a connection opened here is left open.
        if (((Parameters.SqlTransaction == null)
              && ((SqlConnection != null)
              && (SqlConnection.State == System.Data.ConnectionState.Open))))
        {
          SqlConnection.Close();
        }
        // Success puts the stage marker back to Err0_NoError; on failure it keeps the stage where
        // the failure happened.
        if (Success)
        {
          Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
        }
      }
      return Success;
    }
    #endregion
  }
}
