/*
 * Runs the spI_VtkLanguages stored procedure and reports every result and failure through the
 * given parameter object rather than by throwing. Execute calls InitializeConnection,
 * DeclareParameters, ExecuteNonQuery and RetrieveParameters in that order and stops at the first
 * step that returns false. Before each step it stores a stage in errorSource, and it clears the
 * stage only when all steps succeed. The connection is closed here only when this class opened it
 * and no transaction is set.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// The only instance state is a fallback connection string, so one instance can execute any
	/// number of parameter objects.
	/// </summary>
	public class spI_VtkLanguages : IDisposable
	{
		/// <summary>
		/// Fallback connection string, consulted when the parameter object has none. Left at "", it
		/// sends the lookup to the registry.
		/// </summary>
		private string ConnectionString = "";

		/// <summary>
		/// Nothing is released here, because Dispose(bool) has an empty body.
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
		/// On success the command is ready, with type, name, timeout and transaction set. On
		/// failure the exception goes to Parameters and both out values are null. The out
		/// SqlConnection is non-null only for a connection opened here, and Execute relies on that
		/// to decide what to close.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkLanguages Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			// Create the new connection. 
			try
			{
				// open the connection
				if( Parameters.SqlConnection == null )
				{	
					// Determine the connection string. First check parameters, then check default, then get from registry.
					string defaultString;
					// The parameter object's string wins when non-empty, then this instance's
					// field, then the registry.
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
						// This is caught by the general catch below, so the caller sees false and
						// this ArgumentException in OtherException.
						throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
					}

					// Open failures are reported as Err3_ConnectionOpening rather than the
					// initialization stage that Execute set.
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
					// The caller's connection must already be open, and Execute never closes it.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// This is always positive, since the parameter object's setter replaces zero or
				// negative values with 30.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = CommandType.StoredProcedure; 
				SqlCommand.CommandText = "spI_VtkLanguages";
		                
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

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkLanguages Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// @RETURN_VALUE
				System.Data.SqlClient.SqlParameter Parameter = new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				// After execution, this carries the procedure's integer return code back to
				// RetrieveParameters.
				Parameter.Direction = ParameterDirection.ReturnValue;

				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;

				SqlCommand.Parameters.Add(Parameter);

				// @Id
				Parameter = new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int, 4);
				Parameter.SourceColumn = "Id";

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

				// @LanguageName
				Parameter = new System.Data.SqlClient.SqlParameter("@LanguageName", SqlDbType.VarChar, 20);
				Parameter.SourceColumn = "LanguageName";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._LanguageName != null )
				{
					Parameter.Value = Parameters._LanguageName;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @Culture
				Parameter = new System.Data.SqlClient.SqlParameter("@Culture", SqlDbType.VarChar, 10);
				Parameter.SourceColumn = "Culture";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._Culture != null )
				{
					Parameter.Value = Parameters._Culture;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @CultureIdentifier
				Parameter = new System.Data.SqlClient.SqlParameter("@CultureIdentifier", SqlDbType.VarChar, 6);
				Parameter.SourceColumn = "CultureIdentifier";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._CultureIdentifier != null )
				{
					Parameter.Value = Parameters._CultureIdentifier;
				}
				else
				{
					Parameter.IsNullable = true;
					Parameter.Value = System.DBNull.Value;
				}

				SqlCommand.Parameters.Add(Parameter);

				// @CountryOrRegion
				Parameter = new System.Data.SqlClient.SqlParameter("@CountryOrRegion", SqlDbType.VarChar, 20);
				Parameter.SourceColumn = "CountryOrRegion";

				Parameter.Direction = ParameterDirection.Input;

				if( Parameters._CountryOrRegion != null )
				{
					Parameter.Value = Parameters._CountryOrRegion;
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

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkLanguages Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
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
		/// Returns true only if every step succeeds. For example, a duplicate-key error raised by
		/// the procedure arrives as a SqlException: it is stored, errorSource stays at
		/// Err4_QueryExecution, and the result is false.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkLanguages Parameters)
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
				Parameters.otherException = ex;
				// SQL exceptions keep the current stage, while other exceptions overwrite it with
				// Err6_Other.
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
					// The connection is closed only when it was opened here and no transaction is
					// set, because closing it would roll back an open transaction.
					SqlConnection.Close();
				}

				// Release the objects
				if( Result )
				{
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
				}
			}
			return Result;
		}
	}
}
