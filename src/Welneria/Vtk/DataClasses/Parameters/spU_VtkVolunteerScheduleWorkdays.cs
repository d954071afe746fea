/*
 * Holds the inputs, return value and error state for one call of the
 * spU_VtkVolunteerScheduleWorkdays stored procedure; the caller fills it and the executor class of
 * the same name reads and writes it. Each input is an object, so null can mean "no value", which
 * the executor sends as a database NULL. Before Execute the caller may set a connection string, or
 * an open connection and transaction, and a timeout. Afterwards ErrorSource, SqlException,
 * OtherException and _RETURN_VALUE report the outcome. Reset clears inputs and outcome so the same
 * object can be reused.
 */
using System;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses.Parameters;

namespace Welneria.Vtk.DataClasses.Parameters
{
	#region Parameters
	[Serializable]
	public class spU_VtkVolunteerScheduleWorkdays : MarshalByRefObject, IDisposable, IErrorInformation
	{
		// Properties

		internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
		/// <summary>
		/// Written only through setRETURN_VALUE by the executor, and left null when the procedure's
		/// return value came back as DBNull.
		/// </summary>
		private object _InternalRETURN_VALUE;
		private object _InternalId;
		private object _InternalCode;
		private object _InternalDays;
		private object _InternalAppearsAs;
		private object _InternalVer;
		private object _InternalConsiderNull;
		internal SqlException sqlException;
		internal Exception otherException;
		private SqlTransaction sqlTransaction = null;
		private SqlConnection sqlConnection = null;
		private string connectionString;
		private int commandTimeOut = 30;

		#region Dispose and Finalize

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only drops references: the held values, exceptions, connection string and transaction
		/// are nulled, while sqlConnection and errorSource keep their values and no connection or
		/// transaction is closed here.
		/// </summary>
		protected void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				_InternalRETURN_VALUE = null;
				_InternalId = null;
				_InternalCode = null;
				_InternalDays = null;
				_InternalAppearsAs = null;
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

		#endregion
		#region Public fields

		public string StoredProcedureName
		{
			get
			{
				return "spU_VtkVolunteerScheduleWorkdays";
			}
		}

		public string StoredProcedure
		{
			get
			{
				return (StoredProcedureName);
			}
		}

		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return errorSource;
			}
		}

		#endregion
		#region Public procedures

		/// <summary>
		/// Unlike Dispose, this keeps the connection, transaction, connection string and timeout,
		/// so the next Execute runs with the same connection settings and only fresh inputs.
		/// </summary>
		public void Reset()
		{
			_InternalRETURN_VALUE = null;
			_InternalId = null;
			_InternalCode = null;
			_InternalDays = null;
			_InternalAppearsAs = null;
			_InternalVer = null;
			_InternalConsiderNull = null;
			errorSource = ErrorSourceEnum.Err0_NoError;
			sqlException = null;
			otherException = null;
		}

		public SqlTransaction SqlTransaction
		{
			get
			{
				return sqlTransaction;
			}
			set
			{
				sqlTransaction = value;
			}
		}

		public SqlConnection SqlConnection
		{
			get
			{
				return sqlConnection;
			}
			set
			{
				sqlConnection = value;
			}
		}

		public SqlException SqlException
		{
			get
			{
				return (sqlException);
			}
		}

		public Exception OtherException
		{
			get
			{
				return (otherException);
			}
		}

		public string ConnectionString
		{
			get
			{
				return connectionString;
			}
			set
			{
				connectionString = value;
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
				// Zero or a negative value falls back to the 30-second default, e.g. setting -5
				// leaves 30; in ADO.NET a command timeout of 0 would otherwise mean waiting
				// without any limit.
				if (commandTimeOut <= 0)
					commandTimeOut = 30;
			}
		}

		#endregion
		#region setXXX

		public object _RETURN_VALUE
		{
			get
			{
				return (_InternalRETURN_VALUE);
			}
		}

		internal void setRETURN_VALUE(object value)
		{
			_InternalRETURN_VALUE = value;
		}

		public object _Id
		{
			get
			{
				return (_InternalId);
			}
			set
			{
				_InternalId = value;
			}
		}

		public object _Code
		{
			get
			{
				return (_InternalCode);
			}
			set
			{
				_InternalCode = value;
			}
		}

		public object _Days
		{
			get
			{
				return (_InternalDays);
			}
			set
			{
				_InternalDays = value;
			}
		}

		public object _AppearsAs
		{
			get
			{
				return (_InternalAppearsAs);
			}
			set
			{
				_InternalAppearsAs = value;
			}
		}

		public object _Ver
		{
			get
			{
				return (_InternalVer);
			}
			set
			{
				_InternalVer = value;
			}
		}

		public object _ConsiderNull
		{
			get
			{
				return (_InternalConsiderNull);
			}
			set
			{
				_InternalConsiderNull = value;
			}
		}

		#endregion
	}
	#endregion
}
