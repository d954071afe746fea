namespace Welneria.Vtk.DataClasses.Parameters
{
	using System;
	using System.Resources;

	/// <summary>
	/// Holds the parameter values and error state for one call of the spU_VtkMealsProvided stored
	/// procedure. It has the same layout as spU_VtkLanguages: one Object field per parameter, plus
	/// the connection, transaction, timeout and error details for the call.
	/// </summary>
	[Serializable]
	public class spU_VtkMealsProvided : MarshalByRefObject, IDisposable, IErrorInformation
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
		/// <summary>
		/// Every parameter field is Object, and null is its state after construction and after
		/// Reset. No conversion or range check happens here. A DateOfMeal that is not a DateTime, a
		/// NumberOfMeals outside SmallInt range, or a TimeLastPrinted longer than 30 characters is
		/// stored exactly as given.
		/// </summary>
		private Object _InternalDateOfMeal;
		private Object _InternalInstitutionFK;
		private Object _InternalVolunteerFK;
		private Object _InternalNumberOfMeals;
		private Object _InternalIsUnscheduled;
		private Object _InternalNameOfUnscheduled;
		private Object _InternalHowAdded;
		private Object _InternalIsReprinted;
		private Object _InternalTimeLastPrinted;
		private Object _InternalIsRemovedFromList;
		private Object _InternalVer;
		private Object _InternalConsiderNull;

		#endregion

		#region Properties

		public String StoredProcedureName
		{
			get 	{
				// Must stay equal to StoredProcedure below, which returns the same name.
				return "spU_VtkMealsProvided";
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
				    // back, sqlConnection is kept, and errorSource keeps its last value. The
				    // caller that opened the connection and transaction still has to end them. All
				    // fourteen parameter fields are cleared, the same set as in Reset.
				    if (Disposing)
				    {
						_InternalRETURN_VALUE = null;
						_InternalId = null;
						_InternalDateOfMeal = null;
						_InternalInstitutionFK = null;
						_InternalVolunteerFK = null;
						_InternalNumberOfMeals = null;
						_InternalIsUnscheduled = null;
						_InternalNameOfUnscheduled = null;
						_InternalHowAdded = null;
						_InternalIsReprinted = null;
						_InternalTimeLastPrinted = null;
						_InternalIsRemovedFromList = null;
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
			get	{ return "spU_VtkMealsProvided"; }
		}

		public ErrorSourceEnum ErrorSource
		{
			get 	{ return this.errorSource; }
		}

		public void Reset()
		{			
			// Reset clears the parameter values and error state. It keeps the connection,
			// transaction, connection string and timeout, so the same instance can be filled again
			// for another call. A field added to the class needs clearing here and in Dispose.
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalDateOfMeal = null;
			_InternalInstitutionFK = null;
			_InternalVolunteerFK = null;
			_InternalNumberOfMeals = null;
			_InternalIsUnscheduled = null;
			_InternalNameOfUnscheduled = null;
			_InternalHowAdded = null;
			_InternalIsReprinted = null;
			_InternalTimeLastPrinted = null;
			_InternalIsRemovedFromList = null;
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
			// The reference is stored as given and is not checked against SqlConnection.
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
				// stored timeout is always at least 1. For example, setting -1 leaves 30, and
				// setting 45 keeps 45.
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
				/// Gets or sets parameter @DateOfMeal (sqlDbType=DateTime, direction=Input).
				/// </para>
				/// </summary>
				public Object _DateOfMeal
				{
					get { return this._InternalDateOfMeal; }
					set
					{
						this._InternalDateOfMeal = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @InstitutionFK (sqlDbType=Int, direction=Input).
				/// </para>
				/// </summary>
				public Object _InstitutionFK
				{
					get { return this._InternalInstitutionFK; }
					set
					{
						this._InternalInstitutionFK = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @VolunteerFK (sqlDbType=Int, direction=Input).
				/// </para>
				/// </summary>
				public Object _VolunteerFK
				{
					get { return this._InternalVolunteerFK; }
					set
					{
						this._InternalVolunteerFK = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @NumberOfMeals (sqlDbType=SmallInt, direction=Input).
				/// </para>
				/// </summary>
				public Object _NumberOfMeals
				{
					get { return this._InternalNumberOfMeals; }
					set
					{
						this._InternalNumberOfMeals = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @IsUnscheduled (sqlDbType=Bit, direction=Input).
				/// </para>
				/// </summary>
				public Object _IsUnscheduled
				{
					get { return this._InternalIsUnscheduled; }
					set
					{
						this._InternalIsUnscheduled = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @NameOfUnscheduled (sqlDbType=VarChar, size=20, direction=Input).
				/// </para>
				/// </summary>
				public Object _NameOfUnscheduled
				{
					get { return this._InternalNameOfUnscheduled; }
					set
					{
						this._InternalNameOfUnscheduled = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @HowAdded (sqlDbType=Char, size=1, direction=Input).
				/// </para>
				/// </summary>
				public Object _HowAdded
				{
					get { return this._InternalHowAdded; }
					set
					{
						this._InternalHowAdded = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @IsReprinted (sqlDbType=Bit, direction=Input).
				/// </para>
				/// </summary>
				public Object _IsReprinted
				{
					get { return this._InternalIsReprinted; }
					set
					{
						this._InternalIsReprinted = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @TimeLastPrinted (sqlDbType=VarChar, size=30, direction=Input).
				/// </para>
				/// </summary>
				public Object _TimeLastPrinted
				{
					get { return this._InternalTimeLastPrinted; }
					set
					{
						this._InternalTimeLastPrinted = value;
					}
				}

				/// <summary>
				/// <para>
				/// Gets or sets parameter @IsRemovedFromList (sqlDbType=Bit, direction=Input).
				/// </para>
				/// </summary>
				public Object _IsRemovedFromList
				{
					get { return this._InternalIsRemovedFromList; }
					set
					{
						this._InternalIsRemovedFromList = value;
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
