using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
/// <summary>
/// class spD_VtkAdministrativeUnits created on 4/23/2007.
/// </summary>
public class spD_VtkAdministrativeUnits: System.IDisposable
{
	/// <summary>
	/// Deterministically releases, releases, or resets all un-managed resources used by the current instance of the class.
	/// </summary>
	public void Dispose()
	{
		// Nothing is held on the instance, because Execute opens and releases its own connection
		// and command.
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
	
	/// <summary>
	/// Deterministically releases, releases, or resets all un-managed resources used by the current instance of the class.
	/// </summary>
	/// <param name ="Disposing">If _true_, deterministically releases all resources (managed and un-managed).</param>
	/// <remarks>By convention, should be called in Dispose() or Finalize() methods and Dispose() should call GC.SuppressFinalize.</remarks>
	protected void Dispose(bool Disposing)
	{
		if (Disposing)
		{
			// Release references for private members contained in spD_VtkAdministrativeUnits;
		}
	}
	
	/// <summary>
	/// Calls Dispose(false).
	/// </summary>
	protected void Finalize()
	{
		Dispose(false);
	}

	/// <summary>
	/// Initializes the SqlConnection and SqlCommand
	/// </summary>
	/// <param name ="Parameters"></param>
	/// <param name ="SqlConnection"></param>
	/// <param name ="SqlCommand"></param>
	/// <returns></returns>
	private bool InitializeConnection(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkAdministrativeUnits Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
	{
		try
		{
			if(Parameters.SqlConnection == null)
			{
				string _connectionString;
				// Connection string precedence is the container's string if non-empty, then this
				// instance's field, then the registry.
				if(string.IsNullOrEmpty(Parameters.ConnectionString))
				{
					if(this.ConnectionString == "")
						_connectionString = Information.GetConnectionStringFromRegistry();
					else
						// This stored procedures (spD_xxxx) ConnectionString property
						_connectionString = this.ConnectionString;
				}
				else
					// The ConnectionString found in the Parameters instance
					_connectionString = Parameters.ConnectionString;
				
				// The exception is caught below and stored as otherException, so Execute returns
				// false instead of throwing.
				if(_connectionString == "")
					throw new ArgumentException("The connection string cannot be empty.", "ConnectionString");

				// This stage applies only when the connection is opened here. Failures before it
				// stay at Err1_ConnectionInitialization.
				Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
				SqlConnection = new SqlConnection(_connectionString);
				SqlConnection.Open();
				SqlCommand = SqlConnection.CreateCommand();
			}
			else
			{
				// Leaving this null means Execute never closes the caller's connection, whether or
				// not a transaction is set.
				SqlConnection = null;
				// Because we are already in a transaction by using Parameters.SqlConnection
				SqlCommand = Parameters.SqlConnection.CreateCommand();
			}
			
			// Transaction must be first one to be set from above so that the next statement can have a valid connection link
			SqlCommand.Transaction = Parameters.SqlTransaction;
			SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
			SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
			SqlCommand.CommandText = "spD_VtkAdministrativeUnits";
			return true;
		}
		catch(SqlException sqlError)
		{
			// Out parameters must be assigned on every path. Null tells Execute's finally there is
			// nothing to dispose or close.
			SqlConnection = null;
			SqlCommand = null;
			Parameters.sqlException = sqlError;
			return false;
		}
		catch(Exception otherError)
		{
			SqlConnection = null;
			SqlCommand = null;
			Parameters.otherException = otherError;
			return false;
		}
	}

	/// <summary>
	/// Creates all SqlCommand parameters required by the Stored Procedure, using Parameters object
	/// </summary>
	/// <param name ="Parameters"></param>
	/// <param name ="SqlCommand"></param>
	/// <returns></returns>
	private bool DeclareParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkAdministrativeUnits Parameters, ref SqlCommand SqlCommand)
	{
		try
		{
			SqlParameter paramAsAdo;
			paramAsAdo = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4);
			paramAsAdo.Direction = ParameterDirection.ReturnValue;
			paramAsAdo.IsNullable = true;
			paramAsAdo.Value = System.DBNull.Value;
			SqlCommand.Parameters.Add(paramAsAdo);
				
			// Variables for param @Id
			paramAsAdo = new SqlParameter("@Id", System.Data.SqlDbType.Int, 4);
			paramAsAdo.SourceColumn = "Id";
			// @Id is input only here, and nothing but the return value is read back after the
			// delete.
			paramAsAdo.Direction = ParameterDirection.Input;
			// A null field is sent as DBNull, which SqlClient passes as SQL NULL.
			if(Parameters._Id != null)
				paramAsAdo.Value = Parameters._Id;
			else
			{
				paramAsAdo.IsNullable = true;
				paramAsAdo.Value = System.DBNull.Value;
			}

			SqlCommand.Parameters.Add(paramAsAdo);
				
			// Variables for param @Ver
			paramAsAdo = new SqlParameter("@Ver", System.Data.SqlDbType.Int, 4);
			paramAsAdo.SourceColumn = "Ver";
			paramAsAdo.Direction = ParameterDirection.Input;
			if(Parameters._Ver != null)
				paramAsAdo.Value = Parameters._Ver;
			else
			{
				paramAsAdo.IsNullable = true;
				paramAsAdo.Value = System.DBNull.Value;
			}

			SqlCommand.Parameters.Add(paramAsAdo);
				
			paramAsAdo = null;
			return true;
		}
		catch(SqlException sqlError)
		{
			Parameters.sqlException = sqlError;
			return false;
		}
		catch(Exception otherError)
		{
			Parameters.otherException = otherError;
			return false;
		}
	}
	
