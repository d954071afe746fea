/*
 * Runs the spI_VtkDonation stored procedure, which takes the fields of one donation and hands back
 * an ID and a return code. The Parameters class holds the values, the connection settings and the
 * error state. The StoredProcedures class reads that object, builds a SqlCommand, runs it and
 * writes the results back into the same object. Execute drives four stages in a fixed order: get a
 * connection, declare parameters, run the query, read outputs. It marks each stage in errorSource
 * before starting it, so after a false result ErrorSource names the failing stage and SqlException
 * or OtherException holds the cause.
 */
#define MSDOTNET2

using System;


using System.Data;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
[Serializable()]
public class spI_VtkDonation: MarshalByRefObject, IDisposable, IErrorInformation
{
	/// <summary>
	/// These error fields are internal so the StoredProcedures.spI_VtkDonation class can record
	/// failures. Callers see them only through read-only properties, and they stay set until Reset
	/// or Dispose clears them.
	/// </summary>
	internal SqlException sqlException = null;
	internal Exception otherException = null;
	internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
	private string connectionString = null;
	private SqlTransaction sqlTransaction = null;
	private SqlConnection sqlConnection = null;
	private int commandTimeOut = 30;
	/// <summary>
	/// Each value field feeds the parameter of the same name. A null field is never left out of the
	/// call; it is sent as DBNull.
	/// </summary>
	private object _InternalRETURN_VALUE = null;
	private object _InternalID = null;
	private object _InternalDonationTypeFK = null;
	private object _InternalDonorFK = null;
	private object _InternalInstitutionFK = null;
	private object _InternalIsMonetary = null;
	private object _InternalCheckNumber = null;
	private object _InternalCheckDate = null;
	private object _InternalDonationDate = null;
	private object _InternalAcknowledgementDate = null;
	private object _InternalDonationReferenceFK = null;
	private object _InternalDonationDescription = null;
	private object _InternalGeneralPostFund = null;
	private object _InternalFieldServiceReceipt = null;
	private object _InternalDesignation = null;
	private object _InternalPost_Unit_Chapter = null;
	private object _InternalInMemoryOf = null;
	private object _InternalSalutation = null;
	private object _InternalVer = null;
	private object _InternalCC1 = null;
	private object _InternalCC2 = null;
	private object _InternalCC3 = null;
	private object _InternalCC4 = null;
	private object _InternalCC5 = null;
	private object _InternalFamilyContact = null;

