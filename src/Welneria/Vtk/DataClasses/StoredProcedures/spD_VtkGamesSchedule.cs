/*
 * Runs the spD_VtkGamesSchedule stored procedure once per Execute call, using a
 * Parameters.spD_VtkGamesSchedule object for inputs, the return value and error reporting. Execute
 * runs its stages in a fixed order: InitializeConnection, DeclareParameters for the return slot
 * plus Id, HostStationFk, GameTypeFk and Ver, then ExecuteNonQuery, then RetrieveParameters.
 * Helpers catch their own exceptions, record them on the parameter object and return false, and
 * Execute stops at the first false. errorSource is written before each stage so a failure leaves
 * the stage where it happened.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[Serializable()]
	public class spD_VtkGamesSchedule : IDisposable
	{
		/// <summary>
		/// Fallback connection string, used only when the parameter object's own string is null or
		/// empty.
		/// </summary>
		private string ConnectionString = "";

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Holds nothing to release; each Execute call creates and disposes its own command.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
			}
		}

		protected void Finalize()
		{
			this.Dispose(false);
		}

		#endregion
	
		#region Helper initialization

		bool InitializeConnection(ref Parameters.spD_VtkGamesSchedule Parameters, 
			out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				// With a caller-supplied connection, the out SqlConnection is set to null, so
				// Execute never closes it.
				if(Parameters.SqlConnection==null)
				{
					string connstr;

					// Order of preference: parameter object, then this field, then the registry
					// lookup.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
						if(this.ConnectionString=="")
							connstr=DataClasses.Information.GetConnectionStringFromRegistry();
						else
							connstr=this.ConnectionString;
					else
						connstr=Parameters.ConnectionString;

					// Throws ArgumentException for an empty string; the general catch stores it as
					// otherException with errorSource still at Err1_ConnectionInitialization.
					if(connstr=="")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Set before Open so a failed open reports Err3_ConnectionOpening.
					Parameters.errorSource=ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection=new SqlConnection(connstr);
					SqlConnection.Open();
					SqlCommand=SqlConnection.CreateCommand();
				}
				else
				{
					SqlConnection=null;
					SqlCommand=Parameters.SqlConnection.CreateCommand();
				}

				// SqlClient requires a non-null transaction to belong to the same connection as
				// the command.
				SqlCommand.Transaction=Parameters.SqlTransaction;
				SqlCommand.CommandTimeout=Parameters.CommandTimeOut;
				SqlCommand.CommandType=CommandType.StoredProcedure;
				SqlCommand.CommandText="spD_VtkGamesSchedule";
                return(true);
			}
			catch(SqlException ex)
			{
				SqlConnection=null;
				SqlCommand=null;
				Parameters.sqlException=ex;
				return(false);
			}
			catch(Exception ex)
			{
				SqlConnection=null;
				SqlCommand=null;

				Parameters.otherException=ex;
				return(false);
			}
		}

		bool DeclareParameters(ref Parameters.spD_VtkGamesSchedule Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter param;

				param=new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				param.Direction=ParameterDirection.ReturnValue;
				param.IsNullable=true;
				param.Value=DBNull.Value;
				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@Id", SqlDbType.Int, 4);
				param.SourceColumn="Id";
				param.Direction=ParameterDirection.Input;

				// Null becomes SQL NULL; other values pass unchanged, e.g. _HostStationFk = 4
				// sends @HostStationFk = 4.
				if(Parameters._Id!=null)
					param.Value=Parameters._Id;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@HostStationFk", SqlDbType.Int, 4);
				param.SourceColumn="HostStationFk";
				param.Direction=ParameterDirection.Input;

				if(Parameters._HostStationFk!=null)
					param.Value=Parameters._HostStationFk;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@GameTypeFk", SqlDbType.Int, 4);
				param.SourceColumn="GameTypeFk";
				param.Direction=ParameterDirection.Input;

				if(Parameters._GameTypeFk!=null)
					param.Value=Parameters._GameTypeFk;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@Ver", SqlDbType.Int, 4);
				param.SourceColumn="Ver";
				param.Direction=ParameterDirection.Input;

				if(Parameters._Ver!=null)
					param.Value=Parameters._Ver;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				return(true);
			}
			catch(SqlException ex)
			{
				Parameters.sqlException=ex;
				return(false);
			}
			catch(Exception ex)
			{
				Parameters.otherException=ex;
				return(false);
			}
		}

		bool RetrieveParameters(ref Parameters.spD_VtkGamesSchedule Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// DBNull is turned into null; any returned integer, including 0, is stored boxed.
				if(SqlCommand.Parameters["@RETURN_VALUE"].Value!=DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);

				return(true);
			}
			catch(SqlException ex)
			{
				Parameters.sqlException=ex;
				return(false);
			}
			catch(Exception ex)
			{
				Parameters.otherException=ex;
				return(false);
			}
		}

		#endregion
		#region Execute

		public bool Execute(ref Parameters.spD_VtkGamesSchedule Parameters)
		{
			SqlConnection SqlConnection=null;
			SqlCommand SqlCommand=null;
			bool retval=false;

			try
			{
				// The SqlException catch keeps this marker, so a database error during execution
				// leaves Err4_QueryExecution.
				Parameters.errorSource=ErrorSourceEnum.Err1_ConnectionInitialization;
				retval=InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				if(!retval) return(false); // error set in method

				Parameters.errorSource=ErrorSourceEnum.Err2_ParametersSetting;
				retval=DeclareParameters(ref Parameters, ref SqlCommand);
				if(!retval) return(false); // error set in method

				// execute
				Parameters.errorSource=ErrorSourceEnum.Err4_QueryExecution;
				SqlCommand.ExecuteNonQuery();

				Parameters.errorSource=ErrorSourceEnum.Err5_ParametersRetrieval;
				retval=RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch(SqlException ex)
			{
				Parameters.sqlException=ex;
				retval=false;
			}
			catch(Exception ex)
			{
				Parameters.otherException=ex;
				retval=false;
				// Non-SQL exceptions thrown in this method's body overwrite the stage with
				// Err6_Other.
				Parameters.errorSource=ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand!=null)
					SqlCommand.Dispose();

				// Closes only a connection opened by this call, and only when no transaction was
				// given.
				if(Parameters.SqlTransaction==null && SqlConnection!=null)
					if(SqlConnection.State==ConnectionState.Open)
						SqlConnection.Close();

				// Also runs after the early returns; only a full success resets errorSource to
				// Err0_NoError.
				if(retval)
					Parameters.errorSource=ErrorSourceEnum.Err0_NoError;
			}

			return(retval);
		}

		#endregion
	}
}
