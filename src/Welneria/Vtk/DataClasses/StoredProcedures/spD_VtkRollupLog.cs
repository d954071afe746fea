/*
 * Executes the spD_VtkRollupLog stored procedure using a spD_VtkRollupLog parameters object for
 * its inputs, connection settings and results. Execute opens or reuses a connection, adds
 * @RETURN_VALUE, @Id and @Ver, runs the call and copies the return code into the parameters
 * object. Errors are caught at each stage, stored on the parameters object and reported through a
 * false result, with errorSource naming the stage.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Marshal by value version of the native function
	/// </summary>
	[Serializable]
	public class spD_VtkRollupLog : System.IDisposable
	{
	
		public void 									Dispose() {
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		protected void									Dispose(bool Disposing) {
			if(Disposing) {
			}
		}

		protected void									Finalize() {
			Dispose(false);
		}

		/// <summary>
		/// A connection set on the parameters object is reused and reported back as null, so
		/// Execute never closes it; otherwise one is opened from the chosen connection string and
		/// returned.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkRollupLog Parameters, 
														out SqlConnection SqlConnection, out SqlCommand SqlCommand) {
			try {
				if(Parameters.SqlConnection==null) {
					string cs;
					// With no string on the parameters object and an empty default field here, the
					// registry value is used.
					if(Parameters.ConnectionString==null || Parameters.ConnectionString=="") {
						if(ConnectionString=="") {
							cs = Information.GetConnectionStringFromRegistry();
						} else {
							cs = ConnectionString;
						}
					} else {
						cs = Parameters.ConnectionString;
					}
					if(cs=="") {
						throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
					}
					// Marks the opening stage so a failed Open is told apart from a bad connection
					// string, which stays at Err1_ConnectionInitialization.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(cs);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				} else {
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// Applies the caller's transaction, timeout and procedure name whichever
				// connection branch ran; the timeout setter on the parameters object maps 0 or
				// less to 30.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spD_VtkRollupLog";
				return true;
			} catch(SqlException ex) {
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = ex;
				return false;
			} catch(Exception ex) {
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = ex;
				return false;
			}

		}

		/// <summary>
		/// Any null input property is sent as DBNull, so leaving _Ver unset passes SQL NULL to the
		/// procedure.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkRollupLog Parameters, 
														ref SqlCommand SqlCommand) {
			try {
				SqlParameter p;
				p = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				p.Direction = System.Data.ParameterDirection.ReturnValue;
				p.IsNullable = true;
				p.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(p);
				p = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
				p.SourceColumn = "Id";
				p.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._Id!=null) {
					p.Value = Parameters._Id;
				} else {
					p.IsNullable = true;
					p.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(p);
				p = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
				p.SourceColumn = "Ver";
				p.Direction = System.Data.ParameterDirection.Input;
				if(Parameters._Ver!=null) {
					p.Value = Parameters._Ver;
				} else {
					p.IsNullable = true;
					p.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(p);
				return true;
			} catch(SqlException ex) {
				Parameters.sqlException = ex;
				return false;
			} catch(Exception ex) {
				Parameters.otherException = ex;
				return false;
			}
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkRollupLog Parameters, 
													ref SqlCommand SqlCommand) {
			try {
				// The procedure's int return code is copied across, with DBNull turned into null.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=System.DBNull.Value) {
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				} else {
					Parameters.setRETURN_VALUE(null);
				}
				return true;
			} catch(SqlException ex) {
				Parameters.sqlException = ex;
				return false;
			} catch(Exception ex) {
				Parameters.otherException = ex;
				return false;
			}
		}

		/// <summary>
		/// Returns false at the first failing stage; a SqlException keeps the stage already in
		/// errorSource, while other exceptions caught here set Err6_Other.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkRollupLog Parameters) {
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool Succeeded = false;
			try {
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Succeeded = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if(!Succeeded) {
					return false;
				}
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Succeeded = DeclareParameters(ref Parameters, ref SqlCommand);
				if(!Succeeded) {
					return false;
				}
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				SqlCommand.ExecuteNonQuery();
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Succeeded = RetrieveParameters(ref Parameters, ref SqlCommand);
			} catch(SqlException ex) {
				Parameters.sqlException = ex;
				Succeeded = false;
			} catch(Exception ex) {
				Parameters.otherException = ex;
				Succeeded = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			} finally {
				// The command is disposed whether the call succeeded, failed or returned early.
				if(SqlCommand!=null) {
					SqlCommand.Dispose();
				}
				// When a transaction is set the connection is left open, even one opened here.
				if(Parameters.SqlTransaction==null) {
					if(SqlConnection!=null) {
						if(SqlConnection.State==System.Data.ConnectionState.Open) {
							SqlConnection.Close();
						}
					}
				}
				// Only success clears errorSource back to Err0_NoError.
				if(Succeeded) {
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
				}
			}
			return Succeeded;
		}

		/// <summary>
		/// This member is the default connection string of the component.
		/// </summary>
		private string ConnectionString = "";

    }	
}
