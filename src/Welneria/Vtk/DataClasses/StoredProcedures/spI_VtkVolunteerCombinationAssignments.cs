/*
 * Runs the spI_VtkVolunteerCombinationAssignments stored procedure for a parameter object passed
 * by reference. Execute calls three private steps in fixed order: InitializeConnection obtains a
 * connection and a stored-procedure command, and DeclareParameters copies the object's values onto
 * that command. Then, after ExecuteNonQuery, RetrieveParameters copies the return value and @Id
 * back. Before each step Execute writes a stage value into the object's errorSource, so after a
 * false result the caller can see which step failed alongside the captured exception. The steps
 * catch their own exceptions and answer false. The finally block disposes the command and closes a
 * connection opened here when no transaction was given.
 */
using System;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
  public class spI_VtkVolunteerCombinationAssignments : System.IDisposable
  {
    /// <summary>
    /// Second choice of connection string, used only when the parameter object's ConnectionString
    /// is null or empty; when this is empty too the lookup moves on to
    /// Information.GetConnectionStringFromRegistry.
    /// </summary>
    private string ConnectionString = "";
    public spI_VtkVolunteerCombinationAssignments()
    {
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// No fields to release; the connection and command exist only inside a single Execute call.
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
    /// With a caller-supplied SqlConnection the command is created on it and the out connection is
    /// null, which keeps Execute from closing it. Otherwise a connection string is picked and a new
    /// connection is opened here. Either way the command gets the caller's transaction, timeout and
    /// the procedure name.
    /// </summary>
    private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
    {
      try
      {
        if (Parameters.SqlConnection == null)
        {
          string connectionString;

          // Order of choice: the parameter object's string, then this class's field, then the
          // registry lookup; a non-empty parameter string wins regardless of the field.
          if (string.IsNullOrEmpty(Parameters.ConnectionString))
            if (ConnectionString == "")
              connectionString = Information.GetConnectionStringFromRegistry();
            else
              connectionString = ConnectionString;
          else
            connectionString = Parameters.ConnectionString;

          // Raised and caught below, so errorSource stays Err1_ConnectionInitialization and
          // Execute returns false without touching the database.
          if (connectionString == "")
            throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

          // Marks the opening step so a failure in Open is reported as Err3_ConnectionOpening
          // rather than as initialization.
          Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
          SqlConnection = new System.Data.SqlClient.SqlConnection(connectionString);
          SqlConnection.Open();
          SqlCommand = SqlConnection.CreateCommand();
        }
        else
        {
          // Null here means Execute's finally block will not close the caller's connection.
          SqlConnection = null;
          SqlCommand = Parameters.SqlConnection.CreateCommand();
        }
        // A null transaction is allowed; SqlClient refuses to run a command without it when its
        // connection has a pending local transaction.
        SqlCommand.Transaction = Parameters.SqlTransaction;
        SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
        SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
        SqlCommand.CommandText = "spI_VtkVolunteerCombinationAssignments";
        return true;
      }
      catch (System.Data.SqlClient.SqlException sqlException)
      {
        // Both out values are nulled so Execute's finally block skips disposing and closing.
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

    /// <summary>
    /// Adds the return-value slot first, then one parameter per value. A null property is sent as
    /// DBNull, i.e. SQL NULL, and a non-null one is passed through unconverted.
    /// </summary>
    private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
    {
      try
      {
        // Receives the integer from the procedure's RETURN statement; RetrieveParameters finds it
        // again by this name.
        var Param_RETURN_VALUE = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
        Param_RETURN_VALUE.Direction = System.Data.ParameterDirection.ReturnValue;
        Param_RETURN_VALUE.IsNullable = true;
        Param_RETURN_VALUE.Value = System.DBNull.Value;
        SqlCommand.Parameters.Add(Param_RETURN_VALUE);

        var Param_Id = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
        Param_Id.SourceColumn = "Id";
        // InputOutput so the procedure can write @Id back; e.g. _Id null sends NULL, and whatever
        // @Id the procedure sets is read after execution.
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

        var Param_VolunteerStationProfilesFK = new System.Data.SqlClient.SqlParameter("@VolunteerStationProfilesFK", System.Data.SqlDbType.Int, 4);
        Param_VolunteerStationProfilesFK.SourceColumn = "VolunteerStationProfilesFK";
        Param_VolunteerStationProfilesFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._VolunteerStationProfilesFK != null)
        {
          Param_VolunteerStationProfilesFK.Value = Parameters._VolunteerStationProfilesFK;
        }
        else
        {
          Param_VolunteerStationProfilesFK.IsNullable = true;
          Param_VolunteerStationProfilesFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_VolunteerStationProfilesFK);

        var Param_OrganizationFK = new System.Data.SqlClient.SqlParameter("@OrganizationFK", System.Data.SqlDbType.Int, 4);
        Param_OrganizationFK.SourceColumn = "OrganizationFK";
        Param_OrganizationFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._OrganizationFK != null)
        {
          Param_OrganizationFK.Value = Parameters._OrganizationFK;
        }
        else
        {
          Param_OrganizationFK.IsNullable = true;
          Param_OrganizationFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_OrganizationFK);

        var Param_WorkdayScheduleFK = new System.Data.SqlClient.SqlParameter("@WorkdayScheduleFK", System.Data.SqlDbType.Int, 4);
        Param_WorkdayScheduleFK.SourceColumn = "WorkdayScheduleFK";
        Param_WorkdayScheduleFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._WorkdayScheduleFK != null)
        {
          Param_WorkdayScheduleFK.Value = Parameters._WorkdayScheduleFK;
        }
        else
        {
          Param_WorkdayScheduleFK.IsNullable = true;
          Param_WorkdayScheduleFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_WorkdayScheduleFK);

        var Param_BenefitingServiceFK = new System.Data.SqlClient.SqlParameter("@BenefitingServiceFK", System.Data.SqlDbType.Int, 4);
        Param_BenefitingServiceFK.SourceColumn = "BenefitingServiceFK";
        Param_BenefitingServiceFK.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._BenefitingServiceFK != null)
        {
          Param_BenefitingServiceFK.Value = Parameters._BenefitingServiceFK;
        }
        else
        {
          Param_BenefitingServiceFK.IsNullable = true;
          Param_BenefitingServiceFK.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_BenefitingServiceFK);

        // Declared as VarChar of size 8.
        var Param_CombinationCode = new System.Data.SqlClient.SqlParameter("@CombinationCode", System.Data.SqlDbType.VarChar, 8);
        Param_CombinationCode.SourceColumn = "CombinationCode";
        Param_CombinationCode.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._CombinationCode != null)
        {
          Param_CombinationCode.Value = Parameters._CombinationCode;
        }
        else
        {
          Param_CombinationCode.IsNullable = true;
          Param_CombinationCode.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_CombinationCode);

        // Declared as a Bit of size 1.
        var Param_IsInactive = new System.Data.SqlClient.SqlParameter("@IsInactive", System.Data.SqlDbType.Bit, 1);
        Param_IsInactive.SourceColumn = "IsInactive";
        Param_IsInactive.Direction = System.Data.ParameterDirection.Input;
        if (Parameters._IsInactive != null)
        {
          Param_IsInactive.Value = Parameters._IsInactive;
        }
        else
        {
          Param_IsInactive.IsNullable = true;
          Param_IsInactive.Value = System.DBNull.Value;
        }
        SqlCommand.Parameters.Add(Param_IsInactive);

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

    private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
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

    public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVolunteerCombinationAssignments Parameters)
    {
      System.Data.SqlClient.SqlConnection SqlConnection = null;
      System.Data.SqlClient.SqlCommand SqlCommand = null;
      bool retVal = false;
      try
      {
        Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
        retVal = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
        // The early return still runs finally; the command is null after a failed initialization,
        // so nothing is disposed.
        if (retVal == false)
          return false;
        Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
        retVal = DeclareParameters(ref Parameters, ref SqlCommand);
        if (retVal == false)
          return false;
        Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
        // An SqlException here is caught below without touching errorSource, so it stays
        // Err4_QueryExecution.
        SqlCommand.ExecuteNonQuery();
        Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
        retVal = RetrieveParameters(ref Parameters, ref SqlCommand);
      }
      catch (System.Data.SqlClient.SqlException ex1)
      {
        Parameters.sqlException = ex1;
        retVal = false;
      }
      catch (System.Exception ex2)
      {
        // Only exceptions other than SqlException overwrite the stage with Err6_Other.
        Parameters.otherException = ex2;
        retVal = false;
        Parameters.errorSource = ErrorSourceEnum.Err6_Other;
      }
      finally
      {
        if (SqlCommand != null)
          SqlCommand.Dispose();
        // With a transaction the connection stays open for the caller to continue and commit; on
        // the caller-supplied-connection path SqlConnection is null, so nothing is closed either
        // way.
        if (Parameters.SqlTransaction == null)
        {
          if (SqlConnection != null)
          {
            if (SqlConnection.State == System.Data.ConnectionState.Open)
              SqlConnection.Close();
          }
        }
        // Only full success restores Err0_NoError; otherwise errorSource keeps the stage where the
        // run stopped.
        if (retVal == true)
          Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
      }
      return retVal;
    }

  }

}
