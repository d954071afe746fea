/*
 * Calls the spU_VtkGamesSchedule stored procedure using a Parameters object of the same name for
 * both its inputs and its outcome. Execute opens or borrows a connection through
 * InitializeConnection, fills the command through DeclareParameters, runs it with ExecuteNonQuery,
 * and copies the return code back through RetrieveParameters. Before each stage starts, Execute
 * marks it in errorSource. No step throws to the caller: exceptions are stored in the Parameters
 * object and Execute returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	[Serializable]
	public class spU_VtkGamesSchedule: IDisposable {
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Holds nothing to release, so it does nothing either way.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing) {
			}
		}


		protected void Finalize()
		{
			this.Dispose(false);
		}

		private string ConnectionString = "";

		/// <summary>
		/// On any exception both out values become null and the exception is stored in Parameters.
		/// On success the out SqlConnection is set only when this method opened the connection.
		/// </summary>
		private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkGamesSchedule Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
		{
			try
			{
				if (Parameters.SqlConnection == null)
				{
					string MYConnectionString;
					// Uses the first non-empty choice among Parameters.ConnectionString, the
					// private ConnectionString field and
					// Information.GetConnectionStringFromRegistry(), so a non-empty caller string
					// always wins.
					if (Parameters.ConnectionString == "")
						if (this.ConnectionString == "") 
							MYConnectionString = Information.GetConnectionStringFromRegistry();
						else
							MYConnectionString = this.ConnectionString;
					else
						MYConnectionString = Parameters.ConnectionString;
					// An empty result ends up in otherException through the general catch, with
					// errorSource left at Err1_ConnectionInitialization.
					if (MYConnectionString == "") throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");
					// Set just before Open, so a refused or unreachable connection is reported as
					// Err3_ConnectionOpening.
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(MYConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
				else
				{
					// A caller-supplied connection is reported as null so that Execute leaves it
					// open.
					SqlConnection=null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// The CommandTimeOut setter has already turned this into a positive number of
				// seconds, 30 by default.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText  = "spU_VtkGamesSchedule";
				return true;
			} catch (SqlException e)
			{
				SqlConnection=null;
				SqlCommand=null;
				Parameters.sqlException = e;
				return false;
			} catch (Exception otherException)
			{
				SqlConnection=null;
				SqlCommand=null;
				Parameters.otherException = otherException;
				return false;
			}
		}

		private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkGamesSchedule Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				SqlParameter MYSqlParameter;
				MYSqlParameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
				MYSqlParameter.Direction = ParameterDirection.ReturnValue;
				MYSqlParameter.IsNullable = true;
				MYSqlParameter.Value = DBNull.Value;
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@Id", SqlDbType.Int, 4);
				MYSqlParameter.SourceColumn = "Id";
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Id!=null)
				{
					MYSqlParameter.Value = Parameters._Id;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@HostStationFk", SqlDbType.Int, 4);
				MYSqlParameter.SourceColumn = "HostStationFk";
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._HostStationFk!=null)
				{
					MYSqlParameter.Value = Parameters._HostStationFk;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@GameTypeFk", SqlDbType.Int, 4);
				MYSqlParameter.SourceColumn = "GameTypeFk";
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._GameTypeFk!=null)
				{
					MYSqlParameter.Value = Parameters._GameTypeFk;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@StartDate", SqlDbType.DateTime, 16);
				MYSqlParameter.SourceColumn = "StartDate";
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._StartDate!=null)
				{
					MYSqlParameter.Value = Parameters._StartDate;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@EndDate", SqlDbType.DateTime, 16);
				MYSqlParameter.SourceColumn = "EndDate";
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._EndDate!=null)
				{
					MYSqlParameter.Value = Parameters._EndDate;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
				MYSqlParameter.SourceColumn = "Ver";
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._Ver!=null)
				{
					MYSqlParameter.Value = Parameters._Ver;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				MYSqlParameter = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
				MYSqlParameter.Direction = ParameterDirection.Input;
				if (Parameters._ConsiderNull!=null)
				{
					MYSqlParameter.Value = Parameters._ConsiderNull;
				}
				else
				{
					MYSqlParameter.IsNullable = true;
					MYSqlParameter.Value = DBNull.Value;
				}
				SqlCommand.Parameters.Add(MYSqlParameter);

				return true;
			} catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			} catch (Exception otherException)
			{
				Parameters.otherException = otherException;
				return false;
			}
		}

		/// <summary>
		/// Only meaningful after ExecuteNonQuery; a DBNull return code becomes null in
		/// _RETURN_VALUE.
		/// </summary>
		private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkGamesSchedule Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
				return true;
			} catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			} catch (Exception otherException)
			{
				Parameters.otherException = otherException;
				return false;
			}
		}

		/// <summary>
		/// Results arrive in the same object the caller passed in. A false result means errorSource
		/// names the failed stage and SqlException or OtherException holds the cause; a true result
		/// means errorSource is back at Err0_NoError.
		/// </summary>
		public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spU_VtkGamesSchedule Parameters)
		{
			SqlConnection MYSqlConnection=null;
			SqlCommand MYSqlCommand = null;
			bool Result = false;
			try
			{
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				Result = this.InitializeConnection(ref Parameters, out MYSqlConnection, out MYSqlCommand);
				if (!Result) return false;

				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				Result = this.DeclareParameters(ref Parameters, ref MYSqlCommand);
				if (!Result) return false;

				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				MYSqlCommand.ExecuteNonQuery();

				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				Result = this.RetrieveParameters(ref Parameters, ref MYSqlCommand);

			} catch (SqlException sqlException)
			{
				// A SqlException keeps whatever stage was set, such as Err4_QueryExecution for an
				// error raised by the procedure.
				Parameters.sqlException = sqlException;
				Result = false;
			} catch (Exception otherException)
			{
				Parameters.otherException = otherException;
				Result=false;
				// Other exceptions replace the stage with Err6_Other.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			} finally {
				if (MYSqlCommand != null) MYSqlCommand.Dispose();
				
				// The connection is closed only when it was opened here and no transaction is set,
				// so a supplied connection stays open for the caller.
				if (Parameters.SqlTransaction == null)
					if (MYSqlConnection != null)
						if (MYSqlConnection.State == ConnectionState.Open)
							MYSqlConnection.Close();

				// Runs only on success; a failed call keeps its stage.
				if (Result) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return Result;
		}
	}
}