	public string StoredProcedureName
		{
		get { return "spI_VtkDonation"; }
		}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only references are dropped here. Neither the connection nor the transaction is closed or
	/// disposed, so the caller stays responsible for ending them.
	/// </summary>
	protected void Dispose(Boolean Disposing)
	{
		if(Disposing==true)
		{
			_InternalRETURN_VALUE = null;
			_InternalID = null;
			_InternalDonationTypeFK = null;
			_InternalDonorFK = null;
			_InternalInstitutionFK = null;
			_InternalIsMonetary = null;
			_InternalCheckNumber = null;
			_InternalCheckDate = null;
			_InternalDonationDate = null;
			_InternalAcknowledgementDate = null;
			_InternalDonationReferenceFK = null;
			_InternalDonationDescription = null;
			_InternalGeneralPostFund = null;
			_InternalFieldServiceReceipt = null;
			_InternalDesignation = null;
			_InternalPost_Unit_Chapter = null;
			_InternalInMemoryOf = null;
			_InternalSalutation = null;
			_InternalVer = null;
			_InternalCC1 = null;
			_InternalCC2 = null;
			_InternalCC3 = null;
			_InternalCC4 = null;
			_InternalCC5 = null;
			_InternalFamilyContact = null;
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
			return "spI_VtkDonation";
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
    /// Every value and the error state are cleared, but the connection string, connection,
    /// transaction and timeout are kept, so the instance can be refilled and executed again.
    /// Execute itself does not clear exceptions from an earlier run, so Reset is the way to start
    /// from a clean error state.
    /// </summary>
    public void Reset()
        {   
	    _InternalRETURN_VALUE = null;
	    _InternalID = null;
	    _InternalDonationTypeFK = null;
	    _InternalDonorFK = null;
	    _InternalInstitutionFK = null;
	    _InternalIsMonetary = null;
	    _InternalCheckNumber = null;
	    _InternalCheckDate = null;
	    _InternalDonationDate = null;
	    _InternalAcknowledgementDate = null;
	    _InternalDonationReferenceFK = null;
	    _InternalDonationDescription = null;
	    _InternalGeneralPostFund = null;
	    _InternalFieldServiceReceipt = null;
	    _InternalDesignation = null;
	    _InternalPost_Unit_Chapter = null;
	    _InternalInMemoryOf = null;
	    _InternalSalutation = null;
	    _InternalVer = null;
	    _InternalCC1 = null;
	    _InternalCC2 = null;
	    _InternalCC3 = null;
	    _InternalCC4 = null;
	    _InternalCC5 = null;
	    _InternalFamilyContact = null;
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
			// Values of zero or below fall back to 30 seconds: 0 becomes 30, -1 becomes 30, and
			// 120 stays 120. The command therefore always gets a positive timeout and never runs
			// without a limit.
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
	/// This is internal so that RetrieveParameters, in the same assembly, can store the return
	/// code, while outside code can only read _RETURN_VALUE.
	/// </summary>
	internal void setRETURN_VALUE(object value)
		{
		_InternalRETURN_VALUE = value;
		}

	/// <summary>
	/// _ID is both sent and received. After a run, RetrieveParameters overwrites it with the
	/// procedure's output, or with null when that output is DBNull.
	/// </summary>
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

	public object _DonationTypeFK
		{
		get
			{
			return(this._InternalDonationTypeFK);
			}
		set
			{
			this._InternalDonationTypeFK = value;
			}
		}

	public object _DonorFK
		{
		get
			{
			return(this._InternalDonorFK);
			}
		set
			{
			this._InternalDonorFK = value;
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

	public object _IsMonetary
		{
		get
			{
			return(this._InternalIsMonetary);
			}
		set
			{
			this._InternalIsMonetary = value;
			}
		}

	public object _CheckNumber
		{
		get
			{
			return(this._InternalCheckNumber);
			}
		set
			{
			this._InternalCheckNumber = value;
			}
		}

	public object _CheckDate
		{
		get
			{
			return(this._InternalCheckDate);
			}
		set
			{
			this._InternalCheckDate = value;
			}
		}

	public object _DonationDate
		{
		get
			{
			return(this._InternalDonationDate);
			}
		set
			{
			this._InternalDonationDate = value;
			}
		}

	public object _AcknowledgementDate
		{
		get
			{
			return(this._InternalAcknowledgementDate);
			}
		set
			{
			this._InternalAcknowledgementDate = value;
			}
		}

	public object _DonationReferenceFK
		{
		get
			{
			return(this._InternalDonationReferenceFK);
			}
		set
			{
			this._InternalDonationReferenceFK = value;
			}
		}

	public object _DonationDescription
		{
		get
			{
			return(this._InternalDonationDescription);
			}
		set
			{
			this._InternalDonationDescription = value;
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

	public object _FieldServiceReceipt
		{
		get
			{
			return(this._InternalFieldServiceReceipt);
			}
		set
			{
			this._InternalFieldServiceReceipt = value;
			}
		}

	public object _Designation
		{
		get
			{
			return(this._InternalDesignation);
			}
		set
			{
			this._InternalDesignation = value;
			}
		}

	public object _Post_Unit_Chapter
		{
		get
			{
			return(this._InternalPost_Unit_Chapter);
			}
		set
			{
			this._InternalPost_Unit_Chapter = value;
			}
		}

	public object _InMemoryOf
		{
		get
			{
			return(this._InternalInMemoryOf);
			}
		set
			{
			this._InternalInMemoryOf = value;
			}
		}

	public object _Salutation
		{
		get
			{
			return(this._InternalSalutation);
			}
		set
			{
			this._InternalSalutation = value;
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

	public object _CC1
		{
		get
			{
			return(this._InternalCC1);
			}
		set
			{
			this._InternalCC1 = value;
			}
		}

	public object _CC2
		{
		get
			{
			return(this._InternalCC2);
			}
		set
			{
			this._InternalCC2 = value;
			}
		}

	public object _CC3
		{
		get
			{
			return(this._InternalCC3);
			}
		set
			{
			this._InternalCC3 = value;
			}
		}

	public object _CC4
		{
		get
			{
			return(this._InternalCC4);
			}
		set
			{
			this._InternalCC4 = value;
			}
		}

	public object _CC5
		{
		get
			{
			return(this._InternalCC5);
			}
		set
			{
			this._InternalCC5 = value;
			}
		}

	public object _FamilyContact
		{
		get
			{
			return(this._InternalFamilyContact);
			}
		set
			{
			this._InternalFamilyContact = value;
			}
		}
}//Welneria.Vtk.DataClasses.Parameters.spI_VtkDonation
}//Welneria.Vtk.DataClasses.Parameters

namespace Welneria.Vtk.DataClasses.StoredProcedures
{
using Parameters = Welneria.Vtk.DataClasses.Parameters;

/// <summary>
/// Every call to Execute builds and disposes its own command. A connection is closed here only when
/// this class opened it itself.
/// </summary>
[Serializable()]
public class spI_VtkDonation: IDisposable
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
	/// This is the fallback connection string. While it is empty, InitializeConnection asks
	/// Information.GetConnectionStringFromRegistry instead.
	/// </summary>
	private string ConnectionString = "";

	/// <summary>
	/// The connection is chosen in this order: the caller's SqlConnection if one is set, else
	/// Parameters.ConnectionString, else this class's ConnectionString, else the registry value.
	/// When the method opens its own connection it hands it back through the out parameter so
	/// Execute can close it. With a borrowed connection the out value is null, which keeps Execute
	/// from closing a connection it does not own.
	/// </summary>
	private bool InitializeConnection(ref Parameters.spI_VtkDonation Parameters, out SqlConnection SqlConnection, out SqlCommand SqlCommand)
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
						
				// An empty string throws here. The general catch below stores the exception in
				// otherException and returns false, and errorSource is still
				// Err1_ConnectionInitialization at that point.
				if(ConnStr == "") throw new System.ArgumentException("The connection string cannot be empty.", "ConnectionString");
				// This is set before Open so that a server or network failure while opening is
				// reported as Err3_ConnectionOpening rather than as the initialization stage.
				Parameters.errorSource = ErrorSourceEnum.Err3_ConnectionOpening;
				SqlConnection = new SqlConnection(ConnStr);
				SqlConnection.Open();
				SqlCommand = SqlConnection.CreateCommand();
				}
			else
				{
				SqlConnection = null;
				SqlCommand = Parameters.SqlConnection.CreateCommand();
				}
			// Both paths apply these settings. A null transaction leaves the command outside any
			// transaction. A set transaction must belong to the connection the command runs on, or
			// SqlClient rejects the command.
			SqlCommand.Transaction = Parameters.SqlTransaction;
			SqlCommand.CommandTimeout = Parameters.CommandTimeOut;
			SqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
			SqlCommand.CommandText = "spI_VtkDonation";
			return(true);
			}
		catch(SqlException Exc)
			{
			// Out parameters must be assigned on every path. Nulls here tell Execute's finally
			// block there is no command to dispose and no connection to close.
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

	private bool DeclareParameters(ref Parameters.spI_VtkDonation Parameters, ref SqlCommand SqlCommand)
		{
		try
			{
			SqlParameter Parameter;

			// The return code has no input. It is declared so that SqlClient fills it after the
			// run and RetrieveParameters can read it.
			Parameter = new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4);
			Parameter.Direction = ParameterDirection.ReturnValue;
			Parameter.IsNullable = true;
			Parameter.Value = System.DBNull.Value;
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@ID", SqlDbType.Int, 4);
			Parameter.SourceColumn = "ID";
			// The direction is InputOutput, so _ID is sent in, and after ExecuteNonQuery this
			// parameter holds whatever the procedure assigned to @ID.
			Parameter.Direction = ParameterDirection.InputOutput;
			if(Parameters._ID != null)
				Parameter.Value = Parameters._ID;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@DonationTypeFK", SqlDbType.Int, 4);
			Parameter.SourceColumn = "DonationTypeFK";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._DonationTypeFK != null)
				Parameter.Value = Parameters._DonationTypeFK;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@DonorFK", SqlDbType.Int, 4);
			Parameter.SourceColumn = "DonorFK";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._DonorFK != null)
				Parameter.Value = Parameters._DonorFK;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@InstitutionFK", SqlDbType.Int, 4);
			Parameter.SourceColumn = "InstitutionFK";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._InstitutionFK != null)
				Parameter.Value = Parameters._InstitutionFK;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			// A bit parameter: a bool in _IsMonetary is sent as 1 or 0.
			Parameter = new SqlParameter("@IsMonetary", SqlDbType.Bit, 1);
			Parameter.SourceColumn = "IsMonetary";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._IsMonetary != null)
				Parameter.Value = Parameters._IsMonetary;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			// The size caps variable-length text, so at most 12 characters of _CheckNumber are
			// sent. The same applies to the other NVarChar sizes below: 250, 4000, 12, 50 and 25
			// characters.
			Parameter = new SqlParameter("@CheckNumber", SqlDbType.NVarChar, 12);
			Parameter.SourceColumn = "CheckNumber";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CheckNumber != null)
				Parameter.Value = Parameters._CheckNumber;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			// Size is ignored for fixed-length types such as DateTime and Int, so the 16 and 4
			// given in these declarations do not limit the value.
			Parameter = new SqlParameter("@CheckDate", SqlDbType.DateTime, 16);
			Parameter.SourceColumn = "CheckDate";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CheckDate != null)
				Parameter.Value = Parameters._CheckDate;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@DonationDate", SqlDbType.DateTime, 16);
			Parameter.SourceColumn = "DonationDate";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._DonationDate != null)
				Parameter.Value = Parameters._DonationDate;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@AcknowledgementDate", SqlDbType.DateTime, 16);
			Parameter.SourceColumn = "AcknowledgementDate";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._AcknowledgementDate != null)
				Parameter.Value = Parameters._AcknowledgementDate;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@DonationReferenceFK", SqlDbType.Int, 4);
			Parameter.SourceColumn = "DonationReferenceFK";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._DonationReferenceFK != null)
				Parameter.Value = Parameters._DonationReferenceFK;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@DonationDescription", SqlDbType.NVarChar, 250);
			Parameter.SourceColumn = "DonationDescription";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._DonationDescription != null)
				Parameter.Value = Parameters._DonationDescription;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@GeneralPostFund", SqlDbType.NVarChar, 4000);
			Parameter.SourceColumn = "GeneralPostFund";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._GeneralPostFund != null)
				Parameter.Value = Parameters._GeneralPostFund;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@FieldServiceReceipt", SqlDbType.NVarChar, 12);
			Parameter.SourceColumn = "FieldServiceReceipt";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._FieldServiceReceipt != null)
				Parameter.Value = Parameters._FieldServiceReceipt;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@Designation", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "Designation";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._Designation != null)
				Parameter.Value = Parameters._Designation;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@Post_Unit_Chapter", SqlDbType.NVarChar, 25);
			Parameter.SourceColumn = "Post_Unit_Chapter";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._Post_Unit_Chapter != null)
				Parameter.Value = Parameters._Post_Unit_Chapter;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@InMemoryOf", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "InMemoryOf";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._InMemoryOf != null)
				Parameter.Value = Parameters._InMemoryOf;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@Salutation", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "Salutation";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._Salutation != null)
				Parameter.Value = Parameters._Salutation;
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

			Parameter = new SqlParameter("@CC1", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "CC1";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CC1 != null)
				Parameter.Value = Parameters._CC1;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@CC2", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "CC2";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CC2 != null)
				Parameter.Value = Parameters._CC2;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@CC3", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "CC3";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CC3 != null)
				Parameter.Value = Parameters._CC3;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@CC4", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "CC4";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CC4 != null)
				Parameter.Value = Parameters._CC4;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@CC5", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "CC5";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._CC5 != null)
				Parameter.Value = Parameters._CC5;
			else
				{
				Parameter.IsNullable = true;
				Parameter.Value = System.DBNull.Value;
				}
			SqlCommand.Parameters.Add(Parameter);

			Parameter = new SqlParameter("@FamilyContact", SqlDbType.NVarChar, 50);
			Parameter.SourceColumn = "FamilyContact";
			Parameter.Direction = ParameterDirection.Input;
			if(Parameters._FamilyContact != null)
				Parameter.Value = Parameters._FamilyContact;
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
			// Failures are stored, not thrown. Execute sees false and returns it with errorSource
			// left at Err2_ParametersSetting.
			Parameters.sqlException = Exc; 
			return(false);
			}
		catch(System.Exception Exc)
			{
			Parameters.otherException = Exc; 
			return(false);
			}
		}

	private bool RetrieveParameters(ref Parameters.spI_VtkDonation Parameters, ref SqlCommand SqlCommand)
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
	/// Runs the four stages in order and stops at the first false. An early return still passes
	/// through finally, which disposes the command, closes a self-opened connection and leaves
	/// errorSource at the failed stage. A SqlException thrown while the query runs keeps
	/// Err4_QueryExecution, while any other exception sets Err6_Other. Only a run in which every
	/// stage succeeds resets errorSource to Err0_NoError.
	/// </summary>
	public bool Execute(ref Parameters.spI_VtkDonation Parameters)
	{
		SqlConnection SqlConn = null;
		SqlCommand SqlComm = null;
		bool IsSuccessful = false;

		try
			{
			// Each stage marker is set before its step runs, so a failure inside that step leaves
			// this value as the reported stage.
			Parameters.errorSource = ErrorSourceEnum.Err1_ConnectionInitialization;
			IsSuccessful = InitializeConnection(ref Parameters, out SqlConn, out SqlComm);
			if(!IsSuccessful)return(false);

			Parameters.errorSource = ErrorSourceEnum.Err2_ParametersSetting;
			IsSuccessful = DeclareParameters(ref Parameters, ref SqlComm);
			if(!IsSuccessful)return(false);

			Parameters.errorSource = ErrorSourceEnum.Err4_QueryExecution;
			// Return and output values are available only after this call returns. Any rows the
			// procedure selects are not read.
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
			// SqlConn is null when the caller supplied the connection, so a borrowed connection is
			// never closed here. A self-opened connection is closed only while it is still open
			// and no transaction is set on Parameters.
			if((Parameters.SqlTransaction == null) && 
				(SqlConn != null) && 
				(SqlConn.State == ConnectionState.Open)) SqlConn.Close();
			if(IsSuccessful) Parameters.errorSource = ErrorSourceEnum.Err0_NoError;
			}
	return(IsSuccessful);
	}
}//Welneria.Vtk.DataClasses.StoredProcedures.spI_VtkDonation
}//Welneria.Vtk.DataClasses.StoredProcedures
