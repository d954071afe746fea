/*
 * Holds the Id and Ver inputs, the return value, the connection settings and the error state for
 * one run of spD_VtkVoluntaryServiceTypes. The StoredProcedures class of the same name reads this
 * object in Execute and fills in errorSource, the exceptions and the return value.
 */
namespace Welneria.Vtk.DataClasses.Parameters {
  using System;
  using System.Data.SqlClient;

  [Serializable]
  public class spD_VtkVoluntaryServiceTypes : MarshalByRefObject, IDisposable,
                                              IErrorInformation {
    /// <summary>
    /// Stays null until a wrapper step catches a SqlException; Reset and Dispose clear it.
    /// </summary>
    internal SqlException sqlException;

    internal Exception otherException;

    private string connectionString;
    /// <summary>
    /// Read-only from outside. The wrapper sets it through setRETURN_VALUE and turns DBNull into
    /// null.
    /// </summary>
    private object _InternalRETURN_VALUE;
    /// <summary>
    /// Null inputs go to the procedure as DBNull; other values are passed as they are.
    /// </summary>
    private object _InternalId;
    private object _InternalVer;

    public string StoredProcedureName {
      get {
        return "spD_VtkVoluntaryServiceTypes";
      }
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the true path clears fields. sqlConnection, errorSource and commandTimeOut keep their
    /// values either way.
    /// </summary>
    protected void Dispose(bool Disposing) {
      if (Disposing) {
        _InternalRETURN_VALUE = null;
        _InternalId = null;
        _InternalVer = null;
        sqlException = null;
        otherException = null;
        connectionString = null;
        sqlTransaction = null;
      }
    }

    protected void Finalize() {
      Dispose(false);
    }

    #region C# 2.0 workaround for accessing StoredProcedureName property from inner class
    public string StoredProcedure {
      get {
        return "spD_VtkVoluntaryServiceTypes";
      }
    }

    #endregion

    #region IErrorInformation Members

    public ErrorSourceEnum ErrorSource {
      get {
        return errorSource;
      }
    }

    #endregion

    #region IErrorInformation Members

    /// <summary>
    /// Clears all parameters, and error information.
    /// </summary>
    public void Reset() {
      // The connection string, connection, transaction and timeout are kept, so the instance can
      // run again once new inputs are set.
      _InternalRETURN_VALUE = null;
      _InternalId = null;
      _InternalVer = null;
      errorSource = ErrorSourceEnum.Err0_NoError;
      sqlException = null;
      otherException = null;
    }

    #endregion

    public System.Data.SqlClient.SqlTransaction SqlTransaction {
      get {
        return sqlTransaction;
      }
      set {
        sqlTransaction = value;
      }
    }

    /// <summary>
    /// When non-null, the wrapper uses this connection without opening or closing it.
    /// </summary>
    public System.Data.SqlClient.SqlConnection SqlConnection {
      get {
        return sqlConnection;
      }
      set {
        sqlConnection = value;
      }
    }

    public System.Data.SqlClient.SqlException SqlException {
      get {
        return sqlException;
      }
    }

    public System.Exception OtherException {
      get {
        return otherException;
      }
    }

    /// <summary>
    /// The wrapper treats null and empty alike here, then falls back to its own string or to the
    /// registry.
    /// </summary>
    public string ConnectionString {
      get {
        return connectionString;
      }
      set {
        connectionString = value;
      }
    }

    /// <summary>
    /// Values of zero or less are stored as 30; for example, 0 gives 30 and 45 gives 45.
    /// </summary>
    public int CommandTimeOut {
      get {
        return commandTimeOut;
      }
      set {
        commandTimeOut = value;
        if (commandTimeOut <= 0) {
          commandTimeOut = 30;
        }
      }
    }

    public object _RETURN_VALUE {
      get {
        return _InternalRETURN_VALUE;
      }
    }

    internal void setRETURN_VALUE(object value) {
      _InternalRETURN_VALUE = value;
    }

    public object _Id {
      get {
        return _InternalId;
      }
      set {
        _InternalId = value;
      }
    }

    public object _Ver {
      get {
        return _InternalVer;
      }
      set {
        _InternalVer = value;
      }
    }

    /// <summary>
    /// Holds Err0_NoError at first, after Reset and after a successful run; otherwise Execute
    /// leaves the stage it reached.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
    private System.Data.SqlClient.SqlConnection sqlConnection = null;
    private int commandTimeOut = 30;
  }
}
