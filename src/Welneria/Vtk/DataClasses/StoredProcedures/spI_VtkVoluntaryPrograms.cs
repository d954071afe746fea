/*
 * Runs the spI_VtkVoluntaryPrograms stored procedure, with the parameters class of the same name
 * as the only channel in and out. Execute calls InitializeConnection, DeclareParameters,
 * ExecuteNonQuery and RetrieveParameters in order and returns false at the first step that fails,
 * leaving the failing stage in errorSource and the exception on the parameters object. The return
 * value and @Id come back onto that object after a successful run, and a connection is opened and
 * closed here only when the caller has not supplied one.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using Welneria.Vtk.Kernel;
  using Welneria.Vtk.DataClasses.Parameters;

  /// <summary>
  /// Summary description for spI_VtkVoluntaryPrograms.
  /// </summary>
  [Serializable]
  public class spI_VtkVoluntaryPrograms : System.IDisposable
  {
    ///<summary>
    /// Connection string to the server
    ///</summary>
    private String ConnectionString = "";

    #region Disposers and their helpers

    /// <summary>
    /// IDisposable.Dispose: public entry-point used by implementors of the interface. Implentation dictated by the IDisposable interface spec.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);

      // GC shouldn't finalize as we've already released unmanaged resources.
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Private Dispose: disposes of unmanaged resources ONLY IF "Disposing" is true (rather than being invoked by GC).
    /// </summary>
    /// <param name="Disposing">Has the method been by GC, or explicitly be caller?</param>
    protected void Dispose(bool Disposing)
    {
      // No connection or command outlives a call to Execute, so this has nothing to release.
      if (Disposing)
      {
        // No unmanaged resources to release (unique to classes with an unmanaged resource like user controls)
      }
    }

    /// <summary>
    /// Because we've no unmanaged resources, this method will never get called. However - we've used the most lax fallback setting here to do a final clean-up in case we DO have them.
    /// </summary>
    protected void Finalize()
    {
      Dispose(false); // Execute Dispose BUT ONLY DISPOSE OF UNMANAGED resources
    }
    #endregion

    #region Initializer

    /// <summary>
    /// Returns the opened connection through the out only when it created that connection, so
    /// Execute closes nothing the caller owns; on failure both outs are null and false is returned.
    /// </summary>
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryPrograms Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
    {
      try
      {      
        if(Parameters.SqlConnection == null)
        {
          string theDataConnection;
                
          // A non-empty Parameters.ConnectionString is used first, then this instance's
          // ConnectionString field when not "", and only then the registry value.
          if(string.IsNullOrEmpty(Parameters.ConnectionString))
            if(ConnectionString == "")
              theDataConnection = Information.GetConnectionStringFromRegistry();
            else
              theDataConnection = ConnectionString;
          else
            theDataConnection = Parameters.ConnectionString;

          // The thrown ArgumentException is caught below and stored in otherException, with
          // errorSource still at Err1_ConnectionInitialization.
          if (theDataConnection == "")
            throw new ArgumentException("The connection string cannot be empty.","ConnectionString");

          // Set before Open so that a failed Open is reported as Err3_ConnectionOpening.
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;                          
          SqlConnection = new SqlConnection(theDataConnection);
          SqlConnection.Open();
          SqlCommand = SqlConnection.CreateCommand();
        }
        else
        {
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }
        
        // The parameters class turns a CommandTimeOut of zero or less into 30, so setting 0 gives
        // a 30-second timeout here rather than SqlCommand's unlimited wait.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;                       
        SqlCommand.CommandText = "spI_VtkVoluntaryPrograms";
          return true;
      }
      catch(SqlException SqlException)
      {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.sqlException = SqlException;
        return false;
      }
      catch(System.Exception OtherException)
      {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.otherException = OtherException;
        return false;
      }
    }
    #endregion

    #region Parameter Initializer
    
    /// <summary>
    /// Null properties on the parameters object are sent as DBNull.Value, so they reach the
    /// procedure as SQL NULL; parameter names must match the procedure's because the command binds
    /// them by name.
    /// </summary>
    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryPrograms Parameters, ref SqlCommand SqlCommand)
    {
      try
      {
        System.Data.SqlClient.SqlParameter RETURN_VALUE;                  
        RETURN_VALUE = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
        RETURN_VALUE.Direction = System.Data.ParameterDirection.ReturnValue;
        RETURN_VALUE.IsNullable = true;
        RETURN_VALUE.Value = System.DBNull.Value;
        SqlCommand.Parameters.Add(RETURN_VALUE);
        SqlParameter _Id;
        _Id = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
        _Id.SourceColumn = "Id";
        // @Id is the only InputOutput argument; the procedure's value for it replaces the caller's
        // after execution.
        _Id.Direction = System.Data.ParameterDirection.InputOutput;
        if (Parameters._Id != null)
          _Id.Value = Parameters._Id;
        else
        {
          _Id.IsNullable = true;
          _Id.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Id);
        SqlParameter _Code;
        _Code = new SqlParameter("@Code", System.Data.SqlDbType.Int, 4);
        _Code.SourceColumn = "Code";
        _Code.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Code != null)
          _Code.Value = Parameters._Code;
        else
        {
          _Code.IsNullable = true;
          _Code.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Code);
        SqlParameter _ProgramName;
        _ProgramName = new SqlParameter("@ProgramName", System.Data.SqlDbType.VarChar, 30);
        _ProgramName.SourceColumn = "ProgramName";
        _ProgramName.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._ProgramName != null)
          _ProgramName.Value = Parameters._ProgramName;
        else
        {
          _ProgramName.IsNullable = true;
          _ProgramName.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_ProgramName);
        SqlParameter _Scope;
        // @Scope is VarChar(1), so SqlClient sends only the first character of a longer string;
        // for example "AB" reaches the procedure as "A".
        _Scope = new SqlParameter("@Scope", System.Data.SqlDbType.VarChar, 1);
        _Scope.SourceColumn = "Scope";
        _Scope.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Scope != null)
          _Scope.Value = Parameters._Scope;
        else
        {
          _Scope.IsNullable = true;
          _Scope.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Scope);
        SqlParameter _InstitutionFK;
        _InstitutionFK = new SqlParameter("@InstitutionFK", System.Data.SqlDbType.Int, 4);
        _InstitutionFK.SourceColumn = "InstitutionFK";
        _InstitutionFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._InstitutionFK != null)
          _InstitutionFK.Value = Parameters._InstitutionFK;
        else
        {
          _InstitutionFK.IsNullable = true;
          _InstitutionFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_InstitutionFK);
        SqlParameter _Ver;
        _Ver = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
        _Ver.SourceColumn = "Ver";
        _Ver.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Ver != null)
          _Ver.Value = Parameters._Ver;
        else
        {
          _Ver.IsNullable = true;
          _Ver.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Ver);
        return true;
      }
      catch(SqlException SqlException)
      {
        Parameters.sqlException = SqlException;
        return false;
      }
      catch(System.Exception OtherException)
      {
        Parameters.otherException = OtherException;
        return false;
      }
    }
    #endregion

    #region Parameter Retriever

    /// <summary>
    /// Must run after ExecuteNonQuery, when the return and output values are filled; DBNull is
    /// mapped back to null.
    /// </summary>
    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryPrograms  Parameters, ref SqlCommand SqlCommand)
    {
      try
      {
        if(SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else
          Parameters.setRETURN_VALUE(null);
        // If the procedure leaves @Id NULL, _Id becomes null even when the caller passed a value.
        if (SqlCommand.Parameters["@Id"].Value != DBNull.Value)
          Parameters._Id = SqlCommand.Parameters["@Id"].Value;
        else
          Parameters._Id = null;
        return true;
      }
      catch(SqlException SqlException)
      {
        Parameters.sqlException = SqlException;
        return false;
      }
      catch(System.Exception OtherException)
      {
        Parameters.otherException = OtherException;
        return false;
      }
    }
    #endregion

    /// <summary>
    /// Invokes the spI_VtkVoluntaryPrograms stored procedure.
    /// </summary>
    /// <returns>{true, if DB Call is a success} else {false}</returns>
    /// <param name="Parameters">spI_VtkVoluntaryPrograms Parameters</param>
    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryPrograms Parameters)
    {
      SqlConnection SqlConnection = null;
      SqlCommand SqlCommand = null;
      bool SuccessfulExecution = false;

      try
      {
        // Each stage is written to errorSource before it runs; a SqlException keeps that stage,
        // while any other exception caught in this method changes it to Err6_Other.
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        SuccessfulExecution = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
        // The finally block still runs on these early returns, so the command is disposed.
        if(SuccessfulExecution == false) return false;

        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        SuccessfulExecution = DeclareParameters(ref Parameters, ref SqlCommand);
        if(SuccessfulExecution == false) return false;

        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        SqlCommand.ExecuteNonQuery();

        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        SuccessfulExecution = RetrieveParameters(ref Parameters, ref SqlCommand);
      }
      catch(SqlException SqlException)
      {
        Parameters.sqlException = SqlException;
        SuccessfulExecution = false;
      }
      catch(System.Exception OtherException)
      {
        Parameters.otherException = OtherException;
        SuccessfulExecution = false;
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      }
      finally
      {
        /* Let's clean up our resources now that we're out of the above block */
        if(SqlCommand!=null) SqlCommand.Dispose();
        // A connection opened here stays open when Parameters.SqlTransaction is set; a
        // caller-supplied connection is never closed because InitializeConnection returned null
        // for it.
        if(Parameters.SqlTransaction == null)
          if(SqlConnection!=null)
            if(SqlConnection.State == System.Data.ConnectionState.Open)
              SqlConnection.Close();
        // Execute never clears sqlException or otherException; reusing one parameters object keeps
        // them unless Reset is called, which also nulls every argument value and sets errorSource
        // to Err0_NoError.
        if(SuccessfulExecution == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      }
      return SuccessfulExecution;
    }
  }
}
