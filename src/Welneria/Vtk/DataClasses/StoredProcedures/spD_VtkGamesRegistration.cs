/*
 * Runs the spD_VtkGamesRegistration stored procedure once per Execute call, taking inputs from and
 * writing results and errors to a Parameters.spD_VtkGamesRegistration object. Execute steps
 * through four stages in a fixed order: InitializeConnection picks or opens a connection and
 * builds the command, DeclareParameters adds the return slot and six Int inputs, ExecuteNonQuery
 * runs the procedure, and RetrieveParameters copies the return value back. Each helper swallows
 * its own exceptions into the parameter object and returns false, so Execute stops at the first
 * false. Before each stage Execute writes errorSource, which then names the stage that failed.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[Serializable()]
	public class spD_VtkGamesRegistration : IDisposable
	{
		/// <summary>
		/// Fallback connection string, consulted only when the parameter object's own string is
		/// null or empty.
		/// </summary>
		private string ConnectionString = "";

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Holds nothing to release; connections and commands exist only inside a single Execute
		/// call.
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

		bool InitializeConnection(ref Parameters.spD_VtkGamesRegistration Parameters, 
			out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				// A caller-supplied connection is used as is and the out SqlConnection is null,
				// which keeps Execute from closing it.
				if(Parameters.SqlConnection==null)
				{
					string connstr;

					// Precedence: parameter object, then this field, then the registry, e.g. a
					// null Parameters.ConnectionString with this field empty falls through to
					// GetConnectionStringFromRegistry.
					if(string.IsNullOrEmpty(Parameters.ConnectionString))
						if(this.ConnectionString=="")
							connstr=DataClasses.Information.GetConnectionStringFromRegistry();
						else
							connstr=this.ConnectionString;
					else
						connstr=Parameters.ConnectionString;

					// An empty result throws ArgumentException, caught below as otherException;
					// errorSource still reads Err1_ConnectionInitialization because Err3 is set
					// only after this check.
					if(connstr=="")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Set before Open so a failed open is reported as Err3_ConnectionOpening.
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

				// A caller's transaction is attached to every command; SqlClient requires it to
				// belong to the connection the command runs on.
				SqlCommand.Transaction=Parameters.SqlTransaction;
				SqlCommand.CommandTimeout=Parameters.CommandTimeOut;
				SqlCommand.CommandType=CommandType.StoredProcedure;
				SqlCommand.CommandText="spD_VtkGamesRegistration";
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

		bool DeclareParameters(ref Parameters.spD_VtkGamesRegistration Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter param;

				// The ReturnValue slot is added first and starts as DBNull; RetrieveParameters
				// reads it by name after execution.
				param=new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				param.Direction=ParameterDirection.ReturnValue;
				param.IsNullable=true;
				param.Value=DBNull.Value;
				SqlCommand.Parameters.Add(param);
  
				// Each input follows the same rule: a non-null value is sent unchanged, and null
				// is sent as SQL NULL, e.g. _Id = 15 sends @Id = 15, and _Id = null sends NULL.
				param=new SqlParameter("@Id", SqlDbType.Int, 4);
				param.SourceColumn="Id";
				param.Direction=ParameterDirection.Input;

				if(Parameters._Id!=null)
					param.Value=Parameters._Id;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@VolunteerStationProfilesFK", SqlDbType.Int, 4);
				param.SourceColumn="VolunteerStationProfilesFK";
				param.Direction=ParameterDirection.Input;

				if(Parameters._VolunteerStationProfilesFK!=null)
					param.Value=Parameters._VolunteerStationProfilesFK;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@VAEmployeeStatusFK", SqlDbType.Int, 4);
				param.SourceColumn="VAEmployeeStatusFK";
				param.Direction=ParameterDirection.Input;

				if(Parameters._VAEmployeeStatusFK!=null)
					param.Value=Parameters._VAEmployeeStatusFK;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@GameScheduleFK", SqlDbType.Int, 4);
				param.SourceColumn="GameScheduleFK";
				param.Direction=ParameterDirection.Input;

				if(Parameters._GameScheduleFK!=null)
					param.Value=Parameters._GameScheduleFK;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				param=new SqlParameter("@ShirtSizeFK", SqlDbType.Int, 4);
				param.SourceColumn="ShirtSizeFK";
				param.Direction=ParameterDirection.Input;

				if(Parameters._ShirtSizeFK!=null)
					param.Value=Parameters._ShirtSizeFK;
				else
				{
					param.IsNullable=true;
					param.Value=DBNull.Value;
				}

				SqlCommand.Parameters.Add(param);
  
				// Ver is sent like the other inputs.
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

		bool RetrieveParameters(ref Parameters.spD_VtkGamesRegistration Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// DBNull becomes null, so a missing return value and an unset one look the same to
				// callers; a return of 0 yields a boxed 0.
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

		public bool Execute(ref Parameters.spD_VtkGamesRegistration Parameters)
		{
			SqlConnection SqlConnection=null;
			SqlCommand SqlCommand=null;
			bool retval=false;

			try
			{
				// The SqlException catch below does not overwrite this marker, so a database error
				// during ExecuteNonQuery leaves Err4_QueryExecution.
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
				// Non-SQL exceptions thrown directly in this method replace the stage marker with
				// Err6_Other.
				Parameters.errorSource=ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if(SqlCommand!=null)
					SqlCommand.Dispose();

				// Closes only a connection this call opened, and only when no transaction was
				// supplied.
				if(Parameters.SqlTransaction==null && SqlConnection!=null)
					if(SqlConnection.State==ConnectionState.Open)
						SqlConnection.Close();

				// Runs after the early returns too; only a fully successful run resets errorSource
				// to Err0_NoError.
				if(retval)
					Parameters.errorSource=ErrorSourceEnum.Err0_NoError;
			}

			return(retval);
		}

		#endregion
	}
}
