/*
 * Holds the inputs and outputs for a call of spI_VtkBenefitingServices and is the object that the
 * Execute method in the StoredProcedures class of the same name fills, sends to the database and
 * updates afterwards. Each argument is an object-typed field behind a property; Execute sends a
 * null property as a database NULL and, after the call, writes the procedure's return value and
 * @Id back here. Execute also writes its current stage into errorSource and stores any caught
 * exception in sqlException or otherException, so after a false result those members say what
 * failed and where.
 */
namespace Welneria.Vtk.DataClasses.Parameters
{
  using System.Data.SqlClient;
  using System;
  
  
  /// <summary>
  /// Summary description for spI_VtkBenefitingServices.
  /// </summary>
  [Serializable()]
  public class spI_VtkBenefitingServices: MarshalByRefObject, IErrorInformation, IDisposable
  {
    
    #region Private declarations
    
    /// <summary>
    /// Internal so Execute can record each stage it enters; it reads Err0_NoError again only after
    /// a successful Execute or a Reset.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    
    /// <summary>
    /// Set whenever the executor catches a SqlException; Execute does not clear it first, so a
    /// value from an earlier failed call stays until Reset or Dispose.
    /// </summary>
    internal SqlException sqlException;
    
    internal Exception otherException;
    
    /// <summary>
    /// Assigned to the command by InitializeConnection; while it is non-null, Execute does not
    /// close a connection it opened itself.
    /// </summary>
    private SqlTransaction sqlTransaction = null;
    
    /// <summary>
    /// When set, InitializeConnection builds the command on this connection without opening it, so
    /// it must already be open, and Execute never closes it.
    /// </summary>
    private SqlConnection sqlConnection = null;
    
    /// <summary>
    /// Takes precedence over the executor's own connection string, but is ignored whenever
    /// SqlConnection is set.
    /// </summary>
    private string connectionString;
    
    private int commandTimeOut = 30;
    
    private object _InternalRETURN_VALUE;
    
    private object _InternalId;
    
    private object _InternalCode;
    
    private object _InternalServiceName;
    
    private object _InternalSubdivision;
    
    private object _InternalAbbreviation;
    
    private object _InternalScope;
    
    private object _InternalStationFK;
    
    private object _InternalVer;
    #endregion
    #region Stored procedure name
    public string StoredProcedureName
    {
      get
      {
        return "spI_VtkBenefitingServices";
      }
    }
    #endregion
    #region Dispose support
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Disposing true clears arguments, exceptions, connection string and transaction; errorSource
    /// and sqlConnection are left as they are.
    /// </summary>
    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
        this._InternalRETURN_VALUE = null;
        this._InternalId = null;
        this._InternalCode = null;
        this._InternalServiceName = null;
        this._InternalSubdivision = null;
        this._InternalAbbreviation = null;
        this._InternalScope = null;
        this._InternalStationFK = null;
        this._InternalVer = null;
        this.sqlException = null;
        this.otherException = null;
        this.connectionString = null;
        this.sqlTransaction = null;
      }
    }
    protected void Finalize()
    {
      this.Dispose(false);
    }
    #endregion
    #region IErrorInformation implementation
    public string StoredProcedure
    {
      get
      {
        return "spI_VtkBenefitingServices";
      }
    }
    public ErrorSourceEnum ErrorSource
    {
      get
      {
        return this.errorSource;
      }
    }
    /// <summary>
    /// Clears arguments and error state but keeps connection string, connection, transaction and
    /// timeout, ready for another Execute.
    /// </summary>
    public void Reset()
    {
      this._InternalRETURN_VALUE = null;
      this._InternalId = null;
      this._InternalCode = null;
      this._InternalServiceName = null;
      this._InternalSubdivision = null;
      this._InternalAbbreviation = null;
      this._InternalScope = null;
      this._InternalStationFK = null;
      this._InternalVer = null;
      this.errorSource = ErrorSourceEnum.Err0_NoError;
      this.sqlException = null;
      this.otherException = null;
    }
    #endregion
    #region SqlConnection/Transaction properties
    public SqlTransaction SqlTransaction
    {
      get
      {
        return this.sqlTransaction;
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
        return this.sqlConnection;
      }
      set
      {
        this.sqlConnection = value;
      }
    }
    #endregion
    #region Execution error information
    public SqlException SqlException
    {
      get
      {
        return this.sqlException;
      }
    }
    public Exception OtherException
    {
      get
      {
        return this.otherException;
      }
    }
    #endregion
    #region Input Parameters Properties
    public string ConnectionString
    {
      get
      {
        return this.connectionString;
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
        return this.commandTimeOut;
      }
      set
      {
        this.commandTimeOut = value;
        // Values of zero or less become 30; the stored value is copied directly into
        // SqlCommand.CommandTimeout by InitializeConnection.
        if ((this.commandTimeOut <= 0))
        {
          this.commandTimeOut = 30;
        }
      }
    }
    #endregion
    #region Return Value Parameter Property
    public object _RETURN_VALUE
    {
      get
      {
        return this._InternalRETURN_VALUE;
      }
    }
    /// <summary>
    /// Called by RetrieveParameters with the procedure's return value, or with null when it came
    /// back as NULL.
    /// </summary>
    internal void setRETURN_VALUE(object value)
    {
      this._InternalRETURN_VALUE = value;
    }
    #endregion
    #region Input/Output Parameters Properties
    #region _Id
    public object _Id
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
    #endregion
    #region _Code
    public object _Code
    {
      get
      {
        return this._InternalCode;
      }
      set
      {
        this._InternalCode = value;
      }
    }
    #endregion
    #region _ServiceName
    public object _ServiceName
    {
      get
      {
        return this._InternalServiceName;
      }
      set
      {
        this._InternalServiceName = value;
      }
    }
    #endregion
    #region _Subdivision
    public object _Subdivision
    {
      get
      {
        return this._InternalSubdivision;
      }
      set
      {
        this._InternalSubdivision = value;
      }
    }
    #endregion
    #region _Abbreviation
    public object _Abbreviation
    {
      get
      {
        return this._InternalAbbreviation;
      }
      set
      {
        this._InternalAbbreviation = value;
      }
    }
    #endregion
    #region _Scope
    public object _Scope
    {
      get
      {
        return this._InternalScope;
      }
      set
      {
        this._InternalScope = value;
      }
    }
    #endregion
    #region _StationFK
    public object _StationFK
    {
      get
      {
        return this._InternalStationFK;
      }
      set
      {
        this._InternalStationFK = value;
      }
    }
    #endregion
    #region _Ver
    public object _Ver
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
    #endregion
  }
}
