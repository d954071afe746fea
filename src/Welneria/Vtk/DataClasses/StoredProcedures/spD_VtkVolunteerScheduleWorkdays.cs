/*
 * Executes spD_VtkVolunteerScheduleWorkdays with the @Id and @Ver values from a
 * Parameters.spD_VtkVolunteerScheduleWorkdays object and stores the procedure's return value and
 * any failure back into that object. Execute drives the helpers in order — connection setup,
 * parameter binding, ExecuteNonQuery, return-value retrieval — and marks errorSource before each
 * one. Each helper catches its own exceptions and answers false, and Execute stops at the first
 * false. Cleanup in finally disposes the command and closes only a connection opened here when no
 * transaction is set.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures 
{
	#region spD_VtkVolunteerScheduleWorkdays
	/// <summary>
	/// This class contains one method:
	/// Execute
	/// which inovokes the stored procedure:
	/// spD_VtkVolunteerScheduleWorkdays
	/// The stored procedure name, parameters and errors are stored as 
	/// class member fields for processing.
	/// New class objects should be created for each distinct parameter settings.
	/// </summary>
	public class spD_VtkVolunteerScheduleWorkdays : IDisposable
	{
		// IDisposable methods
		public void Dispose()
		{
			// There is no per-instance resource, so disposing changes nothing, and
			// GC.SuppressFinalize skips finalization.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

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
		/// Starts empty and is tried only after the parameter object's connection string.
		/// </summary>
		private string ConnectionString = "";

		/// <summary>
		/// On success, the out connection is non-null only when this method opened it. A
		/// caller-supplied connection is reported as null so that it is never closed here.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerScheduleWorkdays Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			// stored procedure specific initialization		
			try
			{
                if(Parameters.SqlConnection == null) 
				{
					string CS;
					// The source order is parameter object string, then this class's field, then
					// the registry. The first non-empty one found is used, except that the
					// registry result is taken as returned.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
						if(this.ConnectionString == "")
							CS = Information.GetConnectionStringFromRegistry();
						else
							CS = this.ConnectionString;
					else
						CS = Parameters.ConnectionString;

					// The ArgumentException thrown here lands in the general catch as
					// otherException, before the stage moves to connection opening.
					if(CS == "") 
                        throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Open Connection
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					// Runs after the stage marker moves to Err3_ConnectionOpening, so a failure
					// here is reported as an opening failure.
					SqlConnection = new SqlConnection(CS);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// Tells Execute the connection is the caller's and must stay open.
					SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// set command object
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The timeout comes from CommandTimeOut, which never drops below 1 because
				// non-positive values are replaced by 30.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;
				SqlCommand.CommandText = "spD_VtkVolunteerScheduleWorkdays";

				return true;
			}
			catch (SqlException SqlErr)
			{
				// Nulls both outs so Execute's finally has nothing to clean up for this failed
				// stage.
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = SqlErr;

				return false;
			}
			catch (Exception OtherErr)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = OtherErr;

				return false;
			}
		}

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerScheduleWorkdays Parameters, ref SqlCommand SqlCommand)
		{
			try 
			{
				// Parameter "@RETURN_VALUE" : return value
				SqlParameter sqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				sqlParameter.Direction = ParameterDirection.ReturnValue;
				// Marked nullable so the DBNull placeholder is accepted until the server fills in
				// the status.
				sqlParameter.IsNullable = true;
				sqlParameter.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(sqlParameter);

				// Parameter "@Id" : Input parameter 
				sqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
				sqlParameter.SourceColumn = "Id";		
				sqlParameter.Direction = ParameterDirection.Input;
				// A null value is sent as SQL NULL through DBNull; any other value is passed as is
				// for an int column.
				if (Parameters._Id != null) 
				{
					sqlParameter.Value = Parameters._Id;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);

				// Parameter "@Ver" : Input parameter 
				sqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				sqlParameter.SourceColumn = "Ver";		
				sqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Ver != null) 
				{
					sqlParameter.Value = Parameters._Ver;
				}
				else
				{
					sqlParameter.IsNullable = true;
					sqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(sqlParameter);
								
				return true;
			}
			catch (SqlException SqlErr)
			{
				Parameters.sqlException = SqlErr;
				return false;
			}
			catch (Exception OtherErr)
			{
				Parameters.otherException = OtherErr;
				return false;
			}
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerScheduleWorkdays Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// assigns the parameter values

				// Retrieves the output parameter "@RETURN_VALUE"
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
                    Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
                    Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch (SqlException SqlErr)
			{
				Parameters.sqlException = SqlErr;
				return false;
			}
			catch (Exception OtherErr)
			{
				Parameters.otherException = OtherErr;
				return false;
			}
		}

		/// <summary>
		/// False means some stage failed: ErrorSource says which, and SqlException or
		/// OtherException says why. True means the procedure ran and _RETURN_VALUE is set.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkVolunteerScheduleWorkdays Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool RetValue = false; 

			try
			{
				// Each marker precedes its stage. An early false from a helper therefore leaves
				// that stage in ErrorSource, because the finally resets it only on success.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				RetValue = this.InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if (RetValue == false) return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				RetValue = DeclareParameters(ref Parameters, ref SqlCommand);
				if (RetValue == false) return false;

				// invoke the stored procedure

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// No result set is read. The call's only output is the return status collected in
				// the next stage.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				RetValue = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (SqlException SqlErr)
			{
				// A SqlException keeps the marker of the stage it came from, for example
				// Err4_QueryExecution for a failing procedure.
				Parameters.sqlException = SqlErr;
				RetValue = false;
			}
			catch (Exception OtherErr)
			{
				// Only exceptions escaping to Execute itself are relabelled Err6_Other. Those
				// caught inside helpers keep their stage.
				Parameters.otherException = OtherErr;
				RetValue = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// The command is disposed on every path that created one, including early returns.
				if(SqlCommand != null) SqlCommand.Dispose();
                // A caller's connection arrives here as null and is skipped. A connection opened
                // here stays open when a transaction was supplied.
                if(Parameters.SqlTransaction == null)
                    if(SqlConnection != null) if(SqlConnection.State == ConnectionState.Open) SqlConnection.Close();

				// Resets the stage only on success, so after a failed call ErrorSource still tells
				// where the failure happened.
				if (RetValue == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			return RetValue;
		} // public bool Execute(...)

	}
	#endregion spD_VtkVolunteerScheduleWorkdays
} 
