/*
 * Runs the spI_VtkVolunteerScheduleWorkdays stored procedure once for the values held in a
 * Parameters.spI_VtkVolunteerScheduleWorkdays object, which carries both the inputs and the
 * results. Execute drives three private steps in order. InitializeConnection builds a
 * stored-procedure command on the caller's connection or on a new one. DeclareParameters copies
 * the object's fields into SQL parameters. After ExecuteNonQuery, RetrieveParameters copies the
 * return value and the Id back. Each step signals failure by returning false and storing the
 * exception on the parameters object, and errorSource records the stage reached, so callers check
 * the Boolean result and then ErrorSource, SqlException and OtherException.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Inserts one or more rows.
	 ///</summary>
	public class spI_VtkVolunteerScheduleWorkdays: System.IDisposable
	{
		#region "Class initialization and destruction"
		/// <summary>
		/// Closes any open connection and other database related resources.
		///</summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Nothing is released here because the class keeps no connection or command in fields;
		/// both live only as locals of Execute.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing) {
			}
		}
		protected void Finalize()
		{
			this.Dispose(false);
		}
		#endregion "Class initialization and destruction"
		#region "Initialization and procedure call functions"
			/// <summary>
			/// Fallback connection string, consulted only when the parameters object carries none;
			/// the empty default sends the lookup on to the registry.
			/// </summary>
			string ConnectionString = "";
			/// <summary>
			/// Produces a command ready for DeclareParameters. With no caller connection, the
			/// string is chosen in the order Parameters.ConnectionString, then this class's
			/// ConnectionString, then the registry. A new connection is opened and handed back
			/// through the SqlConnection out so Execute knows it owns it. On failure both outs are
			/// null and the exception is stored on the parameters object.
			/// </summary>
			private bool InitializeConnection(ref Parameters.spI_VtkVolunteerScheduleWorkdays Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
			{
				try {
					if(Parameters.SqlConnection == null) {
						string TargetConnectionString;
						if(string.IsNullOrEmpty(Parameters.ConnectionString))
							if(this.ConnectionString == "")
								TargetConnectionString = DataClasses.Information.GetConnectionStringFromRegistry();
							else
								TargetConnectionString = ConnectionString;
						else
							TargetConnectionString = Parameters.ConnectionString;
						// An empty registry result ends here: the ArgumentException is caught
						// below as an other exception, and errorSource is still
						// Err1_ConnectionInitialization because Err3 is set only after this check.
						if(TargetConnectionString == "")
							throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
						Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
						SqlConnection = new SqlConnection(TargetConnectionString);
						SqlConnection.Open();
						SqlCommand = SqlConnection.CreateCommand();
					}
					else {
						// A null SqlConnection out marks the connection as the caller's, so
						// Execute's finally never closes it.
						SqlConnection = null;
						SqlCommand = Parameters.SqlConnection.CreateCommand();
					}
					SqlCommand.Transaction = Parameters.SqlTransaction;
					SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
					SqlCommand.CommandType = CommandType.StoredProcedure;
					SqlCommand.CommandText = "spI_VtkVolunteerScheduleWorkdays";
					return true;
				}
				catch(SqlException e) {
					SqlConnection = null;
					SqlCommand = null;
					Parameters.sqlException = e;
					return false;
				}
				catch(System.Exception e) {
					SqlConnection = null;
					SqlCommand = null;
					Parameters.otherException = e;
					return false;
				}
			}
			private bool DeclareParameters(ref Parameters.spI_VtkVolunteerScheduleWorkdays Parameters, ref SqlCommand SqlCommand)
			{
				try {
					SqlParameter parameter;
					parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
					parameter.Direction = ParameterDirection.ReturnValue;
					parameter.IsNullable = true;
					parameter.Value = System.DBNull.Value;
					SqlCommand.Parameters.Add(parameter);
					// InputOutput so any Id supplied is sent and the value the procedure sets can
					// be read back after execution.
					parameter = new SqlParameter("@Id", SqlDbType.Int, 4);
					parameter.SourceColumn = "Id";
					parameter.Direction = ParameterDirection.InputOutput;
					if(Parameters._Id != null)
						parameter.Value = Parameters._Id;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@Code", SqlDbType.VarChar, 1);
					parameter.SourceColumn = "Code";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._Code != null)
						parameter.Value = Parameters._Code;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@Days", SqlDbType.VarChar, 40);
					parameter.SourceColumn = "Days";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._Days != null)
						parameter.Value = Parameters._Days;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@AppearsAs", SqlDbType.VarChar, 8);
					parameter.SourceColumn = "AppearsAs";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._AppearsAs != null)
						parameter.Value = Parameters._AppearsAs;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					parameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
					parameter.SourceColumn = "Ver";
					parameter.Direction = ParameterDirection.Input;
					if(Parameters._Ver != null)
						parameter.Value = Parameters._Ver;
					else {
						parameter.IsNullable = true;
						parameter.Value = System.DBNull.Value;
					}
					SqlCommand.Parameters.Add(parameter);
					return true;
				}
				catch(SqlException e) {
					Parameters.sqlException = e;
					return false;
				}
				catch(System.Exception e) {
					Parameters.otherException = e;
					return false;
				}
			}
			/// <summary>
			/// Reverses the null mapping of DeclareParameters, so DBNull from the procedure becomes
			/// null on the parameters object. Only the return value and Id are read back; the other
			/// inputs keep what the caller set.
			/// </summary>
			private bool RetrieveParameters(ref Parameters.spI_VtkVolunteerScheduleWorkdays Parameters, ref SqlCommand SqlCommand)
			{
				try {
					if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
						Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
					else
						Parameters.setRETURN_VALUE(null);
					if(SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
						Parameters._Id = SqlCommand.Parameters["@Id"].Value;
					else
						Parameters._Id = null;
					return true;
				}
				catch(SqlException e) {
					Parameters.sqlException = e;
					return false;
				}
				catch(System.Exception e) {
					Parameters.otherException = e;
					return false;
				}
			}
			/// <summary>
			/// Runs the three steps in order, setting errorSource before each so a failure leaves
			/// the stage it happened in; an early false return still goes through finally.
			/// </summary>
			public bool Execute(ref Parameters.spI_VtkVolunteerScheduleWorkdays Parameters)
			{
				SqlConnection SqlConnection = null;
				SqlCommand SqlCommand = null;
				bool Result = false;
				try {
					Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
					Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
					if(Result == false)
						return false;
					Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
					Result = DeclareParameters(ref Parameters, ref SqlCommand);
					if(Result == false) 
						return false;
					Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
					SqlCommand.ExecuteNonQuery();
					Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
					Result = RetrieveParameters(ref Parameters, ref SqlCommand);
				}
				catch (SqlException e) {
					// errorSource is left unchanged, so a SQL error raised by ExecuteNonQuery
					// reports Err4_QueryExecution.
					Parameters.sqlException = e;
					Result = false;
				}
				catch (System.Exception e) {
					Parameters.otherException = e;
					Result = false;
					Parameters.errorSource = ErrorSourceEnum.Err6_Other;
				}
				finally {
					if(SqlCommand != null)
						SqlCommand.Dispose();
					// If no transaction exists and a connection was created, close it.
					if(Parameters.SqlTransaction == null && SqlConnection != null)
						if(SqlConnection.State == ConnectionState.Open)
							SqlConnection.Close();
					// Only a full success resets errorSource to Err0_NoError; any false result
					// keeps the last stage set.
					if(Result == true)
						Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
				}
				return Result;
			}
		#endregion "Initialization and procedure call functions"
	}
}
