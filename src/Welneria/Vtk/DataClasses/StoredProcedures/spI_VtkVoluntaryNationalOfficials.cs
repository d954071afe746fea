/*
 * Runs the spI_VtkVoluntaryNationalOfficials stored procedure for one parameters object, which
 * carries everything in and out: the connection or connection string, transaction and timeout
 * going in, and the return value, the @Id output and any caught exception coming back. Execute
 * calls InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters in that
 * order and stops at the first step that returns false. Before each step Execute writes the stage
 * into errorSource, so after a false result that field names the stage that failed; on success it
 * is reset to Err0_NoError. The helpers catch their own exceptions, store them on the parameters
 * object and return false instead of throwing.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  using System;
  using Welneria.Vtk.Kernel;
  using Welneria.Vtk.DataClasses.Parameters;
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// Summary description for spI_VtkVoluntaryNationalOfficials.
  /// </summary>
  [Serializable]
  public class spI_VtkVoluntaryNationalOfficials : System.IDisposable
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
      // The class keeps no connection or command between calls, because Execute disposes its
      // command and closes any connection it opened before returning, so there is nothing to
      // release here.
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
    /// Builds the command for this call. With no connection on the parameters object it opens a new
    /// one and hands it back through the SqlConnection out so Execute can close it; with a
    /// caller-supplied connection it returns null for SqlConnection, so Execute leaves that
    /// connection alone. On any exception both outs become null and false is returned, which makes
    /// Execute skip every later step.
    /// </summary>
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryNationalOfficials Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
    {
      try
      {      
        if(Parameters.SqlConnection == null)
        {
          string theDataConnection;
                
          // Connection string precedence: a non-empty Parameters.ConnectionString wins, then this
          // instance's ConnectionString field if it is not "", then the registry value. For
          // example, with Parameters.ConnectionString null and the field still "", the registry
          // string is used.
          if(string.IsNullOrEmpty(Parameters.ConnectionString))
            if(ConnectionString == "")
              theDataConnection = Information.GetConnectionStringFromRegistry();
            else
              theDataConnection = ConnectionString;
          else
            theDataConnection = Parameters.ConnectionString;

          // The ArgumentException thrown here is caught by the general catch below and stored in
          // otherException; errorSource then still reads Err1_ConnectionInitialization, because
          // Err3 is set only after this check.
          if (theDataConnection == "")
            throw new ArgumentException("The connection string cannot be empty.","ConnectionString");

          // Set before opening so that a failed Open leaves errorSource at Err3_ConnectionOpening,
          // which tells it apart from a failure while choosing the connection string.
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;                          
          SqlConnection = new SqlConnection(theDataConnection);
          SqlConnection.Open();
          SqlCommand = SqlConnection.CreateCommand();
        }
        else
        {
          SqlConnection = null;
          // The command is created on the caller's connection, which must already be open, or
          // ExecuteNonQuery will throw later.
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }
        
        // Both branches share this setup: the transaction is copied from the parameters object and
        // may be null, and the timeout in seconds comes from Parameters.CommandTimeOut.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;                       
        SqlCommand.CommandText = "spI_VtkVoluntaryNationalOfficials";
          return true;
      }
      catch(SqlException SqlException)
      {
        // The out parameters must be assigned on every path; null here also tells Execute there is
        // no command to dispose and no connection to close.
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
    /// Adds one SqlParameter per procedure argument, named as the procedure expects, since a
    /// stored-procedure command binds arguments by name. Each input whose property on the
    /// parameters object is null is given DBNull.Value, so a C# null reaches the procedure as SQL
    /// NULL instead of the argument being left out of the call.
    /// </summary>
    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryNationalOfficials Parameters, ref SqlCommand SqlCommand)
    {
      try
      {
        System.Data.SqlClient.SqlParameter RETURN_VALUE;                  
        // RETURN_VALUE receives the procedure's integer return status after execution; its DBNull
        // starting value is what RetrieveParameters turns into null when nothing is returned.
        RETURN_VALUE = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
        RETURN_VALUE.Direction = System.Data.ParameterDirection.ReturnValue;
        RETURN_VALUE.IsNullable = true;
        RETURN_VALUE.Value = System.DBNull.Value;
        SqlCommand.Parameters.Add(RETURN_VALUE);
        SqlParameter _Id;
        _Id = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
        _Id.SourceColumn = "Id";
        // @Id is InputOutput: the caller's Id, or NULL, is sent in, and whatever the procedure
        // leaves in it is read back by RetrieveParameters.
        _Id.Direction = System.Data.ParameterDirection.InputOutput;
        if (Parameters._Id != null)
          _Id.Value = Parameters._Id;
        else
        {
          _Id.IsNullable = true;
          _Id.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Id);
        SqlParameter _LastName;
        // For VarChar parameters the size caps what is sent, and SqlClient cuts longer strings to
        // that size, so a 35-character last name reaches the procedure as its first 30 characters.
        // The size has no effect on fixed-size types such as Int, DateTime and Bit.
        _LastName = new SqlParameter("@LastName", System.Data.SqlDbType.VarChar, 30);
        _LastName.SourceColumn = "LastName";
        _LastName.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._LastName != null)
          _LastName.Value = Parameters._LastName;
        else
        {
          _LastName.IsNullable = true;
          _LastName.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_LastName);
        SqlParameter _FirstName;
        _FirstName = new SqlParameter("@FirstName", System.Data.SqlDbType.VarChar, 30);
        _FirstName.SourceColumn = "FirstName";
        _FirstName.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._FirstName != null)
          _FirstName.Value = Parameters._FirstName;
        else
        {
          _FirstName.IsNullable = true;
          _FirstName.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_FirstName);
        SqlParameter _MiddleName;
        _MiddleName = new SqlParameter("@MiddleName", System.Data.SqlDbType.VarChar, 20);
        _MiddleName.SourceColumn = "MiddleName";
        _MiddleName.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._MiddleName != null)
          _MiddleName.Value = Parameters._MiddleName;
        else
        {
          _MiddleName.IsNullable = true;
          _MiddleName.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_MiddleName);
        SqlParameter _NamePrefix;
        _NamePrefix = new SqlParameter("@NamePrefix", System.Data.SqlDbType.VarChar, 10);
        _NamePrefix.SourceColumn = "NamePrefix";
        _NamePrefix.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._NamePrefix != null)
          _NamePrefix.Value = Parameters._NamePrefix;
        else
        {
          _NamePrefix.IsNullable = true;
          _NamePrefix.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_NamePrefix);
        SqlParameter _NameSuffix;
        _NameSuffix = new SqlParameter("@NameSuffix", System.Data.SqlDbType.VarChar, 10);
        _NameSuffix.SourceColumn = "NameSuffix";
        _NameSuffix.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._NameSuffix != null)
          _NameSuffix.Value = Parameters._NameSuffix;
        else
        {
          _NameSuffix.IsNullable = true;
          _NameSuffix.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_NameSuffix);
        SqlParameter _Title;
        _Title = new SqlParameter("@Title", System.Data.SqlDbType.VarChar, 30);
        _Title.SourceColumn = "Title";
        _Title.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Title != null)
          _Title.Value = Parameters._Title;
        else
        {
          _Title.IsNullable = true;
          _Title.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Title);
        SqlParameter _OrganizationFK;
        _OrganizationFK = new SqlParameter("@OrganizationFK", System.Data.SqlDbType.Int, 4);
        _OrganizationFK.SourceColumn = "OrganizationFK";
        _OrganizationFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._OrganizationFK != null)
          _OrganizationFK.Value = Parameters._OrganizationFK;
        else
        {
          _OrganizationFK.IsNullable = true;
          _OrganizationFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_OrganizationFK);
        SqlParameter _StreetAddress1;
        _StreetAddress1 = new SqlParameter("@StreetAddress1", System.Data.SqlDbType.VarChar, 35);
        _StreetAddress1.SourceColumn = "StreetAddress1";
        _StreetAddress1.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._StreetAddress1 != null)
          _StreetAddress1.Value = Parameters._StreetAddress1;
        else
        {
          _StreetAddress1.IsNullable = true;
          _StreetAddress1.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_StreetAddress1);
        SqlParameter _City;
        _City = new SqlParameter("@City", System.Data.SqlDbType.VarChar, 30);
        _City.SourceColumn = "City";
        _City.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._City != null)
          _City.Value = Parameters._City;
        else
        {
          _City.IsNullable = true;
          _City.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_City);
        SqlParameter _StateFK;
        _StateFK = new SqlParameter("@StateFK", System.Data.SqlDbType.Int, 4);
        _StateFK.SourceColumn = "StateFK";
        _StateFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._StateFK != null)
          _StateFK.Value = Parameters._StateFK;
        else
        {
          _StateFK.IsNullable = true;
          _StateFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_StateFK);
        SqlParameter _Zip;
        _Zip = new SqlParameter("@Zip", System.Data.SqlDbType.VarChar, 10);
        _Zip.SourceColumn = "Zip";
        _Zip.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Zip != null)
          _Zip.Value = Parameters._Zip;
        else
        {
          _Zip.IsNullable = true;
          _Zip.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Zip);
        SqlParameter _Telephone;
        _Telephone = new SqlParameter("@Telephone", System.Data.SqlDbType.VarChar, 30);
        _Telephone.SourceColumn = "Telephone";
        _Telephone.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._Telephone != null)
          _Telephone.Value = Parameters._Telephone;
        else
        {
          _Telephone.IsNullable = true;
          _Telephone.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_Telephone);
        SqlParameter _DateAppointed;
        _DateAppointed = new SqlParameter("@DateAppointed", System.Data.SqlDbType.DateTime, 16);
        _DateAppointed.SourceColumn = "DateAppointed";
        _DateAppointed.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._DateAppointed != null)
          _DateAppointed.Value = Parameters._DateAppointed;
        else
        {
          _DateAppointed.IsNullable = true;
          _DateAppointed.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_DateAppointed);
        SqlParameter _IsNationalCertifyingOfficial;
        _IsNationalCertifyingOfficial = new SqlParameter("@IsNationalCertifyingOfficial", System.Data.SqlDbType.Bit, 1);
        _IsNationalCertifyingOfficial.SourceColumn = "IsNationalCertifyingOfficial";
        _IsNationalCertifyingOfficial.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._IsNationalCertifyingOfficial != null)
          _IsNationalCertifyingOfficial.Value = Parameters._IsNationalCertifyingOfficial;
        else
        {
          _IsNationalCertifyingOfficial.IsNullable = true;
          _IsNationalCertifyingOfficial.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_IsNationalCertifyingOfficial);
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
        SqlParameter _NationalRepORNationalDep;
        _NationalRepORNationalDep = new SqlParameter("@NationalRepORNationalDep", System.Data.SqlDbType.VarChar, 1);
        _NationalRepORNationalDep.SourceColumn = "NationalRepORNationalDep";
        _NationalRepORNationalDep.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._NationalRepORNationalDep != null)
          _NationalRepORNationalDep.Value = Parameters._NationalRepORNationalDep;
        else
        {
          _NationalRepORNationalDep.IsNullable = true;
          _NationalRepORNationalDep.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(_NationalRepORNationalDep);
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
    /// Copies the procedure's outputs back onto the parameters object; it must run after
    /// ExecuteNonQuery, when SqlClient has filled the return and output values. DBNull is turned
    /// back into null, the reverse of how null inputs are sent.
    /// </summary>
    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryNationalOfficials  Parameters, ref SqlCommand SqlCommand)
    {
      try
      {
        if(SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else
          Parameters.setRETURN_VALUE(null);
        // This overwrites the caller's _Id: if the procedure leaves @Id NULL, _Id becomes null
        // even when a value was passed in.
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
    /// Invokes the spI_VtkVoluntaryNationalOfficials stored procedure.
    /// </summary>
    /// <returns>{true, if DB Call is a success} else {false}</returns>
    /// <param name="Parameters">spI_VtkVoluntaryNationalOfficials Parameters</param>
    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryNationalOfficials Parameters)
    {
      // The locals start as null so the finally block can tell which resources were actually
      // created; a failure in InitializeConnection leaves both null.
      SqlConnection SqlConnection = null;
      SqlCommand SqlCommand = null;
      bool SuccessfulExecution = false;

      try
      {
        // errorSource moves forward before each stage, so after a false result it names the last
        // stage entered. For example, a timeout in ExecuteNonQuery raises a SqlException, which
        // the first catch stores without touching errorSource, leaving Err4_QueryExecution.
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        SuccessfulExecution = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
        // Returning from inside try still runs the finally block, so the command and any
        // connection opened here are released on these early exits.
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
        // A non-SQL exception thrown directly in this method, such as ExecuteNonQuery on a caller
        // connection that is closed, replaces the stage with Err6_Other, while a SqlException
        // keeps the stage set above.
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      }
      finally
      {
        /* Let's clean up our resources now that we're out of the above block */
        if(SqlCommand!=null) SqlCommand.Dispose();
        // Only a connection opened by InitializeConnection is closed, and only when the parameters
        // carry no transaction; a caller-supplied connection comes back from InitializeConnection
        // as null and is never closed here.
        if(Parameters.SqlTransaction == null)
          if(SqlConnection!=null)
            if(SqlConnection.State == System.Data.ConnectionState.Open)
              SqlConnection.Close();
        // Success resets errorSource to Err0_NoError, but Execute does not clear sqlException or
        // otherException left on the parameters object by an earlier call.
        if(SuccessfulExecution == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      }
      return SuccessfulExecution;
    }
  }
}
