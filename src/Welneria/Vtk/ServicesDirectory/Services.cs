/*
 * Services loads, creates and validates service records on SQL Server, on top of ServicesBase,
 * which holds the fields and the per-field rules. AddRecord is the only path to a new instance.
 * Validate calls eleven checks in a fixed order; each is a public static wrapper that passes its
 * value unchanged to the ServicesBase method of the same name. It returns the first InValid
 * status, or the status of the last check when every field passes. GetQuickList reads rows into a
 * DataSet table named ServicesList, keyed by institution rather than by a record id, and
 * SetVersion lets code in the assembly overwrite the inherited version field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.ServicesDirectory
{
	/// <summary>
	/// This class has no duplicate check and no list query other than GetQuickList. Every other
	/// member is a construction path, a validation wrapper or the version setter.
	/// </summary>
	public class Services : ServicesBase
	{
        //************************************************************
        //
        // Constructor for used when the ID is known
        //
        //************************************************************
		public Services(int id,  Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(id, appCon) {}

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
        private Services(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(appCon) {}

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
        public static Services AddRecord(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
        {
            // return new object
            Services services = new Services(appCon);
            // The constructor used here is private, so this is the only way to obtain an instance
            // without an id; the base's FillDataNew runs on it before it is returned.
            services.FillDataNew();
            return services;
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
			// returnStatus is an inherited field reused across calls, so it is cleared first. The
			// first check then runs only if Status reads Valid after Clear.
			returnStatus.Clear();
            // validate all properties
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateServiceTitle(ServiceTitle);
            // Each line runs only if every earlier one returned Valid, and it replaces
            // returnStatus with its own result. The order therefore decides which problem is
            // reported: with a bad MailStop and a bad FaxNumber, only MailStop is reported.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateMailStop(MailStop);
            // TypeId is the only check in this chain that also receives appCon.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateTypeId(TypeId, appCon);
            // This check takes a bool, so it sees only true or false and never a missing value.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateIsOwnVAVSCommittee(IsOwnVAVSCommittee);
            // The three phone checks run back to back, primary before secondary before fax, each
            // through its own base rule.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidatePrimaryPhone(PrimaryPhone);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateSecondaryPhone(SecondaryPhone);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateFaxNumber(FaxNumber);
            // The two cost checks take decimal values and run only after every phone check has
            // passed.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateOperatingCosts(OperatingCosts);
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateStaffCosts(StaffCosts);
            // LastUpdated is checked as a DateTime like any other field; Validate does not set it.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateLastUpdated(LastUpdated);
            // ChiefManager is checked last, so its status is what Validate returns when every
            // earlier field passes.
            if (returnStatus.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.Valid) returnStatus = ValidateChiefManager(ChiefManager);

            // This is the first InValid result in chain order, or the ChiefManager result if all
            // pass.
            return returnStatus;
		}
        #endregion
        //******************************************************
        //
        //      ValidateServiceTitle - static validate
        //
        //******************************************************
        #region ValidateServiceTitle
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateServiceTitle(string value)
		{
			// Public and static, so a single title can be checked without an instance; the base
			// result is returned as is.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateServiceTitle(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateMailStop - static validate
        //
        //******************************************************
        #region ValidateMailStop
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateMailStop(string value)
		{
			// This is a direct pass-through to the ServicesBase rule for mail stops.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateMailStop(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateTypeId - static validate
        //
        //******************************************************
        #region ValidateTypeId
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="appCon"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateTypeId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			// appCon is passed along because the base rule for type ids takes a connection.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateTypeId(value, appCon);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateIsOwnVAVSCommittee - static validate
        //
        //******************************************************
        #region ValidateIsOwnVAVSCommittee
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateIsOwnVAVSCommittee(bool value)
		{
			// This is a direct pass-through to the ServicesBase rule for this flag.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateIsOwnVAVSCommittee(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidatePrimaryPhone - static validate
        //
        //******************************************************
        #region ValidatePrimaryPhone
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidatePrimaryPhone(string value)
        {
            // This is a direct pass-through to the base rule for the primary number.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidatePrimaryPhone(value);
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateSecondaryPhone - static validate
        //
        //******************************************************
        #region ValidateSecondaryPhone
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateSecondaryPhone(string value)
        {
            // This is a direct pass-through to the base rule for the secondary number.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateSecondaryPhone(value);
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateFaxNumber - static validate
        //
        //******************************************************
        #region ValidateFaxNumber
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateFaxNumber(string value)
        {
            // This is a direct pass-through to the base rule for the fax number.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateFaxNumber(value);
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateOperatingCosts - static validate
        //
        //******************************************************
        #region ValidateOperatingCosts
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateOperatingCosts(decimal value)
        {
            // This is a direct pass-through to the base rule for operating costs.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateOperatingCosts(value);
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateStaffCosts - static validate
        //
        //******************************************************
        #region ValidateStaffCosts
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateStaffCosts(decimal value)
        {
            // This is a direct pass-through to the base rule for staff costs.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateStaffCosts(value);
            return rs;
        }
        #endregion
        //******************************************************
        //
        //      ValidateLastUpdated - static validate
        //
        //******************************************************
        #region ValidateLastUpdated
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateLastUpdated(DateTime value)
		{
			// This is a direct pass-through to the base rule for the update date.
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateLastUpdated(value);
			return rs;
		}
        #endregion
        //******************************************************
        //
        //      ValidateChiefManager - static validate
        //
        //******************************************************
        #region ValidateChiefManager
        /// <summary>
        /// Validates a given value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateChiefManager(string value)
        {
            // This is a direct pass-through to the base rule for the chief manager text.
            Welneria.Vtk.Kernel.Common.ReturnStatus rs = ServicesBase.ValidateChiefManager(value);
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
            // The row key here is InstitutionFK, aliased as ID, so idValue must be an institution
            // id; every row for that institution is returned. The table name comes from
            // ServicesMsSqlSrv.tableName and is concatenated, while the id goes in as a parameter.
            string stmt =
                "Select InstitutionFK As ID, ServiceTitle As ServiceTitle, MailStop As MailStop, TypeFK As TypeId, IsOwnVAVSCommittee As IsOwnVAVSCommittee, PrimaryPhone As PrimaryPhone, SecondaryPhone As SecondaryPhone, FaxNumber As FaxNumber, OperatingCosts As OperatingCosts, StaffCosts As StaffCosts, LastUpdated As LastUpdated, Ver As Version, ChiefManager As ChiefManager FROM  " + ServicesMsSqlSrv.tableName + 
                " WHERE InstitutionFK = @Id ";

            // The adapter gets a connection string, so Fill opens and closes the connection
            // itself.
            SqlDataAdapter da = new SqlDataAdapter(stmt, appCon.ConnectString);
            // The id is bound as @Id through AddWithValue, so its SQL type is inferred from the
            // int argument.
            da.SelectCommand.Parameters.AddWithValue("@Id", idValue);
            DataSet ds = new DataSet();

            // Get DataSet from Adapter
            da.Fill(ds, "ServicesList");
            // Disposing the adapter leaves the filled DataSet usable; when no row matches,
            // ServicesList is an empty table.
            da.Dispose();

            // The DataSet holds one table named ServicesList, with columns named after the class
            // properties.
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
			// The inherited version field is overwritten directly, with no check; internal limits
			// callers to this assembly.
			this.version = version;
		}
		#endregion

    }	// End of class
}	// End of namespace
