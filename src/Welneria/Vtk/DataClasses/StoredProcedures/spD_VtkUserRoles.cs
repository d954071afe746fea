using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Strongly typed Stored Procedure spD_VtkUserRoles.
	/// </summary>
	public class spD_VtkUserRoles : IDisposable
	{
		///<summary>
		/// Releases the resources used by the SP_VtkUserRoles.
		///</summary>
		public void Dispose() {
			// Dispose(bool) releases nothing, since the connection and command live only inside
			// Execute. Suppressing finalization avoids a needless finalizer call.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		///<summary>
		/// Releases the resources used by the SP_VtkUserRoles.
		///</summary>
		///<param name="Disposing">Indicates that dispose was called from the IDisposable.Dispose method.</param>
		protected void Dispose(bool Disposing) {
			if(Disposing) {
			}
		}


		///<summary>
		/// Releases the resources used by the SP_VtkUserRoles.
		///</summary>
		///<remarks>This method is called by the garbage collector during finalize.</remarks>
		protected void Finalize() {
			Dispose(false);
		}

		///<summary>
		/// Connection String used if no ConnectionString is passed into the parameters variable and the SqlConnection property is null.
		///</summary>
		///<remarks>This connection string will be overriden by the connection string passed into the parameters property.</remarks>
		private string ConnectionString="";

		///<summary>
		///Creates an instance of the StoredProcedureSP_VtkUserRoles class.
		///</summary>
		public spD_VtkUserRoles(){}

		/// <summary>
		/// This opens or borrows a connection and prepares the command. It returns false with the
		/// exception stored in Parameters instead of throwing, and nulls both out values so Execute
		/// has nothing to dispose.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkUserRoles Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
			try
			{
				// A caller-supplied connection wins over any connection string, and only in its
				// absence is a connection opened here.
				if (Parameters.SqlConnection==null) 
				{
					string ConnectionString;
					// The connection string is taken from Parameters.ConnectionString first, then
					// from this instance's ConnectionString field, then from the registry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString)) if (this.ConnectionString=="") ConnectionString=Information.GetConnectionStringFromRegistry(); else ConnectionString=this.ConnectionString; else ConnectionString=Parameters.ConnectionString;   
					// An empty string from every source is rejected before any connection object
					// exists. The exception is stored as otherException.
					if (ConnectionString=="") throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// This is set just before Open, so a failure there is reported as
					// Err3_ConnectionOpening rather than Err1_ConnectionInitialization.
					Parameters.errorSource=ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(ConnectionString);
        
					SqlConnection.Open();

					SqlCommand = SqlConnection.CreateCommand();
				} 
				else 
				{	
					// The connection is returned as null so Execute never closes the caller's
					// connection. That connection must already be open for the command to run.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// A null transaction leaves the command outside any transaction. SqlClient refuses
				// to execute if the connection has a pending transaction not assigned here.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The timeout is in seconds, and 0 means no limit.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;

				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				// The parameters below bind to this procedure by name, so their names must match
				// its declaration.
				SqlCommand.CommandText = "spD_VtkUserRoles";
								
				return true;
			}
			catch(SqlException sqlException) 
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = sqlException;
				return false;
			}          
			catch(Exception otherException) 
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = otherException;
				return false;
			} 		
		}

		///<summary>
		///Sets the SQL Parameters for the SqlCommand.
		///</summary>
		///<param name="Parameters">The structured SP_VtkUserRoles type parameter.</param>
		///<param name="SqlCommand">A Sql Server Data SqlCommand.</param>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkUserRoles Parameters
