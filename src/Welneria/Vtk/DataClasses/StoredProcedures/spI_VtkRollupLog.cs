/*
 * Sends one row of values for spI_VtkRollupLog from a Parameters.spI_VtkRollupLog object to the
 * database, then copies the procedure's return value and @Id back into that object. Execute calls
 * InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters in that order
 * and stops at the first step that reports false. The parameter object is the only shared state.
 * It supplies the connection, transaction, timeout and values, and it receives the outcome, the
 * caught exception and an ErrorSourceEnum marker for the step that was running.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures{

	/// <summary>
	/// Summary description for sp_VtkRollupLog.
	/// </summary>
	[Serializable()]
	public class spI_VtkRollupLog : System.IDisposable{
		#region 'IDisposable Support'
		/// <summary>
		/// No connection or command outlives an Execute call, so there is nothing to release and
		/// Dispose only keeps the finalizer from running.
		/// </summary>
		public void Dispose(){
			Dispose(true);
			//Take this object off the finalization queue and prevent 
			//finalization code for object for executing a second time
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing){
			if(Disposing){
				// Cleanup Local collections and managed resources
				// Cleanup inLocal collections and managed resources
			}
		}//dispose(bool Disposing)

		~spI_VtkRollupLog(){
			Dispose(false);
		}
		#endregion //'IDisposable Support'

		private string ConnectionString = "";

		#region this.InitializeConnection
		/// <summary>
		/// Either opens a new connection from a resolved string or reuses Parameters.SqlConnection,
		/// then sets up a stored-procedure command on it. The out SqlConnection is non-null only in
		/// the first case, which is how Execute knows which connection it may close.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkRollupLog Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand){
			try{
				if(Parameters.SqlConnection == null){
					string cnnStr;
					// A non-empty Parameters.ConnectionString always wins. this.ConnectionString
					// comes next, and the registry value is used only when both are empty.
					if(Parameters.ConnectionString == null || Parameters.ConnectionString == "")
						if(this.ConnectionString == "")
							cnnStr = Information.GetConnectionStringFromRegistry();
						else
							cnnStr = this.ConnectionString;
					else cnnStr = Parameters.ConnectionString;
					// An empty result is rejected here, before errorSource changes, so ErrorSource
					// reads Err1_ConnectionInitialization for this case.
					if(cnnStr == "")
						throw new System.ArgumentException("The connection string cannot be empty.","ConnectionString");
					// Marks the step from here on, so a failure in Open or in the command setup
					// below is reported as Err3_ConnectionOpening rather than Err1.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = (new SqlConnection(cnnStr));
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}else{
					SqlConnection = null;
					// The caller keeps ownership of this connection, because the out value stays
					// null and Execute never closes it.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// A transaction set here must belong to the connection the command uses.
				SqlCommand.Transaction   = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout= Parameters.CommandTimeOut;
				SqlCommand.CommandType   = CommandType.StoredProcedure;
				SqlCommand.CommandText   = "spI_VtkRollupLog";
				return true;
			}catch(SqlException sqlexc){
				SqlConnection = null;
				SqlCommand    = null;
				Parameters.sqlException = sqlexc;
				return false;
			}catch(Exception exc){
				SqlConnection = null;
				SqlCommand    = null;
				Parameters.otherException = exc;
				return false;
			}
		}
		#endregion

		#region this.DeclareParameters
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkRollupLog Parameters, ref SqlCommand SqlCommand){
			try{
				// SqlClient binds stored-procedure parameters by name, so each name below must
				// match the procedure's declaration. The return-value slot starts as DBNull.
				SqlParameter oParam = new SqlParameter("@RETURN_VALUE",SqlDbType.Int,4);
				oParam.Direction = ParameterDirection.ReturnValue;
				oParam.IsNullable = true;
				oParam.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@Id",SqlDbType.Int,4);
				oParam.SourceColumn = "Id";
				oParam.Direction = ParameterDirection.InputOutput;
				if(Parameters._Id != null){
					oParam.Value = Parameters._Id;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				// The three dates accept any value SqlClient can convert to DateTime; a null
				// property is sent as SQL NULL instead.
				oParam = new SqlParameter("@RollupRun",SqlDbType.DateTime,16);
				oParam.SourceColumn = "RollupRun";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._RollupRun != null){
					oParam.Value = Parameters._RollupRun;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@RollupEnd",SqlDbType.DateTime,16);
				oParam.SourceColumn = "RollupEnd";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._RollupEnd != null){
					oParam.Value = Parameters._RollupEnd;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@ClosedMonth",SqlDbType.DateTime,16);
				oParam.SourceColumn = "ClosedMonth";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._ClosedMonth != null){
					oParam.Value = Parameters._ClosedMonth;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@RegularRowsInserted",SqlDbType.Int,4);
				oParam.SourceColumn = "RegularRowsInserted";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._RegularRowsInserted != null){
					oParam.Value = Parameters._RegularRowsInserted;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@OccasionalRowsInserted",SqlDbType.Int,4);
				oParam.SourceColumn = "OccasionalRowsInserted";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._OccasionalRowsInserted != null){
					oParam.Value = Parameters._OccasionalRowsInserted;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@IsSuccessful",SqlDbType.Bit,1);
				oParam.SourceColumn = "IsSuccessful";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._IsSuccessful != null){
					oParam.Value = Parameters._IsSuccessful;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				// History is sent as VarChar with a size of 2000, so a longer string reaches the
				// procedure cut to its first 2000 characters.
				oParam = new SqlParameter("@History",SqlDbType.VarChar,2000);
				oParam.SourceColumn = "History";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._History != null){
					oParam.Value = Parameters._History;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				oParam = new SqlParameter("@Ver",SqlDbType.Int,4);
				oParam.SourceColumn = "Ver";
				oParam.Direction = ParameterDirection.Input;
				if(Parameters._Ver != null){
					oParam.Value = Parameters._Ver;
				}else{
					oParam.IsNullable = true;
					oParam.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(oParam);
				return true;
			}catch(SqlException sqlexc){
				Parameters.sqlException = sqlexc;
				return false;
			}catch(Exception exc){
				Parameters.otherException = exc;
				return false;
			}
		}
		#endregion

		#region this.RetrieveParameters
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkRollupLog Parameters, ref SqlCommand SqlCommand){
			try{
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else Parameters.setRETURN_VALUE(null);
				// The caller's _Id is replaced even when the procedure leaves @Id as NULL, in
				// which case it becomes null.
				if(SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;
				else Parameters._Id = null;
				return true;
			}catch(SqlException sqlexc){
				Parameters.sqlException = sqlexc;
				return false;
			}catch(Exception exc){
				Parameters.otherException = exc;
				return false;
			}
		}
		#endregion

		#region this.Execute
		/// <summary>
		/// Returns true only if every step succeeds; the caller then reads _RETURN_VALUE and _Id
		/// from the same object. sqlException and otherException from an earlier call are not
		/// cleared here; Reset on the parameter object clears them.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkRollupLog Parameters){
			SqlConnection Connection = null;
			SqlCommand Command = null;
			bool result = false;
			try{
				// Initializing Connection
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				result = InitializeConnection(ref Parameters, out Connection, out Command);
				// The helpers catch their own exceptions and return false, so setup failures
				// arrive here as false rather than in the catch blocks below.
				if(result == false) return false;
				// Parameter Declaration and Setup
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				result = DeclareParameters(ref Parameters, ref Command);
				if(result == false) return false;
				// Execute the Query
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Any row count is discarded. A procedure error surfaces as a SqlException caught
				// below, with errorSource still at Err4_QueryExecution.
				Command.ExecuteNonQuery();
				// Retrieve Parameters
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				result = RetrieveParameters(ref Parameters, ref Command);
			}catch(SqlException sqlexc){
				Parameters.sqlException  = sqlexc;
				result = false;
			}catch(Exception exc){
				Parameters.otherException = exc;
				result = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}finally{
				// Cleanup
				if(Command != null) Command.Dispose();
				// Closing happens only when Execute opened the connection and no transaction was
				// supplied. A caller's connection is never closed here, because Connection is null
				// in that case.
				if(Parameters.SqlTransaction == null && Connection != null && Connection.State == ConnectionState.Open)
					Connection.Close();
				// Success resets the marker to Err0_NoError; after a failure the marker keeps the
				// step value set above.
				if(result) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return result;
		}
		#endregion

	}
}
