using System;

namespace Welneria.Vtk.DataClasses
{
    /// <summary>
    /// Every call to ErrorHandler ends by throwing, so callers never continue past it.
    /// </summary>
    public class ErrorHandle
    {
        #region Constructors
        public ErrorHandle()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Publicly visable static method that Throws a new Exception
        /// </summary>
        public static void ErrorHandler(string className, string transactionType, IErrorInformation ie)
        {
            string ex =  ie.ErrorSource.ToString();

            // The SQL exception text is preferred, with ErrorSource text used when there is none.
            // ErrorSource must be non-null because ToString is called on it.
            string msg = ie.SqlException != null ? ie.SqlException.ToString() : ex;
            string msg2 = ie.StoredProcedureName;
            // Ensure user friendly messages, while adding additional development information as necessary
            WelneriaMsSqlServerSaveException ne = new WelneriaMsSqlServerSaveException(
                msg,
                className, transactionType, ie.StoredProcedureName, 
                ie.ErrorSource.ToString());
            // Callers pass a field or class name such as "DonorType" or "GamesRegistration" as
            // className.
            throw ne;
        }
        #endregion
    }
}
