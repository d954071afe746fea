namespace Welneria.Vtk.DataClasses.Parameters
{
  using System;
  using System.Data.SqlClient;
  using Welneria.Vtk.Kernel;

  /// <summary>
  /// Parameter holder for one stored procedure call. It only stores values, connection settings and
  /// error state, and runs nothing itself. Because it derives from MarshalByRefObject, remoting
  /// hands out a reference to this instance rather than a copy.
  /// </summary>
  [Serializable]
  public class spI_VtkVoluntaryPrograms : System.MarshalByRefObject, System.IDisposable, IErrorInformation
  {

    public string StoredProcedureName
    {
      // Must stay equal to the literal in StoredProcedure below, since the two are separate copies
      // of the same name.
      get{ return "spI_VtkVoluntaryPrograms"; }
    }

    #region Disposers and their helpers
    /// <summary>
    /// IDisposable.Dispose: public entry-point used by implementors of the interface. Implentation dictated by the IDisposable interface spec.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // GC shouldn't finalize as we've already released unmanaged resources.
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Private Dispose: disposes of unmanaged resources ONLY IF "Disposing" is true (rather than being invoked by GC).
    /// </summary>
    /// <param name="Disposing">Has the method been by GC, or explicitly be caller?</param>
    protected void Dispose(bool Disposing)
    {
      // With Disposing false nothing is cleared, so the Finalize path leaves every field as it is.
      if (Disposing)
      {
        _InternalRETURN_VALUE = null;
        _InternalId = null;
        _InternalCode = null;
        _InternalProgramName = null;
        _InternalScope = null;
        _InternalInstitutionFK = null;
        _InternalVer = null;

        // Release remaining references (attempt to lettuce aggressive GC) for Exception, Strings and SqlParameters members
        sqlException = null;
        otherException = null;
        connectionString = null;
        // Only the references are dropped. The transaction is not committed, rolled back or
        // disposed, and sqlConnection is left set, so whoever opened them stays responsible for
        // closing them.
        sqlTransaction = null;

      }
    }

    /// <summary>
    /// Because we've no unmanaged resources, this method will never get called. However - we've used the most lax fallback setting here to do a final clean-up in case we DO have them.
    /// </summary>
    protected void Finalize()
    {
      Dispose(false); // Execute Dispose BUT ONLY DISPOSE OF UNMANAGED resources
    }
    #endregion

    #region Instance Methods
    public string StoredProcedure{ get { return "spI_VtkVoluntaryPrograms"; }}
    public ErrorSourceEnum ErrorSource{get{return this.errorSource;}}

    /// <summary>
    /// Invoke this method to reset the status of the parameters object.
    /// </summary>
    public void Reset()
    {
      // Reset clears the parameter values and error state but keeps SqlConnection, SqlTransaction,
      // ConnectionString and CommandTimeOut, so the same object can be reused for another call on
      // the same connection.
      this._InternalRETURN_VALUE = null;
      this._InternalId = null;
      this._InternalCode = null;
      this._InternalProgramName = null;
      this._InternalScope = null;
      this._InternalInstitutionFK = null;
      this._InternalVer = null;
      this.errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
      this.sqlException = null;
      this.otherException = null;
    }
    #endregion

    #region Accessors
    /// <value>
    ///   Gets or sets the SqlTransaction to be used when calling the stored procedure
    /// </value>
    public SqlTransaction SqlTransaction
    {
        get{return this.sqlTransaction;}
        set{this.sqlTransaction = value;}
    }

    /// <value>
    /// Gets or sets the SqlConnection status
    /// </value>
    public SqlConnection SqlConnection
    {
        get{return this.sqlConnection;}
        set{this.sqlConnection = value;}
    }

    /// <value>
    /// Gets the type of Sql Exception that may have occured:
    ///    e.g. Duplicate Key, Referential Integrity etc.
    /// </value>
    public SqlException SqlException
    {
        get{return this.sqlException;}
    }

    /// <value>
    /// Gets the type of CLR Exception that may have occured:
    /// e.g. NullReference, IndexOutOfRange etc.
    /// </value>
    public Exception OtherException
    {
      get{return this.otherException;}
    }

    /// <value>
    /// Gets or sets the ConnectionString that will be used to 
    /// connect to the database
    /// </value>
    public string ConnectionString
    {
        get{return this.connectionString;}
        set{this.connectionString = value;}
    }

    /// <value>
    /// Amount of time DB Server is given to respond before Timeout.
    /// </value>
    public int CommandTimeOut
    {
      get{return this.commandTimeOut;}
      set
      {
        // Zero or negative values fall back to 30, so setting 0 or -5 both give 30. The ADO.NET
        // meaning of 0 (wait indefinitely) therefore cannot be requested through this property.
        this.commandTimeOut = value;
        if(this.commandTimeOut <= 0)
          this.commandTimeOut = 30; /* microsoft default timeout */
      }
    }

    /// <value>
    /// Gets the _RETURN_VALUE (Input & Output Parameter) Value, respectively
    /// </value>
    public object _RETURN_VALUE{get { return this._InternalRETURN_VALUE; }}
    /// <summary>
    /// Internal, so only code in this assembly records the procedure's result; callers read it
    /// through _RETURN_VALUE.
    /// </summary>
    internal void setRETURN_VALUE(object value){this._InternalRETURN_VALUE = value;}

    /// <value>
    /// Gets or Sets the _Id (Input & Output Parameter) Value, respectively
    /// </value>
    public object _Id
    {
      get { return this._InternalId; }
      set { this._InternalId = value; }
    }

    /// <value>
    /// Gets or Sets the _Code (Input Parameter) Value, respectively
    /// </value>
    public object _Code
    {
      get { return this._InternalCode; }
      set { this._InternalCode = value; }
    }

    /// <value>
    /// Gets or Sets the _ProgramName (Input Parameter) Value, respectively
    /// </value>
    public object _ProgramName
    {
      get { return this._InternalProgramName; }
      set { this._InternalProgramName = value; }
    }

    /// <value>
    /// Gets or Sets the _Scope (Input Parameter) Value, respectively
    /// </value>
    public object _Scope
    {
      get { return this._InternalScope; }
      set { this._InternalScope = value; }
    }

    /// <value>
    /// Gets or Sets the _InstitutionFK (Input Parameter) Value, respectively
    /// </value>
    public object _InstitutionFK
    {
      get { return this._InternalInstitutionFK; }
      set { this._InternalInstitutionFK = value; }
    }

    /// <value>
    /// Gets or Sets the _Ver (Input Parameter) Value, respectively
    /// </value>
    public object _Ver
    {
      get { return this._InternalVer; }
      set { this._InternalVer = value; }
    }

    #endregion

    #region Instance Members

    /* Instance Member Variables */
    internal ErrorSourceEnum errorSource = Welneria.Vtk.DataClasses.ErrorSourceEnum.Err0_NoError;
    internal SqlException sqlException;
    internal Exception otherException;
    private SqlTransaction sqlTransaction = null;
    private SqlConnection sqlConnection = null;
    private string connectionString;
    private int commandTimeOut = 30;


    /* Internal Members Backing the Instance Variables */
    private object _InternalRETURN_VALUE;
    /// <summary>
    /// Parameter fields are typed object so any value, including DBNull.Value, can be stored.
    /// Nothing in this class converts or validates them.
    /// </summary>
    private object _InternalId;
    private object _InternalCode;
    private object _InternalProgramName;
    private object _InternalScope;
    private object _InternalInstitutionFK;
    private object _InternalVer;
    #endregion
  }
}
