#region Locals

using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

#endregion

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
	/// <summary>
	/// <para>
	/// Use this object like any other .NET object. Create an instance 
	/// of it then use it. If this object requires a connection string 
	/// then either writes a connection string to the registry using 
	/// ExecuteNonQuery.SetUserDefaults or pass in the connection string
	/// through the ConnectionString property of the Parameters passed
	/// into this object.
	/// </para>
	/// <para>Stored procedure generated for Stored procedure spU_VtkHolidays</para>	
	/// <para>Inputs:</para>
	/// <para>Output:</para>		
	/// <para>Last time generated 11/5/2013 2:46:26 PM</para>
	/// </summary>	

	public class spU_VtkHolidays : IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
			}
		}

		protected void Finalize()
		{
			Dispose(false);
		}

		string ConnectionString = "";

		private bool InitializeConnection(ref Parameters.spU_VtkHolidays Parameters, out SqlConnection SqlConnection,
			out SqlCommand SqlCommand)
		{
			try
			{
				// If connection not passed as a parameter then create connection from the connection string
				if (Parameters.SqlConnection == null)
				{
					// If connection string not sent through continue
					string tempConnectionString;
					// Null and empty are both treated as not supplied, so either falls back to
					// this object's string or the registry.
					if (string.IsNullOrEmpty(Parameters.ConnectionString))
					{
						// If constructor connection string was not used then read it from the registry
						if (ConnectionString == "")
							tempConnectionString = Information.GetConnectionStringFromRegistry();
							// Else use the connection string used to create the object
						else
							tempConnectionString = ConnectionString;
					}
						// Else if connection string sent through the parameter use it
					else
					{
						tempConnectionString = Parameters.ConnectionString;
					}

					// If connection string is still empty throw an error
					if (tempConnectionString == "")
						throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

					// Else if connection string not invalid then establish a new connection
					Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
					SqlConnection = new SqlConnection(tempConnectionString);
					SqlConnection.Open();
					SqlCommand = SqlConnection.CreateCommand();
				}
					// Else if the connection has already been established use it
				else
				{
					// Null marks the connection as the caller's, so the finally in Execute leaves
					// it open.
					SqlConnection = null;
					SqlCommand = Parameters.SqlConnection.CreateCommand();
				}

				// Transaction, command timeout, command type and command text for the entire object
				SqlCommand.Transaction = Parameters.SqlTransaction;
				// Always positive because the parameters setter replaces zero or negative with 30.
				SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
				SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
				SqlCommand.CommandText = "spU_VtkHolidays";
				return true;
			}
			catch (SqlException e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				SqlConnection = null;
				SqlCommand = null;
				Parameters.otherException = e;
				return false;
			}
		}

		private bool DeclareParameters(ref Parameters.spU_VtkHolidays Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// Parameters for stored procedure
				SqlParameter prm;
				// Identity for tables
				prm = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
				// Receives the procedure's RETURN status, read back after ExecuteNonQuery.
				prm.Direction = System.Data.ParameterDirection.ReturnValue;
				prm.IsNullable = true;
				prm.Value = System.DBNull.Value;
				SqlCommand.Parameters.Add(prm);
				// Control Name
				prm = new SqlParameter("@Id", SqlDbType.Int, 4);
				prm.SourceColumn = "Id";
				prm.Direction = System.Data.ParameterDirection.Input;
				// A null input is sent as DBNull, and IsNullable is set only in that case.
				if (Parameters._Id != null)
				{
					prm.Value = Parameters._Id;
				}
				else
				{
					prm.IsNullable = true;
					prm.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(prm);
				// Control Name
				prm = new SqlParameter("@ObservanceDate", SqlDbType.DateTime, 16);
				prm.SourceColumn = "ObservanceDate";
				prm.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ObservanceDate != null)
				{
					prm.Value = Parameters._ObservanceDate;
				}
				else
				{
					prm.IsNullable = true;
					prm.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(prm);
				// Control Name
				prm = new SqlParameter("@HolidayName", SqlDbType.NVarChar, 40);
				prm.SourceColumn = "HolidayName";
				prm.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._HolidayName != null)
				{
					prm.Value = Parameters._HolidayName;
				}
				else
				{
					prm.IsNullable = true;
					prm.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(prm);
				// Boolean
				prm = new SqlParameter("@IsFederalHoliday", SqlDbType.Bit, 1);
				prm.SourceColumn = "IsFederalHoliday";
				prm.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._IsFederalHoliday != null)
				{
					prm.Value = Parameters._IsFederalHoliday;
				}
				else
				{
					prm.IsNullable = true;
					prm.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(prm);
				// Control Name
				prm = new SqlParameter("@Ver", SqlDbType.Int, 4);
				prm.SourceColumn = "Ver";
				prm.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._Ver != null)
				{
					prm.Value = Parameters._Ver;
				}
				else
				{
					prm.IsNullable = true;
					prm.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(prm);
				// Boolean
				prm = new SqlParameter("@ConsiderNull", SqlDbType.Bit, 1);
				// Unlike the other inputs, @ConsiderNull has no SourceColumn.
				prm.Direction = System.Data.ParameterDirection.Input;
				if (Parameters._ConsiderNull != null)
				{
					prm.Value = Parameters._ConsiderNull;
				}
				else
				{
					prm.IsNullable = true;
					prm.Value = System.DBNull.Value;
				}
				SqlCommand.Parameters.Add(prm);
				return true;
			}
			catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}

		private bool RetrieveParameters(ref Parameters.spU_VtkHolidays Parameters, ref SqlCommand SqlCommand)
		{
			try
			{
				// Parameter RETURN_VALUE is of type INT
				if (SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
					Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
				else
					Parameters.setRETURN_VALUE(null);
				// A DBNull return is stored as null, so callers check _RETURN_VALUE against null
				// only.
				return true;
			}
			catch (SqlException e)
			{
				Parameters.sqlException = e;
				return false;
			}
			catch (Exception e)
			{
				Parameters.otherException = e;
				return false;
			}
		}


		/// <summary>
		/// Steps run in a fixed order: connect, bind parameters, execute, read back. errorSource is
		/// set before each step, so a false result leaves the failing step recorded. Exceptions
		/// never escape; they land in sqlException or otherException.
		/// </summary>
		public bool Execute(ref Parameters.spU_VtkHolidays Parameters)
		{
			SqlConnection SqlConnection = null;
			SqlCommand SqlCommand = null;
			bool result = false;
			try
			{
				// Step 1 - Establish connection or use connection provided
				Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
				result = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
				// Returning here still goes through finally, so anything opened so far is cleaned
				// up.
				if (!result) return false;
				// Pass Parameters
				Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
				result = DeclareParameters(ref Parameters, ref SqlCommand);
				if (!result) return false;
				// Call Query
				Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
				int iResult = SqlCommand.ExecuteNonQuery();
				// Retrieve Parameters
				Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
				result = RetrieveParameters(ref Parameters, ref SqlCommand);
			}
			catch (SqlException e)
			{
				Parameters.sqlException = e;
				result = false;
			}
			catch (Exception e)
			{
				Parameters.otherException = e;
				result = false;
				// Only non-SQL exceptions overwrite the step with Err6. A SqlException keeps the
				// step in which it occurred.
				Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
			finally
			{
				if (SqlCommand != null) SqlCommand.Dispose();

				// Only a connection opened by this call is closed, and only when no transaction is
				// attached. A supplied connection stays open for the caller.
				if ((Parameters.SqlTransaction == null) && (SqlConnection != null) &&
				    (SqlConnection.State == System.Data.ConnectionState.Open))
					SqlConnection.Close();

				// Success is the only path that resets errorSource, so any failure keeps the step
				// recorded above.
				if (result == true)
					Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
			return result;
		}
	}
}
