/*
 * Runs the spD_VtkVoluntaryServices stored procedure with the InstitutionFK, TypeFK and Ver values
 * of the matching Parameters object. Execute chains InitializeConnection, DeclareParameters,
 * ExecuteNonQuery and RetrieveParameters, and it stops when a step returns false. Before each
 * step, it writes the stage into errorSource. Each exception is stored on the Parameters object
 * instead of being thrown, and false is returned. The connection is closed at the end only when
 * this call opened it and no transaction is set.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures {
  using System;
  using System.Data;
  using System.Data.SqlClient;

  [Serializable]
  public class spD_VtkVoluntaryServices : IDisposable {
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// No resources are held, so both paths are empty.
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
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServices Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
      try {

        // Uses the caller's connection if one is given; otherwise it opens its own.
        if (Parameters.SqlConnection == null) {
          string LocalConnectionString;
          // A null or empty Parameters string falls back to the ConnectionString field, which is
          // "" and never set here, and so to the registry.
          if (string.IsNullOrEmpty(Parameters.ConnectionString)) {
            if (ConnectionString == "") {
              LocalConnectionString = Information.GetConnectionStringFromRegistry();
            } else {
              LocalConnectionString = ConnectionString;
            }
          } else {
            LocalConnectionString = Parameters.ConnectionString;
          }
          // The ArgumentException for an empty string is caught below and returned as false, with
          // otherException set.
          if (LocalConnectionString == "") {
            throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
          }

          // opening the connection
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
          // Failures from here on are reported as Err3_ConnectionOpening, set just above.
          SqlConnection = new SqlConnection(LocalConnectionString);
          SqlConnection.Open();

          SqlCommand = SqlConnection.CreateCommand();
        } else {
          // A null here tells Execute that the connection belongs to the caller and must stay
          // open.
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }

        // The transaction may be null; the timeout is positive because of the Parameters setter's
        // clamp.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = CommandType.StoredProcedure;
        SqlCommand.CommandText = "spD_VtkVoluntaryServices";
        return true;
      } catch (SqlException e) {
        // Both out values are nulled so that Execute disposes and closes nothing.
        SqlConnection = null;
        SqlCommand = null;
        Parameters.sqlException = e;
        return false;
      } catch (Exception e) {
        SqlConnection = null;
        SqlCommand = null;
        Parameters.otherException = e;
        return false;
      }
    }

    /// <summary>
    /// Sets up all input, output and return parameters to a SqlCommand instance.
    /// </summary>
    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServices Parameters, ref SqlCommand SqlCommand) {
      try {
        SqlParameter Parameter;

        // setting up the @RETURN_VALUE with a default value of DBNull.
        Parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
        Parameter.Direction = ParameterDirection.ReturnValue;
        Parameter.IsNullable = true;
        Parameter.Value = DBNull.Value;
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
        Parameter.SourceColumn = "InstitutionFK";
        Parameter.Direction = ParameterDirection.Input;
        // Null becomes DBNull and is sent as SQL NULL; other values pass through unchanged.
        // @TypeFK and @Ver follow the same rule.
        if (Parameters._InstitutionFK != null) {
          Parameter.Value = Parameters._InstitutionFK;
        } else {
          Parameter.IsNullable = true;
          Parameter.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(Parameter);

        Parameter = new SqlParameter("@TypeFK", SqlDbType.Int, 4);
        Parameter.SourceColumn = "TypeFK";
        Parameter.Direction = ParameterDirection.Input;
        if (Parameters._TypeFK != null) {
          Parameter.Value = Parameters._TypeFK;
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
      } catch (SqlException e) {
        Parameters.sqlException = e;
        return false;
      } catch (Exception e) {
        Parameters.otherException = e;
        return false;
      }
    }

    /// <summary>
    /// Retreives all input, output and return parameters from a SqlCommand instance.
    /// </summary>
    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServices Parameters, ref SqlCommand SqlCommand) {
      try {
        // retrieving @RETURN_VALUE from the parameters.
        if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else
          Parameters.setRETURN_VALUE(null);
        return true;
      } catch (SqlException e) {
        Parameters.sqlException = e;
        return false;
      } catch (Exception e) {
        Parameters.otherException = e;
        return false;
      }
    }

    /// <summary>
    /// Executes the Spd_VtkVoluntaryServices stored procedure.
    /// </summary>
    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVoluntaryServices Parameters) {
      // Left null after an early failure or when a caller connection is used, so finally will not
      // close it.
      SqlConnection SqlConnection = null;
      SqlCommand SqlCommand = null;
      bool Success = false;
      try {
        // The recorded stage is what remains in errorSource if the step fails.
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        Success = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
        // Returning here still runs finally, which finds null objects and does nothing.
        if (!Success)
          return false;
        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        Success = DeclareParameters(ref Parameters, ref SqlCommand);
        if (!Success)
          return false;

        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        // A SqlException during execution keeps errorSource at Err4_QueryExecution.
        SqlCommand.ExecuteNonQuery();

        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        Success = RetrieveParameters(ref Parameters, ref SqlCommand);

      } catch (SqlException e) {
        // A SqlException keeps the stage already recorded; other exceptions are marked Err6_Other
        // below.
        Parameters.sqlException = e;
        Success = false;
      } catch (Exception e) {
        Parameters.otherException = e;
        Success = false;
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      } finally {
        // The command is disposed on every path that created it.
        if (SqlCommand != null)
          SqlCommand.Dispose();
        // The connection is closed only when it was opened in this call and no transaction is set.
        if (Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == ConnectionState.Open) {
          SqlConnection.Close();
        }
        // On failure, errorSource keeps the stage that failed.
        if (Success) {
          Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
        }
      }
      return Success;
    }

    /// <summary>
    /// Starts empty and is never assigned in this class.
    /// </summary>
    private string ConnectionString = "";
  }
}
