/*
 * Executes the spU_VtkOccasionalVolunteerMonthlies stored procedure using the values held in a
 * Parameters.spU_VtkOccasionalVolunteerMonthlies instance. Execute calls InitializeConnection,
 * DeclareParameters, ExecuteNonQuery and RetrieveParameters in that order, and each helper must
 * succeed before the next runs. The parameter object is the only shared state: it supplies
 * connection settings and inputs, and receives errorSource, any caught exception and the return
 * value. Failures never escape as exceptions; the boolean result plus the fields on the parameter
 * object describe them.
 */
using System;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[System.Serializable]
	public class spU_VtkOccasionalVolunteerMonthlies: IDisposable
	{
		public void Dispose()
		{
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
		/// Second in line as a connection-string source, used only when Parameters.ConnectionString
		/// is null or empty. When it is "", the registry lookup is used instead.
		/// </summary>
		private string ConnectionString = "";

		/// <summary>
		/// The returned SqlConnection is non-null only for a connection opened here, and Execute
		/// relies on that to decide whether it may close it. A caller-supplied connection yields a
		/// null SqlConnection and a command created on the caller's connection.
		/// </summary>
		private bool InitializeConnection(ref Parameters.spU_VtkOccasionalVolunteerMonthlies Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					

					String TempConnectionString;

					// Resolution example: Parameters.ConnectionString set to a value uses it
					// directly. If it is null and the field is "",
					// Information.GetConnectionStringFromRegistry supplies the string.
					if (string.IsNullOrEmpty(Parameters.ConnectionString)) if (ConnectionString == "") TempConnectionString = Information.GetConnectionStringFromRegistry(); else TempConnectionString = ConnectionString; else TempConnectionString = Parameters.ConnectionString;

					// The exception is caught by the general catch of this method, so the caller
					// sees false with otherException set and errorSource at
					// Err1_ConnectionInitialization.
					if (TempConnectionString == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Set just before Open, so an unreachable server or bad credentials show up as
					// Err3_ConnectionOpening.
					Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err3_ConnectionOpening;

					SqlConnection = new System.Data.SqlClient.SqlConnection(TempConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();

				}
				else
				{
					SqlConnection = null;
					// The caller keeps ownership of its connection: it is expected to be open
					// already and is never closed by this class.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Applied on both connection paths, so a caller's transaction and timeout govern
				// the command even on a connection opened here.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkOccasionalVolunteerMonthlies";
				return true;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Nulling both out values keeps Execute's finally block from touching a half-built
				// command or connection.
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

		private bool DeclareParameters(ref Parameters.spU_VtkOccasionalVolunteerMonthlies Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				System.Data.SqlClient.SqlParameter SqlParameter;

					// Its Direction of ReturnValue makes SqlClient fill it with the procedure's
					// RETURN status after execution. The DBNull set here is only a starting value.
					SqlParameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
					SqlParameter.Direction = System.Data.ParameterDirection.ReturnValue;
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Id";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				// Values are passed as the caller stored them, for example _Id 7 sends 7. A null
				// _Id sends SQL NULL rather than omitting the parameter.
				if (Parameters._Id != null) SqlParameter.Value = Parameters._Id; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@CalendarMonth", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "CalendarMonth";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._CalendarMonth != null) SqlParameter.Value = Parameters._CalendarMonth; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@CalendarYear", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "CalendarYear";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._CalendarYear != null) SqlParameter.Value = Parameters._CalendarYear; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@FiscalMonthOrder", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "FiscalMonthOrder";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._FiscalMonthOrder != null) SqlParameter.Value = Parameters._FiscalMonthOrder; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@FiscalYear", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "FiscalYear";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._FiscalYear != null) SqlParameter.Value = Parameters._FiscalYear; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@StationFK", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "StationFK";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._StationFK != null) SqlParameter.Value = Parameters._StationFK; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@OrganizationFK", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "OrganizationFK";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._OrganizationFK != null) SqlParameter.Value = Parameters._OrganizationFK; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@ServiceAssignmentFK", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "ServiceAssignmentFK";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._ServiceAssignmentFK != null) SqlParameter.Value = Parameters._ServiceAssignmentFK; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Events", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Events";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Events != null) SqlParameter.Value = Parameters._Events; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Hours", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Hours";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Hours != null) SqlParameter.Value = Parameters._Hours; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Volunteers", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Volunteers";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Volunteers != null) SqlParameter.Value = Parameters._Volunteers; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					SqlParameter = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
					SqlParameter.SourceColumn = "Ver";
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._Ver != null) SqlParameter.Value = Parameters._Ver; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);

					// A null _ConsiderNull also becomes DBNull. Any value set is handed to
					// SqlClient for conversion to bit.
					SqlParameter = new System.Data.SqlClient.SqlParameter("@ConsiderNull", System.Data.SqlDbType.Bit, 1);
					SqlParameter.Direction = System.Data.ParameterDirection.Input; 
				if (Parameters._ConsiderNull != null) SqlParameter.Value = Parameters._ConsiderNull; 
				else
				{
					SqlParameter.IsNullable = true; 
					SqlParameter.Value = System.DBNull.Value; 

				} 
					SqlCommand.Parameters.Add(SqlParameter);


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

		/// <summary>
		/// Reads back only the return value, because every other parameter is input-only. A DBNull
		/// result is stored as null; otherwise the boxed value from SqlClient is stored as is.
		/// </summary>
		private bool RetrieveParameters(ref Parameters.spU_VtkOccasionalVolunteerMonthlies Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else Parameters.setRETURN_VALUE(null);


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

		/// <summary>
		/// Returns true only when all four steps finished. On false, the caller reads errorSource
		/// and SqlException or OtherException from the parameter object.
		/// </summary>
		public bool Execute(ref Parameters.spU_VtkOccasionalVolunteerMonthlies Parameters)
		{
			System.Data.SqlClient.SqlConnection SqlConnection = null;
			System.Data.SqlClient.SqlCommand SqlCommand = null;
			bool Result = false;

			try
			{
				// Each errorSource assignment below marks the step about to run. A failure inside
				// a helper leaves the mark in place, so InitializeConnection failing reports Err1
				// or Err3 and DeclareParameters failing reports Err2.
				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err1_ConnectionInitialization;

				Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if (!Result) return false;

				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err2_ParametersSetting;

				Result = DeclareParameters(ref Parameters, ref SqlCommand);
				if (!Result) return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Runs the procedure without reading any result set. Its effect is visible to this
				// code only through the return value retrieved next.
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err5_ParametersRetrieval;

				Result = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (System.Data.SqlClient.SqlException sqlEx)
			{
				// A SqlException here keeps errorSource at the stage that threw, normally
				// Err4_QueryExecution.
				Parameters.sqlException = sqlEx;
				Result = false;
			}
			catch (System.Exception ex)
			{
				// Any non-SQL exception is relabelled Err6_Other, replacing the stage mark.
				Parameters.otherException = ex;
				Result = false;
				Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// Runs on every path, including the early returns when a helper fails.
				if (SqlCommand != null) SqlCommand.Dispose();
				// Closes only a connection InitializeConnection opened, and only when no
				// transaction is set. A caller-supplied connection is never closed here.
				if ((Parameters.SqlTransaction == null) && (SqlConnection != null) && (SqlConnection.State == System.Data.ConnectionState.Open)) SqlConnection.Close();

				// Success clears errorSource to Err0_NoError. After a failure, errorSource keeps
				// the stage recorded above.
				if (Result) Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
			}
			return Result;
		}
	}
}
