/*
 * Carries the inputs, return value and error state for one call of the spI_VtkVolunteerHours
 * stored procedure between a caller and the code that runs it. The caller fills the
 * underscore-prefixed properties and may set a connection, transaction, connection string and
 * command timeout. errorSource, sqlException, otherException and setRETURN_VALUE are internal, so
 * only code in the same assembly writes the results that callers read through ErrorSource,
 * SqlException, OtherException and _RETURN_VALUE. Unlike the contact-information parameters, it
 * has no _Id property. Reset returns it to an empty state for reuse.
 */
using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
  [System.Serializable()]
  public class spI_VtkVolunteerHours : System.MarshalByRefObject, System.IDisposable, IErrorInformation
  {
    /// <summary>
    /// Starts at Err0_NoError; ErrorSource exposes it read-only and Reset puts it back.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    /// <summary>
    /// Stored for the code that runs the procedure; this class never opens, commits or closes the
    /// transaction or the connection below.
    /// </summary>
    private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
    private System.Data.SqlClient.SqlConnection sqlConnection = null;
    /// <summary>
    /// Default seconds for the command; the CommandTimeOut setter also falls back to 30.
    /// </summary>
    private int commandTimeOut = 30;
    internal System.Data.SqlClient.SqlException sqlException;
					internal System.Exception otherException;
					/// <summary>
					/// Optional; may be left null when a SqlConnection is supplied instead.
					/// </summary>
					private string connectionString;

					/// <summary>
					/// Returns the same name as StoredProcedure.
					/// </summary>
					public string StoredProcedureName
					{
						get { return "spI_VtkVolunteerHours"; }
					}

					public void Dispose()
					{
						Dispose(true);
						System.GC.SuppressFinalize(this);
					}

					/// <summary>
					/// With Disposing true it drops references only; sqlConnection, errorSource and
					/// commandTimeOut are left as they are, and no connection is closed.
					/// </summary>
					protected void Dispose(bool Disposing)
					{
						if (Disposing)
						{
							_InternalRETURN_VALUE = null;
							_InternalVolunteerFK = null;
							_InternalStationFK = null;
							_InternalOrganizationFK = null;
							_InternalScheduleFK = null;
							_InternalBenefitingServiceFK = null;
							_InternalDateWorked = null;
							_InternalHoursWorked = null;
							_InternalRecordStatus = null;
							_InternalVer = null;
							sqlException = null;
							otherException = null;
							connectionString = null;
							sqlTransaction = null;
						}
					}

					/// <summary>
					/// Passes false, so nothing is cleared here.
					/// </summary>
					protected void Finalize()
					{
						Dispose(false);
					}

					public string StoredProcedure
					{
						get { return "spI_VtkVolunteerHours"; }
					}

					public ErrorSourceEnum ErrorSource
					{
						get { return errorSource; }
					}
					/// <summary>
					/// Clears values and error state but keeps connection, transaction, connection
					/// string and timeout, so a second call can reuse them.
					/// </summary>
					public void Reset()
					{
						_InternalRETURN_VALUE = null;
						_InternalVolunteerFK = null;
						_InternalStationFK = null;
						_InternalOrganizationFK = null;
						_InternalScheduleFK = null;
						_InternalBenefitingServiceFK = null;
						_InternalDateWorked = null;
						_InternalHoursWorked = null;
						_InternalRecordStatus = null;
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
						// A non-positive value is replaced: setting 0 gives 30, setting 120 keeps
						// 120.
						set { commandTimeOut = value; if (commandTimeOut <= 0) commandTimeOut = 30; }
					}
					/// <summary>
					/// Each value is object so that null can stand for "not supplied", distinct
					/// from any real value.
					/// </summary>
					private object _InternalRETURN_VALUE;
					private object _InternalVolunteerFK;
					private object _InternalStationFK;
					private object _InternalOrganizationFK;
					private object _InternalScheduleFK;
					private object _InternalBenefitingServiceFK;
					private object _InternalDateWorked;
					private object _InternalHoursWorked;
					private object _InternalRecordStatus;
					private object _InternalVer;

					/// <summary>
					/// No public setter; only same-assembly code can store the return value through
					/// setRETURN_VALUE.
					/// </summary>
					public object _RETURN_VALUE
					{
						get { return _InternalRETURN_VALUE; }
					}

					internal void setRETURN_VALUE(object value)
					{
						_InternalRETURN_VALUE = value;
					}

					public object _VolunteerFK
					{
						get { return _InternalVolunteerFK; }
						set { _InternalVolunteerFK = value; }
					}

					public object _StationFK
					{
						get { return _InternalStationFK; }
						set { _InternalStationFK = value; }
					}

					public object _OrganizationFK
					{
						get { return _InternalOrganizationFK; }
						set { _InternalOrganizationFK = value; }
					}

					public object _ScheduleFK
					{
						get { return _InternalScheduleFK; }
						set { _InternalScheduleFK = value; }
					}

					public object _BenefitingServiceFK
					{
						get { return _InternalBenefitingServiceFK; }
						set { _InternalBenefitingServiceFK = value; }
					}

					public object _DateWorked
					{
						get { return _InternalDateWorked; }
						set { _InternalDateWorked = value; }
					}

					public object _HoursWorked
					{
						get { return _InternalHoursWorked; }
						set { _InternalHoursWorked = value; }
					}

					public object _RecordStatus
					{
						get { return _InternalRecordStatus; }
						set { _InternalRecordStatus = value; }
					}

					public object _Ver
					{
						get { return _InternalVer; }
						set { _InternalVer = value; }
					}
    public spI_VtkVolunteerHours()
    {
    }

  }

}
