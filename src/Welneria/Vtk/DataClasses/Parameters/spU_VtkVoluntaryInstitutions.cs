/*
 * Holds the inputs, connection settings and outcome of one call to the
 * spU_VtkVoluntaryInstitutions stored procedure. A caller fills the object-typed parameter
 * properties and can also supply an open connection, a transaction, a connection string and a
 * timeout. The matching executor reads these values, writes the stage it has reached into
 * errorSource, stores any exception it catches, and sets the return value through setRETURN_VALUE.
 * Reset clears parameters and error state between calls but keeps the connection settings; Dispose
 * drops almost every reference.
 */
namespace Welneria.Vtk.DataClasses.Parameters
{
   [System.Serializable]
   public class spU_VtkVoluntaryInstitutions :
      System.MarshalByRefObject,
      System.IDisposable,
      IErrorInformation
   {
      /// <summary>
      /// The executor sets this before each stage of a call, so after a failure it names the stage
      /// that was running. A successful call and Reset both put it back to Err0_NoError.
      /// </summary>
      internal ErrorSourceEnum            errorSource      = ErrorSourceEnum.Err0_NoError;
      /// <summary>
      /// Holds the last SQL error; otherException below holds the last non-SQL error. A later
      /// successful call does not clear either one, so only Reset or Dispose removes an earlier
      /// failure.
      /// </summary>
      internal System.Data.SqlClient.SqlException sqlException;
      internal System.Exception otherException;

      private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
      private System.Data.SqlClient.SqlConnection  sqlConnection  = null;
      private string  connectionString;
      /// <summary>
      /// Defaults to 30 seconds; the CommandTimeOut setter never lets it drop to zero or below.
      /// </summary>
      private int     commandTimeOut   = 30;

      /// <summary>
      /// Each value is kept as object so that null can mean "not supplied", which the executor
      /// sends as DBNull.
      /// </summary>
      private object  _InternalRETURN_VALUE        = null;
      private object  _InternalId                  = null;
      private object  _InternalNameOfInstitution   = null;
      private object  _InternalStationNumber       = null;
      private object  _InternalParentInstitutionFK = null;
      private object  _InternalAdministrativeParentFK = null;
      private object  _InternalStateFK = null;
      private object  _InternalVer                 = null;
      private object  _InternalConsiderNull        = null;

      /// <summary>
      /// StoredProcedureName and StoredProcedure return the same procedure name.
      /// </summary>
      public string StoredProcedureName
      {
         get {return "spU_VtkVoluntaryInstitutions";}
      }

      public void Dispose()
      {
         Dispose(true);
         System.GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Only drops references: parameter values, errors, the connection string and the transaction
      /// reference. It leaves sqlConnection set, keeps commandTimeOut, and closes or disposes
      /// nothing, so whoever opened the connection or transaction still owns it.
      /// </summary>
      protected void Dispose(bool Disposing)
      {
         if (Disposing)
         {
            _InternalRETURN_VALUE        = null;
            _InternalId                  = null;
            _InternalNameOfInstitution   = null;
            _InternalStationNumber       = null;
            _InternalParentInstitutionFK = null;
            _InternalAdministrativeParentFK = null;
            _InternalStateFK = null;
            _InternalVer                 = null;
            _InternalConsiderNull        = null;
            sqlException        = null;
            otherException      = null;
            connectionString    = null;
            sqlTransaction      = null;
         }
      }

      protected void Finalize()
      {
         Dispose(false);
      }

      // Public Get-Only Properties
      public string StoredProcedure      {get {return "spU_VtkVoluntaryInstitutions";}}
      public ErrorSourceEnum ErrorSource {get {return errorSource;}}

      // Public Methods
      public void Reset()
      {
         // Unlike Dispose, this keeps the connection, transaction, connection string and timeout,
         // so the same object can be refilled and run again on them.
         _InternalRETURN_VALUE        = null;
         _InternalId                  = null;
         _InternalNameOfInstitution   = null;
         _InternalStationNumber       = null;
         _InternalParentInstitutionFK = null;
         _InternalAdministrativeParentFK = null;
         _InternalStateFK = null;
         _InternalVer                 = null;
         _InternalConsiderNull        = null;

         errorSource = ErrorSourceEnum.Err0_NoError;
         sqlException        = null;
         otherException      = null;
      }

      // Public Get / Set Properties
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
         get 
         {
            return commandTimeOut; 
         } 
         set 
         {
            commandTimeOut = value;
            // Any value of 0 or below becomes 30. For example, setting -5 or 0 reads back 30,
            // while 45 stays 45. This keeps the command away from ADO.NET's meaning of 0, which is
            // no time limit.
            if (commandTimeOut <= 0) commandTimeOut = 30;
         }
      }

      // Methods to retrieve parameters
      public object _RETURN_VALUE        { get { return _InternalRETURN_VALUE; } }

      /// <summary>
      /// Called after execution with the procedure's return code, or with null when the return
      /// value came back as DBNull.
      /// </summary>
      internal void setRETURN_VALUE(object value) {_InternalRETURN_VALUE = value;}

      // Get / Set properties for each parameter
      public object _Id                  { get { return _InternalId; }              set { _InternalId = value; } }
      /// <summary>
      /// Values pass through unchecked; the executor gives each one its SQL type and size, and
      /// sends null as SQL NULL.
      /// </summary>
      public object _NameOfInstitution   { get { return _InternalNameOfInstitution; }   set { _InternalNameOfInstitution = value; } }
      public object _StationNumber       { get { return _InternalStationNumber; }       set { _InternalStationNumber = value; } }
      public object _ParentInstitutionFK { get { return _InternalParentInstitutionFK; }     set { _InternalParentInstitutionFK = value; } }
      public object _AdministrativeParentFK { get { return _InternalAdministrativeParentFK; } set { _InternalAdministrativeParentFK = value; } }
      public object _StateFK { get { return _InternalStateFK; }   set { _InternalStateFK = value; } }
      public object _Ver                 { get { return _InternalVer; }                 set { _InternalVer = value; } }
      public object _ConsiderNull        { get { return _InternalConsiderNull; }        set { _InternalConsiderNull = value; } }
   }
}
