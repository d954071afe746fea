using System;

namespace Welneria.Vtk.DataClasses.Parameters
{
	///<summary>
	/// Parameter container for the spI_VtkMealsProvided class.
	///</summary>
	[Serializable()]
	public class spI_VtkMealsProvided : System.MarshalByRefObject, System.IDisposable, IErrorInformation
	{
		/// <summary>
		/// Every parameter is held as an untyped object and starts null. Only Reset and
		/// Dispose(true) clear it, so a value set for one call is still there for a later one
		/// unless either runs.
		/// </summary>
		private object _InternalRETURN_VALUE = null;

		private object _InternalId = null;

		private object _InternalDateOfMeal = null;

		private object _InternalInstitutionFK = null;

		private object _InternalVolunteerFK = null;

		private object _InternalNumberOfMeals = null;

		private object _InternalIsUnscheduled = null;

		private object _InternalNameOfUnscheduled = null;

		private object _InternalHowAdded = null;

		private object _InternalIsReprinted = null;

		private object _InternalTimeLastPrinted = null;

		private object _InternalIsRemovedFromList = null;

		private object _InternalVer = null;

		/// <summary>
		/// Starts at Err0_NoError and is internal, so only this assembly sets where a call failed.
		/// Reset restores Err0_NoError.
		/// </summary>
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError; 

		internal System.Data.SqlClient.SqlException sqlException; 
		internal System.Exception otherException;

		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;

		private System.Data.SqlClient.SqlConnection sqlConnection = null;

		private string connectionString;
		/// <summary>
		/// This is the default timeout. The setter also falls back to 30 for zero or negative
		/// input.
		/// </summary>
		private int commandTimeOut = 30;

		///<summary>
		/// (read-only) The name of the stored procedure
		///</summary>
		public string StoredProcedureName
		{
			get
			{
				// This must stay equal to StoredProcedure, which returns the same name.
				return "spI_VtkMealsProvided";
			}
		}

		///<summary>
		///Unload all memory resources for this object
		///</summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		///<summary>
		/// Frees memory resources for the parameter object
		///</summary>
		/// <param name="Disposing">
		/// Whether or not we should really dispose this object
		/// </param>
		protected void Dispose(bool Disposing)
		{
			// With false, nothing is cleared. With true, values, errors, connection string and
			// transaction are dropped, while SqlConnection, errorSource and CommandTimeOut keep
			// their values.
			if( Disposing )
			{
				// Release the resources for the fields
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

				// Release the error resources
				sqlException = null;
				otherException = null;

				// Release any references 
				connectionString = null;
				sqlTransaction = null;
			} 
		}

		///<summary>
		/// Finalizes the object
		///</summary>
		protected void Finalize()
		{
			// Passes false, so calling this leaves all fields as they are.
			Dispose(false);
		}

		///<summary>
		/// (Read Only) The name of the stored procedure
		///</summary>
		public string StoredProcedure
		{
			get
			{
				return "spI_VtkMealsProvided";
			}
		}

