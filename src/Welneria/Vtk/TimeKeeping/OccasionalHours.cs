/*
 * Extends the generated OccasionalHoursBase record for the VtkOccasionalHours table with display
 * names from joined service, institution and organization tables, extra validation rules, a guard
 * against saving closed records, and a set of static list queries. New records come from
 * AddRecord, which sets up new-record data and blanks the joined names; Refresh reloads the base
 * record, then runs a one-row join query and copies a name only when its foreign key is positive
 * and the joined column is not null. Validate runs a chain of checks that stops at the first
 * failure, starting with relationship checks that load the referenced Organization and Service
 * objects. Save throws before base.Save runs whenever RecordStatus is "C". The static GetQuickList
 * and GetSiteMonthly methods build SQL filtered by station, optionally by calendar month, and
 * leave out closed records unless asked; they differ mainly in joined columns and sort order.
 */
using System;
using System.Data;
using System.Data.SqlClient;


using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;



using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Data;
using Welneria.Vtk.Common;

namespace Welneria.Vtk.TimeKeeping
{
//This file is not generated 
	/// <summary>
	/// This class represents an entity in the table VtkOccasionalHours.
	/// </summary>
	public class OccasionalHours : Welneria.Vtk.DataClasses.OccasionalHoursBase
	{
		/// <summary>
		/// Column names read from the row returned by GetOtherTableData; they must match the column
		/// names in that query's SELECT list, or the IsNull and indexer lookups in Refresh will not
		/// find them.
		/// </summary>
		private const string voluntaryInstitutionNameOfInstitutionField = "NameOfInstitution";
		private const string benefitingServiceServiceNameField = "ServiceName";
		private const string benefitingServiceCodeField = "Code";
		private const string volunteerOrganizationOrganizationNameField = "OrganizationName";
		private const string volunteerOrganizationCodeField = "Code";
		/// <summary>
		/// Label written into each ReturnStatus this class creates, so a caller can tell which
		/// entity produced a failure.
		/// </summary>
		private const string className = "OccasionalHours";
		/// <summary>
		/// Cached display names from the joined tables, exposed read-only by the properties below.
		/// InitializeData sets them to "" for new records, and Refresh overwrites one only when its
		/// key is positive and the joined value is not null, so an earlier value survives a refresh
		/// that fails those tests.
		/// </summary>
		internal string voluntaryInstitutionNameOfInstitution;
		internal string benefitingServiceServiceName;
		internal string volunteerOrganizationOrganizationName;

		///<summary>
		/// 'NameOfInstitution' field of the VtkVoluntaryInstitutions entity.
		/// </summary>
		public string VoluntaryInstitutionNameOfInstitution
		{
			get{return voluntaryInstitutionNameOfInstitution;}
		}

		/// <summary>
		/// 'ServiceName' field of the VtkBenefitingServices entity.
		/// </summary>
		public string BenefitingServiceServiceName
		{
			get{return benefitingServiceServiceName;}
		}

		/// <summary>
		/// 'OrganizationName' field of the VtkVolunteerOrganizations entity.
		/// </summary>
		public string VolunteerOrganizationOrganizationName
		{
			get{return volunteerOrganizationOrganizationName;}
		}

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id"></param>
		public  OccasionalHours(int id) : base(id)
		{
		}
		/// <summary>
		/// Parameterless constructor is private, so outside this class a record without an id can
		/// only be obtained through AddRecord, which also initializes its data.
		/// </summary>
		private OccasionalHours()
		{
		}

		public static OccasionalHours AddRecord()
		{
			// Factory for a record not yet stored: it builds the object with the private
			// constructor, then InitializeData prepares it before it is handed out.
			OccasionalHours obj = new OccasionalHours();
			obj.InitializeData();
			return obj;
		}

		private void InitializeData()
		{			
			// FillDataNew (in the base class) runs first to set up the new-record fields; the
			// joined names are then set to empty strings so their getters return "" rather than
			// null before any Refresh.
			FillDataNew();
			voluntaryInstitutionNameOfInstitution = "";
			benefitingServiceServiceName = "";
			volunteerOrganizationOrganizationName = "";
		}

