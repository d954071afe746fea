/*
 * Holds the input and output values for one call of the spI_VtkDonation stored procedure, together
 * with the connection settings and error state that go with that call. Every procedure argument
 * sits in an object-typed field behind a read/write property, except the return value, which
 * callers can only read and which is written through the internal setRETURN_VALUE. The connection
 * string, an optional SqlConnection and an optional SqlTransaction are stored as given; nothing
 * here opens, checks, commits or closes them. Reset empties the argument fields and the error
 * state so the object can be filled again for another call. Dispose clears the same values plus
 * the connection string and transaction.
 */
namespace Welneria.Vtk.DataClasses.Parameters
{
  using System.Data.SqlClient;
  using System;
  
  
  /// <summary>
  /// Summary description for spI_VtkDonation.
  /// </summary>
  [Serializable()]
  public class spI_VtkDonation: MarshalByRefObject, IErrorInformation, IDisposable
  {
    
    #region Private declarations
    
    /// <summary>
    /// Stage marker for an execution, internal so code in the same assembly can write it while
    /// callers only read it through ErrorSource; it starts at Err0_NoError and Reset puts it back
    /// there.
    /// </summary>
    internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    
    /// <summary>
    /// Holds a SqlException from a failed call, exposed read-only through the SqlException
    /// property; it stays null until code in the assembly stores one.
    /// </summary>
    internal SqlException sqlException;
    
    /// <summary>
    /// Holds any non-SQL exception from a failed call, kept apart from sqlException so a caller can
    /// tell database errors from other failures.
    /// </summary>
    internal Exception otherException;
    
    /// <summary>
    /// Optional transaction supplied by the caller; this object only keeps the reference and never
    /// commits or rolls it back.
    /// </summary>
    private SqlTransaction sqlTransaction = null;
    
    /// <summary>
    /// Optional caller-supplied connection; neither Reset nor Dispose clears it, so the reference
    /// survives both.
    /// </summary>
    private SqlConnection sqlConnection = null;
    
    private string connectionString;
    
    /// <summary>
    /// Command timeout in seconds, defaulting to 30; the CommandTimeOut setter keeps it above zero.
    /// </summary>
    private int commandTimeOut = 30;
    
    /// <summary>
    /// Procedure return value, written only through setRETURN_VALUE and exposed read-only as
    /// _RETURN_VALUE.
    /// </summary>
    private object _InternalRETURN_VALUE;
    
    /// <summary>
    /// Like every argument field below it is typed object, so no type or range check is made when a
    /// value is stored; null is kept as null.
    /// </summary>
    private object _InternalID;
    
    private object _InternalDonationTypeFK;
    
    private object _InternalDonorFK;
    
    private object _InternalInstitutionFK;
    
    private object _InternalIsMonetary;
    
    private object _InternalCheckNumber;
    
    private object _InternalCheckDate;
    
    private object _InternalDonationDate;
    
    private object _InternalAcknowledgementDate;
    
    private object _InternalDonationReferenceFK;
    
    private object _InternalDonationDescription;
    
    private object _InternalGeneralPostFund;
    
    private object _InternalFieldServiceReceipt;
    
    private object _InternalDesignation;
    
    private object _InternalPost_Unit_Chapter;
    
    private object _InternalInMemoryOf;
    
    private object _InternalSalutation;
    
    private object _InternalCC1;
    
    private object _InternalCC2;
    
    private object _InternalCC3;
    
    private object _InternalCC4;
    
    private object _InternalCC5;

    private object _InternalFamilyContact;
    
