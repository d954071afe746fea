namespace Welneria.Vtk.DataClasses.Parameters
{
	using System;
	using System.Resources;

	/// <summary>
	/// Holds the parameter values and error state for one call of the spU_VtkLanguages stored
	/// procedure. Values are typed Object and are stored without checks, so the types and sizes in
	/// the parameter summaries are not enforced here.
	/// </summary>
	[Serializable]
	public class spU_VtkLanguages : MarshalByRefObject, IDisposable, IErrorInformation
	{
		#region Fields
		/// <summary>
		/// Starts as no error. Reset sets it back; Dispose does not.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		internal System.Data.SqlClient.SqlException sqlException;
		internal System.Exception otherException;
		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private System.Data.SqlClient.SqlConnection sqlConnection = null 
			;
		private int commandTimeOut = 30;
		private String connectionString;

		private Object _InternalRETURN_VALUE;
		private Object _InternalId;
		private Object _InternalLanguageName;
		private Object _InternalCulture;
		private Object _InternalCultureIdentifier;
		private Object _InternalCountryOrRegion;
		private Object _InternalVer;
		private Object _InternalConsiderNull;

		#endregion

		#region Properties

		public String StoredProcedureName
		{
			get 	{
				// Must stay equal to StoredProcedure below, which returns the same name.
				return "spU_VtkLanguages";
			}
		}

		#region IDisposable Members

			    public void Dispose()
				{
				    Dispose( true );
				    GC.SuppressFinalize( this );
				}

				protected void Dispose(bool Disposing)
				{
				    // Only references are dropped here. The transaction is not committed or rolled
				    // back, sqlConnection is kept, and errorSource keeps its last value. Whoever
				    // opened the connection and transaction still has to end them.
				    if (Disposing)
				    {
						_InternalRETURN_VALUE = null;
						_InternalId = null;
						_InternalLanguageName = null;
						_InternalCulture = null;
						_InternalCultureIdentifier = null;
						_InternalCountryOrRegion = null;
						_InternalVer = null;
						_InternalConsiderNull = null;

						this.sqlException = null;
						this.otherException = null;
						this.connectionString = null;

						sqlTransaction = null;
				    }
				}

				protected void Finalize()
				{
				    Dispose(false);
				}

		#endregion

		#endregion

		#region IData

		/// <summary>
		/// <para>
		/// Gets the StoredProcedure component.
		/// </para>
		/// </summary>
		public String StoredProcedure
		{
			get	{ return "spU_VtkLanguages"; }
		}

		public ErrorSourceEnum ErrorSource
		{
			get 	{ return this.errorSource; }
		}

		public void Reset()
		{			
			// Reset clears the parameter values and error state. It keeps the connection,
			// transaction, connection string and timeout, so the same instance can be filled again
			// for another call.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalLanguageName = null;
			_InternalCulture = null;
			_InternalCultureIdentifier = null;
			_InternalCountryOrRegion = null;
			_InternalVer = null;
			_InternalConsiderNull = null;

			this.errorSource = ErrorSourceEnum.Err0_NoError;
			this.sqlException = null;
			this.otherException = null;
		}

		#region Access to the object components

		#region Access to the StoredProcedure components

		/// <summary>
		/// <para>
		/// Gets or sets the SqlTransaction component.
		/// </para>
		/// </summary>
		public System.Data.SqlClient.SqlTransaction SqlTransaction
		{
			get { return this.sqlTransaction; }
			set { this.sqlTransaction = value; }
		}
	
		/// <summary>
		/// <para>
		/// Gets or sets the SqlConnection component.
		/// </para>
		/// </summary>
		public System.Data.SqlClient.SqlConnection SqlConnection
		{
			get { return this.sqlConnection; }
			set { this.sqlConnection = value; }
		}

		/// <summary>
		/// <para>
		/// Returns the SqlException component.
		/// </para>
		/// </summary>
		public System.Data.SqlClient.SqlException SqlException
		{
			get { return this.sqlException; }
		}
	
		/// <summary>
		/// <para>
		/// Returns the OtherException component.
		/// </para>
		/// </summary>
		public System.Exception OtherException
		{
			get { return this.otherException; }
		}
	
		/// <summary>
		/// <para>
		/// Gets or sets the ConnectionString component.
		/// </para>
		/// </summary>
		public String ConnectionString
		{
			get { return this.connectionString; }
			set { this.connectionString = value; }
		}

		/// <summary>
		/// <para>
		/// Gets or sets the CommandTimeOut component.
		/// </para>
		/// </summary>
		public int CommandTimeOut
		{
			get { return this.commandTimeOut; }
			set 
			{ 
				this.commandTimeOut = value;
				// Zero and negative values fall back to 30, the field's initial value, so the
				// stored timeout is always at least 1. For example, setting -5 or 0 leaves 30, and
				// setting 120 keeps 120.
				if (this.commandTimeOut <= 0)
					this.commandTimeOut = 30;
			}
		}

		#endregion

		#endregion

		#endregion

		#region Parameters


				/// <summary>
				/// <para>
				/// Gets parameter @RETURN_VALUE (sqlDbType=Int, direction=ReturnValue). This member supports the Framework infrastructure and is not intended to be used directly from your code.
				/// </para>
				/// </summary>
				public Object _RETURN_VALUE
				{
					get { return this._InternalRETURN_VALUE; }
				}
				/// <summary>
				/// _RETURN_VALUE has no public setter, so only code in this assembly can fill it.
				/// </summary>
				internal void setRETURN_VALUE(Object value)
				{
					this._InternalRETURN_VALUE = value;
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @Id (sqlDbType=Int, direction=Input).
				/// </para>
				/// </summary>
				public Object _Id
				{
					get { return this._InternalId; }
					set
					{
						this._InternalId = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @LanguageName (sqlDbType=VarChar, size=20, direction=Input).
				/// </para>
				/// </summary>
				public Object _LanguageName
				{
					get { return this._InternalLanguageName; }
					set
					{
						this._InternalLanguageName = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @Culture (sqlDbType=VarChar, size=10, direction=Input).
				/// </para>
				/// </summary>
				public Object _Culture
				{
					get { return this._InternalCulture; }
					set
					{
						this._InternalCulture = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @CultureIdentifier (sqlDbType=VarChar, size=6, direction=Input).
				/// </para>
				/// </summary>
				public Object _CultureIdentifier
				{
					get { return this._InternalCultureIdentifier; }
					set
					{
						this._InternalCultureIdentifier = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @CountryOrRegion (sqlDbType=VarChar, size=20, direction=Input).
				/// </para>
				/// </summary>
				public Object _CountryOrRegion
				{
					get { return this._InternalCountryOrRegion; }
					set
					{
						this._InternalCountryOrRegion = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @Ver (sqlDbType=Int, direction=Input).
				/// </para>
				/// </summary>
				public Object _Ver
				{
					get { return this._InternalVer; }
					set
					{
						this._InternalVer = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @ConsiderNull (sqlDbType=Char, direction=Input).
				/// </para>
				/// </summary>
				public Object _ConsiderNull
				{
					get { return this._InternalConsiderNull; }
					set
					{
						this._InternalConsiderNull = value;
					}
				}
		#endregion
	}
}