		public override void Refresh()
		{
			// base.Refresh runs before the join query so the key fields tested below
			// (serviceAssignmentId, stationId, organizationId) are the ones the base leaves in
			// place.
			base.Refresh();
			DataRow dr = GetOtherTableData();
			// Each name is copied only when its key is above 0 and the joined column is not
			// DBNull; otherwise the cached value stays as it was, e.g. a record with
			// organizationId 0 keeps the "" set by InitializeData.
			if (serviceAssignmentId > 0 &&!dr.IsNull(benefitingServiceServiceNameField)) benefitingServiceServiceName = dr[benefitingServiceServiceNameField].ToString();
			if (!dr.IsNull(voluntaryInstitutionNameOfInstitutionField) && stationId > 0) voluntaryInstitutionNameOfInstitution = dr[voluntaryInstitutionNameOfInstitutionField].ToString();
			if (!dr.IsNull(volunteerOrganizationOrganizationNameField) && organizationId > 0) volunteerOrganizationOrganizationName = dr[volunteerOrganizationOrganizationNameField].ToString();
		}

		/// <summary>
		/// Reads the record's own id plus the three display names in one query; LEFT OUTER JOINs
		/// keep the row even when a key has no matching service, institution or organization, and
		/// those columns then come back as DBNull, which Refresh tests with IsNull.
		/// </summary>
		private DataRow GetOtherTableData()
		{
			string sql = 
@"SELECT VT.id, BS.ServiceName, VI.NameOfInstitution, VO.OrganizationName " +
" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
" WHERE VT.id = @id";
			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			// The @id parameter is bound from this.ToString().
			myCommand.SelectCommand.Parameters.AddWithValue("@id", this.ToString());
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OtherTableData");
			myCommand.Dispose();
			// Only the first row is used; if no row matches the id, the Rows collection is empty
			// and indexing it throws, so this needs a record that exists in the table.
			return ds.Tables["OtherTableData"].Rows[0];
		}

		#endregion

