/*
 * Runs the spI_VtkDonationType stored procedure, which takes a donation type name and a Ver value
 * and hands back an ID and a return code. The Parameters class carries the values, connection
 * settings and error state. The StoredProcedures class builds a command from it, runs it and
 * copies the outputs back. errorSource is set at each stage, so a false result can be traced to
 * connection, parameters, execution or retrieval.
 */
#define MSDOTNET2

using System;


using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
[Serializable()]
public class spI_VtkDonationType: MarshalByRefObject, IDisposable, IErrorInformation
{
	internal SqlException sqlException = null;
	internal Exception otherException = null;
	internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
	private string connectionString = null;
	private SqlTransaction sqlTransaction = null;
	private SqlConnection sqlConnection = null;
	private int commandTimeOut = 30;
	private object _InternalRETURN_VALUE = null;
	private object _InternalID = null;
	private object _InternalDonationType = null;
	private object _InternalVer = null;

	public string StoredProcedureName
		{
		get { return "spI_VtkDonationType"; }
		}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(Boolean Disposing)
	{
		if(Disposing==true)
		{
			_InternalRETURN_VALUE = null;
			_InternalID = null;
			_InternalDonationType = null;
			_InternalVer = null;
			sqlException = null;
			otherException = null;
			connectionString = null;
			sqlTransaction = null;
		}
	}

	protected void Finalize()
	{
		Dispose(false);
	}

	public string StoredProcedure
		{
		get
			{
			return "spI_VtkDonationType";
			}
		}

	public ErrorSourceEnum ErrorSource
		{
		get
			{
			return errorSource;
			}
		}

    /// <summary>
    /// The values and error state are cleared, but the connection string, connection, transaction
    /// and timeout are kept, so one instance can be reused for another Execute.
    /// </summary>
    public void Reset()
        {   
	    _InternalRETURN_VALUE = null;
	    _InternalID = null;
	    _InternalDonationType = null;
	    _InternalVer = null;
	    errorSource = ErrorSourceEnum.Err0_NoError;
	    sqlException = null;
	    otherException = null;
        }

	public SqlTransaction SqlTransaction
		{
		get
			{
			return(this.sqlTransaction);
			}
		set
			{
			this.sqlTransaction = value;
			}
		}

	public SqlConnection SqlConnection
		{
		get
			{
			return(this.sqlConnection);
			}
		set
			{
			this.sqlConnection = value;
			}
		}

	public SqlException SqlException
		{
		get
			{
			return(this.sqlException);
			}
		}

	public System.Exception OtherException
		{
		get
			{
			return(this.otherException);
			}
		}

	public string ConnectionString
		{
		get
			{
			return(this.connectionString);
			}
		set
			{
			this.connectionString = value;
			}
		}

	public int CommandTimeOut
		{
		get
			{
			return(this.commandTimeOut);
			}
		set
			{
			this.commandTimeOut = value;
			// Zero or negative values become the 30-second default: 0 becomes 30, and 60 stays 60.
			if(this.commandTimeOut <= 0) this.commandTimeOut = 30;
			}
		}

	public object _RETURN_VALUE
		{
		get
			{
			return(this._InternalRETURN_VALUE);
			}
		}

	/// <summary>
	/// This is internal so that only RetrieveParameters and other same-assembly code can set the
	/// return code. Callers can read _RETURN_VALUE but cannot assign it.
	/// </summary>
	internal void setRETURN_VALUE(object value)
		{
		_InternalRETURN_VALUE = value;
		}

	public object _ID
		{
		get
			{
			return(this._InternalID);
			}
		set
			{
			this._InternalID = value;
			}
		}

	public object _DonationType
		{
		get
			{
			return(this._InternalDonationType);
			}
		set
			{
			this._InternalDonationType = value;
			}
		}

	public object _Ver
		{
		get
			{
			return(this._InternalVer);
			}
		set
			{
			this._InternalVer = value;
			}
		}
}//Welneria.Vtk.DataClasses.Parameters.spI_VtkDonationType
}//Welneria.Vtk.DataClasses.Parameters

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
using Parameters = Welneria.Vtk.DataClasses.Parameters;

[Serializable()]
public class spI_VtkDonationType: IDisposable
{
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(Boolean Disposing)
	{
		if(Disposing==true)
		{
		}
	}

	protected void Finalize()
	{
		Dispose(false);
	}

#region Local Members
	/// <summary>
	/// This is the fallback connection string. While it is empty, the registry lookup below is used
	/// instead.
	/// </summary>
	private string ConnectionString = "";

