using System;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;
using System.Resources;
using System.Text;

/*    
* This is class file is designed to hold data coming from or going to the DonationMsSqlSrv table
*/
namespace Welneria.Vtk.Donations {
	/// <summary>
	/// Holds one row of the DonationMsSqlSrv table. The static Validate and GetQuickList members
	/// work without an instance.
	/// </summary>
	public class Donation : DonationBase {
        /// <summary>
        /// This is used to construct a Donation object based on data already in the table, where id indictates the row id
        /// </summary>
        /// <param name="id">The row id that this Donation object is based on</param>
        /// <param name="appCon">The database connection to use</param> 
        public Donation(int id, ApplicationConnection appCon)
            : base(id, appCon)
        {
        }


        /// <summary>
        /// This can be used to construct a Donation object based on a row in a dataset.  For example this could be used after a database
        /// query.
        /// </summary>
        /// <param name="appCon">The database connection to use</param> 
        private Donation(ApplicationConnection appCon)
            : base( appCon)
        {
        }

        /// <summary>
        /// This is used to add a new Donation object.  It makes sure that all initialization happens correctly.
        /// </summary>
        /// <param name="appCon">The database connection to use</param> 
        public static Donation AddRecord(ApplicationConnection appCon)
        {
            Donation donation = new Donation(appCon);
            // The private constructor leaves AddRecord as the only way to create a new Donation
            // here, so FillDataNew always runs before the caller gets the object.
            donation.FillDataNew();
            return donation;
        }

        

		/// <summary>
		/// This validates all the properties of a donation; if it returns an error this means that data within the
        /// object is invalid.
		/// </summary> 
		public override ReturnStatus Validate()
		{
			// The checks run in this fixed order and each one replaces returnStatus. Only the
			// first failing field is reported, and every check after it is skipped. If Clear
			// leaves a status other than Success, nothing is checked at all.
			returnStatus.Clear();
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDonationTypeId(DonationTypeId, appCon);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDonorId(DonorId, appCon);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateInstitutionId(InstitutionId, appCon);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateIsMonetary(IsMonetary);
            // The check number is judged together with DonationTypeId, which has already passed by
            // the time this runs. Moving this above the type check would pair it with an
            // unverified type.
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCheckNumber(CheckNumber, DonationTypeId);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCheckDate(CheckDate);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDonationDate(DonationDate);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateAcknowledgementDate(AcknowledgementDate);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDonationReferenceFK(DonationReferenceFK, appCon);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDonationDescription(DonationDescription);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateGeneralPostFund(GeneralPostFund);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateFieldServiceReceipt(FieldServiceReceipt);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDesignation(Designation);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidatePost_Unit_Chapter(Post_Unit_Chapter);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateInMemoryOf(InMemoryOf);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateSalutation(Salutation);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCC1(CC1);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCC2(CC2);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCC3(CC3);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCC4(CC4);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateCC5(CC5);
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateFamilyContact(FamilyContact);
        	return returnStatus;
		}

