/*
 * Runs the dbo.spI_VtkVoluntaryServiceStaff insert for one parameter object, catching exceptions
 * and reporting success as a bool. Execute moves through four stages in order,
 * InitializeConnection, DeclareParameters, ExecuteNonQuery and RetrieveParameters, writing each
 * stage into the parameter object's errorSource before it starts, so a failure leaves errorSource
 * at that stage with the exception in sqlException or otherException. Each helper catches its own
 * exceptions and returns false, which stops Execute early. A connection is opened here only when
 * the caller supplied none, and any command created is disposed at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Class Name: spI_VtkVoluntaryServiceStaff
	/// Stored Procedure name: dbo.spI_VtkVoluntaryServiceStaff
	/// </summary>
	[Serializable()]
	public class spI_VtkVoluntaryServiceStaff: IDisposable
	{
		/// <summary>
		/// No resources are held between calls; connections and commands live only inside Execute,
		/// so disposing does nothing beyond suppressing finalization.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			//finalize your variables & objects	here
			if (Disposing)
			{
			}
		}

		protected void Finalize()
		{
			Dispose(false);
		}

		/// <summary>
		/// Uses the caller's Parameters.SqlConnection when set, otherwise opens a new one. The out
		/// SqlConnection is non-null only in the second case, which is how Execute knows the
		/// connection is its own to close.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceStaff Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{	
				if(Parameters.SqlConnection == null)
				{
					string sConnString;
					// Order of sources: Parameters.ConnectionString when not null or empty, else
					// this class's ConnectionString field, else the registry value from
					// Information; the field starts empty and nothing shown assigns it, so the
					// fallback reaches the registry.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
						if(ConnectionString == "")
							sConnString = Information.GetConnectionStringFromRegistry();
						else
							sConnString = ConnectionString;
					else
						sConnString = Parameters.ConnectionString;

					// The ArgumentException is caught below into otherException; errorSource is
					// still Err1_ConnectionInitialization because it advances only after this
					// check.
					if(sConnString == "")
						throw(new System.ArgumentException("The connection string cannot be empty.", "ConnectionString"));

					// Set before Open so a failed open, such as an unreachable server, reports
					// Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection		= new System.Data.SqlClient.SqlConnection(sConnString);
					SqlConnection.Open();
					SqlCommand			= SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection		= null;
					// The caller's connection is not opened here and must already be open when
					// ExecuteNonQuery runs; this class never closes it.
					SqlCommand			= Parameters.SqlConnection.CreateCommand();
				}
				
				// A null transaction runs the command outside any transaction; a non-null one must
				// belong to the connection the command uses, or ADO.NET rejects the command when
				// it runs.
				SqlCommand.Transaction			= Parameters.SqlTransaction;
				SqlCommand.CommandTimeout		= Parameters.CommandTimeOut;
				SqlCommand.CommandType			=  CommandType.StoredProcedure ;
				SqlCommand.CommandText			= "spI_VtkVoluntaryServiceStaff";

				return true;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				SqlConnection					= null;
				SqlCommand						= null;
				Parameters.sqlException			= sqlException ;
				return false;
			}
			catch(Exception otherException)
			{
				SqlConnection					= null;
				SqlCommand						= null;
				Parameters.otherException		= otherException ;
				return false;
			}			
		}

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceStaff Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{

			try
			{
				SqlParameter param;
	
				// The return slot always starts as DBNull and is filled by the procedure's RETURN
				// code; a procedure ending without RETURN gives 0.
				param						= new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				param.Direction				= ParameterDirection.ReturnValue;
				param.IsNullable			= true;
				param.Value					= System.DBNull.Value;
				SqlCommand.Parameters.Add(param);

				param						= new SqlParameter("@Id", SqlDbType.Int, 4);
				param.SourceColumn			= "Id";
				// InputOutput: the caller's _Id, or DBNull when null, is sent, and
				// RetrieveParameters later copies the procedure's value back into _Id.
				param.Direction				= ParameterDirection.InputOutput;
				// Each input follows one rule: a null property becomes DBNull, anything else is
				// sent as is, so 0, false or an empty string reach the procedure as values rather
				// than NULL.
				if(Parameters._Id != null)
					param.Value				= Parameters._Id;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@UserFK", SqlDbType.Int, 4);
				param.SourceColumn			= "UserFK";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._UserFK != null)
					param.Value				= Parameters._UserFK;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
				param.SourceColumn			= "InstitutionFK";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._InstitutionFK != null)
					param.Value				= Parameters._InstitutionFK;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@ReportOrder", SqlDbType.Int, 4);
				param.SourceColumn			= "ReportOrder";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._ReportOrder != null)
					param.Value				= Parameters._ReportOrder;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@IsChief", SqlDbType.Bit, 1);
				param.SourceColumn			= "IsChief";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._IsChief != null)
					param.Value				= Parameters._IsChief;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@IsVISNLiaison", SqlDbType.Bit, 1);
				param.SourceColumn			= "IsVISNLiaison";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._IsVISNLiaison != null)
					param.Value				= Parameters._IsVISNLiaison;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@ProgramFK", SqlDbType.Int, 4);
				param.SourceColumn			= "ProgramFK";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._ProgramFK != null)
					param.Value				= Parameters._ProgramFK;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				// With Size 250 a longer comment is cut when sent; a 300-character comment arrives
				// as its first 250 characters.
				param						= new SqlParameter("@Comment", SqlDbType.VarChar, 250);
				param.SourceColumn			= "Common";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._Comment != null)
					param.Value				= Parameters._Comment;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@Ver", SqlDbType.Int, 4);
				param.SourceColumn			= "Ver";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._Ver != null)
					param.Value				= Parameters._Ver;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
				return true;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				Parameters.sqlException = sqlException ;
				return false;	
			}
			catch(Exception otherException)
			{
				Parameters.otherException = otherException ;
				return false;	
			}

		}

		/// <summary>
		/// Runs only after ExecuteNonQuery returned, since output and return values are set once
		/// the command has finished; DBNull is mapped back to null so callers test a single value
		/// for missing.
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceStaff Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// retrieve each parameter, if the parameter was null (System.DBNull.Value) then we keep the parameters value to null
				
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null) ;
				if(SqlCommand.Parameters["@Id"].Value != System.DBNull.Value)
					Parameters._Id = SqlCommand.Parameters["@Id"].Value;
				else
					Parameters._Id = null;
				return true;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				Parameters.sqlException = sqlException ;
				return false;
			}
			catch(Exception otherException)
			{
				Parameters.otherException = otherException ;
				return false;
			}
		}

		/// <summary>
		/// Middle tier of the connection string fallback in InitializeConnection.
		/// </summary>
		private string ConnectionString = "";

		//Execute() launches the insert query
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServiceStaff Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool bSuccess = false;
			
			try
			{
                
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				bSuccess = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                
				// This early return still runs the finally block, so the command is disposed and a
				// connection opened here is closed, while errorSource keeps the stage that failed.
				if(!bSuccess)
					return false;					
				
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;						
				bSuccess = DeclareParameters(ref Parameters, ref SqlCommand);			
                
				if(!bSuccess)
					return false;					
				
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// An SqlException from here leaves errorSource at Err4_QueryExecution; any other
				// exception type is relabelled Err6_Other in the second catch.
				SqlCommand.ExecuteNonQuery();

				
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				bSuccess = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
            
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				Parameters.sqlException = sqlException ;
				bSuccess = false;
			}
			catch(Exception otherException)
			{
				Parameters.otherException =  otherException ;
				bSuccess = false;
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand!=null) SqlCommand.Dispose();
				
				// A connection is closed only when no transaction was supplied and this call
				// opened it; a caller's connection, and one opened here while a transaction is
				// set, stay open.
				if(Parameters.SqlTransaction == null)
					if(SqlConnection != null)
						if(SqlConnection.State == System.Data.ConnectionState.Open) 
							SqlConnection.Close();

				// Only a complete run resets errorSource to Err0_NoError; a failed open, for
				// example, leaves Err3_ConnectionOpening for the caller to read.
				if(bSuccess)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return bSuccess;
		}

	}
}
