/*
 * Runs the stored procedure spU_VtkVolunteerStationProfiles once for a filled Parameters object.
 * Execute drives three helpers in a fixed order: InitializeConnection picks or opens a connection
 * and builds the command, DeclareParameters turns each object-typed input into a typed
 * SqlParameter, and RetrieveParameters copies the return value back. Before each step Execute
 * records the stage in Parameters.errorSource, and each helper catches its own exceptions into the
 * Parameters object and reports false. The finally block disposes the command and closes only a
 * connection opened here outside a transaction.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  [Serializable]
  public class spU_VtkVolunteerStationProfiles : IDisposable
  {
    /// <summary>
    /// Apart from suppressing finalization this does nothing, since the Disposing branch frees no
    /// objects.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
        // Free Any Internal Objects
      }
    }
    
    protected void Finalize()
    {
      Dispose(false);
    }
    
    /// <summary>
    /// Second choice for the connection string, used only when Parameters.ConnectionString is null
    /// or empty. While it stays "", the registry value is used instead.
    /// </summary>
    private string ConnectionString = "";

    #region Generated
/// <summary>
/// Returns true with a ready command. The connection out is either a connection opened by this call
/// or null when the caller supplied one. On failure both outs are null, the exception is stored in
/// Parameters, and the method returns false.
/// </summary>
private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles Parameters,
   out SqlConnection SqlConnection,
   out SqlCommand SqlCommand)
{
  try
  {
    if (Parameters.SqlConnection == null)
    {
      string connectionStr = null;
      // Resolution order: Parameters.ConnectionString if non-empty, then this class's
      // ConnectionString if not "", then the registry value.
      if (string.IsNullOrEmpty(Parameters.ConnectionString))
        if (ConnectionString == "")
          connectionStr = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
        else
          connectionStr = ConnectionString;
      else
        connectionStr = Parameters.ConnectionString;

      // An empty resolved string throws here. The general catch below stores it in otherException
      // and returns false.
      if (connectionStr == "")
        throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

      // The stage is set before Open, so a failed open leaves errorSource at Err3. When the
      // caller's connection is reused, the stage stays at Err1 as set by Execute.
      Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
      SqlConnection = new SqlConnection(connectionStr);
      SqlConnection.Open();
      SqlCommand = SqlConnection.CreateCommand();
    }
    else
    {
      // A null here tells Execute's finally block that the connection belongs to the caller and
      // must not be closed.
      SqlConnection = null;
      SqlCommand = Parameters.SqlConnection.CreateCommand();
    }
    
    // Applies to either kind of connection. A null transaction leaves the command outside any
    // transaction.
    SqlCommand.Transaction = Parameters.SqlTransaction;
    SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
    SqlCommand.CommandType = CommandType.StoredProcedure;
    SqlCommand.CommandText = "spU_VtkVolunteerStationProfiles";

    return true; 
  }
  catch (SqlException sqlex)
  {
    SqlConnection = null;
    SqlCommand = null;
    Parameters.sqlException = sqlex;
    return false;
  }
  catch (Exception ex)
  {
    SqlConnection = null;
    SqlCommand = null;
    Parameters.otherException = ex;
    return false;
  }
}

private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles Parameters,
                               ref SqlCommand SqlCommand)
{
  try
  {
    SqlParameter param = null;
    // This slot must be on the command so ExecuteNonQuery can fill it for RetrieveParameters. Its
    // initial DBNull is only a placeholder.
    param = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
    param.Direction = ParameterDirection.ReturnValue;
    param.IsNullable = true;
    param.Value = DBNull.Value;
    SqlCommand.Parameters.Add(param);
    
    // SourceColumn matters only when the command is used with a data adapter; ExecuteNonQuery
    // ignores it.
    param = new SqlParameter("@Id", SqlDbType.Int, 4);
    param.SourceColumn = "Id";
    param.Direction = ParameterDirection.Input;

    if (Parameters._Id != null)
      param.Value = Parameters._Id;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@StationFK", SqlDbType.Int, 4);
    param.SourceColumn = "StationFK";
    param.Direction = ParameterDirection.Input;

    if (Parameters._StationFK != null)
      param.Value = Parameters._StationFK;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@VolunteerFK", SqlDbType.Int, 4);
    param.SourceColumn = "VolunteerFK";
    param.Direction = ParameterDirection.Input;

    if (Parameters._VolunteerFK != null)
      param.Value = Parameters._VolunteerFK;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@VolunteerContactInfoFK", SqlDbType.Int, 4);
    param.SourceColumn = "VolunteerContactInfoFK";
    param.Direction = ParameterDirection.Input;

    if (Parameters._VolunteerContactInfoFK != null)
      param.Value = Parameters._VolunteerContactInfoFK;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@NextOfKinFK", SqlDbType.Int, 4);
    param.SourceColumn = "NextOfKinFK";
    param.Direction = ParameterDirection.Input;

    if (Parameters._NextOfKinFK != null)
      param.Value = Parameters._NextOfKinFK;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@EntryDate", SqlDbType.DateTime, 16);
    param.SourceColumn = "EntryDate";
    param.Direction = ParameterDirection.Input;

    if (Parameters._EntryDate != null)
      param.Value = Parameters._EntryDate;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@YearsAtStation", SqlDbType.Int, 4);
    param.SourceColumn = "YearsAtStation";
    param.Direction = ParameterDirection.Input;

    if (Parameters._YearsAtStation != null)
      param.Value = Parameters._YearsAtStation;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@PriorYearsHoursServed", SqlDbType.Int, 4);
    param.SourceColumn = "PriorYearsHoursServed";
    param.Direction = ParameterDirection.Input;

    if (Parameters._PriorYearsHoursServed != null)
      param.Value = Parameters._PriorYearsHoursServed;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@CurrentYearHoursServed", SqlDbType.Int, 4);
    param.SourceColumn = "CurrentYearHoursServed";
    param.Direction = ParameterDirection.Input;

    if (Parameters._CurrentYearHoursServed != null)
      param.Value = Parameters._CurrentYearHoursServed;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@HoursLastAward", SqlDbType.Int, 4);
    param.SourceColumn = "HoursLastAward";
    param.Direction = ParameterDirection.Input;

    if (Parameters._HoursLastAward != null)
      param.Value = Parameters._HoursLastAward;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@DateLastAward", SqlDbType.DateTime, 16);
    param.SourceColumn = "DateLastAward";
    param.Direction = ParameterDirection.Input;

    if (Parameters._DateLastAward != null)
      param.Value = Parameters._DateLastAward;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@AwardCodesFK", SqlDbType.Int, 4);
    param.SourceColumn = "AwardCodesFK";
    param.Direction = ParameterDirection.Input;

    if (Parameters._AwardCodesFK != null)
      param.Value = Parameters._AwardCodesFK;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@TerminationDate", SqlDbType.DateTime, 16);
    param.SourceColumn = "TerminationDate";
    param.Direction = ParameterDirection.Input;

    if (Parameters._TerminationDate != null)
      param.Value = Parameters._TerminationDate;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@IsTerminatedWithCause", SqlDbType.TinyInt, 1);
    param.SourceColumn = "IsTerminatedWithCause";
    param.Direction = ParameterDirection.Input;

    if (Parameters._IsTerminatedWithCause != null)
      param.Value = Parameters._IsTerminatedWithCause;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@Remarks", SqlDbType.VarChar, 800);
    param.SourceColumn = "Remarks";
    param.Direction = ParameterDirection.Input;

    if (Parameters._Remarks != null)
      param.Value = Parameters._Remarks;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@MethodOfTransportation", SqlDbType.VarChar, 1);
    param.SourceColumn = "MethodOfTransportation";
    param.Direction = ParameterDirection.Input;

    if (Parameters._MethodOfTransportation != null)
      param.Value = Parameters._MethodOfTransportation;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@EligibleForMeals", SqlDbType.Int, 4);
    param.SourceColumn = "EligibleForMeals";
    param.Direction = ParameterDirection.Input;

    if (Parameters._EligibleForMeals != null)
      param.Value = Parameters._EligibleForMeals;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@Ver", SqlDbType.Int, 4);
    param.SourceColumn = "Ver";
    param.Direction = ParameterDirection.Input;

    if (Parameters._Ver != null)
      param.Value = Parameters._Ver;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    
    param = new SqlParameter("@ConsiderNull", SqlDbType.TinyInt, 1);
    param.Direction = ParameterDirection.Input;

    if (Parameters._ConsiderNull != null)
      param.Value = Parameters._ConsiderNull;
    else
    {
      param.IsNullable = true;
      param.Value = DBNull.Value;
    }
    
    SqlCommand.Parameters.Add(param);
    return true;
  }
  catch (SqlException sqlex)
  {
    Parameters.sqlException = sqlex;
    return false;
  }
  catch (Exception ex)
  {
    Parameters.otherException = ex;
    return false;
  }
}

/// <summary>
/// Only the return value is read back, because every other parameter is input-only. A DBNull result
/// is stored as null so callers can test it without DBNull.
/// </summary>
private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles Parameters ,
                                ref SqlCommand SqlCommand)
{
  try
  {
  if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
  else
    Parameters.setRETURN_VALUE(null);
    return true;
  }
  catch (SqlException sqlex)
  {
    Parameters.sqlException = sqlex;
    return false;
  }
  catch (Exception ex)
  {
    Parameters.otherException = ex;
    return false;
  }
}

/// <summary>
/// Returns true only when all three steps succeed. On failure, the Parameters object carries the
/// stage in errorSource and the exception in sqlException or otherException.
/// </summary>
public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkVolunteerStationProfiles Parameters)
{
  SqlConnection SqlConnection = null;
  SqlCommand SqlCommand = null;
  bool isExecuteSuccessful = false;
  
  try
  {
    // Each stage is recorded before its step runs. A helper that returns false causes an early
    // return, and the finally block still runs.
    Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
    isExecuteSuccessful = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
    if(!isExecuteSuccessful) return false;

    Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
    isExecuteSuccessful = DeclareParameters(ref Parameters, ref SqlCommand);
    if (!isExecuteSuccessful) return false;

    Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
    // No helper wraps this call, so its exceptions reach the catches below. A SqlException keeps
    // the Err4 stage, while any other exception is relabelled Err6_Other.
    SqlCommand.ExecuteNonQuery();

    Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
    isExecuteSuccessful = RetrieveParameters(ref Parameters, ref SqlCommand);

  }
  catch (SqlException sqlex)
  {
    Parameters.sqlException = sqlex;
    isExecuteSuccessful = false;
  }
  catch (Exception ex)
  {
    Parameters.otherException = ex;
    isExecuteSuccessful = false;
    Parameters.errorSource = ErrorSourceEnum.Err6_Other;
  }
  finally
  {
    if (SqlCommand != null)
      SqlCommand.Dispose();

    // Only a connection opened by InitializeConnection reaches this check, because caller
    // connections come back as null. It is closed only when no transaction is set, so a
    // transaction spanning several calls keeps its connection open.
    if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == System.Data.ConnectionState.Open))
      SqlConnection.Close();

    // On success the stage marker is cleared. On failure it keeps the stage of the step that
    // failed.
    if (isExecuteSuccessful)
      Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
  }

  return isExecuteSuccessful;
}

    #endregion
  }
}
