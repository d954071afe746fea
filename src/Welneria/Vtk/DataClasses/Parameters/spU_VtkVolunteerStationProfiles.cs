/*
 * Holds the inputs and the outcome of one call to the stored procedure
 * spU_VtkVolunteerStationProfiles. A caller fills the object-typed properties and may supply a
 * connection string, or an open connection and transaction. It then passes the object to the
 * executor's Execute, which turns each value into a SqlParameter. Execute writes back the return
 * value, the stage it reached in errorSource, and any exception it caught. Reset clears values and
 * outcome between calls but keeps the connection settings.
 */
using System;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;
namespace Welneria.Vtk.DataClasses.Parameters
{
  [Serializable]
  public class spU_VtkVolunteerStationProfiles : MarshalByRefObject, IDisposable, IErrorInformation
  {
    // Generated Fields And Properties For Query:
    
    internal SqlException sqlException = null;
    /// <summary>
    /// The executor stores a caught SqlException in sqlException and any other exception in
    /// otherException. Both stay null after a successful call and are cleared by Reset.
    /// </summary>
    internal Exception    otherException = null;
    /// <summary>
    /// Consulted only when no SqlConnection is supplied. If it is null or empty, the executor falls
    /// back to its own string and then to the registry.
    /// </summary>
    private string _connectionString;
    
    
    private object _InternalRETURN_VALUE = null;
    
    /// <summary>
    /// Each value goes to the matching procedure parameter unchanged. A null is sent as
    /// DBNull.Value, so an unset field becomes SQL NULL rather than being left out.
    /// </summary>
    private object _InternalId  = null;
    private object _InternalStationFK  = null;
    private object _InternalVolunteerFK  = null;
    private object _InternalVolunteerContactInfoFK  = null;
    private object _InternalNextOfKinFK  = null;
    private object _InternalEntryDate  = null;
    private object _InternalYearsAtStation  = null;
    private object _InternalPriorYearsHoursServed  = null;
    private object _InternalCurrentYearHoursServed  = null;
    private object _InternalHoursLastAward  = null;
    private object _InternalDateLastAward  = null;
    private object _InternalAwardCodesFK  = null;
    private object _InternalTerminationDate  = null;
    private object _InternalIsTerminatedWithCause  = null;
    private object _InternalRemarks  = null;
    private object _InternalMethodOfTransportation  = null;
    private object _InternalEligibleForMeals  = null;
    private object _InternalVer  = null;
    private object _InternalConsiderNull  = null;
    
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only drops references to the values, exceptions, connection string and transaction. Nothing
    /// is closed or disposed here.
    /// </summary>
    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
        _InternalRETURN_VALUE = null;
        
        
        _InternalId = null;
        _InternalStationFK = null;
        _InternalVolunteerFK = null;
        _InternalVolunteerContactInfoFK = null;
        _InternalNextOfKinFK = null;
        _InternalEntryDate = null;
        _InternalYearsAtStation = null;
        _InternalPriorYearsHoursServed = null;
        _InternalCurrentYearHoursServed = null;
        _InternalHoursLastAward = null;
        _InternalDateLastAward = null;
        _InternalAwardCodesFK = null;
        _InternalTerminationDate = null;
        _InternalIsTerminatedWithCause = null;
        _InternalRemarks = null;
        _InternalMethodOfTransportation = null;
        _InternalEligibleForMeals = null;
        _InternalVer = null;
        _InternalConsiderNull = null;
        
