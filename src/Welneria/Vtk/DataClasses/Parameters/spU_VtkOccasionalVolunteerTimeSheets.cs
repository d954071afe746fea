/*
 * Holds the inputs, return value and error state for one call of the
 * spU_VtkOccasionalVolunteerTimeSheets stored procedure, laid out like the Monthlies parameter
 * class. Callers set the object-typed inputs and the connection settings. The internal members
 * (errorSource, the two exception fields and setRETURN_VALUE) are the ones written back during
 * execution. Reset clears all of it so the same instance can be reused.
 */
namespace Welneria.Vtk.DataClasses.Parameters
{
	[System.Serializable]
	public class spU_VtkOccasionalVolunteerTimeSheets: System.MarshalByRefObject, System.IDisposable, IErrorInformation
	{
		/// <summary>
		/// Written when an execution step catches a SqlException. Only Reset and Dispose clear it,
		/// so it can outlive the call that set it.
		/// </summary>
		internal System.Data.SqlClient.SqlException sqlException;
		internal System.Exception otherException;

		private string connectionString;

		/// <summary>
		/// Each _Internal field backs the property of the same name. Null stands for "no value
		/// set".
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalStationFK;
		private object _InternalComments;
		private object _InternalOrganizationFK;
		private object _InternalServiceAssignmentFK;
		private object _InternalNumberInGroup;
		private object _InternalTotalHours;
		private object _InternalDateWorkProvided;
		private object _InternalRecordStatus;
		private object _InternalVer;
		private object _InternalConsiderNull;
		public string StoredProcedureName
		{
			get { return "spU_VtkOccasionalVolunteerTimeSheets"; }
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	
		/// <summary>
		/// With true, nulls every parameter value, both exceptions, the connection string and the
		/// transaction reference. The SqlConnection reference and errorSource are not touched.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalStationFK = null;
				_InternalComments = null;
				_InternalOrganizationFK = null;
				_InternalServiceAssignmentFK = null;
				_InternalNumberInGroup = null;
				_InternalTotalHours = null;
				_InternalDateWorkProvided = null;
				_InternalRecordStatus = null;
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
			Dispose(false);
		}
		public string StoredProcedure
		{
			get
			{
				return "spU_VtkOccasionalVolunteerTimeSheets";
			}
		}

		//update
		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;

		/// <summary>
		/// Names the stage reached by the last execution, as set through the internal errorSource
		/// field.
		/// </summary>
		public ErrorSourceEnum ErrorSource 
		{
			get { return errorSource; }
		}

		/// <summary>
		/// Clears inputs, return value, errorSource and both exceptions, but keeps the connection,
		/// transaction, connection string and timeout. One configured instance can therefore run
		/// several calls.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalStationFK = null;
			_InternalComments = null;
			_InternalOrganizationFK = null;
			_InternalServiceAssignmentFK = null;
			_InternalNumberInGroup = null;
			_InternalTotalHours = null;
			_InternalDateWorkProvided = null;
			_InternalRecordStatus = null;
			_InternalVer = null;
			_InternalConsiderNull = null;

			errorSource = ErrorSourceEnum.Err0_NoError;

			sqlException = null;
			otherException = null;
		}


		private System.Data.SqlClient.SqlTransaction sqlTransaction = null;
		private System.Data.SqlClient.SqlConnection sqlConnection = null;
		private int commandTimeOut = 30;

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

		/// <summary>
		/// Any value of zero or below becomes 30: setting 0 yields 30, setting 120 yields 120.
		/// </summary>
		public int CommandTimeOut
		{
			get { return commandTimeOut; }
			set 
			{ 
				commandTimeOut = value; 
				if (commandTimeOut <= 0) commandTimeOut = 30;
			}
		}


		/// <summary>
		/// Has no public setter. Only setRETURN_VALUE, which is internal to the assembly, can store
		/// the result.
		/// </summary>
		public object _RETURN_VALUE
		{
			get { return _InternalRETURN_VALUE; }
		}

		internal void setRETURN_VALUE(object value)
        {
			_InternalRETURN_VALUE = value;
		}

		public object _Id
		{
			get { return _InternalId;  }
			set { _InternalId = value; }
		}

		public object _StationFK
		{
			get { return _InternalStationFK;  }
			set { _InternalStationFK = value; }
		}

		public object _Comments
		{
			get { return _InternalComments;  }
			set { _InternalComments = value; }
		}

		public object _OrganizationFK
		{
			get { return _InternalOrganizationFK;  }
			set { _InternalOrganizationFK = value; }
		}

		public object _ServiceAssignmentFK
		{
			get { return _InternalServiceAssignmentFK;  }
			set { _InternalServiceAssignmentFK = value; }
		}

		public object _NumberInGroup
		{
			get { return _InternalNumberInGroup;  }
			set { _InternalNumberInGroup = value; }
		}

		public object _TotalHours
		{
			get { return _InternalTotalHours;  }
			set { _InternalTotalHours = value; }
		}

		public object _DateWorkProvided
		{
			get { return _InternalDateWorkProvided;  }
			set { _InternalDateWorkProvided = value; }
		}

		public object _RecordStatus
		{
			get { return _InternalRecordStatus;  }
			set { _InternalRecordStatus = value; }
		}

		public object _Ver
		{
			get { return _InternalVer;  }
			set { _InternalVer = value; }
		}

		/// <summary>
		/// Carried as one more input value alongside the others. Like every property here, it is
		/// typed object and may stay null.
		/// </summary>
		public object _ConsiderNull
		{
			get { return _InternalConsiderNull;  }
			set { _InternalConsiderNull = value; }
		}

	}
}
