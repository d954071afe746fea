using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
/// <summary>
/// class spD_VtkAdministrativeUnits created on 4/23/2007.
/// </summary>
[Serializable]
public class spD_VtkAdministrativeUnits: MarshalByRefObject, System.IDisposable, IErrorInformation
{
	// Private variables for private members (those params with _Internal as prefix)
	private object _InternalRETURN_VALUE;
	/// <summary>
	/// Like every parameter, stored exactly as given, with no type or null check.
	/// </summary>
	private object _InternalId;
	private object _InternalVer;
	
	/// <summary>
	/// Procedure name
	/// </summary>
	 public string StoredProcedureName
	{
		get
		{
			// Must return the same name as StoredProcedure. Both properties give the same value,
			// so rename them together.
			return "spD_VtkAdministrativeUnits";
		}
	}

	/// <summary>
	/// Deterministically releases, releases, or resets all un-managed resources used by the current instance of the class.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		// Dispose(true) has already dropped every reference, so there is nothing left for the
		// Finalize path to do.
		System.GC.SuppressFinalize(this);
	}
	
	/// <summary>
	/// Deterministically releases, releases, or resets all un-managed resources used by the current instance of the class.
	/// </summary>
	/// <param name ="Disposing">If _true_, deterministically releases all resources (managed and un-managed).</param>
	/// <remarks>By convention, should be called in Dispose() or Finalize() methods and Dispose() should call GC.SuppressFinalize.</remarks>
	protected void Dispose(bool Disposing)
	{
		// With false, as called from Finalize, nothing is cleared. With true, references are only
		// dropped. No connection or transaction is closed or rolled back here, so whoever supplied
		// them remains responsible for them.
		if (Disposing)
		{
			// Release resources for private members contained in spD_VtkAdministrativeUnits;
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalVer = null;
			sqlException = null;
			otherException = null;
			connectionString = null;
			sqlTransaction = null;
		}
	}
	
	/// <summary>
	/// Calls Dispose(false).
	/// </summary>
	protected void Finalize()
	{
		// Passes false, so this call leaves every field as it is.
		Dispose(false);
	}

	/// <summary>
	/// Gets the Stored Procedure name to be executed.
	/// </summary>
	public string StoredProcedure
	{
		get
		{
			return "spD_VtkAdministrativeUnits";
		}
	}

	/// <summary>
	/// Gets the phase where an execption occurs, within the Execute procedure of the Stored Procedure.
	/// </summary>	 
	internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
	 
	/// <summary>
	/// ErrorSource
	/// </summary>
	public ErrorSourceEnum ErrorSource
	{
		get
		{
			// Stays Err0_NoError until executing code sets the internal field. Reset sets it back
			// to Err0_NoError.
			return this.errorSource;
		}
	}

	/// <summary>
	/// Resets everything in this Structure instance so it can be reused by caller.
	/// </summary>
	public void Reset()
	{
		// Reset everything
		_InternalRETURN_VALUE = null;
		// Clears only parameter values and error state. Connection, transaction, connection string
		// and timeout are kept, so the instance can run again on the same connection.
		_InternalId = null;
		_InternalVer = null;
		this.errorSource = ErrorSourceEnum.Err0_NoError;
		this.sqlException = null;
		this.otherException = null;
	}
	
	/// <summary>
	/// Gets or sets the Structured Query Transaction instance.
	/// </summary>
	private SqlTransaction sqlTransaction = null;
	public SqlTransaction SqlTransaction
	{
		get
		{
			return sqlTransaction;
		}
		set
		{
			sqlTransaction = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the Structured Query Connection instance.
	/// </summary>
	private SqlConnection sqlConnection = null;
	public SqlConnection SqlConnection
	{
		get
		{
			return this.sqlConnection;
		}
		set
		{
			this.sqlConnection = (SqlConnection)value;
		}
	}

	/// <summary>
	/// Gets the SQL Exception.
	/// </summary>
	/// <remarks>
	/// This attribute is not set if the Connection, Command or Parameters initialization errors occur. It is only set if the SqlCommand.ExecuteNonQuery() throws the exception. 
	/// </remarks>
	internal SqlException sqlException;
	public SqlException SqlException
	{
		get
		{
			return this.sqlException;
		}
	}
	
	/// <summary>
	/// Gets the other exception which is not a SQL Exception.
	/// </summary>
	internal Exception otherException;
	public Exception OtherException
	{
		get
		{
			return this.otherException;
		}
	}

	/// <summary>
	/// Gets or sets the connection string used to connect to the database.
	/// </summary>
	/// <remarks>
	/// spD_VtkAdministrativeUnits will first use the Connection String key value in the Parameters file. If the Connection String is empty in the Parameters file, 
	/// then the connection string from the connection string. If none of the key values above are set, then spD_VtkAdministrativeUnits will retrieve the 
	/// connection string from the registry.
	/// </remarks>
	private string connectionString;
	public string ConnectionString
	{
		get
		{
			return connectionString;
		}
		set
		{
			this.connectionString = value;
		}
	}

	/// <summary>
	/// CommandTimeOut
	/// </summary>	 
	private int commandTimeOut = 30;
	public int CommandTimeOut
	{
		get
		{
			return this.commandTimeOut;
		}
		set
		{
			this.commandTimeOut = value;
			// Zero or negative falls back to 30. Setting 0 or -5 gives 30, and setting 45 keeps
			// 45.
			if(this.commandTimeOut <= 0)
				this.commandTimeOut = 30;
		}
	}

	#region Params
	/// <summary>
	/// Param to hold the value for @RETURN_VALUE
	/// </summary>	 
	public object _RETURN_VALUE
	{
		get
		{
			// Callers can only read this. It is written through the internal setRETURN_VALUE after
			// execution.
			return this._InternalRETURN_VALUE;
		}
	}

	/// <summary>
	/// This is called from within the StoredProcedure after execution, so that the procedure can provide return_parameter values to the caller.
	/// DO NOT MAKE PUBLIC; ALLOW ONLY INTERNAL.
	/// </summary>
	internal void setRETURN_VALUE(object value)
	{
		this._InternalRETURN_VALUE = value;
	}

	// ADO.NET param for @Id input variable
	public Object _Id
	{
		get
		{
			return this._InternalId;
		}
		set
		{
			this._InternalId = value;
		}
	}

	// ADO.NET params for @Ver input variable
	public Object _Ver
	{
		get
		{
			return this._InternalVer;
		}
		set
		{
			this._InternalVer = value;
		}
	}
	#endregion

}
	
}
