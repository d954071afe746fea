/*
 * Executes the stored procedure spD_VtkDonationType with two integer inputs, ID and Ver, and
 * returns its integer status through the caller's parameters object. Execute runs connection
 * setup, parameter declaration, execution and return-value retrieval in that order, writing each
 * stage to errorSource before it starts. The private steps catch their own exceptions into
 * sqlException or otherException and signal failure with false, and Execute stops at the first
 * false.
 */
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
		[System.Serializable()]
		public class spD_VtkDonationType : System.IDisposable
		{
				public void Dispose()
				{
						Dispose (true);
						System.GC.SuppressFinalize (this);
				}

				/// <summary>
				/// Empty on both paths, since the class keeps no disposable state between Execute
				/// calls.
				/// </summary>
				protected  void Dispose(bool Disposing)
				{
						if (Disposing)
						{
						}
				}

				protected void Finalize() 
				{
						Dispose (false);
				}

				/// <summary>
				/// Fallback connection string, consulted only when Parameters.ConnectionString is
				/// null or empty; while it is an empty string the registry is read instead.
				/// </summary>
				private string ConnectionString = "";
      
				private bool InitializeConnection(ref Parameters.spD_VtkDonationType Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
				{
						try
						{
								// With no caller connection, this method opens and owns one; the
								// other branch borrows the caller's connection.
								if (Parameters.SqlConnection == null)
								{
										string ConnectionStr;
										if (string.IsNullOrEmpty(Parameters.ConnectionString))
										{
												if (ConnectionString == "")
														ConnectionStr = Information.GetConnectionStringFromRegistry();
												else
														ConnectionStr = ConnectionString;
										}
										else
												ConnectionStr = Parameters.ConnectionString;

										if (ConnectionStr == "")
										{
												throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
										}
					
										Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;

										SqlConnection = new System.Data.SqlClient.SqlConnection (ConnectionStr);
										SqlConnection.Open();
										SqlCommand = SqlConnection.CreateCommand();
								}
								else
								{
										SqlConnection = null;
										SqlCommand = Parameters.SqlConnection.CreateCommand();
								}
				
								// These three settings apply in both branches.
								// CommandType.StoredProcedure makes CommandText a procedure name
								// rather than SQL text.
								SqlCommand.Transaction = Parameters.SqlTransaction;
								SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
								SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

								SqlCommand.CommandText = "spD_VtkDonationType";
								return true;
						}
						catch(System.Data.SqlClient.SqlException E)
						{
								SqlConnection = null;
								SqlCommand = null;

								Parameters.sqlException = E;
								return false;
						}
						catch(System.Exception E)
						{
								SqlConnection = null;
								SqlCommand = null;
				
								Parameters.otherException = E;
								return false;
						}
				}

				private bool DeclareParameters(ref Parameters.spD_VtkDonationType Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
				{
						try
						{
								System.Data.SqlClient.SqlParameter _RETURN_VALUE = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
								_RETURN_VALUE.Direction = System.Data.ParameterDirection.ReturnValue;
								_RETURN_VALUE.IsNullable = true;
								_RETURN_VALUE.Value = System.DBNull.Value;
								SqlCommand.Parameters.Add(_RETURN_VALUE);
					
								// ID and Ver are nullable inputs: null becomes DBNull, and any
								// other value is sent as a 4-byte int.
								System.Data.SqlClient.SqlParameter _ID = new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4);
								_ID.SourceColumn = "ID";
								_ID.Direction = System.Data.ParameterDirection.Input;
								if (Parameters._ID != null) _ID.Value = Parameters._ID;
								else
								{
										_ID.IsNullable = true;
										_ID.Value = System.DBNull.Value;
								}
								SqlCommand.Parameters.Add(_ID);
					
								System.Data.SqlClient.SqlParameter _Ver = new System.Data.SqlClient.SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
								_Ver.SourceColumn = "Ver";
								_Ver.Direction = System.Data.ParameterDirection.Input;
								if (Parameters._Ver != null) _Ver.Value = Parameters._Ver;
								else
								{
										_Ver.IsNullable = true;
										_Ver.Value = System.DBNull.Value;
								}
								SqlCommand.Parameters.Add(_Ver);
					
								return true;
						}
						catch(System.Data.SqlClient.SqlException E)
						{
								Parameters.sqlException = E;
								return false;
						}
						catch(System.Exception E)
						{
								Parameters.otherException = E;
								return false;
						}
				}

				private bool RetrieveParameters(ref Parameters.spD_VtkDonationType Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
				{

						try
						{
								// The status is read only after ExecuteNonQuery has finished,
								// because return parameters are filled when the call completes;
								// DBNull is stored as null.
								if ( SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value ) Parameters.setRETURN_VALUE (SqlCommand.Parameters["@RETURN_VALUE"].Value);
								else Parameters.setRETURN_VALUE (null);
								return true;
						}
						catch(System.Data.SqlClient.SqlException E)
						{
								Parameters.sqlException = E;
								return false;
						}
						catch(System.Exception E)
						{
								Parameters.otherException = E;
								return false;
						}
				}

				/// <summary>
				/// Every failure path ends in a false return with errorSource and one of the
				/// exception fields set, so the caller checks the bool rather than catching an
				/// exception.
				/// </summary>
				public bool Execute(ref Parameters.spD_VtkDonationType Parameters)
				{
						System.Data.SqlClient.SqlConnection SqlConnection = null;
						System.Data.SqlClient.SqlCommand SqlCommand = null;
						bool Result = false;

						try
						{
								Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
								Result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
							
								// InitializeConnection has already stored the exception and nulled
								// the command, so returning here leaves only the finally block to
								// run.
								if (Result == false)
								{	
										return false;
								}

								Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
								Result = DeclareParameters(ref Parameters, ref SqlCommand);
								
								if (Result == false)
								{	
										return false;
								}

								Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
								// A server-side error from the procedure surfaces as a
								// SqlException and lands in the catch below with errorSource still
								// at Err4_QueryExecution.
								SqlCommand.ExecuteNonQuery();

								Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
								Result = RetrieveParameters(ref Parameters, ref SqlCommand);
						}
						catch (System.Data.SqlClient.SqlException E)
						{
								Parameters.sqlException = E;
								Result = false;
						}
						catch (System.Exception E)
						{
								// Non-SQL failures are filed under Err6_Other, replacing the stage
								// marker.
								Parameters.otherException = E;
								Result = false;
								Parameters.errorSource = ErrorSourceEnum.Err6_Other;

						}
						finally
						{
								// A connection this class opened is closed only when no
								// transaction was supplied. A caller's connection is never touched
								// here, because the local stays null for it.
								if (SqlCommand != null) SqlCommand.Dispose();
								if (Parameters.SqlTransaction == null) // Only if a transaction is not available.
								{
										if (SqlConnection != null)
										{
												if (SqlConnection.State == System.Data.ConnectionState.Open) SqlConnection.Close();
										}
								}
								// The marker is cleared to Err0_NoError only on success, so a
								// failed call keeps its diagnostic stage.
								if (Result == true) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;						
						}

						return Result;
				}
		}
}
