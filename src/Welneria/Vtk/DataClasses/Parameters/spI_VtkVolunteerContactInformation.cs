/*
 * Holds the inputs, outputs and error state for one call of the spI_VtkVolunteerContactInformation
 * stored procedure. A caller fills the underscore-prefixed properties and may supply a connection,
 * transaction, connection string and timeout, then passes the object by reference to
 * StoredProcedures.spI_VtkVolunteerContactInformation.Execute. That executor writes errorSource,
 * sqlException and otherException directly through their internal access. It also stores the
 * procedure's return value and the output @Id back here. Reset empties values and errors so the
 * same object can be filled and executed again.
 */
using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
  [System.Serializable()]
  public class spI_VtkVolunteerContactInformation : System.MarshalByRefObject, System.IDisposable, IErrorInformation
  {
    /// <summary>
    /// Execute sets this before each step. After a failed call it names the step that was running,
    /// and it returns to Err0_NoError only when every step succeeded.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    /// <summary>
    /// When set, the executor attaches it to its command and does not close a connection it opened
    /// itself, so the caller can continue and commit.
    /// </summary>
    private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
    /// <summary>
    /// When non-null, the executor builds its command on this connection instead of opening one,
    /// and does not close it; the caller keeps ownership.
    /// </summary>
    private System.Data.SqlClient.SqlConnection sqlConnection = null;
    /// <summary>
    /// Seconds given to SqlCommand.CommandTimeout; 30 is also what the setter falls back to.
    /// </summary>
    private int commandTimeOut = 30;
    /// <summary>
    /// Holds the SQL error behind the last false result from Execute; Reset clears it.
    /// </summary>
    internal System.Data.SqlClient.SqlException sqlException;
					internal System.Exception otherException;
					/// <summary>
					/// Consulted only when SqlConnection is null; a null or empty value makes the
					/// executor fall back to its own string and then to
					/// Information.GetConnectionStringFromRegistry.
					/// </summary>
					private string connectionString;

					/// <summary>
					/// Returns the same name as StoredProcedure.
					/// </summary>
					public string StoredProcedureName
					{
						get { return "spI_VtkVolunteerContactInformation"; }
					}

					public void Dispose()
					{
						Dispose(true);
						System.GC.SuppressFinalize(this);
					}

					/// <summary>
					/// With Disposing true it only drops references to values, errors, connection
					/// string and transaction; nothing is closed, and sqlConnection, errorSource
					/// and commandTimeOut keep their values.
					/// </summary>
					protected void Dispose(bool Disposing)
					{
						if (Disposing)
						{
							_InternalRETURN_VALUE = null;
							_InternalId = null;
							_InternalVolunteerFK = null;
							_InternalStreetAddress1 = null;
							_InternalStreetAddress2 = null;
							_InternalCity = null;
							_InternalStateFK = null;
							_InternalZipCode = null;
							_InternalTelephone = null;
							_InternalAlternateTelephone = null;
							_InternalAlternateTelephone2 = null;
							_InternalEMailAddress = null;
							_InternalVer = null;
							sqlException = null;
							otherException = null;
							connectionString = null;
							sqlTransaction = null;
						}
					}

					/// <summary>
					/// Passes false, so nothing is cleared on this path.
					/// </summary>
					protected void Finalize()
					{
						Dispose(false);
					}

					public string StoredProcedure
					{
						get { return "spI_VtkVolunteerContactInformation"; }
					}

					public ErrorSourceEnum ErrorSource
					{
						get { return errorSource; }
					}
					/// <summary>
					/// Connection, transaction, connection string and timeout survive, so the
					/// object can be refilled and run again inside the same transaction.
					/// </summary>
					public void Reset()
					{
						_InternalRETURN_VALUE = null;
						_InternalId = null;
						_InternalVolunteerFK = null;
						_InternalStreetAddress1 = null;
						_InternalStreetAddress2 = null;
						_InternalCity = null;
						_InternalStateFK = null;
						_InternalZipCode = null;
						_InternalTelephone = null;
						_InternalAlternateTelephone = null;
						_InternalAlternateTelephone2 = null;
						_InternalEMailAddress = null;
						_InternalVer = null;
						errorSource = ErrorSourceEnum.Err0_NoError;
						sqlException = null;
						otherException = null;
					}

					public System.Data.SqlClient.SqlTransaction SqlTransaction
					{
						get { return sqlTransaction; }
						set { sqlTransaction = value; }
					}

					public System.Data.SqlClient.SqlConnection SqlConnection
					{
						get { return sqlConnection; }
						set { sqlConnection = value; }
					}

					public System.Data.SqlClient.SqlException SqlException
					{
						get { return sqlException; }
					}

					public System.Exception OtherException
					{
						get { return otherException; }
					}

					public string ConnectionString
					{
						get { return connectionString; }
						set { connectionString = value; }
					}

					public int CommandTimeOut
					{
						get { return commandTimeOut; }
						// Values at or below zero become 30: setting 0 or -5 gives 30, setting 45
						// keeps 45.
						set { commandTimeOut = value; if (commandTimeOut <= 0) commandTimeOut = 30; }
					}
					/// <summary>
					/// Typed object so null can mean "not set"; the executor sends a null value as
					/// DBNull.
					/// </summary>
					private object _InternalRETURN_VALUE;
					private object _InternalId;
					private object _InternalVolunteerFK;
					private object _InternalStreetAddress1;
					private object _InternalStreetAddress2;
					private object _InternalCity;
					private object _InternalStateFK;
					private object _InternalZipCode;
					private object _InternalTelephone;
					private object _InternalAlternateTelephone;
					private object _InternalAlternateTelephone2;
					private object _InternalEMailAddress;
					private object _InternalVer;

					/// <summary>
					/// Read-only here; the executor stores the procedure's integer return value
					/// through setRETURN_VALUE, or null when it came back as DBNull.
					/// </summary>
					public object _RETURN_VALUE
					{
						get { return _InternalRETURN_VALUE; }
					}

					internal void setRETURN_VALUE(object value)
					{
						_InternalRETURN_VALUE = value;
					}

					public object _Id
					{
						get { return _InternalId; }
						set { _InternalId = value; }
					}

					public object _VolunteerFK
					{
						get { return _InternalVolunteerFK; }
						set { _InternalVolunteerFK = value; }
					}

					public object _StreetAddress1
					{
						get { return _InternalStreetAddress1; }
						set { _InternalStreetAddress1 = value; }
					}

					public object _StreetAddress2
					{
						get { return _InternalStreetAddress2; }
						set { _InternalStreetAddress2 = value; }
					}

					public object _City
					{
						get { return _InternalCity; }
						set { _InternalCity = value; }
					}

					public object _StateFK
					{
						get { return _InternalStateFK; }
						set { _InternalStateFK = value; }
					}

					public object _ZipCode
					{
						get { return _InternalZipCode; }
						set { _InternalZipCode = value; }
					}

					public object _Telephone
					{
						get { return _InternalTelephone; }
						set { _InternalTelephone = value; }
					}

					public object _AlternateTelephone
					{
						get { return _InternalAlternateTelephone; }
						set { _InternalAlternateTelephone = value; }
					}

					public object _AlternateTelephone2
					{
						get { return _InternalAlternateTelephone2; }
						set { _InternalAlternateTelephone2 = value; }
					}

					public object _EMailAddress
					{
						get { return _InternalEMailAddress; }
						set { _InternalEMailAddress = value; }
					}

					public object _Ver
					{
						get { return _InternalVer; }
						set { _InternalVer = value; }
					}
    public spI_VtkVolunteerContactInformation()
    {
    }

  }

}
