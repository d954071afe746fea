namespace Welneria.Vtk.DataClasses.Parameters {
  using System;
  using System.Data.SqlClient;
  [Serializable] 
  public class spD_VtkOccasionalVolunteerMonthlies : MarshalByRefObject, IDisposable, IErrorInformation {
    internal SqlException sqlException;
    internal Exception otherException;
    private string connectionString;
	
    #region Private Variables
    private Object _InternalRETURN_VALUE;
    private Object _InternalId;
    private Object _InternalStationFK;
    private Object _InternalOrganizationFK;
    private Object _InternalServiceAssignmentFK;
    private Object _InternalVer;
    #endregion Private Variables
	
    /// <summary>
    /// Returns the same literal as StoredProcedure; keep the two in step when renaming.
    /// </summary>
    public string StoredProcedureName{
      get{return "spD_VtkOccasionalVolunteerMonthlies";}
    }
		
    public void Dispose(){
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only drops references. The transaction is not rolled back or disposed here, and
    /// sqlConnection keeps whatever was set.
    /// </summary>
    protected void Dispose(bool Disposing){
      if (Disposing){
        _InternalRETURN_VALUE = null;
        _InternalId = null;
        _InternalStationFK = null;
        _InternalOrganizationFK = null;
        _InternalServiceAssignmentFK = null;
        _InternalVer = null;
        sqlException = null;
        otherException = null;
        connectionString = null;
        sqlTransaction = null;
      }
    }

    protected void Finalize(){
      Dispose(false);
    }
    
    /// <summary>
    /// Returns the name of the Stored Procedure
    /// </summary>
    public string StoredProcedure {
      get{return "spD_VtkOccasionalVolunteerMonthlies";}
    }
  
    /// <summary>
    /// Returns the stored procedure error source
    /// </summary>
    public  ErrorSourceEnum ErrorSource{
      get{return errorSource;}
    }
  
    /// <summary>
    /// Resets all the parameters of the procedures with default values
    /// </summary>
    public void Reset(){
      _InternalRETURN_VALUE = null;
      _InternalId = null;
      _InternalStationFK = null;
      _InternalOrganizationFK = null;
      _InternalServiceAssignmentFK = null;
      _InternalVer = null;
      errorSource = ErrorSourceEnum.Err0_NoError;
      sqlException = null;
      otherException = null;
    }
	
    /// <summary>
    /// To specify the Transaction if SqlParameters used outside the main procedure
    /// </summary>
    public SqlTransaction SqlTransaction{
      get{return sqlTransaction;}
      set{sqlTransaction = value;}
    }
        
    /// <summary>
    /// To use an existing connection if SqlParameters used outside the main procedure
    /// </summary>
    public SqlConnection SqlConnection{
      get{return sqlConnection;}
      set{sqlConnection = value;}
    }
    
    /// <summary>
    /// Returns the current SqlException corresponding to the last
    /// statement that failed (SqlErrorSource = 4 or 5)
    /// </summary>
    public SqlException SqlException{
      get{return sqlException;}
    }
    
    /// <summary>
    /// Returns the current Exception corresponding to the last abnormal
    /// execution that failed (SqlErrorSource = 1 or 2 or 3 or 6)
    /// </summary>
    public Exception OtherException{
      get{return otherException;}
    }

    /// <summary>
    /// Returns or defines the connection string used to connect to the database
    /// </summary>
    public string ConnectionString{
      get{return connectionString;}
      set{connectionString = value;}
    }

    /// <summary>
    /// Returns or defines the connection timeout (default is 30)
    /// </summary>
    public int CommandTimeOut{
      get{return commandTimeOut;}
      // Zero or a negative value falls back to 30, e.g. setting -5 then reading returns 30.
      set{commandTimeOut = value; if (commandTimeOut <= 0) commandTimeOut = 30;}
    }

    #region Parameters
    
    /// <summary>
    /// Read-only to callers; only code in this assembly fills it, through setRETURN_VALUE.
    /// </summary>
    public Object _RETURN_VALUE{get{return _InternalRETURN_VALUE;}}
    internal void setRETURN_VALUE(Object value){ _InternalRETURN_VALUE = value; }

    public Object _Id  {
      get{return _InternalId;}
      set{_InternalId = value;}
    }

    public Object _StationFK  {
      get{return _InternalStationFK;}
      set{_InternalStationFK = value;}
    }

    public Object _OrganizationFK  {
      get{return _InternalOrganizationFK;}
      set{_InternalOrganizationFK = value;}
    }

    public Object _ServiceAssignmentFK  {
      get{return _InternalServiceAssignmentFK;}
      set{_InternalServiceAssignmentFK = value;}
    }

    public Object _Ver  {
      get{return _InternalVer;}
      set{_InternalVer = value;}
    }

    #endregion Parameters
    /// <summary>
    /// Starts at Err0_NoError and Reset restores it; Dispose leaves it unchanged.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    private SqlTransaction sqlTransaction = null;
    private SqlConnection sqlConnection = null;
    private int commandTimeOut = 30;
  } 
}
