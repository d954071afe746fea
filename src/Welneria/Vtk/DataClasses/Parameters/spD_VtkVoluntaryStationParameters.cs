using System;

using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses.Parameters
{
    /// <summary>
    /// Summary description for sD_VtkVoluntaryStationParameters.
    /// </summary>
    [Serializable]
    public class spD_VtkVoluntaryStationParameters : MarshalByRefObject, IDisposable, IErrorInformation
    {
        #region Internal variable
        /// <summary>
        /// The executor class in the StoredProcedures namespace writes these when a call fails.
        /// Only Reset and Dispose clear them, so a reused object can still show an earlier failure.
        /// </summary>
        internal System.Data.SqlClient.SqlException sqlException;
        internal Exception otherException;
        private string connectionString;
        /// RETURN_VALUE
        private object _InternalRETURN_VALUE;
        /// InstitutionFK
        private object _InternalInstitutionFK;
        /// DefaultLanguageFK
        private object _InternalDefaultLanguageFK;
        /// AlternateLanguageFK
        private object _InternalAlternateLanguageFK;
        /// Ver
        private object _InternalVer;
        #endregion
        
        #region Stored Procedure Info
        ///StoredProcedureName
        public string StoredProcedureName
        {
            // This must match the CommandText the executor sends. StoredProcedure below returns
            // the same name.
            get { return "spD_VtkVoluntaryStationParameters"; }
        }
 
        ///Dispose
        public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// Dispose
		protected void Dispose(bool Disposing) 
		{
			// Only references are dropped here. The connection and transaction are not closed or
			// disposed; they stay with the caller that supplied them.
			if (Disposing) 
            {
				_InternalRETURN_VALUE = null;
				_InternalInstitutionFK = null;
				_InternalDefaultLanguageFK = null;
				_InternalAlternateLanguageFK = null;
				_InternalVer = null;

				sqlException		= null;
				otherException		= null;
				connectionString	= null;
				sqlTransaction		= null;
			}
		}
		/// Finalize
		protected void Finalize() 
		{
			Dispose(false);
		}

		public string StoredProcedure
		{
			get { return "spD_VtkVoluntaryStationParameters"; }
		}

        public ErrorSourceEnum ErrorSource
        {
            // Names the stage Execute was in when it failed. It reads Err0_NoError after a
            // successful run.
            get { return errorSource; }
        }
		/// Reset
		///Resets all parameter variables to the null value
		public void Reset() 
		{
			// Clears the inputs, the return value and the error state so the object can be reused
			// for another Execute. The connection, transaction, connection string and timeout are
			// kept.
			_InternalRETURN_VALUE = null;
			_InternalInstitutionFK = null;
			_InternalDefaultLanguageFK = null;
			_InternalAlternateLanguageFK = null;
			_InternalVer = null;

            errorSource = ErrorSourceEnum.Err0_NoError;
            sqlException = null;
            otherException = null;
		}
        #endregion
        
        #region Connection parameters
		///sqlTransaction - default NULL
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
       	/// <summary>
       	/// The executor assigns this to the command as is. Null runs the call without a
       	/// transaction; otherwise it must belong to the connection the command runs on.
       	/// </summary>
       	private System.Data.SqlClient.SqlTransaction sqlTransaction = null; 
		public System.Data.SqlClient.SqlTransaction SqlTransaction 
		{
			get { return sqlTransaction; }
			set { sqlTransaction = value; }
		}		
        ///sqlConnection - default NULL
        private System.Data.SqlClient.SqlConnection sqlConnection = null;
		/// <summary>
		/// When set, the executor runs on this connection and never opens or closes it, so it must
		/// already be open. When null, the executor opens its own connection.
		/// </summary>
		public System.Data.SqlClient.SqlConnection SqlConnection 
		{
			get { return sqlConnection; }
			set { sqlConnection = value; }
		}
        ///SqlClient.SqlException
        public System.Data.SqlClient.SqlException SqlException 
		{
			get { return sqlException; }
		}
        
		public Exception OtherException 
		{
			get { return otherException; }
		}

        /// connectionstring
		public string ConnectionString
		{
			// Used only when SqlConnection is null. Null or empty falls back to the executor's own
			// lookup.
			get { return connectionString; }
			set { connectionString = value; }
		}
        

        ///<summary> CommandTimeOut, the number of seconds the query should spend in locked state before timing out.</summary>
        private int commandTimeOut = 30; // in seconds, default sql is 30;
        public int CommandTimeOut
        {
            get { return commandTimeOut; }
            set 
            { 
                commandTimeOut = value; 
                // Zero or negative becomes 30, so setting 0 or -5 reads back as 30. The no-limit
                // value 0 that SqlCommand accepts cannot be requested.
                if (commandTimeOut <= 0)
                    commandTimeOut = 30; // default set it back to default
            }
        }



        #endregion

        #region Stored Procedure Parameters
		/// Return value of the stored procedure
        public object _RETURN_VALUE
        {
            // Null before a call, after Reset, or when the procedure returned DBNull.
            get { return _InternalRETURN_VALUE;}
        }
        ///<summary>Set method is internal</summary>
        internal void setRETURN_VALUE(object value)
        {
            _InternalRETURN_VALUE = value;
        }
        
        /// Get and set method for input parameter
        public object _InstitutionFK
        {
            // Null is sent as DBNull. Any other value goes to an Int parameter, so it must convert
            // to int or Execute fails and stores the exception.
            get { return _InternalInstitutionFK; }
            set { _InternalInstitutionFK = value; }
        }

        /// Get and set method for input parameter
        public object _DefaultLanguageFK
        {
            get { return _InternalDefaultLanguageFK; }
            set { _InternalDefaultLanguageFK = value; }
        }

        /// Get and set method for input parameter
        public object _AlternateLanguageFK
        {
            get { return _InternalAlternateLanguageFK; }
            set { _InternalAlternateLanguageFK = value; }
        }

        /// Get and set method for input parameter
        public object _Ver
        {
            get { return _InternalVer; }
            set { _InternalVer = value; }
        }
        #endregion
	}
}
