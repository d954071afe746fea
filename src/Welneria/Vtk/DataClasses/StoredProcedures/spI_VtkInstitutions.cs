/*
 * Runs the spI_VtkInstitutions stored procedure for one parameter object from the Parameters
 * namespace. Results and errors are written back into that object instead of being thrown. Execute
 * drives the sequence: InitializeConnection picks or opens a connection and builds the command,
 * DeclareParameters copies each field into a SqlParameter, ExecuteNonQuery runs it, and
 * RetrieveParameters copies the return code and the @Id output back. Before each step Execute
 * records a stage in errorSource, so a caller that gets false can read ErrorSource, SqlException
 * and OtherException to learn where and why it failed.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// The only instance state is a fallback connection string, so one instance can run Execute
	/// again with other parameter objects.
	/// </summary>
	[Serializable()]
	public class spI_VtkInstitutions : IDisposable
	{
		/// <summary>
		/// Second choice for the connection string, used when the parameter object has none. It is
		/// compared with "", so its initial value sends the lookup on to the registry.
		/// </summary>
		private string ConnectionString = "";

		/// <summary>
		/// Dispose(bool) has an empty body, so this releases nothing. The command and connection
		/// are released inside Execute itself.
		/// </summary>
		public void Dispose()
		{			
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if( Disposing )
			{
			}
		}

		protected void Finalize()
		{
			Dispose(false);
		}

		/// <summary>
		/// Returns true with a ready stored-procedure command, or false with the exception stored
		/// in Parameters and both out values null. The out SqlConnection is non-null only when this
		/// method opened a new connection. When the caller supplied Parameters.SqlConnection it is
		/// set to null, and that is what keeps Execute from closing a connection it does not own.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkInstitutions Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			// Create the new connection. 
			try
			{
				// open the connection
				if( Parameters.SqlConnection == null )
				{	
					// Determine the connection string. First check parameters, then check default, then get from registry.
					string defaultString;
					// The connection string is taken from the parameter object if non-empty, else
					// from this instance's field, else from the registry. For example, with
					// Parameters.ConnectionString null and the field still "", the registry value
					// is used.
					if( string.IsNullOrEmpty(Parameters.ConnectionString) )
					{
						if( ConnectionString == "" )
						{
							defaultString = Information.GetConnectionStringFromRegistry();
						}
						else
						{
							defaultString = this.ConnectionString;
						}
					}
					else
					{
						defaultString = Parameters.ConnectionString;
					}

					// Throw an error if the connection string is still empty
					if( defaultString == "" )
					{
						// This is thrown inside the try, so the general catch below takes it:
						// OtherException gets this ArgumentException and the method returns false.
						throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
					}

					// The stage moves from initialization to opening just before Open. A server
					// that cannot be reached is therefore reported as Err3, and that value stays
					// because Execute returns early without resetting it.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					// Create the SqlConnection object
					SqlConnection = new System.Data.SqlClient.SqlConnection(defaultString);
				
					// Open the connection
					SqlConnection.Open();
					
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection = null;
					// The caller's connection is reused. It must already be open for
					// ExecuteNonQuery to run, and it is never closed here.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// A null transaction suits a standalone call. When one is set, SqlClient requires
				// it to belong to the connection this command uses.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// This value is never zero or negative, because the parameter object's setter
				// turns such values into 30 seconds.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure; 
				SqlCommand.CommandText = "spI_VtkInstitutions";
		                
				// return success
				return true;
			}	
			catch( System.Data.SqlClient.SqlException sqlEx)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = sqlEx;
				return false;
			}
			catch( System.Exception ex )
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = ex;
				return false;
			}
		}

		/// <summary>
		/// Adds one SqlParameter per procedure argument. Each null field of the parameter object
		/// becomes DBNull, so that argument is sent as SQL NULL. If an exception occurs partway,
		/// the parameters already added stay on the command, and Execute stops and disposes it.
		/// </summary>
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkInstitutions Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// @RETURN_VALUE
				System.Data.SqlClient.SqlParameter Parameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				// The procedure's integer return code comes back through this parameter. The
				// DBNull set here is only a starting value.
				Parameter.Direction = ParameterDirection.ReturnValue;

				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;

				SqlCommand.Parameters.Add(Parameter);

				// @Id
				Parameter = new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int, 4);
				// SourceColumn only matters for data-adapter use; Execute calls ExecuteNonQuery
				// and ignores it.
				Parameter.SourceColumn = "Id";

				// InputOutput lets the procedure send an Id back, which RetrieveParameters copies
				// into Parameters._Id. When _Id is null, the argument goes in as NULL.
				Parameter.Direction = ParameterDirection.InputOutput;

				if( Parameters._Id != null )
				{
					Parameter.Value = Parameters._Id;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @NameOfInstitution
				Parameter = new System.Data.SqlClient.SqlParameter("@NameOfInstitution", SqlDbType.VarChar, 30);
				Parameter.SourceColumn = "NameOfInstitution";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._NameOfInstitution != null )
				{
					Parameter.Value = Parameters._NameOfInstitution;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @StationNumber
				Parameter = new System.Data.SqlClient.SqlParameter("@StationNumber", SqlDbType.VarChar, 7);
				Parameter.SourceColumn = "StationNumber";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._StationNumber != null )
				{
					Parameter.Value = Parameters._StationNumber;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @ParentInstitutionFK
				Parameter = new System.Data.SqlClient.SqlParameter("@ParentInstitutionFK", SqlDbType.Int, 4);
				Parameter.SourceColumn = "ParentInstitutionFK";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._ParentInstitutionFK != null )
				{
					Parameter.Value = Parameters._ParentInstitutionFK;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @AdministrativeParentFK
				Parameter = new System.Data.SqlClient.SqlParameter("@AdministrativeParentFK", SqlDbType.Int, 4);
				Parameter.SourceColumn = "AdministrativeParentFK";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._AdministrativeParentFK != null )
				{
					Parameter.Value = Parameters._AdministrativeParentFK;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @StreetAddress1
				Parameter = new System.Data.SqlClient.SqlParameter("@StreetAddress1", SqlDbType.VarChar, 35);
				Parameter.SourceColumn = "StreetAddress1";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._StreetAddress1 != null )
				{
					Parameter.Value = Parameters._StreetAddress1;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @StreetAddress2
				Parameter = new System.Data.SqlClient.SqlParameter("@StreetAddress2", SqlDbType.VarChar, 35);
				Parameter.SourceColumn = "StreetAddress2";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._StreetAddress2 != null )
				{
					Parameter.Value = Parameters._StreetAddress2;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @City
				Parameter = new System.Data.SqlClient.SqlParameter("@City", SqlDbType.VarChar, 30);
				Parameter.SourceColumn = "City";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._City != null )
				{
					Parameter.Value = Parameters._City;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @StateFK
				Parameter = new System.Data.SqlClient.SqlParameter("@StateFK", SqlDbType.Int, 4);
				Parameter.SourceColumn = "StateFK";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._StateFK != null )
				{
					Parameter.Value = Parameters._StateFK;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @ZipCode
				Parameter = new System.Data.SqlClient.SqlParameter("@ZipCode", SqlDbType.VarChar, 10);
				Parameter.SourceColumn = "ZipCode";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._ZipCode != null )
				{
					Parameter.Value = Parameters._ZipCode;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @Ver
				Parameter = new System.Data.SqlClient.SqlParameter("@Ver", SqlDbType.Int, 4);
				Parameter.SourceColumn = "Ver";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._Ver != null )
				{
					Parameter.Value = Parameters._Ver;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				//Everything OK
				return true;
			}
			catch( System.Data.SqlClient.SqlException sqlEx)
			{
				Parameters.sqlException = sqlEx;
				return false;
			}	
			catch( System.Exception ex )
			{
				Parameters.otherException = ex;
				return false;
			}
		}

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkInstitutions Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// @RETURN_VALUE
				if( SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value )
				{
					Parameters.setRETURN_VALUE( SqlCommand.Parameters["@RETURN_VALUE"].Value );	
				}
				else
				{
					Parameters.setRETURN_VALUE(null);
				}

				// @Id
				if( SqlCommand.Parameters["@Id"].Value != System.DBNull.Value )
				{
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;	
				}
				else
				{
					Parameters._Id = null;
				}

				// Everything is OK
				return true;
			}
			catch( System.Data.SqlClient.SqlException sqlEx )
			{
				Parameters.sqlException = sqlEx;
				return false;
			}
			catch( System.Exception ex )
			{
				Parameters.otherException = ex;
				return false;
			}
		}

		/// <summary>
		/// Returns true only when every stage succeeds, and reports failures through the parameter
		/// object rather than by throwing. For example, a timeout in ExecuteNonQuery raises a
		/// SqlException: it is stored, errorSource stays at Err4_QueryExecution, and the result is
		/// false.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkInstitutions Parameters)
		{
			// Create the new connection. 
			System.Data.SqlClient.SqlConnection SqlConnection = null;
	    
			// Create the new command
			System.Data.SqlClient.SqlCommand SqlCommand = null;
       
			bool Result = false;
			try
			{
				// Make the connection
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Result = this.InitializeConnection( ref Parameters, out SqlConnection, out SqlCommand );
				
				if( !Result )
					return false;

				// Set the parameters
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Result = this.DeclareParameters( ref Parameters, ref SqlCommand );
			
				if( !Result )
					return false;
				
				// Execute the query
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// Any rows the procedure returns are discarded. Only the return code and the
				// output parameter are used.
				SqlCommand.ExecuteNonQuery();
				
				// Retrieve the return data
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Result = this.RetrieveParameters(ref Parameters, ref SqlCommand);
     		}	
			catch( System.Data.SqlClient.SqlException sqlEx)
			{
				Parameters.sqlException = sqlEx;
				Result = false;
			}
			catch( System.Exception ex )
			{
				// Non-SQL exceptions replace the stage with Err6_Other. SQL exceptions keep the
				// stage that was current when they were thrown.
				Parameters.otherException = ex;
				Result = false;

				// Rebel with a cause
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				// Release the command
				if( SqlCommand != null )
				{
					SqlCommand.Dispose();
				}

				// Close the connection is we need to
				if( Parameters.SqlTransaction == null && SqlConnection != null && SqlConnection.State == System.Data.ConnectionState.Open )
				{
					// With a transaction set the connection is left open, since closing a
					// connection with an open transaction rolls it back. When the caller supplied
					// the connection, the local SqlConnection is null, so this never runs.
					SqlConnection.Close();
				}

				// Release the objects
				if( Result )
				{
					// The stage is cleared only on success. On failure it is kept so the caller
					// can inspect it.
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
				}
			}
			return Result;
		}
	}
}
