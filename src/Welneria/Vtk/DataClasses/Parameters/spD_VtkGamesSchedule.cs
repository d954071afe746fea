/*
 * Carries the inputs, result and error state of one call to the spD_VtkGamesSchedule stored
 * procedure. A caller fills Id, HostStationFk, GameTypeFk and Ver and passes the object to
 * StoredProcedures.spD_VtkGamesSchedule.Execute. Execute sends each value as an Int parameter,
 * with null sent as SQL NULL, and records the failing stage, any exception and the return value
 * here. Reset prepares the object for another call.
 */
using System;
using System.Data.SqlClient;


namespace Welneria.Vtk.DataClasses.Parameters
{
	[Serializable()]
	public class spD_VtkGamesSchedule : MarshalByRefObject, IDisposable, IErrorInformation
	{
		/// <summary>
		/// Internal so Execute and its helpers can write them directly; callers read them through
		/// the matching read-only properties.
		/// </summary>
		internal SqlException sqlException;
		internal Exception otherException;
		internal ErrorSourceEnum errorSource=ErrorSourceEnum.Err0_NoError;

		/// <summary>
		/// A non-null SqlConnection is used by Execute as is and left open; with null, Execute
		/// opens and then closes its own connection.
		/// </summary>
		private SqlTransaction sqlTransaction=null;
		private SqlConnection sqlConnection=null;
        private string connectionString;
		private int commandTimeOut=30;

		#region IDisposable Members

        public string StoredProcedureName
        {
            get { return "spD_VtkGamesSchedule"; }
        }

		public void Dispose()
		{
		    this.Dispose(true);
		    GC.SuppressFinalize(this);
		}

		protected void Dispose(bool Disposing)
		{
			if(Disposing)
			{
				this._InternalRETURN_VALUE=null;

				this._InternalId=null;
				this._InternalHostStationFk=null;
				this._InternalGameTypeFk=null;
		  
				this._InternalVer=null;

				this.sqlException=null;
				this.otherException=null;
				this.connectionString=null;
				this.sqlTransaction=null;
			}
		}

		protected void Finalize()
		{
			this.Dispose(false);
		}

		#endregion

		public string StoredProcedure
		{
			get { return "spD_VtkGamesSchedule"; }
		}

		public ErrorSourceEnum ErrorSource
		{
			get
			{
				return(this.errorSource);
			}
		}

		#region Reset

		/// <summary>
		/// Clears values and errors but keeps the connection, transaction, connection string and
		/// timeout; Execute itself never clears an earlier exception.
		/// </summary>
		public void Reset()
		{
			this._InternalRETURN_VALUE=null;

			this._InternalId=null;
			this._InternalHostStationFk=null;
			this._InternalGameTypeFk=null;
	  
			this._InternalVer=null;

			this.errorSource=ErrorSourceEnum.Err0_NoError;
			this.sqlException=null;
			this.otherException=null;
		}

		#endregion
		#region Properties

		public SqlTransaction SqlTransaction
		{
			get
			{
				return(this.sqlTransaction);
			}
			set
			{
				this.sqlTransaction=value;
			}
		}

		public SqlConnection SqlConnection
		{
			get
			{
				return(this.sqlConnection);
			}
			set
			{
				this.sqlConnection=value;
			}
		}

		public SqlException SqlException
		{
			get
			{
				return(this.sqlException);
			}
		}

		public Exception OtherException
		{
			get
			{
				return(this.otherException);
			}
		}

		public string ConnectionString
		{
			get{return(this.connectionString);}
			set{this.connectionString=value;}
		}

		public int CommandTimeOut
		{
			get{return(this.commandTimeOut);}
			// Zero or negative input falls back to 30, e.g. -1 stores 30.
			set{
				this.commandTimeOut=value;
				if(this.commandTimeOut<=0) this.commandTimeOut=30;
			}
		}

  
		object _InternalRETURN_VALUE=null;

		public object _RETURN_VALUE
		{
			get{return(this._InternalRETURN_VALUE);}
		}

		internal void setRETURN_VALUE(object value)
		{
			this._InternalRETURN_VALUE=value;
		}

		object _InternalId=null;

		public object _Id
		{
			get{return(this._InternalId);}
			set{this._InternalId=value;}
		}

  
		/// <summary>
		/// Null here is sent as SQL NULL; any other value is passed unchanged as an Int parameter.
		/// </summary>
		object _InternalHostStationFk=null;

		public object _HostStationFk
		{
			get{return(this._InternalHostStationFk);}
			set{this._InternalHostStationFk=value;}
		}

  
		object _InternalGameTypeFk=null;

		public object _GameTypeFk
		{
			get{return(this._InternalGameTypeFk);}
			set{this._InternalGameTypeFk=value;}
		}

  
		object _InternalVer=null;

		public object _Ver
		{
			get{return(this._InternalVer);}
			set{this._InternalVer=value;}
		}

		#endregion
	}
}