		///<summary>
		/// Returns where the error occurred within the stored procedure process
		///</summary>
		///<returns>An error source enum</returns>
		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return this.errorSource;
			}
		}

		///<summary>
		/// Resets the object.
		///</summary>
		public void Reset()
		{
			// Only values and error state are cleared. ConnectionString, SqlConnection,
			// SqlTransaction and CommandTimeOut stay, so the object can be refilled and used again
			// with the same connection settings.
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
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

		///<summary>
		/// The sql transaction used in this query
		///</summary>
		public System.Data.SqlClient.SqlTransaction SqlTransaction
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

		///<summary>
		/// A sql connection object
		///</summary>
		public System.Data.SqlClient.SqlConnection SqlConnection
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

		///<summary>
		/// Contains sql exceptions if there are any
		///</summary>
		///<returns>A System.Data.SqlClient.SqlException</returns>
		public System.Data.SqlClient.SqlException SqlException
		{
			get
			{
				return this.sqlException;
			}
		}

		///<summary>
		/// Contains general exceptions if there are any
		///</summary>
		///<returns>A System.Exception</returns>
		public System.Exception OtherException
		{
			get
			{
				return this.otherException;
			}
		}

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

		public int CommandTimeOut
		{
			get
			{
				return commandTimeOut;
			}
			set
			{
				commandTimeOut = value;
				// Zero or negative means the default: 0 or -10 gives 30, while 90 keeps 90.
				if( commandTimeOut <= 0 )
					commandTimeOut = 30;
			}
		}

		// Return value

		///<summary>
		/// (read-only) _RETURN_VALUE. 
		///</summary>
		public object _RETURN_VALUE
		{
			get
			{
				return _InternalRETURN_VALUE;
			}
		}

		///<summary>
		/// (write-only) _RETURN_VALUE 
		///</summary>
		internal void setRETURN_VALUE(object value)
		{
			// Internal, so code outside this assembly can read _RETURN_VALUE but cannot set it.
			_InternalRETURN_VALUE = value;
		}

		///<summary>
		/// @Id. 
		///</summary>
		public object _Id
		{
			get
			{
				return _InternalId;
			}
			set
			{
				_InternalId = value;
			}
		}

		///<summary>
		/// @DateOfMeal. 
		///</summary>
		public object _DateOfMeal
		{
			get
			{
				return _InternalDateOfMeal;
			}
			set
			{
				_InternalDateOfMeal = value;
			}
		}

		///<summary>
		/// @InstitutionFK. 
		///</summary>
		public object _InstitutionFK
		{
			get
			{
				return _InternalInstitutionFK;
			}
			set
			{
				_InternalInstitutionFK = value;
			}
		}

		///<summary>
		/// @VolunteerFK. 
		///</summary>
		public object _VolunteerFK
		{
			get
			{
				return _InternalVolunteerFK;
			}
			set
			{
				_InternalVolunteerFK = value;
			}
		}

		///<summary>
		/// @NumberOfMeals. 
		///</summary>
		public object _NumberOfMeals
		{
			get
			{
				return _InternalNumberOfMeals;
			}
			set
			{
				_InternalNumberOfMeals = value;
			}
		}

		///<summary>
		/// @IsUnscheduled. 
		///</summary>
		public object _IsUnscheduled
		{
			get
			{
				return _InternalIsUnscheduled;
			}
			set
			{
				_InternalIsUnscheduled = value;
			}
		}

		///<summary>
		/// @NameOfUnscheduled. 
		///</summary>
		public object _NameOfUnscheduled
		{
			get
			{
				return _InternalNameOfUnscheduled;
			}
			set
			{
				_InternalNameOfUnscheduled = value;
			}
		}

		///<summary>
		/// @HowAdded. 
		///</summary>
		public object _HowAdded
		{
			get
			{
				return _InternalHowAdded;
			}
			set
			{
				_InternalHowAdded = value;
			}
		}

		///<summary>
		/// @IsReprinted. 
		///</summary>
		public object _IsReprinted
		{
			get
			{
				return _InternalIsReprinted;
			}
			set
			{
				_InternalIsReprinted = value;
			}
		}

		///<summary>
		/// @TimeLastPrinted. 
		///</summary>
		public object _TimeLastPrinted
		{
			get
			{
				return _InternalTimeLastPrinted;
			}
			set
			{
				_InternalTimeLastPrinted = value;
			}
		}

		///<summary>
		/// @IsRemovedFromList. 
		///</summary>
		public object _IsRemovedFromList
		{
			get
			{
				return _InternalIsRemovedFromList;
			}
			set
			{
				_InternalIsRemovedFromList = value;
			}
		}

		///<summary>
		/// @Ver. 
		///</summary>
		public object _Ver
		{
			get
			{
				return _InternalVer;
			}
			set
			{
				_InternalVer = value;
			}
		}

	}
}
