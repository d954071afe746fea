using System;
using System.Data;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
    ///--------------------------------------------------------------------------------
    /// <summary>
    /// 
    /// </summary>
    ///--------------------------------------------------------------------------------
    [Serializable()]
    public class spU_VtkStaffTitles : IDisposable
    {
        ///-------------------------------------------------------------------------------
        /// <summary>
        /// Dispose( bool disposing ) executes in two distinct scenarios.
        /// 
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// 
        /// If disposing equals false, the method has been called by the 
        /// runtime from inside the finalizer and you should not reference 
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>        
        ///-------------------------------------------------------------------------------
        public void Dispose()
        {
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Disposing"></param>
        ///-------------------------------------------------------------------------------
        protected void Dispose(bool Disposing)
        {
            // Nothing is held between calls, because the connection and command are locals inside
            // Execute. So there is nothing to release here.
            if (Disposing)
            {
                // Dispose constiables
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        ///-------------------------------------------------------------------------------
        protected void Finalize()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameters"></param>
        /// <param name="SqlConnection"></param>
        /// <param name="SqlCommand"></param>
        /// <returns></returns>
        ///-------------------------------------------------------------------------------
        private bool InitializeConnection( ref Parameters.spU_VtkStaffTitles Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand )
        {
            // The connection string is chosen in this order: Parameters.ConnectionString if it is
            // neither null nor empty, then this object's ConnectionString, then the registry. This
            // object's field starts as "" and is not assigned anywhere in this class, so in
            // practice the choice is between Parameters and the registry.
            string
                ConnectionString;
		    
            try
            {
                // A supplied connection is used as is. It must already be open, since nothing here
                // opens it and ExecuteNonQuery rejects a closed connection.
                if( Parameters.SqlConnection == null )
                {
                    // Get the ConnectionString, either from Parameters or from the Registry
                    if( string.IsNullOrEmpty( Parameters.ConnectionString ) )
                        if( this.ConnectionString == "" )
                            ConnectionString = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
                        else // Get it from the object
                            ConnectionString = this.ConnectionString;
                    else // Get it from Parameters
                        ConnectionString = Parameters.ConnectionString;

                    // Verify that there is a ConnectionString
                    if( ConnectionString == "" )   // the connection string is empty
                        throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
                    
                    // Indicate where the potential error will occur
                    Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err3_ConnectionOpening;

	                // Open the connection
                    SqlConnection = new System.Data.SqlClient.SqlConnection( ConnectionString );
                    
                    // errorSource moves to Err3_ConnectionOpening only just before this step, so a
                    // failed Open is reported as a connection-opening error. An empty connection
                    // string throws earlier, leaving Err1_ConnectionInitialization with the
                    // ArgumentException in otherException.
                    SqlConnection.Open( );
                    
                    // Create the command
                    SqlCommand = SqlConnection.CreateCommand( );

                }
                else // Use the supplied connection
                {
                    // A null out connection tells Execute's finally block that this connection
                    // belongs to the caller and must not be closed.
                    SqlConnection = null;
                    SqlCommand = Parameters.SqlConnection.CreateCommand( ); 
                }
                
                // With a supplied connection, this must be the transaction open on that
                // connection. If that connection has a pending transaction, it must not be null.
                // Otherwise SqlClient rejects the command when it runs.
                SqlCommand.Transaction = Parameters.SqlTransaction;
                // Already clamped by the parameters object, so it is never below 1 second.
                SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
                SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // Must equal the name reported by Parameters.StoredProcedureName and
                // StoredProcedure.
                SqlCommand.CommandText = "spU_VtkStaffTitles";
                
                // Everything is fine
                return true;
            }
            catch( System.Data.SqlClient.SqlException exception )
            {
	            // Clean up
                SqlConnection = null;
                // Out parameters must be assigned on every path, so both are nulled before
                // returning false. Execute then returns without using them.
                SqlCommand = null;
                
	            // SQL server specific problem
                Parameters.sqlException = exception;
                
                // Error while trying to do something
                return false;
            }
            catch( System.Exception exception )
            {
	            // Clean up
                SqlConnection = null;
                // This also catches the ArgumentException thrown for an empty connection string.
                SqlCommand = null;
                
	            // Much less likely, but this is possible
	            Parameters.otherException = exception;
                
                // Error while trying to do something
                return false;
            }            
        }
        
        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameters"></param>
        /// <param name="SqlCommand"></param>
        /// <returns></returns>
        ///-------------------------------------------------------------------------------        
        private bool DeclareParameters( ref Parameters.spU_VtkStaffTitles Parameters, ref SqlCommand SqlCommand )
        {
            try
            {
                // Arguments are bound to the procedure by name, so each name must match the
                // procedure's declaration exactly. The order they are added in does not matter.
                System.Data.SqlClient.SqlParameter	Parameter;        
                        
                // RETURN_VALUE, Int
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@RETURN_VALUE", System.Data.SqlDbType.Int, 4,
                    System.Data.ParameterDirection.ReturnValue, 
	                true, 
	                0, 
	                0, 
	                "",                     
                    System.Data.DataRowVersion.Current,
                    System.DBNull.Value );
                    
                // Carries no input. Its name is the key RetrieveParameters reads back after the
                // call.
                SqlCommand.Parameters.Add( Parameter );
                        
                // Id, Int
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@Id", System.Data.SqlDbType.Int, 4, "Id" );

                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                // The same rule holds for every argument: null is sent as DBNull. Any other value
                // is passed unconverted and checked against the SQL type only during
                // ExecuteNonQuery.
                if( Parameters._Id != null )
                    Parameter.Value = Parameters._Id;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // Title, NVarChar
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@Title", System.Data.SqlDbType.NVarChar, 50, "Title" );

                // Size 50 caps the characters sent. A 60-character title arrives as its first 50.
                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._Title != null )
                    Parameter.Value = Parameters._Title;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // IsVolChiefSupervisor, Bit
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@IsVolChiefSupervisor", System.Data.SqlDbType.Bit, 1, "IsVolChiefSupervisor" );

                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._IsVolChiefSupervisor != null )
                    Parameter.Value = Parameters._IsVolChiefSupervisor;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // Description, NVarChar
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@Description", System.Data.SqlDbType.NVarChar, 200, "Description" );

                // Capped at 200 characters, with the same truncation as Title.
                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._Description != null )
                    Parameter.Value = Parameters._Description;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // Scope, NChar
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@Scope", System.Data.SqlDbType.NChar, 10, "Scope" );

                // Fixed-length NChar(10): at most 10 characters are sent.
                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._Scope != null )
                    Parameter.Value = Parameters._Scope;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // InstitutionFK, Int
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@InstitutionFK", System.Data.SqlDbType.Int, 4, "InstitutionFK" );

                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._InstitutionFK != null )
                    Parameter.Value = Parameters._InstitutionFK;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // Ver, Int
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@Ver", System.Data.SqlDbType.Int, 4, "Ver" );

                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._Ver != null )
                    Parameter.Value = Parameters._Ver;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // ConsiderNull, Bit
                
                Parameter = new System.Data.SqlClient.SqlParameter( "@ConsiderNull", System.Data.SqlDbType.Bit, 1 );

                // Unlike the others, this one has no SourceColumn. SourceColumn is used only by
                // data adapters and has no effect on ExecuteNonQuery.
                Parameter.Direction = System.Data.ParameterDirection.Input;
                
                if( Parameters._ConsiderNull != null )
                    Parameter.Value = Parameters._ConsiderNull;
                else
                {
                    Parameter.IsNullable = true;
                    Parameter.Value = System.DBNull.Value;
                }
                
                SqlCommand.Parameters.Add( Parameter );
                        
                // Everything is fine
                return true;
            }
	        catch( System.Data.SqlClient.SqlException exception )
	        {
	            // SQL server specific problem
	            Parameters.sqlException = exception;
	            
	            // Error while trying to do something
	            return false;
	        }
	        catch( System.Exception exception )
	        {
	            // Much less likely, but this is possible
	            Parameters.otherException = exception;
	            
	            // Error while trying to do something
                return false;
	        }
        }
        
        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameters"></param>
        /// <param name="SqlCommand"></param>
        /// <returns></returns>
        ///-------------------------------------------------------------------------------        
        private bool RetrieveParameters( ref Parameters.spU_VtkStaffTitles Parameters, ref SqlCommand SqlCommand )
        {
            // The return code is unboxed with a direct (int) cast. Any other boxed type throws
            // InvalidCastException, which is caught below as otherException while errorSource
            // stays Err5_ParametersRetrieval.
            try
            {
	            // Since we know all the stored procedure parameters,
	            // we do not use the Parameters.SqlCommand.Parameters.Count property
	            
	            if( SqlCommand.Parameters[ "@RETURN_VALUE" ].Value != System.DBNull.Value )
	                Parameters.setRETURN_VALUE( (int)SqlCommand.Parameters[ "@RETURN_VALUE" ].Value );
	            else
	                Parameters.setRETURN_VALUE( null );
	            
                        
                // Everything is fine
                return true;
            }
	        catch( System.Data.SqlClient.SqlException exception )
	        {
	            // SQL server specific problem
	            Parameters.sqlException = exception;
	            
	            // Error while trying to do something
	            return false;
	        }
	        catch( System.Exception exception )
	        {
	            // Much less likely, but this is possible
	            Parameters.otherException = exception;
	            
	            // Error while trying to do something
                return false;
	        }
        }
        
        ///-------------------------------------------------------------------------------
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        ///-------------------------------------------------------------------------------
        public bool Execute( ref Parameters.spU_VtkStaffTitles Parameters )
        {
            System.Data.SqlClient.SqlConnection   SqlConnection = null;
            System.Data.SqlClient.SqlCommand      SqlCommand = null;
            
            // Starts false, so an exception before any helper returns still counts as failure.
            bool                                  Result = false;
            
            // errorSource is set before each stage. The helpers catch their own exceptions and
            // return false, so on failure it names the stage that failed. For example, a
            // SqlException during Open leaves Err3_ConnectionOpening with sqlException set.
            try
            {
                // Create the command and the underlying connection objects
                // Indicate where the potential error will occur
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err1_ConnectionInitialization;
                
                Result = InitializeConnection( ref Parameters, out SqlConnection, out SqlCommand );
                // These early returns still run the finally block.
                if( Result == false )
                    return false;

                        
                // Add and initialize command parameters
                // Indicate where the potential error will occur
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err2_ParametersSetting;
                
                Result = DeclareParameters( ref Parameters, ref SqlCommand );
                if( Result == false )
                    return false;
                        
                // Do it
                // Indicate where the potential error will occur
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err4_QueryExecution;

                // The row count is ignored. The outcome comes back only through the return code.
                SqlCommand.ExecuteNonQuery( );
   
                // Retrieve command parameters
                // Indicate where the potential error will occur
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err5_ParametersRetrieval;
                    
                Result = RetrieveParameters( ref Parameters, ref SqlCommand );
            }
            catch( System.Data.SqlClient.SqlException exception )
            {
                // A SqlException from ExecuteNonQuery leaves errorSource at Err4_QueryExecution.
                Parameters.sqlException = exception;
                Result = false;
            }
            catch( System.Exception exception )
            {
                Parameters.otherException = exception;
                Result = false;

                // Any other exception overwrites the stage with Err6_Other. This includes an
                // argument SqlClient cannot convert to its declared type during execution.
                Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err6_Other;
            }
            finally
            {
                // The command is always disposed. The connection is closed only when this method
                // opened it and no transaction was supplied.
                if( SqlCommand != null )
                    SqlCommand.Dispose( );
                
                // Close the connection only if it was opened locally
                if( Parameters.SqlTransaction == null )
                    if( SqlConnection != null )
                        if( SqlConnection.State == System.Data.ConnectionState.Open )
                            SqlConnection.Close( );
                
                // If everything went well, indicate so

                if ( Result == true )
                    Parameters.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
                

            }
            
            // Failures caught above are reported only through this false result and through
            // ErrorSource, SqlException and OtherException on Parameters. The exception fields are
            // not cleared here, so call Reset before reusing Parameters.
            return Result;
        }
        
        // Connection string for SQL Server
        private string
            ConnectionString = "";
            
    }
}
