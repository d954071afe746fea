/*
 * Inserts one voluntary services record by calling dbo.spI_VtkVoluntaryServices with the values
 * held in a spI_VtkVoluntaryServices parameter object. It follows the same four-stage path as the
 * staff insert: InitializeConnection picks or opens a connection and prepares the command,
 * DeclareParameters binds thirteen inputs plus the return slot, ExecuteNonQuery runs it, and
 * RetrieveParameters reads back the return value alone, since no other parameter is an output.
 * Each stage is recorded in errorSource before it runs, exceptions are stored on the parameter
 * object, and the bool from Execute tells whether every stage completed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// Class Name: spI_VtkVoluntaryServices
	/// Stored Procedure name: dbo.spI_VtkVoluntaryServices
	/// Procedure which inserts a voluntary services comittee
	/// </summary>
	[Serializable()]
	public class spI_VtkVoluntaryServices: IDisposable
	{
		/// <summary>
		/// Nothing is held between calls, so disposal has no resources to release.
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
		/// On any failure both outs are null and the exception is stored on Parameters; on success
		/// the command is configured but has no parameters yet.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServices Parameters, out System.Data.SqlClient.SqlConnection SqlConnection, out System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{	
				if(Parameters.SqlConnection == null)
				{
					string sConnString;
					// Parameters.ConnectionString wins when non-empty; otherwise this class's
					// ConnectionString field, and when that is empty the value from
					// Information.GetConnectionStringFromRegistry.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
						if(ConnectionString == "")
							sConnString = Information.GetConnectionStringFromRegistry();
						else
							sConnString = ConnectionString;
					else
						sConnString = Parameters.ConnectionString;

					// Caught below as otherException, with errorSource still at
					// Err1_ConnectionInitialization.
					if(sConnString == "")
						throw(new System.ArgumentException("The connection string cannot be empty.", "ConnectionString"));

					// Advanced just before Open so connection failures are told apart from an
					// empty connection string.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection		= new System.Data.SqlClient.SqlConnection(sConnString);
					SqlConnection.Open();
					SqlCommand			= SqlConnection.CreateCommand();
				}
				else
				{
					// Left null so the finally block in Execute does not close a connection the
					// caller owns; that connection must already be open.
					SqlConnection		= null;
					SqlCommand			= Parameters.SqlConnection.CreateCommand();
				}
				
				// The transaction, when set, must be on the same connection as the command or
				// execution fails.
				SqlCommand.Transaction			= Parameters.SqlTransaction;
				SqlCommand.CommandTimeout		= Parameters.CommandTimeOut;
				SqlCommand.CommandType			=  CommandType.StoredProcedure ;
				// The procedure name is fixed here; the parameter object's name properties are not
				// read.
				SqlCommand.CommandText			= "spI_VtkVoluntaryServices";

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

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServices Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{

			try
			{
				SqlParameter param;
	
				// Declared first and always DBNull going in; SQL Server writes the procedure's
				// RETURN code into it.
				param						= new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				param.Direction				= ParameterDirection.ReturnValue;
				param.IsNullable			= true;
				param.Value					= System.DBNull.Value;
				SqlCommand.Parameters.Add(param);

				// Every input uses the same pattern: null becomes DBNull, anything else is passed
				// unchanged and converted to the declared SqlDbType when the command runs.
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
	
				// VarChar sizes cap what is sent: a 40-character ServiceTitle goes out as its
				// first 30 characters, and a 7-character MailStop keeps 6.
				param						= new SqlParameter("@ServiceTitle", SqlDbType.VarChar, 30);
				param.SourceColumn			= "ServiceTitle";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._ServiceTitle != null)
					param.Value				= Parameters._ServiceTitle;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@MailStop", SqlDbType.VarChar, 6);
				param.SourceColumn			= "MailStop";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._MailStop != null)
					param.Value				= Parameters._MailStop;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@TypeFK", SqlDbType.Int, 4);
				param.SourceColumn			= "TypeFK";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._TypeFK != null)
					param.Value				= Parameters._TypeFK;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@IsOwnVAVSCommittee", SqlDbType.Bit, 1);
				param.SourceColumn			= "IsOwnVAVSCommittee";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._IsOwnVAVSCommittee != null)
					param.Value				= Parameters._IsOwnVAVSCommittee;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@PrimaryPhone", SqlDbType.VarChar, 30);
				param.SourceColumn			= "PrimaryPhone";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._PrimaryPhone != null)
					param.Value				= Parameters._PrimaryPhone;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@SecondaryPhone", SqlDbType.VarChar, 30);
				param.SourceColumn			= "SecondaryPhone";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._SecondaryPhone != null)
					param.Value				= Parameters._SecondaryPhone;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@FaxNumber", SqlDbType.VarChar, 30);
				param.SourceColumn			= "FaxNumber";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._FaxNumber != null)
					param.Value				= Parameters._FaxNumber;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				// The object in _OperatingCosts is converted to Money at execution, so a value
				// that cannot convert fails in ExecuteNonQuery rather than here.
				param						= new SqlParameter("@OperatingCosts", SqlDbType.Money, 21);
				param.SourceColumn			= "OperatingCosts";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._OperatingCosts != null)
					param.Value				= Parameters._OperatingCosts;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				param						= new SqlParameter("@StaffCosts", SqlDbType.Money, 21);
				param.SourceColumn			= "StaffCosts";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._StaffCosts != null)
					param.Value				= Parameters._StaffCosts;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				// _LastUpdated is sent exactly as supplied, and nothing here fills in a time when
				// it is null.
				param						= new SqlParameter("@LastUpdated", SqlDbType.DateTime, 16);
				param.SourceColumn			= "LastUpdated";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._LastUpdated != null)
					param.Value				= Parameters._LastUpdated;
				else
				{
					param.IsNullable		= true;
					param.Value				= System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(param);
	
				// Input-only here, so no updated version comes back from this call.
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
	
				// Same 30-character cap as the phone fields.
				param						= new SqlParameter("@ChiefManager", SqlDbType.VarChar, 30);
				param.SourceColumn			= "ChiefManager";
				param.Direction				= ParameterDirection.Input;
				if(Parameters._ChiefManager != null)
					param.Value				= Parameters._ChiefManager;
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

		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServices Parameters, ref System.Data.SqlClient.SqlCommand SqlCommand)
		{
			try
			{
				// retrieve each parameter, if the parameter was null (System.DBNull.Value) then we keep the parameters value to null
				
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null) ;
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
		/// Middle tier of the connection string fallback; starts empty.
		/// </summary>
		private string ConnectionString = "";

		//Execute() launches the insert query
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spI_VtkVoluntaryServices Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool bSuccess = false;
			
			try
			{
                
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				// A false result means the exception is already stored; the return below still
				// runs finally, which disposes nothing here since both outs are null.
				bSuccess = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
                
				if(!bSuccess)
					return false;					
				
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;						
				bSuccess = DeclareParameters(ref Parameters, ref SqlCommand);			
                
				// Returning here runs finally, disposing the command and closing a connection this
				// call opened when no transaction is set.
				if(!bSuccess)
					return false;					
				
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				// An SqlException from the procedure leaves errorSource at Err4_QueryExecution so
				// callers see the query itself failed.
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
				// Only exceptions that are not SqlException overwrite the stage with Err6_Other;
				// helper failures return earlier and keep their own stage.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand!=null) SqlCommand.Dispose();
				
				// Closes only a connection opened in InitializeConnection, and only when no
				// transaction is set.
				if(Parameters.SqlTransaction == null)
					if(SqlConnection != null)
						if(SqlConnection.State == System.Data.ConnectionState.Open) 
							SqlConnection.Close();

				// errorSource is cleared only after every stage succeeded; otherwise it keeps the
				// failing stage or Err6_Other.
				if(bSuccess)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return bSuccess;
		}

	}
}