, ref SqlCommand SqlCommand) 
		{
			try
			{
				// RetrieveParameters reads this back as "@RETURN_VALUE", and the two names must
				// stay equal.
				SqlParameter _returnValue = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				_returnValue.Direction = System.Data.ParameterDirection.ReturnValue;
				_returnValue.IsNullable = true;
				_returnValue.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(_returnValue);
					
				SqlParameter _IdParam = new SqlParameter("@Id", SqlDbType.Int, 4);
				_IdParam.SourceColumn = "Id";
				_IdParam.Direction = System.Data.ParameterDirection.Input;
				// A null property becomes DBNull so the procedure receives SQL NULL. The remaining
				// inputs follow the same rule.
				if (Parameters._Id!=null)  _IdParam.Value=Parameters._Id; 
				else 
				{ 
					_IdParam.IsNullable = true;
					_IdParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(_IdParam);
				
				SqlParameter _InstitutionFK_Param = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
				_InstitutionFK_Param.SourceColumn = "InstitutionFK";
				_InstitutionFK_Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._InstitutionFK!=null)  _InstitutionFK_Param.Value=Parameters._InstitutionFK; 
				else 
				{ 
					_InstitutionFK_Param.IsNullable = true;
					_InstitutionFK_Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(_InstitutionFK_Param);
				
				SqlParameter _UserFK_Param = new SqlParameter("@UserFK", SqlDbType.Int, 4);
				_UserFK_Param.SourceColumn = "UserFK";
				_UserFK_Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._UserFK!=null)  _UserFK_Param.Value=Parameters._UserFK; 
				else 
				{ 
					_UserFK_Param.IsNullable = true;
					_UserFK_Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(_UserFK_Param);
				
				SqlParameter _RoleFK_Param = new SqlParameter("@RoleFK", SqlDbType.Int, 4);
				_RoleFK_Param.SourceColumn = "RoleFK";
				_RoleFK_Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._RoleFK!=null)  _RoleFK_Param.Value=Parameters._RoleFK; 
				else 
				{ 
					_RoleFK_Param.IsNullable = true;
					_RoleFK_Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(_RoleFK_Param);
				
				SqlParameter _Ver_Param = new SqlParameter("@Ver", SqlDbType.Int, 4);
				_Ver_Param.SourceColumn = "Ver";
				_Ver_Param.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._Ver!=null)  _Ver_Param.Value=Parameters._Ver; 
				else 
				{ 
					_Ver_Param.IsNullable = true;
					_Ver_Param.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(_Ver_Param);
				

				return true;
			}
			catch(SqlException sqlException) 
			{
				Parameters.sqlException = sqlException;
				return false;
			}          
			catch(Exception otherException) 
			{
				Parameters.otherException = otherException;
				return false;
			} 		
		}

		///<summary>
		///Sets the C# parameter values from the Sql Parameters.
		///</summary>
		///<param name="Parameters">The structured SP_VtkUserRoles type parameter.</param>
		///<param name="SqlCommand">A Sql Server Data SqlCommand.</param>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkUserRoles Parameters
, ref SqlCommand SqlCommand) 
		{
			try
			{
				// A DBNull return value is passed on as null rather than DBNull.
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value) Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); else Parameters.setRETURN_VALUE(null);

				return true;
			}
			catch(SqlException sqlException) 
			{
				Parameters.sqlException = sqlException;
				return false;
			}          
			catch(Exception otherException) 
			{
				Parameters.otherException = otherException;
				return false;
			} 		
		}

		///<summary>
		/// The SP_VtkUserRoles stored procedure.
		///</summary>
		///<param name="Parameters">The structured SP_VtkUserRoles type parameter.</param>
		///<returns>
		///True if the stored procedure was executed successfully.
		///</returns>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkUserRoles Parameters) {
		
			SqlConnection sqlConnection = null;
			SqlCommand sqlCommand=null;
			bool succeeded = false;
			
			try 
			{
				
				// errorSource names the current stage and is left there on failure, so callers can
				// tell where Execute stopped.
				Parameters.errorSource=ErrorSourceEnum.Err1_ConnectionInitialization;
				succeeded = InitializeConnection(ref Parameters, out sqlConnection, out sqlCommand);
				// The early return still runs finally, which disposes what was created.
				if (!succeeded) return false;
				
				Parameters.errorSource=ErrorSourceEnum.Err2_ParametersSetting;
				succeeded = DeclareParameters(ref Parameters, ref sqlCommand);
				if (!succeeded) return false;

				Parameters.errorSource=ErrorSourceEnum.Err4_QueryExecution;
				// The affected-row count is ignored. Only the return value is reported.
				sqlCommand.ExecuteNonQuery(); 

				Parameters.errorSource=ErrorSourceEnum.Err5_ParametersRetrieval;
				succeeded = RetrieveParameters(ref Parameters, ref sqlCommand);

			}
			catch(SqlException sqlException) 
			{
				// A SqlException leaves errorSource at the failing stage. Only other exceptions
				// overwrite it with Err6_Other.
				Parameters.sqlException = sqlException;
				succeeded = false;
			}          
			catch(Exception otherException) 
			{
				Parameters.otherException = otherException;
				succeeded = false;
				Parameters.errorSource=ErrorSourceEnum.Err6_Other;
			} 
			finally
			{
				if (sqlCommand!=null) sqlCommand.Dispose();
				// The connection is closed only when this method opened it and Parameters carries
				// no transaction.
				if (Parameters.SqlTransaction==null)
				if ( sqlConnection!=null && sqlConnection.State==System.Data.ConnectionState.Open) sqlConnection.Close();
				// Err0_NoError replaces the stage marker only after every step succeeded.
				if (succeeded) Parameters.errorSource=ErrorSourceEnum.Err0_NoError;
			}  
			return succeeded;
		}
	}
}