	/// <summary>
	/// Retrieves the returned and output variables from the SqlCommand.ExecuteNonQuery() method
	/// </summary>
	/// <param name ="Parameters"></param>
	/// <param name ="SqlCommand"></param>
	/// <returns></returns>
	private bool RetrieveParameters(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkAdministrativeUnits Parameters, ref SqlCommand SqlCommand)
	{
		try
		{
			// A DBNull return value is stored as null in the container.
			if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
				Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
			else
				Parameters.setRETURN_VALUE(null);
			
			return true;
		}
		catch(SqlException sqlError)
		{
			Parameters.sqlException = sqlError;
			return false;
		}
		catch(Exception otherError)
		{
			Parameters.otherException = otherError;
			return false;
		}
	}

	/// <summary>
	/// Executes the stored procedure
	/// </summary>
	/// <param name ="Parameters"></param>
	/// <returns></returns>
	public bool Execute(ref Welneria.Vtk.DataClasses.Parameters.spD_VtkAdministrativeUnits Parameters)
	{
		SqlConnection SqlConnection = null;
		SqlCommand SqlCommand = null;
		bool returnValue = false;
 
		try
		{
			Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
			returnValue = InitializeConnection(ref Parameters, out SqlConnection, out SqlCommand);
			// The early return still runs finally, and errorSource keeps the stage that failed.
			if(returnValue == false)
				return false;
			Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
			returnValue = DeclareParameters(ref Parameters, ref SqlCommand);
			if(returnValue == false)
				return false;
			Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
			SqlCommand.ExecuteNonQuery();
			Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
			returnValue = RetrieveParameters(ref Parameters, ref SqlCommand);
		}
		catch(SqlException exp)
		{
			// A SqlException keeps errorSource at the failing stage. Only other exceptions are
			// reported as Err6_Other.
			Parameters.sqlException = exp;
			returnValue = false;
		}
		catch(Exception exp)
		{
			Parameters.otherException = exp;
			returnValue = false;
			Parameters.errorSource = ErrorSourceEnum.Err6_Other;
		}
		finally
		{
			if(SqlCommand != null)
				SqlCommand.Dispose();
			// The connection is closed only when this call opened it and no transaction is set.
			// Otherwise it stays open.
			if(Parameters.SqlTransaction == null)
				if(SqlConnection != null)
					if(SqlConnection.State == System.Data.ConnectionState.Open)
						SqlConnection.Close();
			// Err0_NoError is set only when every stage succeeded.
			if(returnValue == true)
				Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
		}
		return returnValue;
	}

	// Class Constructor
	public spD_VtkAdministrativeUnits()
	{
	}

	// Private connection string of this stored procedure.
	private string ConnectionString = "";

}

}
