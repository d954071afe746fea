/*
 * Holds the inputs, outputs and error state for one run of the spI_VtkParkingSticker procedure.
 * The StoredProcedures wrapper of the same name reads the values, connection, transaction and
 * timeout from it, and writes back the return value, the Id and any exception through its internal
 * members. A caller fills the value properties (null meaning database NULL), may supply a
 * connection, transaction or connection string, passes the object to Execute, then reads
 * ErrorSource and the exceptions.
 */
using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
	#region Class Definition ----------------------------------------------------
	[Serializable]
	 public class spI_VtkParkingSticker:
				 MarshalByRefObject,
                 IDisposable,
				 IErrorInformation
	{
		#region Implementation of IDisposable
		//-----------------------> Public Dispose Methods
		public void Dispose()
		{			Dispose(true);
			GC.SuppressFinalize(this);
		}
		//----------------------> Protected Dispose Method
		protected void Dispose(bool Disposing)
		{ if(Disposing)
			{//disposable parameter
				// Dispose(true) nulls every parameter value, both exceptions, the connection
				// string and the transaction, but leaves sqlConnection, errorSource and
				// commandTimeOut as they are; the finalizer path does nothing.
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalStationProfileFK = null;
				_InternalStickerNumber = null;
				_InternalStateFK = null;
				_InternalLicensePlate = null;
				_InternalVer = null;
                sqlException = null;
			    otherException = null;
			    connectionString = null; 
			    sqlTransaction = null; 
			}
		}
		//--------------------> Deconstructor to Clean Up
		~spI_VtkParkingSticker()
		{Dispose(false);
		} 
		#endregion Implementation of IDisposable

		//-------Name of Stored Procedure
        public string StoredProcedureName { get {return StoredProcedure;} }

		#region Internal Error Information
		//Variables
		internal SqlException sqlException=null;
		internal Exception otherException=null;
		/// <summary>
		/// The wrapper's Execute sets this to the stage it is entering, so after a failure it names
		/// the step that failed; only a fully successful run puts it back to Err0_NoError.
		/// </summary>
		internal ErrorSourceEnum errorSource=ErrorSourceEnum.Err0_NoError;
        #endregion

		#region Internal Connection Parameters
		//Variables
		private SqlTransaction  sqlTransaction=null;
		private SqlConnection   sqlConnection=null;
		/// <summary>
		/// Left empty, the wrapper falls back to its own connection string and then to
		/// Information.GetConnectionStringFromRegistry; it is not read at all when SqlConnection is
		/// set.
		/// </summary>
		private string          connectionString="";
		#endregion

		#region Public Properties
		//Stored Procedure Name
       public string StoredProcedure{ get { return "spI_VtkParkingSticker";}}
        //Error Source Information
       public ErrorSourceEnum ErrorSource { get {return errorSource;}}
        //Reset Values To NULL
       public void Reset()
        {//Parameters
        _InternalRETURN_VALUE= null; 
        _InternalId= null; 
        _InternalStationProfileFK= null; 
        _InternalStickerNumber= null; 
        _InternalStateFK= null; 
        _InternalLicensePlate= null; 
        _InternalVer= null; 
		// Connection, transaction, connection string and timeout survive Reset, so the same object
		// can run again on the same connection with fresh values and no leftover error.
		errorSource=ErrorSourceEnum.Err0_NoError;
		sqlException = null;
		otherException=null; 
        } 
		//	Current Transaction
		public SqlTransaction SqlTransaction
		{ get {return sqlTransaction;}
		  set {sqlTransaction=value;}
		}
		//   Connection
		public SqlConnection SqlConnection
		{ get {return sqlConnection;}
		  set {sqlConnection=value;}
		}
		//	SqlException Error
		public SqlException SqlException
		{ get {return sqlException;}
		}
		//	General Error
		public System.Exception OtherException
		{ get {return otherException;}
		}
		//	Connection String
		public string ConnectionString
		{ set {connectionString=value;}
		  get {return connectionString;}
		}		
		//    TimeOut
		private int commandTimeOut=30;
		/// <summary>
		/// Zero or negative values are replaced by 30: setting 0 or -5 stores 30, setting 60 stores
		/// 60.
		/// </summary>
		public int CommandTimeOut
		{ set {commandTimeOut=value;if(commandTimeOut<=0) commandTimeOut=30;}
		  get {return commandTimeOut;}
		}

		//All Parameters That Include Return Value As first	        		
			     //RETURN_VALUE      
		private object _InternalRETURN_VALUE   =null;
		/// <summary>
		/// Read-only to callers; the wrapper fills it after execution through setRETURN_VALUE,
		/// using null when the procedure returned DBNull.
		/// </summary>
		public  object _RETURN_VALUE
			    {get{return _InternalRETURN_VALUE;}}
		internal void setRETURN_VALUE(object value)
	           {_InternalRETURN_VALUE=value;}	
			
			     //Id      
		private object _InternalId   =null;
		public object _Id
        {//get only
         get{return _InternalId;} 
		 //get and set
         set{_InternalId =value;}
        }				
			     //StationProfileFK      
		private object _InternalStationProfileFK   =null;
		public object _StationProfileFK
        {//get only
         get{return _InternalStationProfileFK;} 
		 //get and set
         set{_InternalStationProfileFK =value;}
        }				
			     //StickerNumber      
		private object _InternalStickerNumber   =null;
		/// <summary>
		/// Sent as NVarChar with size 13, so SqlClient passes at most 13 characters; null becomes
		/// DBNull.
		/// </summary>
		public object _StickerNumber
        {//get only
         get{return _InternalStickerNumber;} 
		 //get and set
         set{_InternalStickerNumber =value;}
        }				
			     //StateFK      
		private object _InternalStateFK   =null;
		public object _StateFK
        {//get only
         get{return _InternalStateFK;} 
		 //get and set
         set{_InternalStateFK =value;}
        }				
			     //LicensePlate      
		private object _InternalLicensePlate   =null;
		/// <summary>
		/// Sent as NVarChar with size 12: a 15-character plate reaches the procedure as its first
		/// 12 characters.
		/// </summary>
		public object _LicensePlate
        {//get only
         get{return _InternalLicensePlate;} 
		 //get and set
         set{_InternalLicensePlate =value;}
        }				
			     //Ver      
		private object _InternalVer   =null;
		public object _Ver
        {//get only
         get{return _InternalVer;} 
		 //get and set
         set{_InternalVer =value;}
        }				
		#endregion

	}
	#endregion
}
