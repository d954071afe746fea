/*
 * Carries the inputs, connection settings and result of one call to the
 * spU_VtkVoluntaryNationalOfficials stored procedure. The inputs are names, title, organization
 * and state keys, address, phone, appointment date, a version value and _ConsiderNull, among
 * others. Like the institutions holder, it exposes a public object property per input and keeps a
 * connection, transaction, connection string and timeout for an executor to use. It also has
 * internal error fields and a return-value setter that code in the same assembly writes. Reset
 * prepares the object for another call; Dispose drops references.
 */
namespace Welneria.Vtk.DataClasses.Parameters
{
   [System.Serializable]
   public class spU_VtkVoluntaryNationalOfficials :
      System.MarshalByRefObject,
      System.IDisposable,
      IErrorInformation
   {
      /// <summary>
      /// A stage marker written from outside this class. Its starting value, Err0_NoError, also
      /// means nothing has failed yet.
      /// </summary>
      internal ErrorSourceEnum            errorSource      = ErrorSourceEnum.Err0_NoError;
      /// <summary>
      /// The most recent caught errors, SQL and non-SQL. They stay set until Reset or Dispose
      /// clears them, so check ErrorSource before trusting them.
      /// </summary>
      internal System.Data.SqlClient.SqlException sqlException;
      internal System.Exception otherException;

      /// <summary>
      /// These are only stored and handed back; nothing in this class opens, closes or disposes the
      /// transaction or the connection.
      /// </summary>
      private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
      private System.Data.SqlClient.SqlConnection  sqlConnection  = null;
      private string  connectionString;
      /// <summary>
      /// 30-second default; the CommandTimeOut setter replaces nonpositive values.
      /// </summary>
      private int     commandTimeOut   = 30;

      /// <summary>
      /// _InternalRETURN_VALUE is the only field with no public setter. The others are inputs that
      /// may hold any object, with null meaning not supplied.
      /// </summary>
      private object  _InternalRETURN_VALUE        = null;
      private object  _InternalId                  = null;
      private object  _InternalLastName            = null;
      private object  _InternalFirstName           = null;
      private object  _InternalMiddleName          = null;
      private object  _InternalNamePrefix          = null;
      private object  _InternalNameSuffix          = null;
      private object  _InternalTitle               = null;
      private object  _InternalOrganizationFK      = null;
      private object  _InternalStreetAddress1      = null;
      private object  _InternalCity                = null;
      private object  _InternalStateFK             = null;
      private object  _InternalZip                 = null;
      private object  _InternalTelephone           = null;
      private object  _InternalDateAppointed       = null;
      private object  _InternalIsNationalCertifyingOfficial = null;
      private object  _InternalVer                 = null;
      private object  _InternalNationalRepORNationalDep    = null;
      private object  _InternalConsiderNull        = null;

      /// <summary>
      /// StoredProcedureName and StoredProcedure both return this same text.
      /// </summary>
      public string StoredProcedureName
      {
         get {return "spU_VtkVoluntaryNationalOfficials";}
      }

      public void Dispose()
      {
         Dispose(true);
         System.GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Only the Disposing path does any work, and it just clears references. sqlConnection stays
      /// set, commandTimeOut keeps its value, and nothing is closed.
      /// </summary>
      protected void Dispose(bool Disposing)
      {
         if (Disposing)
         {
            _InternalRETURN_VALUE        = null;
            _InternalId                  = null;
            _InternalLastName            = null;
            _InternalFirstName           = null;
            _InternalMiddleName          = null;
            _InternalNamePrefix          = null;
            _InternalNameSuffix          = null;
            _InternalTitle               = null;
            _InternalOrganizationFK      = null;
            _InternalStreetAddress1      = null;
            _InternalCity                = null;
            _InternalStateFK             = null;
            _InternalZip                 = null;
            _InternalTelephone           = null;
            _InternalDateAppointed       = null;
            _InternalIsNationalCertifyingOfficial = null;
            _InternalVer                 = null;
            _InternalNationalRepORNationalDep    = null;
            _InternalConsiderNull                = null;
            sqlException        = null;
            otherException      = null;
            connectionString    = null;
            sqlTransaction      = null;
         }
      }

      /// <summary>
      /// Passes false, so this path clears nothing.
      /// </summary>
      protected void Finalize()
      {
         Dispose(false);
      }

      // Public Get-Only Properties
      public string StoredProcedure      {get {return "spU_VtkVoluntaryNationalOfficials";}}
      public ErrorSourceEnum ErrorSource {get {return errorSource;}}

      // Public Methods
      public void Reset()
      {
         // Clears all nineteen parameter fields, the return value included, plus the error state.
         // It keeps the connection, transaction, connection string and timeout so that a follow-up
         // call can reuse them.
         _InternalRETURN_VALUE        = null;
         _InternalId                  = null;
         _InternalLastName            = null;
         _InternalFirstName           = null;
         _InternalMiddleName          = null;
         _InternalNamePrefix          = null;
         _InternalNameSuffix          = null;
         _InternalTitle               = null;
         _InternalOrganizationFK      = null;
         _InternalStreetAddress1      = null;
         _InternalCity                = null;
         _InternalStateFK             = null;
         _InternalZip                 = null;
         _InternalTelephone           = null;
         _InternalDateAppointed       = null;
         _InternalIsNationalCertifyingOfficial = null;
         _InternalVer                 = null;
         _InternalNationalRepORNationalDep = null;
         _InternalConsiderNull        = null;

         // Clearing the error state here means a reset object reports Err0_NoError with no stored
         // exceptions.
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
            // For example, assigning 0 stores 30 and assigning 120 stores 120. Without this,
            // SqlCommand would read 0 as an unlimited wait.
            if (commandTimeOut <= 0) commandTimeOut = 30;
         }
      }

      // Methods to retrieve parameters
      public object _RETURN_VALUE        { get { return _InternalRETURN_VALUE; } }

      /// <summary>
      /// Internal, so only code in the same assembly can record the return value; callers read it
      /// through _RETURN_VALUE.
      /// </summary>
      internal void setRETURN_VALUE(object value) {_InternalRETURN_VALUE = value;}

      // Get / Set properties for each parameter
      public object _Id                  { get { return _InternalId; }              set { _InternalId = value; } }
      public object _LastName            { get { return _InternalLastName; }        set { _InternalLastName = value; } }
      public object _FirstName           { get { return _InternalFirstName; }       set { _InternalFirstName = value; } }
      public object _MiddleName          { get { return _InternalMiddleName; }      set { _InternalMiddleName = value; } }
      public object _NamePrefix          { get { return _InternalNamePrefix; }      set { _InternalNamePrefix = value; } }
      public object _NameSuffix          { get { return _InternalNameSuffix; }      set { _InternalNameSuffix = value; } }
      public object _Title               { get { return _InternalTitle; }           set { _InternalTitle = value; } }
      public object _OrganizationFK      { get { return _InternalOrganizationFK; }  set { _InternalOrganizationFK = value; } }
      public object _StreetAddress1      { get { return _InternalStreetAddress1; }  set { _InternalStreetAddress1 = value; } }
      public object _City                { get { return _InternalCity; }            set { _InternalCity = value; } }
      public object _StateFK             { get { return _InternalStateFK; }         set { _InternalStateFK = value; } }
      public object _Zip                 { get { return _InternalZip; }             set { _InternalZip = value; } }
      public object _Telephone           { get { return _InternalTelephone; }       set { _InternalTelephone = value; } }
      /// <summary>
      /// Like every input here, _DateAppointed accepts any object and gets no type or range check
      /// in this class.
      /// </summary>
      public object _DateAppointed       { get { return _InternalDateAppointed; }   set { _InternalDateAppointed = value; } }
      public object _IsNationalCertifyingOfficial { get { return _InternalIsNationalCertifyingOfficial; } set { _InternalIsNationalCertifyingOfficial = value; } }
      public object _Ver                 { get { return _InternalVer; }             set { _InternalVer = value; } }
      public object _NationalRepORNationalDep { get { return _InternalNationalRepORNationalDep; } set { _InternalNationalRepORNationalDep = value; } }
      public object _ConsiderNull        { get { return _InternalConsiderNull; }    set { _InternalConsiderNull = value; } }
   }
}
