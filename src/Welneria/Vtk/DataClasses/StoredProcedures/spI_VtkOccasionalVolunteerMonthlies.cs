namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	using System;
	using Welneria.Vtk.DataClasses.Parameters;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// Calls the stored procedure spI_VtkOccasionalVolunteerMonthlies, specified in Parameters container,
	///with or without explicit connection to the database specified in Parameters container.
	/// </summary>
	[Serializable]
	public class spI_VtkOccasionalVolunteerMonthlies : IDisposable
	{
		#region Class variables

		private string ConnectionString = "";	// Connection string to the database.
		#endregion

		#region Special functions
		/// <summary>
		/// Puts all the system objects in the memory.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
	
			System.GC.SuppressFinalize(this);
		}
	
		/// <summary>
		/// Puts all the system objects in the memory.
		/// </summary>
		/// <param name="Disposing">
		/// Sent true to clear all the memory entities used to call the stored procedure.
		/// </param>
		protected void Dispose(bool Disposing)
		{
			// Nothing to release: Execute disposes the command and closes any connection it opened
			// before returning.
			if (Disposing)
				;
		}
	
		/// <summary>
		/// Destructor for the class with a call to the Dispose function.
		/// </summary>
		protected void Finalize()
		{
			this.Dispose(false);
		}
		#endregion

		#region Initialization functions

		#region InitializeConnection
		/// <summary>
		/// Initializes the connection and the command.
		/// </summary>
		/// <param name="Parameters">
		/// Entity containing all the parameters being passed to the stored procedure.
		/// </param>
		/// <param name="SqlConnection">
		/// Holds a ref to the connection (out).
		/// </param>
		/// <param name="SqlCommand">
		/// Holds a ref to the command (out).
		/// </param>
		private bool InitializeConnection (ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerMonthlies Parameters,
										   out SqlConnection			  SqlConnection,
										   out SqlCommand				  SqlCommand)
		{
			// Failures are returned as false with the exception stored in Parameters; no exception
			// leaves this method.
			try
			{
				// If someone is not sending me a Connection,
				if (Parameters.SqlConnection == null)
				{
					// Determine what Connection string to use:
					// Local one or the one from the registry.
					string TempConnectionString;
					// Lookup order is Parameters.ConnectionString if not null or empty, else
					// this.ConnectionString, else the registry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
						if (this.ConnectionString == "")
							TempConnectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
						else
							TempConnectionString = this.ConnectionString;
					else
						TempConnectionString = Parameters.ConnectionString;

					// No Connection and no Connection String.
					if (TempConnectionString == "")
						throw new ArgumentException("The connection string cannot be empty.",
													"ConnectionString");

					// Setting the Source of the Error.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					
					// Open the connection.
					SqlConnection = new System.Data.SqlClient.SqlConnection(TempConnectionString);
					// Err3_ConnectionOpening is in place before Open, so a failed open is told
					// apart from the earlier lookup.
					SqlConnection.Open();
					
					// Get the command from the connection
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// Get the command from the Connection passed.
					SqlConnection = null;
					// With a caller connection the out connection stays null, which keeps Execute
					// from closing it. The transaction in Parameters must then be on that same
					// connection.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Share the same Transaction with the Command.
				SqlCommand.Transaction = Parameters.SqlTransaction;
			
				// Set the Command Time Out period.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
			
				// Make some additional settings before the call to the store procedure.
				SqlCommand.CommandType =  CommandType.StoredProcedure;
				// CommandType.StoredProcedure binds parameters by name, so the names declared
				// below must match the procedure's.
				SqlCommand.CommandText = "spI_VtkOccasionalVolunteerMonthlies";

				return true;
			}
			catch (SqlException ex)
			{
				// Null out values let Execute's finally skip disposal when setup failed.
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = ex;
				return false;
			}
			catch(Exception e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = e;
				return false;
			}
		}
		#endregion

		#region DeclareParameters
		/// <summary>
		/// Initializes the command paramteres.
		/// </summary>
		/// <param name="Parameters">
		/// Entity containing all the parameters being passed to the stored procedure.
		/// </param>
		/// <param name="SqlCommand">
		/// Set of parameters to initialize.
		/// </param>
		private bool DeclareParameters (ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerMonthlies Parameters,
										ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter SqlParameter;
			
				// @RETURN_VALUE = Return Value
				SqlParameter = new SqlParameter ("@RETURN_VALUE", SqlDbType.Int, 4);
				// Filled with the procedure's RETURN value only after ExecuteNonQuery completes.
				SqlParameter.Direction = ParameterDirection.ReturnValue;
				SqlParameter.IsNullable = true;
				SqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @Id = Input/Output Scalar
				SqlParameter = new SqlParameter ("@Id", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "Id";
				// Sent in and read back; RetrieveParameters copies the value the procedure leaves
				// here into Parameters._Id.
				SqlParameter.Direction = ParameterDirection.InputOutput;
				// A null field becomes DBNull, which the procedure sees as SQL NULL.
				if (Parameters._Id != null)
					SqlParameter.Value = Parameters._Id;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @CalendarMonth = Input Scalar
				SqlParameter = new SqlParameter ("@CalendarMonth", SqlDbType.Int, 4);
				// Each Int input is declared with size 4, the byte width of an int. Every one
				// follows the same null-to-DBNull rule.
				SqlParameter.SourceColumn = "CalendarMonth";
				SqlParameter.Direction = ParameterDirection.Input;
				// Month and year values are not range-checked here; they go to the procedure as
				// given.
				if (Parameters._CalendarMonth != null)
					SqlParameter.Value = Parameters._CalendarMonth;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @CalendarYear = Input Scalar
				SqlParameter = new SqlParameter ("@CalendarYear", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "CalendarYear";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._CalendarYear != null)
					SqlParameter.Value = Parameters._CalendarYear;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @FiscalMonthOrder = Input Scalar
				SqlParameter = new SqlParameter ("@FiscalMonthOrder", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "FiscalMonthOrder";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._FiscalMonthOrder != null)
					SqlParameter.Value = Parameters._FiscalMonthOrder;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @FiscalYear = Input Scalar
				SqlParameter = new SqlParameter ("@FiscalYear", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "FiscalYear";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._FiscalYear != null)
					SqlParameter.Value = Parameters._FiscalYear;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @StationFK = Input Scalar
				SqlParameter = new SqlParameter ("@StationFK", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "StationFK";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._StationFK != null)
					SqlParameter.Value = Parameters._StationFK;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @OrganizationFK = Input Scalar
				SqlParameter = new SqlParameter ("@OrganizationFK", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "OrganizationFK";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._OrganizationFK != null)
					SqlParameter.Value = Parameters._OrganizationFK;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @ServiceAssignmentFK = Input Scalar
				SqlParameter = new SqlParameter ("@ServiceAssignmentFK", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "ServiceAssignmentFK";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._ServiceAssignmentFK != null)
					SqlParameter.Value = Parameters._ServiceAssignmentFK;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @Events = Input Scalar
				SqlParameter = new SqlParameter ("@Events", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "Events";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Events != null)
					SqlParameter.Value = Parameters._Events;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @Hours = Input Scalar
				SqlParameter = new SqlParameter ("@Hours", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "Hours";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Hours != null)
					SqlParameter.Value = Parameters._Hours;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);

				// @Volunteers = Input Scalar
				SqlParameter = new SqlParameter ("@Volunteers", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "Volunteers";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Volunteers != null)
					SqlParameter.Value = Parameters._Volunteers;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);

				// @Ver = Input Scalar
				SqlParameter = new SqlParameter ("@Ver", SqlDbType.Int, 4);
				// @Ver is input only; its value is not read back after execution.
				SqlParameter.SourceColumn = "Ver";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Ver != null)
					SqlParameter.Value = Parameters._Ver;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				return true;
			}
			catch(SqlException ex)
			{
				Parameters.sqlException = ex;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}
		#endregion

		#endregion

		#region Retrieve functions

		#region RetrieveParameters
		/// <summary>
		/// Fills all the properties (Returned values) in the Parameters container with the results
		/// after calling the stored procedure.
		/// </summary>
		/// <param name="Parameters">
		/// Entity containing all the parameters being passed to the stored procedure.
		/// </param>
		/// <param name="SqlCommand">
		/// Reference to the command with parameters with the values of the processed
		/// stored procedure.
		/// </param>
		/// <returns>
		/// True if no exception was sent back by an external class.
		/// </returns>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerMonthlies Parameters,
										ref SqlCommand SqlCommand)
		{

			// Only @RETURN_VALUE and @Id are read back; the other parameters are input only.
			try
			{
				// Retrieve the RETURN_VALUE
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				// @Id = Input/Output Scalar
				if (SqlCommand.Parameters["@Id"].Value != DBNull.Value)
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;
				else
					Parameters._Id = null;
			
				return true;
			}
			catch(SqlException ex)
			{
				Parameters.sqlException = ex;
				return false;
			}
			catch(Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}
		#endregion

		#endregion

		#region Execute function

		#region Execute
		/// <summary>
		/// Execute the call to the stored procedure.
		/// Note:
		/// If the connection is passed the connection will be left open.
		/// </summary>
		/// <param name="Parameters">
		/// Entity containing all the parameters being passed to the stored procedure.
		/// </param>
		/// <returns>
		/// True if the call was successful.
		/// </returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerMonthlies Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			// Holds the result of the last stage. It stays false on any failure, so finally leaves
			// errorSource at the failed stage.
			bool Flag = false;

			// Each stage sets errorSource first, so a failure anywhere is attributed to that
			// stage.
			try
			{
				// Setting the Source of the Error.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
			
				// Initialize the Connection.
				Flag = InitializeConnection(ref Parameters,
											out SqlConnection,
											out SqlCommand);
				// Returning here still runs finally. After a failed initialization both SqlCommand
				// and SqlConnection are null, so there is nothing to release.
				if (!Flag)
					return false;

				// Setting the Source of the Error.
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
			
				// Set the Parameters.
				Flag = DeclareParameters(ref Parameters, ref SqlCommand);
				// Returning here still runs finally, which disposes the command and closes a
				// connection opened by InitializeConnection.
				if (!Flag)
					return false;

				// Setting the Source of the Error.
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;

				// Execute the Stored procedure in the DB.
				SqlCommand.ExecuteNonQuery();

				// Setting the Source of the Error.
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
			
				// Retrieve the Output Parameters.
				Flag = RetrieveParameters(ref Parameters, ref SqlCommand);
			
			}
			catch(SqlException ex)
			{
				// A SqlException keeps errorSource at the stage that raised it.
				Parameters.sqlException = ex;
				Flag = false;
			}
			catch(Exception ex)
			{
				Parameters.otherException = ex;
				Flag = false;

				// Any other exception is reported as Err6_Other, overwriting the stage.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// Disposing the command does not close the connection; that is done separately
				// below.
				if (SqlCommand != null) SqlCommand.Dispose();

				// If there is no transaction and the connection is not null and if it was used,
				// because SqlCommand is not null.
				if ((Parameters.SqlTransaction == null) && (SqlConnection != null) &&
					(SqlConnection.State == ConnectionState.Open))
					SqlConnection.Close();

				// Everything ok.
				if (Flag)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}

			// On false, Parameters holds the exception in sqlException or otherException.
			return Flag; 
		}
		#endregion

		#endregion
	}
}
