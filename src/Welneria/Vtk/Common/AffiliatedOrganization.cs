/*
 * Represents one link between a station and an organization, on top of AffiliatedOrganizationBase.
 * AddRecord builds an unsaved link for a station. Validate runs the station check and then the
 * organization check. GetQuickList returns a station's links with organization names for display.
 * SetVersion lets code in the same assembly overwrite the stored version.
 */
using System;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;
using System.Data;
using System.Data.SqlClient;
namespace Welneria.Vtk.Common
{
	/// <summary>
	/// This is a business object class definitionodel for AffiliatedOrganization.
	///   
	/// This file is used for any special modifications you might want to add to 
	/// the AffilliatedOrganizationBase class.
	/// </summary>
	public class AffiliatedOrganization : AffiliatedOrganizationBase
	{
		public AffiliatedOrganization(int id, ApplicationConnection appCon):base(id, appCon)
		{
		}

		private AffiliatedOrganization (ApplicationConnection appCon):base(appCon)
		{
		}
		/// <summary>
		/// StationId is assigned after FillDataNew, so the new, unsaved record holds the caller's
		/// station whatever FillDataNew sets.
		/// </summary>
		public static AffiliatedOrganization AddRecord(int stationId, ApplicationConnection appCon)
		{
			AffiliatedOrganization tempStationOrganization = new AffiliatedOrganization(appCon);
			tempStationOrganization.FillDataNew();
			tempStationOrganization.StationId = stationId;
			return tempStationOrganization;
		}

		/// <summary>
		/// Clear resets the shared returnStatus, and each check runs only while it is still Valid.
		/// The first failing check's status is returned and the later check is skipped.
		/// </summary>
		public override ReturnStatus Validate()
		{
			returnStatus.Clear();
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateStationId(StationId, appCon);
			if (returnStatus.Status == ReturnStatusIndicator.Valid)
				returnStatus = ValidateOrganizationId(OrganizationId, appCon);
			return returnStatus;
		}
		public static ReturnStatus ValidateStationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempStatus = AffiliatedOrganizationBase.ValidateStationId(value, appCon);
			return tempStatus;
		}
		/// <summary>Required override for ValidateOrganizationId
		/// </summary>
		/// <param name="value">AffiliatedOrganization.OrganizationId value</param>
		public static ReturnStatus ValidateOrganizationId(int value, ApplicationConnection appCon)
		{
			ReturnStatus tempStatus = AffiliatedOrganizationBase.ValidateOrganizationId(value, appCon);
			return tempStatus;
		}
		/// <summary>
		/// Returns one row per link of the given station in a table named
		/// AffiliatedOrganizationList. The inner join puts the organization name in DisplayName, so
		/// a link whose organization row is absent is not listed.
		/// </summary>
		public static DataSet GetQuickList(System.Int32 idValue)
		{
			string selectCommand = "Select AO.id ID, " +
				" AO.StationFK As StationId, " +
				" AO.OrganizationFK As OrganizationId, " +
				" ORG.OrganizationName As DisplayName " +
				" FROM " + AffiliatedOrganizationMsSqlSrv.tableName + " AO " +
				" INNER JOIN " + OrganizationMsSqlSrv.tableName + " ORG ON AO.OrganizationFK = ORG.Id " + 
				" WHERE AO.StationFK = '" + idValue + "' ";
			return ApplicationConnection.ExecuteQuery(selectCommand, "AffiliatedOrganizationList");
		}

		/// <summary>
		/// Used when a caller's DataSet supplies the Version column, so the object carries the
		/// version the caller last read.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