        sqlException = null;
        otherException = null;
        _connectionString = null;
        sqlTransaction = null;
      }
    }
    
    /// <summary>
    /// Calls Dispose(false), which clears nothing because the Disposing branch is skipped.
    /// </summary>
    protected void Finalize()
    {
      Dispose(false);
    }

    #region IQueryParameters Members
    public string StoredProcedureName
    {
      get {return "spU_VtkVolunteerStationProfiles";}
    }
    public string StoredProcedure
    {
      get {return "spU_VtkVolunteerStationProfiles";}
    }
    public ErrorSourceEnum ErrorSource
    {
      get {return this.errorSource;}
    }
    #endregion

    /// <summary>
    /// Clears every input, the return value, the error stage and both exceptions. ConnectionString,
    /// SqlConnection, SqlTransaction and CommandTimeOut are kept, so the same object can be
    /// refilled and executed again on the same connection.
    /// </summary>
    public void Reset()
    {
      _InternalRETURN_VALUE = null;
      
      _InternalId = null;
      
      _InternalStationFK = null;
      
      _InternalVolunteerFK = null;
      
      _InternalVolunteerContactInfoFK = null;
      
      _InternalNextOfKinFK = null;
      
      _InternalEntryDate = null;
      
      _InternalYearsAtStation = null;
      
      _InternalPriorYearsHoursServed = null;
      
      _InternalCurrentYearHoursServed = null;
      
      _InternalHoursLastAward = null;
      
      _InternalDateLastAward = null;
      
      _InternalAwardCodesFK = null;
      
      _InternalTerminationDate = null;
      
      _InternalIsTerminatedWithCause = null;
      
      _InternalRemarks = null;
      
      _InternalMethodOfTransportation = null;
      
      _InternalEligibleForMeals = null;
      
      _InternalVer = null;
      
      _InternalConsiderNull = null;
      
      
      // Internal Care
      errorSource = ErrorSourceEnum.Err0_NoError;
      sqlException = null;
      otherException = null;  
    }

    #region IQueryParameters Additions
    /// <summary>
    /// The executor attaches this to its command. While it is set, the executor leaves even a
    /// connection it opened itself unclosed.
    /// </summary>
    public SqlTransaction SqlTransaction
    {
      get    {return sqlTransaction;}
      set    {sqlTransaction = value;}
    }

    private SqlTransaction sqlTransaction = null;

    /// <summary>
    /// When set, the executor builds its command on this connection, which must already be open.
    /// The caller stays responsible for closing it.
    /// </summary>
    public SqlConnection SqlConnection
    {
      get    {return sqlConnection;}
      set    {sqlConnection = value;}
    }

    private SqlConnection sqlConnection = null;
    
    public SqlException SqlException
    {
      get {return sqlException;}
    }

    public Exception OtherException
    {
      get {return otherException;}
    }

    public string ConnectionString
    {
      get {return _connectionString;}
      set {_connectionString = value;}
    }

    private int commandTimeOut = 30;
    /// <summary>
    /// Seconds handed to SqlCommand.CommandTimeout. Zero or a negative value falls back to 30,
    /// which keeps the unlimited wait that 0 means to SqlCommand out of reach. For example, setting
    /// 0 or -5 stores 30, while 60 stays 60.
    /// </summary>
    public int CommandTimeOut
    {
      set 
      {
        commandTimeOut = value;
        if (commandTimeOut <= 0) commandTimeOut = 30;
      }
      get {return commandTimeOut;}
    }

    /// <summary>
    /// The stage the executor last entered. Execute resets it to Err0_NoError only on success, so
    /// after a failure it names the step that failed.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    #endregion

    
    /// <summary>
    /// Read-only to callers. Only setRETURN_VALUE, called by the executor, changes it.
    /// </summary>
    public object _RETURN_VALUE
    {
      get {return _InternalRETURN_VALUE;}
    }

    internal void setRETURN_VALUE(object value)
    {
      _InternalRETURN_VALUE = value;
    }
    public object _Id
    {
      get {return _InternalId;}
      set {_InternalId = value;}
    }

    public object _StationFK
    {
      get {return _InternalStationFK;}
      set {_InternalStationFK = value;}
    }

    public object _VolunteerFK
    {
      get {return _InternalVolunteerFK;}
      set {_InternalVolunteerFK = value;}
    }

    public object _VolunteerContactInfoFK
    {
      get {return _InternalVolunteerContactInfoFK;}
      set {_InternalVolunteerContactInfoFK = value;}
    }

    public object _NextOfKinFK
    {
      get {return _InternalNextOfKinFK;}
      set {_InternalNextOfKinFK = value;}
    }

    public object _EntryDate
    {
      get {return _InternalEntryDate;}
      set {_InternalEntryDate = value;}
    }

    public object _YearsAtStation
    {
      get {return _InternalYearsAtStation;}
      set {_InternalYearsAtStation = value;}
    }

    public object _PriorYearsHoursServed
    {
      get {return _InternalPriorYearsHoursServed;}
      set {_InternalPriorYearsHoursServed = value;}
    }

    public object _CurrentYearHoursServed
    {
      get {return _InternalCurrentYearHoursServed;}
      set {_InternalCurrentYearHoursServed = value;}
    }

    public object _HoursLastAward
    {
      get {return _InternalHoursLastAward;}
      set {_InternalHoursLastAward = value;}
    }

    public object _DateLastAward
    {
      get {return _InternalDateLastAward;}
      set {_InternalDateLastAward = value;}
    }

    public object _AwardCodesFK
    {
      get {return _InternalAwardCodesFK;}
      set {_InternalAwardCodesFK = value;}
    }

    public object _TerminationDate
    {
      get {return _InternalTerminationDate;}
      set {_InternalTerminationDate = value;}
    }

    public object _IsTerminatedWithCause
    {
      get {return _InternalIsTerminatedWithCause;}
      set {_InternalIsTerminatedWithCause = value;}
    }

    public object _Remarks
    {
      get {return _InternalRemarks;}
      set {_InternalRemarks = value;}
    }

    public object _MethodOfTransportation
    {
      get {return _InternalMethodOfTransportation;}
      set {_InternalMethodOfTransportation = value;}
    }

    public object _EligibleForMeals
    {
      get {return _InternalEligibleForMeals;}
      set {_InternalEligibleForMeals = value;}
    }

    public object _Ver
    {
      get {return _InternalVer;}
      set {_InternalVer = value;}
    }

    public object _ConsiderNull
    {
      get {return _InternalConsiderNull;}
      set {_InternalConsiderNull = value;}
    }
  }
}
