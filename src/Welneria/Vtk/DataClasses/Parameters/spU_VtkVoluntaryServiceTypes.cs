/*
 * Carries the inputs, return code and error state for one call of the spU_VtkVoluntaryServiceTypes
 * stored procedure. Callers set the object-typed underscore properties, where null stands for a
 * database NULL, and may supply a connection string, an open SqlConnection or a SqlTransaction to
 * run inside. Code in the same assembly writes the internal errorSource and exception fields and
 * calls setRETURN_VALUE to report how the call went. Reset clears inputs, result and error state
 * so the instance can be reused, leaving connection settings and timeout in place.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace Welneria.Vtk.DataClasses.Parameters
{
	/******************************************************
	 *	Stored Procedure: spU_VtkVoluntaryServiceTypes
	 *	Process Request:
	 *	Update VAVS Service Types list
	 *	Results: (RETURN_VALUE Translation):
	 *	0 = no error was encountered by the update
	 *	1 = duplicate type
	 *	2 = empty type
	 *	3 = invalid syncronization. data has been changed
	*******************************************************/
	[Serializable()]
	public class spU_VtkVoluntaryServiceTypes : System.MarshalByRefObject, IDisposable, IErrorInformation
	{
		#region Internal variables
		/// <summary>
		/// Starts at Err0_NoError and returns to it on Reset; ErrorSource exposes it read-only.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		internal SqlException sqlException = null;
		internal Exception otherException = null;
		private string connectionString;
		/// <summary>
		/// Set only through setRETURN_VALUE; it stays null until then and again after Reset.
		/// </summary>
		private object _InternalRETURN_VALUE = null;
		private object _InternalId = null;
		private object _InternalType = null;
		private object _InternalDescription = null;
		/// <summary>
		/// Kept as object like the other inputs, so null and a real 0 stay distinguishable.
		/// </summary>
		private object _InternalVer = null;
		private object _InternalConsiderNull = null;
		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private int commandTimeOut = 30;
		#endregion Internal variables

		#region Public Members
		/// <summary>
		/// StoredProcedureName / read only
		/// </summary>
		public string StoredProcedureName
		{
			get{return "spU_VtkVoluntaryServiceTypes";}
		}
		#endregion Public Members

		#region Constructors and Destructors
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Clears references only; it closes nothing, so a supplied connection or transaction
		/// remains the caller's to end.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
				//// Explicitly set root objects to null to ensure garbage collection
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalType = null;
				_InternalDescription = null;
				_InternalVer = null;
				_InternalConsiderNull = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}
		~spU_VtkVoluntaryServiceTypes()
		{
			Dispose(false);
		}
		#endregion Constructors and Destructors

		#region Public Methods
		public string StoredProcedure
		{
			get{return "spU_VtkVoluntaryServiceTypes";}
		}
		public ErrorSourceEnum ErrorSource
		{
			get { return this.errorSource; }
		}
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalType = null;
			_InternalDescription = null;
			_InternalVer = null;
			_InternalConsiderNull = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}
		public System.Data.SqlClient.SqlTransaction SqlTransaction
		{
			get{return sqlTransaction;}
			set{sqlTransaction = value;}
		}
		public System.Data.SqlClient.SqlConnection SqlConnection
		{
			get{return sqlConnection;}
			set{sqlConnection = value;}
		}
		public SqlException SqlException
		{
			get {return this.sqlException;}
		}
		public Exception OtherException
		{
			get {return this.otherException;}
		}
		public string ConnectionString
		{
			get {return this.connectionString;}
			set {this.connectionString = value;}
		}
		public int CommandTimeOut
		{
			get { return this.commandTimeOut; }
			set 
			{ 
				this.commandTimeOut = value; 
				if(this.commandTimeOut <= 0) this.commandTimeOut = 30;
			}
		}
		#endregion Public Methods

		#region Public Methods: Property Accessors

		/// <summary>
		/// Read-only to callers; it is null until setRETURN_VALUE stores a value.
		/// </summary>
		public object _RETURN_VALUE
		{
			get{return this._InternalRETURN_VALUE;}
		}
		internal void setRETURN_VALUE(object value){this._InternalRETURN_VALUE = value;}
		
		public object _Id
		{
			get{return _InternalId;}
			set{_InternalId = value;}
		}
		public object _Type
		{
			get{return _InternalType;}
			set{_InternalType = value;}
		}
		public object _Description
		{
			get{return _InternalDescription;}
			set{_InternalDescription = value;}
		}
		public object _Ver
		{
			get{return _InternalVer;}
			set{_InternalVer = value;}
		}
		public object _ConsiderNull
		{
			get{return _InternalConsiderNull;}
			set{_InternalConsiderNull = value;}
		}
		#endregion
	}
}
