using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.ServicesDirectory
{
	/// <summary>
	/// Service staff record with validation and lookup queries layered on ServiceStaffBase. A new
	/// record is made only through AddRecord, and an existing one through the id constructor.
	/// </summary>
	public class ServiceStaff : ServiceStaffBase
	{
        //************************************************************
        //
        // Constructor for used when the ID is known
        //
        //************************************************************
		public ServiceStaff(int id,  Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(id, appCon) {}

        //************************************************************
        //
        // Private constructor used to create new object
        //
        //************************************************************
        
        #region Constructor & AddRecord
        /// <summary>
        /// Private constructor used to create new object
        /// </summary>
        /// <param name="appCon"></param>
        private ServiceStaff(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(appCon) {}

        //************************************************************
        //
        // Static method used to create new object
        //
        //************************************************************

        /// <summary>
        /// Create new object
        /// </summary>
        /// <param name="appCon"></param>
        /// <returns></returns>
        public static ServiceStaff AddRecord(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // return new object
            ServiceStaff serviceStaff = new ServiceStaff(appCon);
            // FillDataNew runs before the object is handed back, and the constructor is private,
            // so callers never get a new record that skipped it.
            serviceStaff.FillDataNew();
            return serviceStaff;
        }
        #endregion
        //************************************************************
        //
        // Validate()
        //
        //************************************************************
        #region Validate
        /// <summary>
        /// Validate all properties in the object
        /// </summary>
        /// <returns></returns>
		public override Welneria.Vtk.Kernel.Common.ReturnStatus Validate() 
		{ 
			// Each check below runs only while the status is Valid, so the chain relies on Clear
			// leaving it Valid. The first failing check is the one returned.
			returnStatus.Clear();
            // validate all properties
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateUserId(UserId, appCon);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateInstitutionId(InstitutionId, appCon);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateReportOrder(ReportOrder);
            // This runs after the user and institution checks, so it only sees ids that passed
            // their own validation. It takes both ids along with the flag.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateIsChief(InstitutionId, UserId, IsChief);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateIsVISNLiaison(IsVISNLiaison);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateProgramId(ProgramId, appCon);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateComment(Comment);

            return returnStatus;
		}
        #endregion
        //******************************************************
        //
        //      ValidateUserId - static validate
        //
        //******************************************************
        #region ValidateUserId
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateUserId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			// These static wrappers let one value be checked without loading a record, and each
			// returns the base result unchanged.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateUserId(value, appCon);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateInstitutionId - static validate
        //
        //******************************************************
        #region ValidateInstitutionId
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateInstitutionId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateInstitutionId(value, appCon);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateReportOrder - static validate
        //
        //******************************************************
        #region ValidateReportOrder
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateReportOrder(int value)
        {
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateReportOrder(value);
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateIsChief - static validate
        //
        //******************************************************
        #region ValidateIsChief
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateIsChief(int InstitutionId, int UserId, bool value)
		{
			// Unlike the other wrappers, the result here can depend on the institution and user as
			// well as the flag.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateIsChief(InstitutionId, UserId, value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateIsVISNLiaison - static validate
        //
        //******************************************************
        #region ValidateIsVISNLiaison
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateIsVISNLiaison(bool value)
		{
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateIsVISNLiaison(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateProgramId - static validate
        //
        //******************************************************
        #region ValidateProgramId
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateProgramId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateProgramId(value, appCon);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateComment - static validate
        //
        //******************************************************
        #region ValidateComment
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateComment(string value)
		{
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServiceStaffBase.ValidateComment(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      Get QuickList
        //
        //******************************************************
        #region GetQuickList
        /// <summary>
        /// Retrieves a quick list of given values
        /// </summary>
        /// <param name="idValue"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
        public static DataSet GetQuickList(int idValue, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // The aliases rename columns to the property names, such as UserFK as UserId,
            // ProgramFK as ProgramId and Ver as Version. Only the table name is joined into the
            // text; the id goes in as a parameter.
            string stmt =
                "Select Id As ID, UserFK As UserId, InstitutionFK As InstitutionId, ReportOrder As ReportOrder, IsChief As IsChief, IsVISNLiaison As IsVISNLiaison, ProgramFK As ProgramId, Comment As Comment, Ver As Version FROM  " + ServiceStaffMsSqlSrv.tableName + 
                " WHERE Id = @Id ";

            SqlDataAdapter da = new SqlDataAdapter(stmt, appCon.ConnectString);
            da.SelectCommand.Parameters.AddWithValue("@Id", idValue);
            DataSet ds = new DataSet();

            // Get DataSet from Adapter
            da.Fill(ds, "ServiceStaffList");
            // Fill opens and closes the connection itself, so only the adapter needs disposing. If
            // no row matches, "ServiceStaffList" comes back with zero rows.
            da.Dispose();

            return ds;
        }
        #endregion
        //******************************************************
        //
        //      Get QuickListByInstitutionId
        //
        //******************************************************
        #region GetQuickListByInstitutionId
        /// <summary>
        /// Retrieves a quick list for ServiceStaff
        /// </summary>
        /// <param name="InstitutionId">The current institutionId</param>        
        /// <param name="appCon"></param>
        /// <returns></returns>
        public static DataSet GetQuickListByInstitutionId(int InstitutionId, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // This is sent as a text batch that calls the procedure with @InstitutionId as its
            // argument, so the parameter added below must keep that exact name.
            string stmt = "VtkVoluntaryServiceStaffQuery @InstitutionId";
            SqlDataAdapter da = new SqlDataAdapter(stmt, appCon.ConnectString);
            da.SelectCommand.Parameters.AddWithValue("@InstitutionId", InstitutionId);
            DataSet ds = new DataSet();

            // Get DataSet from Adapter
            da.Fill(ds, "ServiceStaffList");
            da.Dispose();

            return ds;
        }
        #endregion
		//******************************************************
		//
		//      SetVersion ()
		//
		//******************************************************
		#region Internal - SetVersion ()
		internal void SetVersion(int version)
		{      
			// It is internal, so only code in this assembly can overwrite the version field.
			this.version = version;
		}
		#endregion

    }	// End of class
}	// End of namespace