		#region Validation methods
		/// <summary>
		/// Checks if all the properties of this object are valid. Additionally calls ValidateRelations 
		/// method to make sure all the relationship are valid.
		/// </summary>
		/// <returns>Value of type ReturnStatus.</returns>
		public override ReturnStatus Validate()
		{
			// Resets the shared returnStatus field, then runs each check only while the status is
			// still Succeed, so the caller gets the first failing check's result and later checks
			// are skipped. Relationship checks run first, before any per-field rule.
			returnStatus.Clear();
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = ValidateRelations();
			// Station, organization and service ids go through the base rules together with
			// appCon, after ValidateRelations has already loaded the referenced organization and
			// service.
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateStationId(stationId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateComments(comments);
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateOrganizationId(organizationId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateServiceAssignmentId(serviceAssignmentId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateNumberInGroup(numberInGroup);
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateTotalHours(totalHours);
			if (returnStatus.Status == ReturnStatusIndicator.Succeed) returnStatus = OccasionalHours.ValidateDateWorkProvided(dateWorkProvided);
			return returnStatus;
		} 

		/// <summary>
		/// Validates all the relations.
		/// </summary>
		/// <returns></returns>
		[RelationshipDoc(GeneratorVersion.Version, Conditional = false)]
		public ReturnStatus ValidateRelations()
		{
			// Builds a local ReturnStatus, separate from the instance field, tagged with the class
			// name and the pseudo property "[Relations Check]"; Validate assigns whatever this
			// returns to its own field and tests its Status.
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = className;
			returnStatus.PropertyName = "[Relations Check]";
			// Relationship 'VtkOccasionalHours_VtkVolunteerOrganizations' validation
			Organization objOrganization = new Organization(organizationId,(ApplicationConnection) appCon);
			if(objOrganization.IsInactive == true)
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Only active organizations are allowed. (Organization: " + 
										objOrganization.OrganizationName + " (ID: " + organizationId.ToString() +
										") is inactive)" ;
				return returnStatus;
			}
			else if( objOrganization.Scope == "L" && objOrganization.StationId != stationId)
			{
				// A local-scope ("L") organization must belong to the record's station: an
				// organization with StationId 4 on a record with stationId 9 fails here, and the
				// message shows the organization code and 9.
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Current station is not associated with the local organization code entered.\r\n (Invalid Code / StationId: "+
										objOrganization.Code + " / " + stationId +")";
				return returnStatus;
			}
			// Relationship 'VtkOccasionalHours_VtkBenefitingServices' validation
			Service objService = new Service(serviceAssignmentId,(ApplicationConnection) appCon);
			if( objService.Scope == "L" && objService.StationId != stationId)
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Current station is not associated with the local service code entered.\r\n (Invalid Code / StationId: "+
										objService.Code + " / " + stationId +")";
				return returnStatus;
			}

			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property StationId.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="appCon"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
		{
			// Hides the base static with new and returns the base result unchanged. The other
			// wrappers below do the same, apart from ValidateDateWorkProvided.
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateStationId(value, appCon);
			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property Comments.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateComments(string value)
		{
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateComments(value);
			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property OrganizationId.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="appCon"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateOrganizationId(value, appCon);
			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property ServiceAssignmentId.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="appCon"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateServiceAssignmentId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateServiceAssignmentId(value, appCon);
			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property NumberInGroup.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateNumberInGroup(int value)
		{
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateNumberInGroup(value);
			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property TotalHours.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateTotalHours(int value)
		{
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateTotalHours(value);
			return returnStatus;
		}

		/// <summary>
		/// Validates the value for the property DateWorkProvided.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>Value of type ReturnStatus.</returns>
		public static new ReturnStatus ValidateDateWorkProvided(System.DateTime value)
		{
			ReturnStatus returnStatus = OccasionalHoursBase.ValidateDateWorkProvided(value);
			// The future-date test runs only if the base rule passed. Comparing value.Date with
			// Today ignores the time of day, so any time today passes, while midnight of the
			// following day fails.
			if (returnStatus.Status == ReturnStatusIndicator.Succeed && value.Date > System.DateTime.Today)
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "'DateWorkProvided' can not be Greater than today's date.";
			}
			return returnStatus;
		}

		#endregion

		#region Save method
		/// <summary>
		/// Saves OccasionalHoursBase object to the database.
		/// </summary>
		/// <returns></returns>
		public override ReturnStatus Save()
		{
			// A SaveCheck failure becomes a WelneriaValidationException instead of a returned
			// status, so base.Save is never reached for a closed record. The exception's property
			// name is taken from the instance returnStatus field, not from the local result.
			ReturnStatus returnStatus = SaveCheck();
			if (returnStatus.Status != ReturnStatusIndicator.Succeed)
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, this.returnStatus.PropertyName);
			return base.Save();
		}

		/// <summary>
		/// The system will not allow updates or deletes for a record with a 'Record Status' = 'Closed'.
		/// </summary>
		/// <returns></returns>
		public ReturnStatus SaveCheck()
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = className;
			returnStatus.PropertyName = "RecordStatus";
			// "C" is the closed status. Any other value, including null, passes, because string
			// equality with null is false.
			if (this.RecordStatus == "C")
			{
				returnStatus.Status = ReturnStatusIndicator.Fail;
				returnStatus.ErrorText = "Updates and deletes are not allowed for an OccasionalHours entry with a 'Record Status' of 'Closed'.";
			}
			return returnStatus;
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetQuickList(int stationId, bool includeClosedRecords,  ApplicationConnection appCon)
		{
			// Reads only the main table's own columns, renamed to property-style names, for one
			// station.
			string sql = @"Select id ID, " + 
							"StationFK StationId, " +
							"OrganizationFK OrganizationId, " + 
							"Comments Comments, " +
							"ServiceAssignmentFK ServiceAssignmentId, " +
							"DateWorkProvided DateWorkProvided, " +
							"TotalHours TotalHours, " +
							"RecordStatus RecordStatus " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName +
							" WHERE StationFK = " + stationId +  " "  ;
			 // The closed-record clause comes after the WHERE, so AND narrows the station filter,
			 // and it has to be appended before ORDER BY.
			 if(!includeClosedRecords)
				sql += " AND (RecordStatus <> 'C') ";
			sql += " ORDER BY StationFK";

			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			// The result table is named OccasionalHoursList, the same name every DataSet-returning
			// list method in this class uses, so callers can read any of them the same way.
			myCommand.Fill(ds, "OccasionalHoursList");
			myCommand.Dispose();
			return ds;
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetQuickList(int stationId,  ApplicationConnection appCon)
		{
			// Convenience overload that leaves closed records out.
			return OccasionalHours.GetQuickList(stationId, false, appCon);
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetQuickListExpanded(int stationId,  bool includeClosedRecords, ApplicationConnection appCon)
		{
			// Adds display names and codes through LEFT OUTER JOINs, so entries whose service,
			// institution or organization key has no match still appear, with nulls in those
			// columns.
			string sql = @"Select VT.id ID, " + 
							"VT.StationFK StationId, " +
							"VT.OrganizationFK OrganizationId, " + 
							"VT.Comments Comments, " +
							"VT.ServiceAssignmentFK ServiceAssignmentId, " +
							"VT.DateWorkProvided DateWorkProvided, " +
							"VT.TotalHours TotalHours, " +
							"VT.RecordStatus RecordStatus, " +
							"VI.NameOfInstitution VoluntaryInstitutionNameOfInstitution, " +
							"BS.ServiceName BenefitingServiceServiceName, " +
							"BS.Code BenefitingServiceCode, " +
							"VO.OrganizationName VolunteerOrganizationOrganizationName, " +
							"VO.Code VolunteerOrganizationCode " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
							" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
							" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
							" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
							" WHERE VT.StationFK = '"+ stationId +  "' "  ;

			 if(!includeClosedRecords)
				sql += " AND (VT.RecordStatus <> 'C') ";
			sql += " ORDER BY VT.StationFK";

			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OccasionalHoursList");
			myCommand.Dispose();
			return ds;
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetQuickListExpanded(int stationId,  ApplicationConnection appCon)
		{
			// Convenience overload that leaves closed records out.
			return OccasionalHours.GetQuickListExpanded(stationId, false, appCon);
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetQuickListByOrgName(int stationId, bool includeClosedRecords,  ApplicationConnection appCon)
		{
			string sql = @"Select VT.id ID, " + 
							"VT.StationFK StationId, " +
							"VT.OrganizationFK OrganizationId, " + 
							"VT.Comments Comments, " +
							"VT.ServiceAssignmentFK ServiceAssignmentId, " +
							"VT.DateWorkProvided DateWorkProvided, " +
							"VT.TotalHours TotalHours, " +
							"VT.RecordStatus RecordStatus, " +
							"VI.NameOfInstitution VoluntaryInstitutionNameOfInstitution, " +
							"BS.ServiceName BenefitingServiceServiceName, " +
							"BS.Code BenefitingServiceCode, " +
							"VO.OrganizationName VolunteerOrganizationOrganizationName, " +
							"VO.Code VolunteerOrganizationCode " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
							" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
							" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
							" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
							" WHERE VT.StationFK = '"+ stationId +  "' "  ;

			 if(!includeClosedRecords)
				sql += " AND (VT.RecordStatus <> 'C') ";
			// Same query as GetQuickListExpanded, except that rows are sorted by organization
			// name.
			sql += " ORDER BY VO.OrganizationName";

			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OccasionalHoursList");
			myCommand.Dispose();
			return ds;
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetQuickListByOrgName(int stationId,  ApplicationConnection appCon)
		{
			// Convenience overload that leaves closed records out.
			return OccasionalHours.GetQuickListByOrgName(stationId, false, appCon);
		}

		public static NameObjectCollection GetSiteMonthlyQuickDRListByDate(int stationId, int month, int year, bool includeClosedRecords)
		{
			// Month bounds: fromDate is the 1st, and toDate is one day before the 1st of the next
			// month. For month 2 of a leap year, the 1st of March minus one day gives the 29th;
			// for month 12, AddMonths rolls into January and back to the 31st. A month outside 1
			// to 12 makes the DateTime constructor throw.
			DateTime fromDate = new DateTime(year, month, 1);
			DateTime toDate = fromDate.AddMonths(1).AddDays(-1);
			// The command carries only its text and type; no connection or parameters are set on
			// it here. It goes to the static ApplicationConnection.ExecuteReader, and the result
			// is cast to NameObjectCollection.
			SqlCommand cmd=new SqlCommand();
			// Both bounds are written in the invariant short-date pattern (MM/dd/yyyy) inside
			// quotes and compared inclusively, so entries dated on the first and last day of the
			// month are included.
			string sql = @"Select VT.id ID, " + 
							"VT.DateWorkProvided DateWorkProvided, " +
							"VT.StationFK StationId, " +
							"VT.OrganizationFK OrganizationId, " + 
							"VT.Comments Comments, " +
							"VT.ServiceAssignmentFK ServiceAssignmentId, " +
							"VT.TotalHours TotalHours, " +
							"VT.RecordStatus RecordStatus, " +
							"VI.NameOfInstitution VoluntaryInstitutionNameOfInstitution, " +
							"BS.ServiceName BenefitingServiceServiceName, " +
							"BS.Code BenefitingServiceCode, " +
							"VO.OrganizationName VolunteerOrganizationOrganizationName, " +
							"VO.Code VolunteerOrganizationCode " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
							" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
							" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
							" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
							" WHERE (VT.StationFK = '"+ stationId +  "') "  +
							" AND ((VT.DateWorkProvided >= '" + fromDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "') " +
							" AND (VT.DateWorkProvided <= '" + toDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "')) ";

			 if(!includeClosedRecords)
				sql += " AND (VT.RecordStatus <> 'C') ";
			 // Rows come back ordered by the date the work was provided.
			 sql += " ORDER BY VT.DateWorkProvided";

			cmd.CommandText=sql;		
			cmd.CommandType=CommandType.Text;	
			return (NameObjectCollection)(ApplicationConnection.ExecuteReader(cmd));
		}


		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetSiteMonthlyQuickListByDate(int stationId, int month, int year, bool includeClosedRecords, ApplicationConnection appCon)
		{
			// Same month bounds and filters as GetSiteMonthlyQuickDRListByDate, but the rows are
			// filled into a DataSet through appCon's connection string instead of going through
			// ExecuteReader.
			DateTime fromDate = new DateTime(year, month, 1);
			DateTime toDate = fromDate.AddMonths(1).AddDays(-1);
			string sql = @"Select VT.id ID, " + 
							"VT.DateWorkProvided DateWorkProvided, " +
							"VT.StationFK StationId, " +
							"VT.OrganizationFK OrganizationId, " + 
							"VT.Comments Comments, " +
							"VT.ServiceAssignmentFK ServiceAssignmentId, " +
							"VT.TotalHours TotalHours, " +
							"VT.RecordStatus RecordStatus, " +
							"VI.NameOfInstitution VoluntaryInstitutionNameOfInstitution, " +
							"BS.ServiceName BenefitingServiceServiceName, " +
							"BS.Code BenefitingServiceCode, " +
							"VO.OrganizationName VolunteerOrganizationOrganizationName, " +
							"VO.Code VolunteerOrganizationCode " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
							" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
							" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
							" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
							" WHERE (VT.StationFK = '"+ stationId +  "') "  +
							" AND ((VT.DateWorkProvided >= '" + fromDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "') " +
							" AND (VT.DateWorkProvided <= '" + toDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "')) ";

			 if(!includeClosedRecords)
				sql += " AND (VT.RecordStatus <> 'C') ";
			 sql += " ORDER BY VT.DateWorkProvided";
			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OccasionalHoursList");
			myCommand.Dispose();
			return ds;
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetSiteMonthlyQuickListByDate(int stationId, int month, int year, ApplicationConnection appCon)
		{
			// Convenience overload that leaves closed records out.
			return OccasionalHours.GetSiteMonthlyQuickListByDate(stationId, month,year,false, appCon);
		}
		public static NameObjectCollection GetSiteMonthlyQuickDRListByDate(int stationId, int month, int year)
		{
			// Same default for the NameObjectCollection variant: closed records are excluded.
			return OccasionalHours.GetSiteMonthlyQuickDRListByDate(stationId, month,year,false);
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetSiteMonthlyQuickListById(int stationId, int month, int year, bool includeClosedRecords, ApplicationConnection appCon)
		{
			// Same month query as GetSiteMonthlyQuickListByDate, sorted by record id instead of
			// date.
			DateTime fromDate = new DateTime(year, month, 1);
			DateTime toDate = fromDate.AddMonths(1).AddDays(-1);
			string sql = @"Select VT.id ID, " + 
							"VT.StationFK StationId, " +
							"VT.OrganizationFK OrganizationId, " + 
							"VT.Comments Comments, " +
							"VT.ServiceAssignmentFK ServiceAssignmentId, " +
							"VT.DateWorkProvided DateWorkProvided, " +
							"VT.TotalHours TotalHours, " +
							"VT.RecordStatus RecordStatus, " +
							"VI.NameOfInstitution VoluntaryInstitutionNameOfInstitution, " +
							"BS.ServiceName BenefitingServiceServiceName, " +
							"BS.Code BenefitingServiceCode, " +
							"VO.OrganizationName VolunteerOrganizationOrganizationName, " +
							"VO.Code VolunteerOrganizationCode " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
							" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
							" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
							" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
							" WHERE (VT.StationFK = '"+ stationId +  "') "  +  
							" AND ((VT.DateWorkProvided >= '" + fromDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "') " +
							" AND (VT.DateWorkProvided <= '" + toDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "')) ";

			 if(!includeClosedRecords)
				sql += " AND (VT.RecordStatus <> 'C') ";
			 sql += " ORDER BY VT.Id ";
			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OccasionalHoursList");
			myCommand.Dispose();
			return ds;
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetSiteMonthlyQuickListById(int stationId, int month, int year, ApplicationConnection appCon)
		{
			// Convenience overload that leaves closed records out.
			return OccasionalHours.GetSiteMonthlyQuickListById(stationId, month,year,false, appCon);
		}

		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetSiteMonthlyQuickListByOrgCode(int stationId, int month, int year,bool includeClosedRecords,  ApplicationConnection appCon)
		{
			// Same month query, with the organization code also placed second in the column list
			// and rows sorted by organization code; entries with no matching organization have a
			// null code.
			DateTime fromDate = new DateTime(year, month, 1);
			DateTime toDate = fromDate.AddMonths(1).AddDays(-1);
			string sql = @"Select VT.id ID, " + 
							"VO.Code VolunteerOrganizationCode, " +
							"VT.StationFK StationId, " +
							"VT.OrganizationFK OrganizationId, " + 
							"VT.Comments Comments, " +
							"VT.ServiceAssignmentFK ServiceAssignmentId, " +
							"VT.DateWorkProvided DateWorkProvided, " +
							"VT.TotalHours TotalHours, " +
							"VT.RecordStatus RecordStatus, " +
							"VI.NameOfInstitution VoluntaryInstitutionNameOfInstitution, " +
							"BS.ServiceName BenefitingServiceServiceName, " +
							"BS.Code BenefitingServiceCode, " +
							"VO.OrganizationName VolunteerOrganizationOrganizationName, " +
							"VO.Code VolunteerOrganizationCode " +
							" FROM " + OccasionalHoursMsSqlSrv.tableName + " VT " +
							" LEFT OUTER JOIN VtkBenefitingServices BS ON BS.ID = VT.ServiceAssignmentFK " +
							" LEFT OUTER JOIN VtkInstitutions VI ON VI.ID = VT.StationFK " +
							" LEFT OUTER JOIN VtkVolunteerOrganizations VO ON VO.ID = VT.OrganizationFK " + 
							" WHERE (VT.StationFK = '"+ stationId +  "') "  +
							" AND ((VT.DateWorkProvided >= '" + fromDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "') " +
							" AND (VT.DateWorkProvided <= '" + toDate.ToString("d", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "')) ";

			 if(!includeClosedRecords)
				sql += " AND (VT.RecordStatus <> 'C') ";
			 sql += " ORDER BY VO.Code";

			System.Data.SqlClient.SqlDataAdapter myCommand = new System.Data.SqlClient.SqlDataAdapter(sql, appCon.ConnectString);
			DataSet ds = new DataSet();
			myCommand.Fill(ds, "OccasionalHoursList");
			myCommand.Dispose();
			return ds;
		}


		/// <summary>
		/// Gets quick list of all occasionalHours.
		/// </summary>
		/// <param name="stationId"></param>
		/// <param name="appCon"></param>
		/// <returns></returns>
		public static DataSet GetSiteMonthlyQuickListByOrgCode(int stationId, int month, int year, ApplicationConnection appCon)
		{
			// Convenience overload that leaves closed records out.
			return OccasionalHours.GetSiteMonthlyQuickListByOrgCode(stationId, month, year ,false, appCon);
		}
		#endregion

		/// <summary>
		/// Lets code in the same assembly overwrite the version field held by the base class
		/// without going through Refresh or Save.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
