/*
 * Donor record over DonorBase: it loads by id, creates new records through AddRecord, validates
 * each editable field in a fixed order, and runs read-only list queries. Validate chains static
 * rule methods that each hide a DonorBase rule and delegate to it unchanged, so a caller can check
 * one value without an instance. The list methods build command text by concatenation, either a
 * SELECT over the donor table or a stored-procedure call with positional arguments, and run it
 * through the static ApplicationConnection.ExecuteQuery.
 */
using System;
using System.Data;
using System.Text;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Donations
{
    public class Donor : DonorBase
    {
        #region Constructors

        public Donor(int id, ApplicationConnection appCon)
            : base(id, appCon)
        { }

        /// <summary>
        /// Private so that callers get a new donor only from AddRecord, which pairs construction
        /// with FillDataNew.
        /// </summary>
        private Donor(ApplicationConnection appCon)
            : base(appCon)
        { }

        #endregion

        #region Factory


        public static Donor AddRecord(ApplicationConnection appCon)
        {
            Donor donor = new Donor(appCon);
            donor.FillDataNew();
            return donor;
        }


       #endregion

        #region Validation

        /// <summary>
        /// Short-circuits on the first failure: each rule runs only while the status is still
        /// Successful, so the returned status describes the earliest failing field and later fields
        /// go unchecked. DonorTypeId is checked before the organization and affiliation rules,
        /// which both take it as an argument.
        /// </summary>
        public override ReturnStatus Validate() 
        {
            this.returnStatus.Clear();
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateDonorTypeId(DonorTypeId, appCon);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateInstitutionId(InstitutionId, appCon);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateOrganizationId(OrganizationId, DonorTypeId, appCon);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateNamePrefix(NamePrefix);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateFirstName(FirstName);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateMiddleName(MiddleName);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateLastName(LastName);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateNameSuffix(NameSuffix);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateDonorAffiliation(DonorAffiliation, DonorTypeId);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateAddress1(Address1);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateAddress2(Address2);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateCity(City);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateStateId(StateId, appCon);
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateZip(Zip);
            return this.returnStatus;
        }

        /// <summary>
        /// Hides the base rule with new so it is reachable as Donor.ValidateDonorTypeId; it adds no
        /// checks of its own, and the wrappers below follow the same pattern.
        /// </summary>
        public static new ReturnStatus ValidateDonorTypeId(int value, ApplicationConnection appCon)
        {
            ReturnStatus rs = DonorBase.ValidateDonorTypeId(value, appCon);
            return rs;
        }

        public static new ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
        {
            ReturnStatus rs = DonorBase.ValidateInstitutionId(value, appCon);
            return rs;
        }

        /// <summary>
        /// value is the organization id and value1 the donor type id, in the order Validate passes
        /// them.
        /// </summary>
        public static  new ReturnStatus ValidateOrganizationId(int value, int value1, ApplicationConnection appCon)
        {
            ReturnStatus rs = DonorBase.ValidateOrganizationId(value, value1, appCon);
            return rs;
        }

        public static new ReturnStatus ValidateNamePrefix(string value)
        {
            ReturnStatus rs = DonorBase.ValidateNamePrefix(value);
            return rs;
        }

        public static new ReturnStatus ValidateFirstName(string value)
        {
            ReturnStatus rs = DonorBase.ValidateFirstName(value);
            return rs;
        }

        public static new ReturnStatus ValidateMiddleName(string value)
        {
            ReturnStatus rs = DonorBase.ValidateMiddleName(value);
            return rs;
        }

        public static new ReturnStatus ValidateLastName(string value)
        {
            ReturnStatus rs = DonorBase.ValidateLastName(value);
            return rs;
        }

        public static new ReturnStatus ValidateNameSuffix(string value)
        {
            ReturnStatus rs = DonorBase.ValidateNameSuffix(value);
            return rs;
        }

        /// <summary>
        /// value1 carries the donor type id, so the affiliation rule can depend on the type.
        /// </summary>
        public static new ReturnStatus ValidateDonorAffiliation(string value, int value1)
        {
            ReturnStatus rs = DonorBase.ValidateDonorAffiliation(value, value1);
            return rs;
        }

        public static new ReturnStatus ValidateAddress1(string value)
        {
            ReturnStatus rs = DonorBase.ValidateAddress1(value);
            return rs;
        }

        public static new ReturnStatus ValidateAddress2(string value)
        {
            ReturnStatus rs = DonorBase.ValidateAddress2(value);
            return rs;
        }

        public static new ReturnStatus ValidateCity(string value)
        {
            ReturnStatus rs = DonorBase.ValidateCity(value);
            return rs;
        }

        public static new ReturnStatus ValidateStateId(int value, ApplicationConnection appCon)
        {
            ReturnStatus rs = DonorBase.ValidateStateId(value, appCon);
            return rs;
        }

        public static new ReturnStatus ValidateZip(string value)
        {
            ReturnStatus rs = DonorBase.ValidateZip(value);
            return rs;
        }

      #endregion

        /// <summary>
        /// Returns every donor when idValue is 0, otherwise only the row with that id; columns are
        /// aliased to the property names, and Ver comes back as Version.
        /// </summary>
        public static DataSet GetQuickList(int idValue)
        {
            string selectFields = "Select ID As ID, " +
                "DonorTypeFK As DonorTypeId, " +
                "InstitutionFK As InstitutionId, " +
                "OrganizationFK As OrganizationId, " +
                "NamePrefix As NamePrefix, " +
                "FirstName As FirstName, " +
                "MiddleName As MiddleName, " +
                "LastName As LastName, " +
                "NameSuffix As NameSuffix, " +
                "DonorAffiliation As DonorAffiliation, " +
                "Address1 As Address1, " +
                "Address2 As Address2, " +
                "City As City, " +
                "StateFK As StateId, " +
                "Zip As Zip, " +
                "Ver As Version " +
                "FROM  " + DonorMsSqlSrv.tableName;

            StringBuilder commandString = new StringBuilder(selectFields);

            if (idValue != 0)
            {
                // For idValue 42 this appends WHERE Id = '42'; since the value is an int, only
                // digits and an optional minus sign reach the text.
                commandString.Append(" WHERE Id = '" + idValue + "' ");
            }

            // This ExecuteQuery overload takes no row-count out parameter, unlike the
            // stored-procedure lists below.
            return ApplicationConnection.ExecuteQuery(commandString.ToString(), "DonorList");
        }

        /// <summary>
        /// Passes 0, the no-filter value, so the full donor list comes back.
        /// </summary>
        public static DataSet GetQuickList()
        {
            return GetQuickList(0);
        }

        /// <summary>
        /// Calls a stored procedure with station id and affiliation as positional arguments; the
        /// numRows count from ExecuteQuery is discarded.
        /// </summary>
        public static DataSet GetQuickListBy_StationId_DonorAffiliation(int StationId, string DonorAffiliation)
        {
            StringBuilder sbCmd = new StringBuilder("spS_DonorQuickListBy_StationId_DonorAffilitation ");
            // A null affiliation is sent as an empty string literal, and each single quote is
            // doubled so the text stays inside the literal: St. Mary's becomes 'St. Mary''s'.
            sbCmd.Append(StationId.ToString() + ", " + "'" + (DonorAffiliation ?? string.Empty).Replace("'", "''") + "'");
            int numRows = 0;
            return ApplicationConnection.ExecuteQuery(sbCmd.ToString(), "GetQuickListBy_StationId_DonorAffiliation", out numRows);
        }


        public static DataSet GetQuickListBy_StationId_LastName(int StationId, string LastName)
        {
            StringBuilder sbCmd = new StringBuilder("spS_DonorQuickListBy_StationId_LastName ");
            // Same quoting as the affiliation list: null becomes '' and each single quote is
            // doubled.
            sbCmd.Append(StationId.ToString() + ", " + "'" + (LastName ?? string.Empty).Replace("'", "''") + "'");
            int numRows = 0;
            return ApplicationConnection.ExecuteQuery(sbCmd.ToString(), "GetQuickListBy_StationId_LastName", out numRows);
        }

        public static DataSet GetQuickListBy_StationId_OrganizationId(int StationId, int OrganizationId)
        {
            StringBuilder sbCmd = new StringBuilder("spS_DonorQuickListBy_StationId_OrganizationId ");
            // Both arguments are ints, so they go in unquoted; station 3 and organization 7 give
            // the arguments 3, 7.
            sbCmd.Append(StationId.ToString() + ", " + OrganizationId.ToString());
            int numRows = 0;
            return ApplicationConnection.ExecuteQuery(sbCmd.ToString(), "GetQuickListBy_StationId_OrganizationId", out numRows);
        }

        public static DataSet GetQuickListBy_StationId(int StationId)
        {
            StringBuilder sbCmd = new StringBuilder("spS_DonorQuickListBy_StationId " + StationId.ToString());
            int numRows = 0;
            return ApplicationConnection.ExecuteQuery(sbCmd.ToString(), "GetQuickListBy_StationId", out numRows);
        }

        /// <summary>
        /// Lets code in the same assembly overwrite the inherited version value directly, without
        /// calling Validate.
        /// </summary>
        internal void SetVersion(int version)
        {
            this.version = version;
        }
    }
}
