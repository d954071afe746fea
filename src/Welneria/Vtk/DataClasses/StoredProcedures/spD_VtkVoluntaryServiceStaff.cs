/*
 * Runs the spD_VtkVoluntaryServiceStaff stored procedure with values taken from the matching
 * Parameters object. Execute calls InitializeConnection, DeclareParameters, ExecuteNonQuery and
 * RetrieveParameters in that order and stops at the first step that fails. It records each stage
 * in errorSource so that a failure can be traced to its step. Errors are not thrown to the caller:
 * each step catches them, stores them in sqlException or otherException on the Parameters object
 * and returns false. A connection opened here is closed when the call ends unless a transaction is
 * set, and a connection supplied by the caller is never closed.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures {
  using System;
  using System.Data;
  using System.Data.SqlClient;

  [Serializable]
  public class spD_VtkVoluntaryServiceStaff : IDisposable {
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The class holds no resources, so both paths do nothing.
    /// </summary>
    protected void Dispose(bool Disposing) {
      if (Disposing) {
      }
    }

    protected void Finalize() {
      Dispose(false);
    }

    /// <summary>
    /// Initializes connection and SqlCommand objects.
    /// </summary>
    private bool InitializeConnection(
      ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServiceStaff Parameters,
      out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
      try {
        // A connection supplied by the caller is used as is; otherwise a new connection is built
        // and opened here.
        if (Parameters.SqlConnection == null) {
          string LocalConnectionString;
          // The string is chosen in order: Parameters.ConnectionString if not empty, then this
          // class's ConnectionString field, then the registry. The field starts empty and is never
          // assigned in this class, so an empty Parameters string leads to the registry.
          if (Parameters.ConnectionString == string.Empty) {
            if (ConnectionString == string.Empty) {
              LocalConnectionString =
                Information.GetConnectionStringFromRegistry();
            } else {
              LocalConnectionString = ConnectionString;
            }
          } else {
            LocalConnectionString = Parameters.ConnectionString;
          }
          // An empty result is rejected; the ArgumentException is caught below and stored in
          // otherException, with errorSource still at Err1_ConnectionInitialization.
          if (LocalConnectionString == string.Empty) {
            throw new ArgumentException(
              "The connection string cannot be empty.", "ConnectionString");
          }

          // Opening the connection.
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
          // errorSource is now Err3_ConnectionOpening, so a failure in Open, or in any later step
          // of this method, is reported as connection opening.
          SqlConnection = new SqlConnection(LocalConnectionString);
          SqlConnection.Open();

          SqlCommand = SqlConnection.CreateCommand();
        } else {
          // A null out value tells Execute that this connection is not owned here and must not be
          // closed.
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }

        // The transaction may be null; it is applied both to a new connection and to one supplied
        // by the caller.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        // Always positive, because the Parameters setter replaces zero or less with 30.
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = CommandType.StoredProcedure;
        SqlCommand.CommandText = "spD_VtkVoluntaryServiceStaff";
        return true;
      } catch (SqlException exception) {
        // Both out values must be assigned before returning; setting them to null makes Execute
        // skip disposing and closing.
        SqlConnection = null;
        SqlCommand = null;
        Parameters.sqlException = exception;
        return false;
      } catch (Exception exception) {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.otherException = exception;
        return false;
      }
    }

    /// <summary>
    /// Sets up all input, output and return parameters to a SqlCommand instance.
    /// </summary>
    private bool DeclareParameters(
      ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServiceStaff Parameters, ref SqlCommand SqlCommand) {
      // @RETURN_VALUE is added first, then the inputs in the procedure's order, each typed as a
      // 4-byte int.
      try {
        SqlParameter Parameter;

        // Setting up the @RETURN_VALUE with a default value of DBNull.
        Parameter = new SqlParameter(
          "@RETURN_VALUE", SqlDbType.Int, 4);
        // After ExecuteNonQuery, this parameter receives the procedure's return status.
        Parameter.Direction = ParameterDirection.ReturnValue;
        Parameter.IsNullable = true;
        Parameter.Value = DBNull.Value;
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@Id", SqlDbType.Int, 4);
        Parameter.SourceColumn = "Id";
        Parameter.Direction = ParameterDirection.Input;
        // A null property becomes DBNull, so the procedure receives SQL NULL; any other value is
        // passed unchanged.
        if (Parameters._Id != null) {
          Parameter.Value = Parameters._Id;
        } else {
          Parameter.IsNullable = true;
          Parameter.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@UserFK", SqlDbType.Int, 4);
        Parameter.SourceColumn = "UserFK";
        Parameter.Direction = ParameterDirection.Input;
        // The same null-to-DBNull rule holds for @UserFK, @InstitutionFK, @ProgramFK and @Ver
        // below.
        if (Parameters._UserFK != null) {
          Parameter.Value = Parameters._UserFK;
        } else {
          Parameter.IsNullable = true;
          Parameter.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
        Parameter.SourceColumn = "InstitutionFK";
        Parameter.Direction = ParameterDirection.Input;
        if (Parameters._InstitutionFK != null) {
          Parameter.Value = Parameters._InstitutionFK;
        } else {
          Parameter.IsNullable = true;
          Parameter.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@ProgramFK", SqlDbType.Int, 4);
        Parameter.SourceColumn = "ProgramFK";
        Parameter.Direction = ParameterDirection.Input;
        if (Parameters._ProgramFK != null) {
          Parameter.Value = Parameters._ProgramFK;
        } else {
          Parameter.IsNullable = true;
          Parameter.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
        Parameter.SourceColumn = "Ver";
        Parameter.Direction = ParameterDirection.Input;
        if (Parameters._Ver != null) {
          Parameter.Value = Parameters._Ver;
        } else {
          Parameter.IsNullable = true;
          Parameter.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(Parameter);
        return true;
      } catch (SqlException exception) {
        Parameters.sqlException = exception;
        return false;
      } catch (Exception exception) {
        Parameters.otherException = exception;
        return false;
      }
    }

    /// <summary>
    /// Retreives all input, output and return parameters from a SqlCommand instance.
    /// </summary>
    private bool RetrieveParameters(
      ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServiceStaff Parameters, ref SqlCommand SqlCommand) {
      // Only the return value is read back. DBNull becomes null, so _RETURN_VALUE is null when the
      // procedure set no status.
      try {
        // Retrieving @RETURN_VALUE from the parameters.
        if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
          Parameters.setRETURN_VALUE(
            SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else
          Parameters.setRETURN_VALUE(null);
        return true;
      } catch (SqlException exception) {
        Parameters.sqlException = exception;
        return false;
      } catch (Exception exception) {
        Parameters.otherException = exception;
        return false;
      }
    }

    /// <summary>
    /// Executes the spD_VtkVoluntaryServiceStaff stored procedure.
    /// </summary>
    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServiceStaff Parameters) {
      // These stay null if InitializeConnection fails, and sqlConnection also stays null when the
      // caller supplied the connection.
      SqlConnection sqlConnection = null;
      SqlCommand sqlCommand = null;
      bool success = false;
      try {
        // Each stage is recorded before it runs, so errorSource names the step in progress if it
        // fails.
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        success = InitializeConnection(
          ref Parameters, out sqlConnection, out sqlCommand);
        // The return inside try still runs finally; since the out values are null on failure,
        // nothing is disposed or closed.
        if (!success)
          return false;
        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        success = DeclareParameters(ref Parameters, ref sqlCommand);
        if (!success)
          return false;

        // A SqlException thrown here leaves errorSource at Err4_QueryExecution.
        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        sqlCommand.ExecuteNonQuery();

        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        success = RetrieveParameters(ref Parameters, ref sqlCommand);
      } catch (SqlException exception) {
        // SqlException keeps the stage already recorded, whereas any other exception replaces it
        // with Err6_Other.
        Parameters.sqlException = exception;
        success = false;
      } catch (Exception exception) {
        Parameters.otherException = exception;
        success = false;
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      } finally {
        // The command is disposed whether or not the run succeeded.
        if (sqlCommand != null) sqlCommand.Dispose();
        // Only a connection opened in this call is closed, and only when no transaction is set;
        // with a transaction, it is left open.
        if (
          Parameters.SqlTransaction == null &&
          sqlConnection != null &&
          sqlConnection.State == ConnectionState.Open)
          sqlConnection.Close();
        // A failure keeps the failing stage in errorSource; only success resets it.
        if (success) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      }
      return success;
    }

    /// <summary>
    /// Starts empty and is not assigned anywhere in this class.
    /// </summary>
    private string ConnectionString = string.Empty;
  }
}
