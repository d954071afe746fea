namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	using System;
	using Welneria.Vtk.DataClasses.Parameters;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// Calls the stored procedure spI_VtkOccasionalVolunteerTimeSheets, specified in Parameters container,
	///with or without explicit connection to the database specified in Parameters container.
	/// </summary>
	[Serializable]
	public class spI_VtkOccasionalVolunteerTimeSheets : IDisposable
	{
		#region Class variables

		/// <summary>
		/// Nothing in this class assigns it, so InitializeConnection uses the registry unless the
		/// container carries its own string.
		/// </summary>
		private string ConnectionString = "";	// Connection string to the database.
		#endregion

		#region Special functions
		/// <summary>
		/// Puts all the system objects in the memory.
		/// </summary>
		public void Dispose()
		{
			// No connection or command is kept on the instance, because Execute creates and
			// releases them itself. Disposing releases nothing.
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
		private bool InitializeConnection (ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerTimeSheets Parameters,
										   out SqlConnection			  SqlConnection,
										   out SqlCommand				  SqlCommand)
		{
			try
			{
				// If someone is not sending me a Connection,
				if (Parameters.SqlConnection == null)
				{
					// Determine what Connection string to use:
					// Local one or the one from the registry.
					string TempConnectionString;
					// The container's string is skipped when null or empty, but this field is
					// skipped only when equal to "".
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
					// Err3_ConnectionOpening was set just above, so a failure to open reports that
					// stage. Earlier failures, such as the empty-string exception, stay at
					// Err1_ConnectionInitialization.
					SqlConnection.Open();
					
					// Get the command from the connection
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// Get the command from the Connection passed.
					SqlConnection = null;
					// Nothing here opens the caller's connection. It must already be open when
					// Execute runs the command.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Share the same Transaction with the Command.
				SqlCommand.Transaction = Parameters.SqlTransaction;
			
				// Set the Command Time Out period.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
			
				// Make some additional settings before the call to the store procedure.
				SqlCommand.CommandType =  CommandType.StoredProcedure;
				// With CommandType.StoredProcedure, CommandText is just the procedure name, and
				// parameters are matched by their names.
				SqlCommand.CommandText = "spI_VtkOccasionalVolunteerTimeSheets";

				return true;
			}
			catch (SqlException ex)
			{
				// Out parameters must be assigned on every path. Null tells Execute's finally that
				// there is nothing to dispose or close.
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
		private bool DeclareParameters (ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerTimeSheets Parameters,
										ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter SqlParameter;
			
				// @RETURN_VALUE = Return Value
				SqlParameter = new SqlParameter ("@RETURN_VALUE", SqlDbType.Int, 4);
				SqlParameter.Direction = ParameterDirection.ReturnValue;
				SqlParameter.IsNullable = true;
				SqlParameter.Value = DBNull.Value;
				// This receives the procedure's integer RETURN value. It starts as DBNull and is
				// read back by RetrieveParameters.
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @Id = Input/Output Scalar
				SqlParameter = new SqlParameter ("@Id", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "Id";
				// This is InputOutput so the procedure can hand back the row's Id. It is the only
				// value copied back besides the return value.
				SqlParameter.Direction = ParameterDirection.InputOutput;
				// A null field is sent as DBNull, which SqlClient passes as SQL NULL. The same
				// rule applies to every parameter below.
				if (Parameters._Id != null)
					SqlParameter.Value = Parameters._Id;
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
			
				// @Comments = Input Scalar
				SqlParameter = new SqlParameter ("@Comments",SqlDbType.NVarChar, 30);
				SqlParameter.SourceColumn = "Comments";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Comments != null)
					SqlParameter.Value = Parameters._Comments;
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
			
				// @NumberInGroup = Input Scalar
				SqlParameter = new SqlParameter ("@NumberInGroup", SqlDbType.Int, 4);
				SqlParameter.SourceColumn = "NumberInGroup";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._NumberInGroup != null)
					SqlParameter.Value = Parameters._NumberInGroup;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @TotalHours = Input Scalar
				SqlParameter = new SqlParameter ("@TotalHours", SqlDbType.Decimal, 0);
				SqlParameter.SourceColumn = "TotalHours";
				SqlParameter.Direction = ParameterDirection.Input;
				SqlParameter.Precision = 5;
				SqlParameter.Scale = 2;
				if (Parameters._TotalHours != null)
					SqlParameter.Value = Parameters._TotalHours;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @DateWorkProvided = Input Scalar
				SqlParameter = new SqlParameter ("@DateWorkProvided", SqlDbType.DateTime, 8);
				SqlParameter.SourceColumn = "DateWorkProvided";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._DateWorkProvided != null)
					SqlParameter.Value = Parameters._DateWorkProvided;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @RecordStatus = Input Scalar
				SqlParameter = new SqlParameter ("@RecordStatus",SqlDbType.NVarChar, 8);
				SqlParameter.SourceColumn = "RecordStatus";
				SqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._RecordStatus != null)
					SqlParameter.Value = Parameters._RecordStatus;
				else
				{
					SqlParameter.IsNullable = true;
					SqlParameter.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(SqlParameter);
			
				// @Ver = Input Scalar
				SqlParameter = new SqlParameter ("@Ver", SqlDbType.Int, 4);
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
			
				// Any failure while building parameters returns false with the exception stored in
				// the container, and the command is then never executed.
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
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerTimeSheets Parameters,
										ref SqlCommand SqlCommand)
		{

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
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkOccasionalVolunteerTimeSheets Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool Flag = false;

			try
			{
				// Setting the Source of the Error.
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
			
				// Initialize the Connection.
				Flag = InitializeConnection(ref Parameters,
											out SqlConnection,
											out SqlCommand);
				// The early return still runs finally, so the command is disposed, and errorSource
				// keeps the failing stage.
				if (!Flag)
					return false;

				// Setting the Source of the Error.
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
			
				// Set the Parameters.
				Flag = DeclareParameters(ref Parameters, ref SqlCommand);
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
				// A SqlException keeps errorSource at the stage where it happened. Only non-SQL
				// exceptions are reported as Err6_Other.
				Parameters.sqlException = ex;
				Flag = false;
			}
			catch(Exception ex)
			{
				Parameters.otherException = ex;
				Flag = false;

				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// This runs on every exit, including the early returns. The command is always
				// disposed when it exists. The connection is closed only when this call opened it
				// and no transaction is set, so a connection opened here under a transaction stays
				// open.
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

			// True only if initialization, parameter setup, execution and retrieval all succeeded.
			return Flag; 
		}
		#endregion

		#endregion
	}
}
