/*
 * Runs the spD_VtkInstitutions stored procedure with the id, version and three foreign-key values
 * held by the matching parameter object. Execute moves through the same stages each time: a
 * command is prepared on the caller's connection or on one opened here, five inputs and a return
 * slot are bound, the procedure runs without reading rows and its return code is copied back. The
 * stage in progress is written to the parameter object's ErrorSource first, so a false result can
 * be traced to connection setup, opening, parameter binding, execution or retrieval, with the
 * exception kept in SqlException or OtherException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures 
{
	#region spD_VtkInstitutions
	public class spD_VtkInstitutions: IDisposable 
	{
		/// <summary>
		/// Fallback between the parameter object's ConnectionString and the registry; an empty
		/// value defers to the registry.
		/// </summary>
		private string ConnectionString = "";

		#region IDisposable Members
		public void Dispose() 
		{ 
			// Calls Dispose method and supresses garbage collector
			Dispose(true); 
			System.GC.SuppressFinalize(this); 
		}
		/// <summary>
		/// The class holds no connection, command or reader, so there is nothing to free.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing) 
			{} 
		}
		protected void Finalize() 
		{
			Dispose(false); 
		}
		#endregion
		/// <summary>
		/// Never lets an exception escape: on failure both out values are null, the exception is
		/// stored on the parameter object and false is returned. A connection opened here is
		/// returned so Execute can close it; with a caller's connection the out value is null.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkInstitutions Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand) 
		{
			try 
			{
				if( Parameters.SqlConnection == null )
				{
					string ConnectionStringToUse = "";
					// IsNullOrEmpty treats a null and an empty string alike, so either falls back
					// to the class field and then the registry.
					if( string.IsNullOrEmpty(Parameters.ConnectionString) )
					{
						if( ConnectionString == "" ) ConnectionStringToUse = Welneria.Vtk.DataClasses.Information.GetConnectionStringFromRegistry();
						else ConnectionStringToUse = ConnectionString;
					}
					else ConnectionStringToUse = Parameters.ConnectionString;
                           
					// Rejects an empty string before any connection object is created.
					if (ConnectionStringToUse == "") throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
                           
					// Set after the string checks, so ErrorSource reads connection opening only
					// when Open itself fails.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(ConnectionStringToUse);
					SqlConnection.Open();
                           
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection = null;
					// The caller's connection is used as it stands and is never opened or closed
					// by this class.
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				// Null when no transaction is given, in which case the command runs outside any
				// transaction.
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// At least 1, since the parameter setter turns values of 0 or below into 30.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = CommandType.StoredProcedure;

			

				SqlCommand.CommandText = "spD_VtkInstitutions";

				return true;
			}
			catch(SqlException e) 				
			{
				SqlConnection = null;
				SqlCommand = null;

				Parameters.sqlException = e;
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
		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkInstitutions Parameters, ref SqlCommand SqlCommand)
		{
			try 
			{
				SqlParameter paramRETURN_VALUE;
				paramRETURN_VALUE = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				paramRETURN_VALUE.Direction = ParameterDirection.ReturnValue;
				paramRETURN_VALUE.IsNullable = true;
				paramRETURN_VALUE.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(paramRETURN_VALUE);
                  
				// Type: Int
				SqlParameter paramId;
				paramId = new SqlParameter("@Id", SqlDbType.Int, 4);
				paramId.SourceColumn = "Id";
				paramId.Direction = ParameterDirection.Input;
				if(Parameters._Id != null) 
				{
					paramId.Value = Parameters._Id;
				} 
				else 
				{
					paramId.IsNullable = true;
					paramId.Value = System.DBNull.Value;
				}					
               
				SqlCommand.Parameters.Add(paramId);
				// Type: Int
				SqlParameter paramParentInstitutionFK;
				// Bound the same way as @Id; a null foreign key is sent as SQL NULL.
				paramParentInstitutionFK = new SqlParameter("@ParentInstitutionFK", SqlDbType.Int, 4);
				paramParentInstitutionFK.SourceColumn = "ParentInstitutionFK";
				paramParentInstitutionFK.Direction = ParameterDirection.Input;
				if(Parameters._ParentInstitutionFK != null) 
				{
					paramParentInstitutionFK.Value = Parameters._ParentInstitutionFK;
				} 
				else 
				{
					paramParentInstitutionFK.IsNullable = true;
					paramParentInstitutionFK.Value = System.DBNull.Value;
				}					
               
				SqlCommand.Parameters.Add(paramParentInstitutionFK);
				// Type: Int
				SqlParameter paramAdministrativeParentFK;
				// Independent of @ParentInstitutionFK; either one can be null without affecting
				// the other.
				paramAdministrativeParentFK = new SqlParameter("@AdministrativeParentFK", SqlDbType.Int, 4);
				paramAdministrativeParentFK.SourceColumn = "AdministrativeParentFK";
				paramAdministrativeParentFK.Direction = ParameterDirection.Input;
				if(Parameters._AdministrativeParentFK != null) 
				{
					paramAdministrativeParentFK.Value = Parameters._AdministrativeParentFK;
				} 
				else 
				{
					paramAdministrativeParentFK.IsNullable = true;
					paramAdministrativeParentFK.Value = System.DBNull.Value;
				}					
               
				SqlCommand.Parameters.Add(paramAdministrativeParentFK);
				// Type: Int
				SqlParameter paramStateFK;
				// Same null rule: without a value, the procedure receives NULL for @StateFK.
				paramStateFK = new SqlParameter("@StateFK", SqlDbType.Int, 4);
				paramStateFK.SourceColumn = "StateFK";
				paramStateFK.Direction = ParameterDirection.Input;
				if(Parameters._StateFK != null) 
				{
					paramStateFK.Value = Parameters._StateFK;
				} 
				else 
				{
					paramStateFK.IsNullable = true;
					paramStateFK.Value = System.DBNull.Value;
				}					
               
				SqlCommand.Parameters.Add(paramStateFK);
				// Type: Int
				SqlParameter paramVer;
				paramVer = new SqlParameter("@Ver", SqlDbType.Int, 4);
				paramVer.SourceColumn = "Ver";
				paramVer.Direction = ParameterDirection.Input;
				// @Ver follows the same rule: a null property sends SQL NULL.
				if(Parameters._Ver != null) 
				{
					paramVer.Value = Parameters._Ver;
				} 
				else 
				{
					paramVer.IsNullable = true;
					paramVer.Value = System.DBNull.Value;
				}					
               
				SqlCommand.Parameters.Add(paramVer);
				return true;
			}
			catch(SqlException e) 				
			{
				Parameters.sqlException = e;
				return false;	
			}
			catch(Exception e) 				
			{
				Parameters.otherException = e;
				return false;	
			}
		}
		/// <summary>
		/// Only the return code comes back, as the input values are not read again after the run;
		/// DBNull is stored as null.
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkInstitutions Parameters, ref SqlCommand SqlCommand) 
		{
			try 
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)                               
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value); 
				else Parameters.setRETURN_VALUE(null);
               
				return true;
			}
			catch(SqlException e) 					
			{
				Parameters.sqlException = e; 
				return false;
			}
			catch(Exception e) 				
			{
				Parameters.otherException = e; 
				return false;
			}
		}
		/// <summary>
		/// The parameter object is both input and output: values are read from it, and the return
		/// code, stage code and any exception are written back to it.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkInstitutions Parameters) 
		{
			SqlConnection cnn = null;
			SqlCommand cmd = null;
			bool success = false;
         
			try 
			{
				// Setup connection
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				success = InitializeConnection(ref Parameters, out cnn, out cmd);
				if (success == false) return false;
               
				// Declare parameters
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				success = DeclareParameters(ref Parameters, ref cmd);
				if (success == false) return false;
               
				// Execute query
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;  
               
				// Rows returned by the procedure are discarded; only the return code is kept, read
				// afterwards.
				cmd.ExecuteNonQuery(); 
               
				// Retrieve parameters
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				success = RetrieveParameters(ref Parameters, ref cmd);
			}
			catch(SqlException e) 				
			{
				Parameters.sqlException = e;
				success = false;	
			}
			catch(Exception e) 				
			{
				Parameters.otherException = e;
				success = false;	
				// Overrides the stage code, so for non-SQL errors the failing stage is no longer
				// shown and only OtherException identifies the error.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally 
			{
				// cmd is null when InitializeConnection failed, so this check prevents a
				// NullReferenceException in the finally block.
				if (cmd != null) 
				{
					cmd.Dispose(); 
				}
               
				if (Parameters.SqlTransaction == null)
				{
					if (cnn != null)
					{
						// Checks State so that a connection which never finished opening, or is
						// already closed, is not closed a second time.
						if (cnn.State == ConnectionState.Open)
						{
							cnn.Close();
						}
					}
				}
               
				// Err0_NoError is written only here; every failing path keeps the stage code set
				// before it failed.
				if (success == true)
				{
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
				}
			} 
			return success;
		}
	}
	#endregion spD_VtkInstitutions
}
