/*
 * Holds the inputs, outputs and run settings for one call of the spI_VtkDonGenPostFund stored
 * procedure. Each value (ID, institution key, general post fund) is an untyped object, and null
 * stands for no value. The object also carries the connection string, connection, transaction and
 * timeout to use, and the error state of the last run, which code in the same assembly writes
 * through the internal fields. Reset clears the values and errors but keeps the connection
 * settings, so one instance can serve repeated calls.
 */
#define MSDOTNET2

using System;


using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
[Serializable()]
public class spI_VtkDonGenPostFund: MarshalByRefObject, IDisposable, IErrorInformation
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
	private object _InternalInstitutionFK = null;
	private object _InternalGeneralPostFund = null;

	public string StoredProcedureName
		{
		get { return "spI_VtkDonGenPostFund"; }
		}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// This only drops references. It neither closes nor disposes the connection or the
	/// transaction, so the caller still owns and must end both.
	/// </summary>
	protected void Dispose(Boolean Disposing)
	{
		if(Disposing==true)
		{
			_InternalRETURN_VALUE = null;
			_InternalID = null;
			_InternalInstitutionFK = null;
			_InternalGeneralPostFund = null;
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
			return "spI_VtkDonGenPostFund";
			}
		}

	public ErrorSourceEnum ErrorSource
		{
		get
			{
			return errorSource;
			}
		}

    public void Reset()
        {   
	    _InternalRETURN_VALUE = null;
	    _InternalID = null;
	    _InternalInstitutionFK = null;
	    _InternalGeneralPostFund = null;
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
			// A value of zero or below is replaced by the 30-second default: 0 becomes 30, -5
			// becomes 30, and 45 stays 45. Zero can therefore not be used to mean no time limit.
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
	/// This is internal, so only code in this assembly records the procedure's return code. Outside
	/// callers see it through the read-only _RETURN_VALUE.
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

	public object _InstitutionFK
		{
		get
			{
			return(this._InternalInstitutionFK);
			}
		set
			{
			this._InternalInstitutionFK = value;
			}
		}

	public object _GeneralPostFund
		{
		get
			{
			return(this._InternalGeneralPostFund);
			}
		set
			{
			this._InternalGeneralPostFund = value;
			}
		}
}//Welneria.Vtk.DataClasses.Parameters.spI_VtkDonGenPostFund
}//Welneria.Vtk.DataClasses.Parameters