		/// <summary>
		/// These static wrappers hand each value unchanged to the matching DonationBase rule, so
		/// one field can be checked without an instance. Validate calls them in its own fixed
		/// order.
		/// </summary>
		public static ReturnStatus ValidateDonationTypeId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateDonationTypeId(value, appCon);
			return returnStatus;
		} 
		public static ReturnStatus ValidateDonorId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateDonorId(value, appCon);
			return returnStatus;
		} 
		public static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateInstitutionId(value, appCon);
			return returnStatus;
		} 
		public static ReturnStatus ValidateIsMonetary(bool value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateIsMonetary(value);
			return returnStatus;
		} 
		/// <summary>
		/// value1 carries the donation type id. How it affects the check number is decided by the
		/// base rule.
		/// </summary>
		public static ReturnStatus ValidateCheckNumber(string value, int value1) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCheckNumber(value, value1);
			return returnStatus;
		} 
		public static ReturnStatus ValidateCheckDate(DateTime value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCheckDate(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateDonationDate(DateTime value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateDonationDate(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateAcknowledgementDate(DateTime value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateAcknowledgementDate(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateDonationReferenceFK(int value, ApplicationConnection appCon) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateDonationReferenceFK(value, appCon);
			return returnStatus;
		} 
		public static ReturnStatus ValidateDonationDescription(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateDonationDescription(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateGeneralPostFund(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateGeneralPostFund(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateFieldServiceReceipt(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateFieldServiceReceipt(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateDesignation(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateDesignation(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidatePost_Unit_Chapter(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidatePost_Unit_Chapter(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateInMemoryOf(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateInMemoryOf(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateSalutation(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateSalutation(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateCC1(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCC1(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateCC2(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCC2(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateCC3(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCC3(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateCC4(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCC4(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateCC5(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateCC5(value);
			return returnStatus;
		} 
		public static ReturnStatus ValidateFamilyContact(string value) 
		{
			ReturnStatus returnStatus = DonationBase.ValidateFamilyContact(value);
			return returnStatus;
		}


        /// <summary>
        /// Get a quick list of Donation datarows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickList(int idValue)
        {
            // The aliases rename the foreign key columns to the property names, so DonationTypeFK
            // becomes DonationTypeId and Ver becomes Version. Readers of the set must use these
            // names.
            string query = "Select ID As ID, DonationTypeFK As DonationTypeId, DonorFK As DonorId, InstitutionFK As InstitutionId, DonationValue As DonationValue, IsMonetary As IsMonetary, CheckNumber As CheckNumber, CheckDate As CheckDate, DonationDate As DonationDate, AcknowledgementDate As AcknowledgementDate, DonationReferenceFK As DonationReferenceFK, DonationDescription As DonationDescription, GeneralPostFund As GeneralPostFund, FieldServiceReceipt As FieldServiceReceipt, Designation As Designation, Post_Unit_Chapter As Post_Unit_Chapter, InMemoryOf As InMemoryOf, Salutation As Salutation, CC1 As CC1, CC2 As CC2, CC3 As CC3, CC4 As CC4, CC5 As CC5, FamilyContact As FamilyContact, Ver As Version FROM  " + DonationMsSqlSrv.tableName;
            StringBuilder sbQuery = new StringBuilder(query);

            // Zero means no filter and returns every row. Any other value, negative included,
            // filters on Id; for example 42 appends WHERE Id = '42'.
            if (idValue != 0)
                sbQuery.Append(" WHERE Id = '" + idValue + "' ");
            
            return ApplicationConnection.ExecuteQuery(sbQuery.ToString(), "DonationList");
        }

        /// <summary>
        /// Get a quick list of Donation datarows for one row or for all rows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickList()
        {
            // Zero is the all-rows value of the overload above.
            return Donation.GetQuickList(0);
        }

        /// <summary>
        /// Get a quick list of Donation datarows for one row or for all rows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickListBy_StationId(int StationId)
        {
            // The station id follows the procedure name as a positional argument; for example 7
            // gives "spS_DonationsQuickListBy_StationId 7".
            StringBuilder query = new StringBuilder("spS_DonationsQuickListBy_StationId " + StationId.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "GetQuickListBy_StationId", out timeout);
        }

        /// <summary>
        /// Get a quick list of Donation datarows by Reference# for one row or for all rows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickListReferencesBy_StationId(int StationId)
        {
            StringBuilder query = new StringBuilder("spS_DonationsQuickListReferencesBy_StationId " + StationId.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "GetQuickListReferencesBy_StationId", out timeout);
        }

        /// <summary>
        /// Get a quick list of Donation datarows for one row or for all rows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickListDonationDetailsBy_DonationId(int DonationId)
        {
            StringBuilder query = new StringBuilder("spS_DonationsGetDetailsBy_DonationId " + DonationId.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "DonationDetails", out timeout);
        }

        /// <summary>
        /// Get a list of Gift and Post Fund.
        /// </summary> 
        public static DataSet GetQuickListGPFsBy_StationId(int StationId)
        {
            StringBuilder query = new StringBuilder("spS_DonationsQuickListGPFsBy_StationId " + StationId.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "GetQuickListGPFsBy_StationId", out timeout);
        }

        /// <summary>
        /// Get a list of a donation by Gift and Post Fund.
        /// </summary> 
        public static DataSet GetQuickListDonationsBy_GPFs(int gfpFK)
        {
            StringBuilder query = new StringBuilder("spS_DonationsBy_GPFs " + gfpFK.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "DonationsBy_GPFs", out timeout);
        }

        /// <summary>
        /// Get a list of a donation by Reference.
        /// </summary> 
        public static DataSet GetQuickListDonationsBy_REFs(int refFK)
        {
            StringBuilder query = new StringBuilder("spS_DonationsBy_REFs " + refFK.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "DonationsBy_REFs", out timeout);
        }

        /// <summary>
        /// Get a quick list of Donation datarows by StationId and on DonorId for one row or for all rows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickListBy_StationId_DonorId(int StationId, int DonorId)
        {
            StringBuilder query = new StringBuilder("spS_DonationsQuickListBy_StationId_DonorId ");
            // The arguments are positional, so the station id must come first and the donor id
            // second, giving for example "7, 12". Swapping them asks the procedure for different
            // rows.
            query.Append(StationId.ToString() + ", " + DonorId.ToString());
            int timeout = 0;
            return ApplicationConnection.ExecuteQuery(query.ToString(), "GetQuickListBy_StationId_DonorId", out timeout);
        }

        /// <summary>
        /// Get a quick list of Donation datarows by StationId and on donation date.
        /// </summary> 
        public static DataSet GetQuickListBy_StationId_DonationDate(int StationId, DateTime DonationDate)
        {
            // not crafting SQL query statement, use SqlCommand param for security issue
            SqlCommand cmd = new SqlCommand("spS_DonationQuickListBy_StationId_DonationDate");
            // The parameters are bound by name, so their order here need not match the order
            // declared in the procedure.
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@StationId", System.Data.SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = StationId;
            // SqlDbType.DateTime only holds dates from the year 1753 on. An earlier value such as
            // DateTime.MinValue fails when the command runs.
            param = cmd.Parameters.Add("@DonationDate", System.Data.SqlDbType.DateTime);
            param.Direction = ParameterDirection.Input;
            param.Value = DonationDate;

            return ApplicationConnection.ExecuteQuery(cmd, "GetQuickListBy_StationId_DonationDate");
        }

        /// <summary>
        /// Get a quick list of Donation datarows by StationId between beginDate and endDate.
        /// </summary> 
        public static DataSet GetQuickListBy_StationId_BeginDate_EndDate(int StationId, DateTime BeginDate, DateTime EndDate)
        {
            // not crafting SQL query statement, use SqlCommand param for security issue
            SqlCommand cmd = new SqlCommand("spS_DonationQuickListBy_StationId_BeginDate_EndDate");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@StationId", System.Data.SqlDbType.Int);
            param.Direction = ParameterDirection.Input;
            param.Value = StationId;
            // Both dates share the same SqlDbType.DateTime lower limit of the year 1753.
            param = cmd.Parameters.Add("@BeginDate", System.Data.SqlDbType.DateTime);
            param.Direction = ParameterDirection.Input;
            param.Value = BeginDate;
            param = cmd.Parameters.Add("@EndDate", System.Data.SqlDbType.DateTime);
            param.Direction = ParameterDirection.Input;
            param.Value = EndDate;

            return ApplicationConnection.ExecuteQuery(cmd, "GetQuickListBy_StationId_BeginDate_EndDate");
        }

        /// <summary>
        /// Get a quick list of Donation data by criteria for donation search.
        /// </summary> 
        public static DataSet GetQuickListDataForDonationSearch(string Inst, string BeginDate, string EndDate,
            string DonorType, int Value, string GPF, string Check, string LastName,
            string Org, string LocalBranch, string OtherGroup, string Reference, string InMemoryOf)
        {
            // Every argument is wrapped in single quotes and placed in the order the procedure
            // expects. A null string becomes the empty literal '' because string concatenation
            // treats null as empty. Value is an int, so 250 is sent as '250'.
            StringBuilder query = new StringBuilder("spQL_VtkDonationSearch '" + EscapeQuotes(Inst) + "', '"
                + EscapeQuotes(BeginDate) + "', '" + EscapeQuotes(EndDate) + "', '" + EscapeQuotes(DonorType) + "', '" + Value + "', '"
                + EscapeQuotes(GPF) + "', '" + EscapeQuotes(Check) + "', '" + EscapeQuotes(LastName) + "', '" + EscapeQuotes(Org) + "', '" + EscapeQuotes(LocalBranch) + "', '"
                + EscapeQuotes(OtherGroup) + "', '" + EscapeQuotes(Reference) + "', '" + EscapeQuotes(InMemoryOf) + "'");
            return ApplicationConnection.ExecuteQueryTimeout(query.ToString(), "GetQuickListDataForDonationSearch");
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal.
        /// </summary> 
        private static string EscapeQuotes(string value)
        {
            // Null passes through unchanged. The caller's concatenation then turns it into an
            // empty string.
            if (value == null)
                return null;
            // Each quote is doubled, so O'Neil becomes O''Neil and stays inside one quoted
            // literal.
            return value.Replace("'", "''");
        }

        internal void SetVersion(int version)
		{
			// Sets the version with no check. The method is internal, so only code in this
			// assembly can change it.
			this.version = version;
		}
		
	}
}
