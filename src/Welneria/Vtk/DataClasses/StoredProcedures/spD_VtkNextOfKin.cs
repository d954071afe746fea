/*
 * Runs the stored procedure spD_VtkNextOfKin once per Execute call, sending @Id, @VolunteerFK and
 * @Ver from a parameters object and handing its integer return value back through that same
 * object. Execute drives three private steps in a fixed order. InitializeConnection builds the
 * command, DeclareParameters attaches the inputs, and after ExecuteNonQuery, RetrieveParameters
 * copies @RETURN_VALUE back. No step lets an exception escape: each stores it on the parameters
 * object and returns false, while errorSource records which stage was running.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures {
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using Welneria.Vtk.DataClasses.Parameters;
  public class spD_VtkNextOfKin : IDisposable {
    string ConnectionString = "";

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Disposing) {
      if (Disposing) {
      }
    }

    protected void Finalize(){
      Dispose(false);
    }

    /// <summary>
    /// If Parameters.SqlConnection is set, the command is created on that connection and the out
    /// SqlConnection stays null, which later keeps Execute from closing a connection it did not
    /// open. Otherwise the connection string is taken from Parameters.ConnectionString if
    /// non-empty, then from the class field, then from
    /// Information.GetConnectionStringFromRegistry().
    /// </summary>
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkNextOfKin Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand){
      try{  if (Parameters.SqlConnection == null){
              string WorkingConnectionString;
              // A - Use the normal connection string from the Registry (the global var that the calling context has maybe fill at the beginning
              // B - Appy the connection string specified with the Parameters (it will eventually override the 1)
              if (string.IsNullOrEmpty(Parameters.ConnectionString)) 
                if (ConnectionString == "")
                  WorkingConnectionString = Information.GetConnectionStringFromRegistry(); 
                else WorkingConnectionString = ConnectionString;
              else WorkingConnectionString = Parameters.ConnectionString;
              // This is thrown before errorSource moves to Err3, so an empty string ends the call
              // with errorSource still at Err1_ConnectionInitialization and the ArgumentException
              // in otherException.
              if (WorkingConnectionString == "") throw(new ArgumentException("The connection string cannot be empty.","ConnectionString"));
              Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening; 
              SqlConnection  = new SqlConnection(WorkingConnectionString);
              SqlConnection.Open();
              SqlCommand = SqlConnection.CreateCommand();
            }
            else {
              SqlConnection = null;
              SqlCommand = Parameters.SqlConnection.CreateCommand();
            }
            SqlCommand.Transaction    = Parameters.SqlTransaction;
            SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
            SqlCommand.CommandType = CommandType.StoredProcedure;
            SqlCommand.CommandText = "spD_VtkNextOfKin";
            return true;
      }
      catch (SqlException Exception){
        SqlConnection = null; SqlCommand = null;
        Parameters.sqlException = Exception;
        return false;
      }
      catch (Exception Exception){
       SqlConnection = null; SqlCommand = null;
        Parameters.otherException = Exception;
        return false;
      }
    }

    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkNextOfKin Parameters, ref SqlCommand SqlCommand){
      try{
        SqlParameter AReturnValue = new SqlParameter("@RETURN_VALUE", SqlDbType.Int,4);
        AReturnValue.Direction = ParameterDirection.ReturnValue;
        AReturnValue.IsNullable = true;
        AReturnValue.Value = DBNull.Value;
        SqlCommand.Parameters.Add(AReturnValue);

        SqlParameter AnId = new SqlParameter("@Id", SqlDbType.Int, 4);
        AnId.SourceColumn = "Id";
        AnId.Direction = ParameterDirection.Input;
        // A null property becomes DBNull.Value, so the procedure receives SQL NULL; for example,
        // _Id = 42 sends 42 and _Id = null sends NULL. The object is passed through unconverted,
        // so a value that cannot become an int fails later in ExecuteNonQuery, not here.
        if (Parameters._Id != null){
          AnId.Value = Parameters._Id;
        }
        else{
          AnId.IsNullable = true;
          AnId.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(AnId);

        SqlParameter AVolunteerFK = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
        AVolunteerFK.SourceColumn = "VolunteerFK";
        AVolunteerFK.Direction = ParameterDirection.Input;
        if (Parameters._VolunteerFK != null){
          AVolunteerFK.Value = Parameters._VolunteerFK;
        }
        else{
          AVolunteerFK.IsNullable = true;
          AVolunteerFK.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(AVolunteerFK);

        SqlParameter AVer = new SqlParameter("@Ver", SqlDbType.Int, 4);
        AVer.SourceColumn = "Ver";
        AVer.Direction = ParameterDirection.Input;
        if (Parameters._Ver != null){
          AVer.Value = Parameters._Ver;
        }
        else{
          AVer.IsNullable = true;
          AVer.Value = DBNull.Value;
        }
        SqlCommand.Parameters.Add(AVer);
        return true;
      }
      catch (System.Data.SqlClient.SqlException Exception){
        Parameters.sqlException = Exception;
        return false;
      }
      catch (Exception Exception){
        Parameters.otherException = Exception;
        return false;
      }
    }

    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkNextOfKin Parameters, ref SqlCommand SqlCommand){
      try{
        // DBNull is turned into null, so callers test _RETURN_VALUE against null rather than
        // DBNull; a procedure ending with RETURN 0 leaves a boxed int 0.
        if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value) 
          Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
        else 
          Parameters.setRETURN_VALUE(null);

        return true;
      }
      catch (SqlException Exception){
        Parameters.sqlException = Exception;
        return false;
      }
      catch (Exception Exception){
        Parameters.otherException = Exception;
        return false;
      }
    }

    /// <summary>
    /// Parameters is passed by ref but never reassigned, so every result lands in the caller's
    /// object. Execute does not clear sqlException or otherException first, so a value from an
    /// earlier failed call stays there.
    /// </summary>
    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkNextOfKin Parameters){
      SqlConnection SqlConnection = null;
      SqlCommand SqlCommand = null;
      bool ReturnedValue = false;

      try{
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        ReturnedValue = InitializeConnection(ref Parameters,out SqlConnection, out SqlCommand);
        // Returning inside the try still runs the finally block, and because ReturnedValue is
        // false there, errorSource keeps the failing stage.
        if (!ReturnedValue) return false;

        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        ReturnedValue = DeclareParameters(ref Parameters, ref SqlCommand);
        if (!ReturnedValue) return false;

        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        SqlCommand.ExecuteNonQuery();

        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        ReturnedValue = RetrieveParameters(ref Parameters,ref SqlCommand);
      }
      catch (SqlException Exception){  
        Parameters.sqlException = Exception;
        ReturnedValue = false;
      }
      catch (Exception Exception){  
        Parameters.otherException = Exception;
        ReturnedValue = false;
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      }
      finally{ 
        if (SqlCommand != null) SqlCommand.Dispose();
        // This closes only a connection opened by InitializeConnection, and only when no
        // transaction was supplied. A connection passed in through Parameters is left open for its
        // owner.
        if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == ConnectionState.Open)) SqlConnection.Close();
        if (ReturnedValue) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      }
      return ReturnedValue;
    }
  }
}