	/// <summary>
	/// The connection is taken from the caller's SqlConnection if one is set; otherwise one is
	/// opened from Parameters.ConnectionString, then this class's ConnectionString, then the
	/// registry value. A connection opened here is returned through the out parameter so Execute
	/// can close it.
	/// </summary>
	private bool InitializeConnection(ref Parameters.spI_VtkDonationType Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
	{
		try
			{
			if(Parameters.SqlConnection == null)
				{
                                string ConnStr;
				if(String.IsNullOrEmpty(Parameters.ConnectionString))
					if(ConnectionString == "")
						ConnStr = Information.GetConnectionStringFromRegistry();
                                        else
						ConnStr = ConnectionString;
				else
					ConnStr = Parameters.ConnectionString;
						
				// An empty string throws here. The general catch turns it into otherException with
				// a false return while errorSource still reads Err1_ConnectionInitialization.
				if(ConnStr == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
				// This is set just before Open so that a failed open is reported as its own stage.
				Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
				SqlConnection = new SqlConnection(ConnStr);
				SqlConnection.Open();
				SqlCommand = SqlConnection.CreateCommand();
				}
			else
				{
				// A null here is how Execute knows the connection is borrowed and must be left
				// open.
				SqlConnection = null;
				SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
			SqlCommand.Transaction = Parameters.SqlTransaction;
			SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
			SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
			SqlCommand.CommandText = "spI_VtkDonationType";
			return(true);
			}
		catch(SqlException Exc)
			{
			SqlConnection = null;
			SqlCommand = null;
			Parameters.sqlException = Exc; 
			return(false);
			}
		catch(System.Exception Exc)
			{
			SqlConnection = null;
			SqlCommand = null;
			Parameters.otherException = Exc; 
			return(false);
			}
	}

	/// <summary>
	/// Each input follows the same rule: a non-null field is passed as it is, and a null field
	/// becomes DBNull with IsNullable set. A failure is stored in the exception fields and reported
	/// as false with errorSource at Err2_ParametersSetting.
	/// </summary>
	private bool DeclareParameters(ref Parameters.spI_VtkDonationType Parameters, ref SqlCommand SqlCommand)
		{
		try
			{
			SqlParameter Parameter;

			Parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
			Parameter.Direction = ParameterDirection.ReturnValue;
			Parameter.IsNullable = true;
			Parameter.Value = System.DBNull.Value;
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@ID", SqlDbType.Int, 4);
			Parameter.SourceColumn = "ID";
			// The direction is InputOutput, so _ID is sent and then replaced by the procedure's
			// output in RetrieveParameters.
			Parameter.Direction = ParameterDirection.InputOutput;
			if(Parameters._ID != null)
				Parameter.Value = Parameters._ID;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			// At most 20 characters of _DonationType are sent.
			Parameter = new SqlParameter("@DonationType", SqlDbType.NVarChar, 20);
			Parameter.SourceColumn = "DonationType";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._DonationType != null)
				Parameter.Value = Parameters._DonationType;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@Ver", SqlDbType.Int, 4);
			Parameter.SourceColumn = "Ver";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._Ver != null)
				Parameter.Value = Parameters._Ver;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			return(true);
			}
		catch(SqlException Exc)
			{
			Parameters.sqlException = Exc; 
			return(false);
			}
		catch(System.Exception Exc)
			{
			Parameters.otherException = Exc; 
			return(false);
			}
		}

	private bool RetrieveParameters(ref Parameters.spI_VtkDonationType Parameters, ref SqlCommand SqlCommand)
		{
		try
			{
			if(SqlCommand.Parameters["@RETURN_VALUE"].Value != System.DBNull.Value)
				Parameters.setRETURN_VALUE(SqlCommand.Parameters["@RETURN_VALUE"].Value);
			else
				Parameters.setRETURN_VALUE(null);

			if(SqlCommand.Parameters["@ID"].Value != System.DBNull.Value)
				Parameters._ID = SqlCommand.Parameters["@ID"].Value;
			else
				Parameters._ID = null;

			return(true);
			}
		catch(SqlException Exc)
			{
			Parameters.sqlException = Exc; 
			return(false);
			}
		catch(System.Exception Exc)
			{
			Parameters.otherException = Exc; 
			return(false);
			}
		}
#endregion

	/// <summary>
	/// Runs connection, parameter declaration, execution and retrieval in that order and stops at
	/// the first false. The finally block disposes the command, closes only a self-opened
	/// connection when no transaction is set, and resets errorSource to Err0_NoError only on full
	/// success. A non-SQL exception thrown here sets Err6_Other.
	/// </summary>
	public bool Execute(ref Parameters.spI_VtkDonationType Parameters)
	{
		SqlConnection SqlConn = null;
		SqlCommand SqlComm = null;
		bool IsSuccessful = false;

		try
			{
			Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
			IsSuccessful = InitializeConnection(ref Parameters, out SqlConn, out SqlComm);
			if(!IsSuccessful)return(false);

			Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
			IsSuccessful = DeclareParameters(ref Parameters, ref SqlComm);
			if(!IsSuccessful)return(false);

			Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
			SqlComm.ExecuteNonQuery();

			Parameters.errorSource = ErrorSourceEnum.Err5_ParametersRetrieval;
			IsSuccessful = RetrieveParameters(ref Parameters, ref SqlComm);
			}
		catch(SqlException Exc)
			{
			Parameters.sqlException = Exc;
			IsSuccessful = false;
			}
		catch(System.Exception Exc)
			{
			Parameters.otherException = Exc;
			IsSuccessful = false;
			Parameters.errorSource = ErrorSourceEnum.Err6_Other;
			}
		finally
			{
			if(SqlComm != null)SqlComm.Dispose();
			// A borrowed connection gives a null SqlConn and is never closed here. With a
			// transaction set, a self-opened connection also stays open.
			if((Parameters.SqlTransaction == null) && 
				(SqlConn != null) && 
				(SqlConn.State == ConnectionState.Open)) SqlConn.Close();
			if(IsSuccessful) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
	return(IsSuccessful);
	}
}//Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkDonationType
}//Welneria.Vtk.DataClasses.StoredProcedures
