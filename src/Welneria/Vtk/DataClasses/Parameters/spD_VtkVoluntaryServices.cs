using System;
using System.Data.SqlClient;

namespace Welneria.Vtk.DataClasses.Parameters
{
    /// <summary>
    /// Carries the inputs, settings and results for one call of spD_VtkVoluntaryServices. There is
    /// no Id value: the inputs are _InstitutionFK, _TypeFK and _Ver.
    /// </summary>
    [Serializable]
    public class spD_VtkVoluntaryServices : MarshalByRefObject, IDisposable, IErrorInformation
    {
        internal SqlException sqlException;
        internal Exception otherException;
        private string connectionString;
        private object _InternalRETURN_VALUE;
        private object _InternalInstitutionFK;
        private object _InternalTypeFK;
        private object _InternalVer;

        /// <summary>
        /// This property returns the name of the stored procedure corresponding to this Parameters class.
        /// </summary>
        public string StoredProcedureName => "spD_VtkVoluntaryServices";

        /// <summary>
        /// This procedure must be called to release managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This Dispose is protected and can be reached by descendent classes.
        /// </summary>
        /// <param name="Disposing">It is typically set to TRUE.</param>
        protected void Dispose(bool Disposing)
        {
            // Clears the values, the exceptions, the connection string and the transaction.
            // sqlConnection and commandTimeOut keep their values.
            if (Disposing)
            {
                this._InternalRETURN_VALUE = null;
                this._InternalInstitutionFK = null;
                this._InternalTypeFK = null;
                this._InternalVer = null;
                this.sqlException = null;
                this.otherException = null;
                this.connectionString = null;
                this.sqlTransaction = null;
            }
        }

        /// <summary>
        /// This is equal to Dispose(false)
        /// </summary>
        protected void Finalize() => Dispose(false);

        /// <summary>
        /// This property returns the name of the stored procedure corresponding to this Parameters class.
        /// </summary>
        public string StoredProcedure => "spD_VtkVoluntaryServices";

        /// <summary>
        /// This property allows the calling application to manage any error discovered by the stored procedures class.
        /// </summary>
        public ErrorSourceEnum ErrorSource => this.errorSource;

        /// <summary>
        /// This procedure allows to reset input/output parameters.
        /// </summary>
        public void Reset()
        {
            // The connection string, connection, transaction and timeout are kept. Only the values
            // and the error state go back to their initial state, so the object can serve another
            // call.
            this._InternalRETURN_VALUE = null;
            this._InternalInstitutionFK = null;
            this._InternalTypeFK = null;
            this._InternalVer = null;
            this.errorSource = ErrorSourceEnum.Err0_NoError;
            this.sqlException = null;
            this.otherException = null;
        }

        /// <summary>
        /// It allows to specify an SQL Transaction.
        /// </summary>
        public SqlTransaction SqlTransaction
        {
            get => this.sqlTransaction;
            set => this.sqlTransaction = value;
        }

        /// <summary>
        /// It is the ADO.NET SqlConnection object to use to invoke the stored procedure.
        /// </summary>
        public SqlConnection SqlConnection
        {
            get => this.sqlConnection;
            set => this.sqlConnection = value;
        }

        /// <summary>
        /// It is the SqlException automatically generated as a result of an SQL error.
        /// </summary>
        public SqlException SqlException => this.sqlException;

        /// <summary>
        /// It is the Exception automatically generated as a result of an error different from SQL.
        /// </summary>
        public Exception OtherException => this.otherException;


        /// <summary>
        /// It is the connection string to use to open the connection with SQL server.
        /// </summary>
        public string ConnectionString
        {
            get => this.connectionString;
            set => this.connectionString = value;
        }

        /// <summary>
        /// This property is the SqlCommand.CommandTimeout value for the command that executes the stored procedure.<br />
        /// The default value is 30.
        /// </summary>
        public int CommandTimeOut
        {
            get => this.commandTimeOut;
            set
            {
                // Non-positive values are replaced by 30, so -1 reads back as 30. The unlimited
                // wait that 0 means for SqlCommand.CommandTimeout is therefore not reachable.
                this.commandTimeOut = value;
                if (this.commandTimeOut <= 0)
                    this.commandTimeOut = 30;
            }
        }

        /// <summary>
        /// Automatically generated RETURN_VALUE
        /// </summary>
        public object _RETURN_VALUE => this._InternalRETURN_VALUE;

        /// <summary>
        /// This is internal, so callers outside the assembly can only read the result through
        /// _RETURN_VALUE.
        /// </summary>
        internal void setRETURN_VALUE(Object value)
        {
            this._InternalRETURN_VALUE = value;
        }

        /// <summary>
        /// FK to Voluntary Institutions
        /// </summary>
        public object _InstitutionFK
        {
            // These inputs are typed as object, so null can stand for SQL NULL. Nothing here
            // checks that a value is an int.
            get => this._InternalInstitutionFK;
            set => this._InternalInstitutionFK = value;
        }

        public object _TypeFK
        {
            get => this._InternalTypeFK;
            set => this._InternalTypeFK = value;
        }

        public object _Ver
        {
            get => this._InternalVer;
            set => this._InternalVer = value;
        }

        private SqlTransaction sqlTransaction = null;
        private SqlConnection sqlConnection = null;
        private int commandTimeOut = 30;
        /// <summary>
        /// This is Err0_NoError until a call starts. It holds the failing stage after an
        /// unsuccessful call.
        /// </summary>
        internal ErrorSourceEnum errorSource = ErrorSourceEnum.Err0_NoError;
    }
}