    private object _InternalVer;
    #endregion
    #region Stored procedure name
    /// <summary>
    /// Returns the same literal as StoredProcedure, the name of the procedure these values belong
    /// to.
    /// </summary>
    public string StoredProcedureName
    {
      get
      {
        return "spI_VtkDonation";
      }
    }
    #endregion
    #region Dispose support
    /// <summary>
    /// Clears the held values and tells the runtime that this object no longer needs finalizing.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// With Disposing true, every argument field, both exceptions, the connection string and the
    /// transaction are cleared, while errorSource, commandTimeOut and sqlConnection keep their
    /// values. With false, as passed by Finalize, nothing is cleared at all.
    /// </summary>
    protected void Dispose(bool Disposing)
    {
      if (Disposing)
      {
        this._InternalRETURN_VALUE = null;
        this._InternalID = null;
        this._InternalDonationTypeFK = null;
        this._InternalDonorFK = null;
        this._InternalInstitutionFK = null;
        this._InternalIsMonetary = null;
        this._InternalCheckNumber = null;
        this._InternalCheckDate = null;
        this._InternalDonationDate = null;
        this._InternalAcknowledgementDate = null;
        this._InternalDonationReferenceFK = null;
        this._InternalDonationDescription = null;
        this._InternalGeneralPostFund = null;
        this._InternalFieldServiceReceipt = null;
        this._InternalDesignation = null;
        this._InternalPost_Unit_Chapter = null;
        this._InternalInMemoryOf = null;
        this._InternalSalutation = null;
        this._InternalCC1 = null;
        this._InternalCC2 = null;
        this._InternalCC3 = null;
        this._InternalCC4 = null;
        this._InternalCC5 = null;
        this._InternalFamilyContact = null;        
        this._InternalVer = null;
        this.sqlException = null;
        this.otherException = null;
        this.connectionString = null;
        this.sqlTransaction = null;
      }
    }
    /// <summary>
    /// Passes false, so this call leaves every field as it was.
    /// </summary>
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
        return "spI_VtkDonation";
      }
    }
    /// <summary>
    /// Read-only view of errorSource; apart from Reset restoring Err0_NoError, only internal code
    /// can change it.
    /// </summary>
    public ErrorSourceEnum ErrorSource
    {
      get
      {
        return this.errorSource;
      }
    }
    /// <summary>
    /// Clears every argument, the return value and both exceptions and restores Err0_NoError, but
    /// keeps the connection string, connection, transaction and timeout, so the same connection
    /// settings can serve the next call. Unlike Dispose, it does not touch the connection string or
    /// transaction.
    /// </summary>
    public void Reset()
    {
      this._InternalRETURN_VALUE = null;
      this._InternalID = null;
      this._InternalDonationTypeFK = null;
      this._InternalDonorFK = null;
      this._InternalInstitutionFK = null;
      this._InternalIsMonetary = null;
      this._InternalCheckNumber = null;
      this._InternalCheckDate = null;
      this._InternalDonationDate = null;
      this._InternalAcknowledgementDate = null;
      this._InternalDonationReferenceFK = null;
      this._InternalDonationDescription = null;
      this._InternalGeneralPostFund = null;
      this._InternalFieldServiceReceipt = null;
      this._InternalDesignation = null;
      this._InternalPost_Unit_Chapter = null;
      this._InternalInMemoryOf = null;
      this._InternalSalutation = null;
      this._InternalCC1 = null;
      this._InternalCC2 = null;
      this._InternalCC3 = null;
      this._InternalCC4 = null;
      this._InternalCC5 = null;
      this._InternalFamilyContact = null;      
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
    /// <summary>
    /// Read/write timeout whose setter rejects non-positive values.
    /// </summary>
    public int CommandTimeOut
    {
      get
      {
        return this.commandTimeOut;
      }
      set
      {
        this.commandTimeOut = value;
        // Any value of zero or less is replaced by 30: setting 0 or -5 leaves 30, while setting 60
        // keeps 60.
        if ((this.commandTimeOut <= 0))
        {
          this.commandTimeOut = 30;
        }
      }
    }
    #endregion
    #region Return Value Parameter Property
    /// <summary>
    /// No public setter; the value only changes through setRETURN_VALUE, Reset or Dispose.
    /// </summary>
    public object _RETURN_VALUE
    {
      get
      {
        return this._InternalRETURN_VALUE;
      }
    }
    /// <summary>
    /// Internal so that only code in this assembly can record the return value.
    /// </summary>
    internal void setRETURN_VALUE(object value)
    {
      this._InternalRETURN_VALUE = value;
    }
    #endregion
    #region Input/Output Parameters Properties
    #region _ID
    /// <summary>
    /// Each property from here on stores and returns its value unchanged, with no conversion or
    /// validation.
    /// </summary>
    public object _ID
    {
      get
      {
        return this._InternalID;
      }
      set
      {
        this._InternalID = value;
      }
    }
    #endregion
    #region _DonationTypeFK
    public object _DonationTypeFK
    {
      get
      {
        return this._InternalDonationTypeFK;
      }
      set
      {
        this._InternalDonationTypeFK = value;
      }
    }
    #endregion
    #region _DonorFK
    public object _DonorFK
    {
      get
      {
        return this._InternalDonorFK;
      }
      set
      {
        this._InternalDonorFK = value;
      }
    }
    #endregion
    #region _InstitutionFK
    public object _InstitutionFK
    {
      get
      {
        return this._InternalInstitutionFK;
      }
      set
      {
        this._InternalInstitutionFK = value;
      }
    }
    #endregion
    #region _IsMonetary
    public object _IsMonetary
    {
      get
      {
        return this._InternalIsMonetary;
      }
      set
      {
        this._InternalIsMonetary = value;
      }
    }
    #endregion
    #region _CheckNumber
    public object _CheckNumber
    {
      get
      {
        return this._InternalCheckNumber;
      }
      set
      {
        this._InternalCheckNumber = value;
      }
    }
    #endregion
    #region _CheckDate
    public object _CheckDate
    {
      get
      {
        return this._InternalCheckDate;
      }
      set
      {
        this._InternalCheckDate = value;
      }
    }
    #endregion
    #region _DonationDate
    public object _DonationDate
    {
      get
      {
        return this._InternalDonationDate;
      }
      set
      {
        this._InternalDonationDate = value;
      }
    }
    #endregion
    #region _AcknowledgementDate
    public object _AcknowledgementDate
    {
      get
      {
        return this._InternalAcknowledgementDate;
      }
      set
      {
        this._InternalAcknowledgementDate = value;
      }
    }
    #endregion
    #region _DonationReferenceFK
    public object _DonationReferenceFK
    {
      get
      {
        return this._InternalDonationReferenceFK;
      }
      set
      {
        this._InternalDonationReferenceFK = value;
      }
    }
    #endregion
    #region _DonationDescription
    public object _DonationDescription
    {
      get
      {
        return this._InternalDonationDescription;
      }
      set
      {
        this._InternalDonationDescription = value;
      }
    }
    #endregion
    #region _GeneralPostFund
    public object _GeneralPostFund
    {
      get
      {
        return this._InternalGeneralPostFund;
      }
      set
      {
        this._InternalGeneralPostFund = value;
      }
    }
    #endregion
    #region _FieldServiceReceipt
    public object _FieldServiceReceipt
    {
      get
      {
        return this._InternalFieldServiceReceipt;
      }
      set
      {
        this._InternalFieldServiceReceipt = value;
      }
    }
    #endregion
    #region _Designation
    public object _Designation
    {
      get
      {
        return this._InternalDesignation;
      }
      set
      {
        this._InternalDesignation = value;
      }
    }
    #endregion
    #region _Post_Unit_Chapter
    public object _Post_Unit_Chapter
    {
      get
      {
        return this._InternalPost_Unit_Chapter;
      }
      set
      {
        this._InternalPost_Unit_Chapter = value;
      }
    }
    #endregion
    #region _InMemoryOf
    public object _InMemoryOf
    {
      get
      {
        return this._InternalInMemoryOf;
      }
      set
      {
        this._InternalInMemoryOf = value;
      }
    }
    #endregion
    #region _Salutation
    public object _Salutation
    {
      get
      {
        return this._InternalSalutation;
      }
      set
      {
        this._InternalSalutation = value;
      }
    }
    #endregion
    #region _CC1
    public object _CC1
    {
      get
      {
        return this._InternalCC1;
      }
      set
      {
        this._InternalCC1 = value;
      }
    }
    #endregion
    #region _CC2
    public object _CC2
    {
      get
      {
        return this._InternalCC2;
      }
      set
      {
        this._InternalCC2 = value;
      }
    }
    #endregion
    #region _CC3
    public object _CC3
    {
      get
      {
        return this._InternalCC3;
      }
      set
      {
        this._InternalCC3 = value;
      }
    }
    #endregion
    #region _CC4
    public object _CC4
    {
      get
      {
        return this._InternalCC4;
      }
      set
      {
        this._InternalCC4 = value;
      }
    }
    #endregion
    #region _CC5
    public object _CC5
    {
      get
      {
        return this._InternalCC5;
      }
      set
      {
        this._InternalCC5 = value;
      }
    }
    #endregion
    #region _FamilyContact
    public object _FamilyContact
    {
      get
      {
        return this._InternalFamilyContact;
      }
      set
      {
        this._InternalFamilyContact = value;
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
