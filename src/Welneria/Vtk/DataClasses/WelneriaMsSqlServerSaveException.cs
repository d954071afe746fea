/*
 * Carries the details of a failed stored-procedure save: the message plus the class name,
 * transaction type, procedure name and error source. These are fixed in the constructor and
 * exposed only through read-only properties.
 */
using System;

namespace Welneria.Vtk.DataClasses
{
    public class WelneriaMsSqlServerSaveException: Exception
    {
        private string className;
        private string errorSource;
        private string transactionType;
        private string storedProcedureName;

        public string ClassName
        {
            get
            {
                return className;
            }
        }

        public string ErrorSource
        {
            get
            {
                return errorSource;
            }
        }

        public string TransactionType
        {
            get
            {
                return transactionType;
            }
        }
        
        public string StoredProcedureName
        {
            get
            {
                return storedProcedureName;
            }
        }

        public WelneriaMsSqlServerSaveException (string msg, string className, string transactionType, string storedProcedureName, string errorSource):
            base(msg)
        {
            // Exception.Source is also set to the class name, so a handler that reads only Source
            // still sees which class failed.
            this.Source = className;
            this.className = className;
            this.errorSource = errorSource;
            this.transactionType = transactionType;
            this.storedProcedureName = storedProcedureName;

        }
    }
}
