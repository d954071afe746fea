using System;
using System.Data.SqlClient;
namespace Welneria.Vtk.DataClasses.Parameters
{
	/// <summary>
	/// Updates one or more rows.
	 ///</summary>
	[Serializable()]
	public class spU_VtkAdministrativeUnits : System.MarshalByRefObject, System.IDisposable, DataClasses.IErrorInformation
	{
		#region "Class variables and properties (Public)"
			/// <summary>
			/// Name of the stored procedure these parameters belong to. StoredProcedure returns the
			/// same string.
			/// </summary>
			public string StoredProcedureName
			{ 
				get{return "spU_VtkAdministrativeUnits";}
			}
		#endregion "Class variables and attributess (Public)"
		#region "Class initialization and destruction"
		/// <summary>
		/// Deallocates all properties, closes any open connection and releases other database
		/// related resources.
		///</summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Clears parameter values, stored exceptions, the connection string and the transaction
		/// reference, but only when Disposing is true. The call from Finalize clears nothing.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if(Disposing) {
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalUnitName = null;
				_InternalUnitNumber = null;
				_InternalType = null;
				_InternalVer = null;
				_InternalConsiderNull = null;
				sqlException = null;
				otherException = null;
				connectionString = null;
				sqlTransaction = null;
			}
		}
		protected void Finalize()
		{
			this.Dispose(false);			
		}
		#endregion "Class intitialization and deallocation"
		#region "Implementation of 'IStoredProcedure' interface"
			public string StoredProcedure
			{
				get {return "spU_VtkAdministrativeUnits";}
			}
			public ErrorSourceEnum ErrorSource
			{
				get{return this.errorSource;}
			}
			/// <summary>
			/// Clears parameter values and error state for reuse. The connection, transaction,
			/// connection string and timeout are kept.
			/// </summary>
			public void Reset()
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalUnitName = null;
				_InternalUnitNumber = null;
				_InternalType = null;
				_InternalVer = null;
				_InternalConsiderNull = null;
				this.errorSource = ErrorSourceEnum.Err0_NoError;
				this.sqlException = null;
				this.otherException = null;
			}
			public SqlTransaction SqlTransaction
			{
				set{this.sqlTransaction = value;}
				get{return this.sqlTransaction;}
			}
			public SqlConnection SqlConnection
			{
				set{this.sqlConnection = value;}
				get{return this.sqlConnection;}
			}
			public SqlException SqlException
			{
				get {return this.sqlException;}
			}
			public System.Exception OtherException
			{
				get {return this.otherException;}
			}
			public string ConnectionString
			{
				get {return this.connectionString;}
				set {this.connectionString = value;}
			}
			/// <summary>
			/// Zero or negative values become 30 seconds, so SqlCommand never receives 0, which
			/// would mean no limit.
			/// </summary>
			public int CommandTimeOut
			{
				set {
					this.commandTimeOut = value;
					if(this.commandTimeOut <= 0)
						this.commandTimeOut = 30;
				}
				get {return this.commandTimeOut;}
			}
			internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
			internal SqlException sqlException;
			internal System.Exception otherException;
			private SqlTransaction sqlTransaction = null;
			private SqlConnection sqlConnection = null;
			private int commandTimeOut = 30;
			private string connectionString;
		#endregion "Implementation of 'IStoredProcedureParameters' interface"
		#region "Parameters management"
			/// <summary>
			/// As in the other parameter classes, a null field is sent as DBNull and any other
			/// value is passed unchanged.
			/// </summary>
			private object _InternalRETURN_VALUE;
			/// <summary>
			/// Initialized by the procedure and returned by the procedure do not create 'Write' method.
			///Return value from the stored procedure. No 'Write' method must be created (RETURN_VALUE is a read-only parameter)
			///</summary>
			public object _RETURN_VALUE
			{
				get {return this._InternalRETURN_VALUE;}
			}
			// Set method for RETURN_VALUE paraameter
			internal void setRETURN_VALUE(object value)
			{
				_InternalRETURN_VALUE = value;
			}
			private object _InternalId;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Primary key.
			///</summary>
			public object _Id
			{
				get {return this._InternalId;}
				set {this._InternalId = value;}
			}
			private object _InternalUnitName;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method NVARCHAR.
			/// </summary>
			public object _UnitName
			{
				get {return this._InternalUnitName;}
				set {this._InternalUnitName = value;}
			}
			private object _InternalUnitNumber;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method NVARCHAR.
			/// </summary>
			public object _UnitNumber
			{
				get {return this._InternalUnitNumber;}
				set {this._InternalUnitNumber = value;}
			}
			private object _InternalType;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method CHAR.
			/// </summary>
			public object _Type
			{
				get {return this._InternalType;}
				set {this._InternalType = value;}
			}
			private object _InternalVer;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method INTEGER.
			///Record version used to track concurrency.
			///</summary>
			public object _Ver
			{
				get {return this._InternalVer;}
				set {this._InternalVer = value;}
			}
			private object _InternalConsiderNull;
			/// <summary>
			/// Input parameters in User Defined Class '_Write' method BIT.
			///Defines, by value 1, the need for the stored procedure to evaluate null value parameters.
			///</summary>
			public object _ConsiderNull
			{
				get {return this._InternalConsiderNull;}
				set {this._InternalConsiderNull = value;}
			}
		#endregion // "Parameters management"
	}
}
