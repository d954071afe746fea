/*
 * Represents a volunteer's next-of-kin record, adding creation, chained validation and direct
 * ADO.NET queries to the inherited base class. AddRecord builds an in-memory object through the
 * private constructor and FillDataNew, then attaches it to a volunteer. Validate runs the field
 * checks in a fixed order. Each static query builds its own SqlDataAdapter from the connection
 * string, binds the id as a parameter, and returns a DataSet or a single value.
 */
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.TimeKeeping
{
	public class NextOfKin : NextOfKinBase
	{
		public NextOfKin(int id, ApplicationConnection appCon)
			: base(id, appCon)
		{
		}
		private NextOfKin(ApplicationConnection appCon)
			: base(appCon)
		{
		}

		/// <summary>
		/// Nothing here writes to the database; the returned object only exists in memory with its
		/// defaults filled and VolunteerId set.
		/// </summary>
		public static NextOfKin AddRecord(int volunteerId, ApplicationConnection appCon)
		{
			NextOfKin obj = new NextOfKin(appCon);
			obj.FillDataNew();
			obj.VolunteerId = volunteerId;

			return obj;
		}

		public override ReturnStatus Validate()
		{
			// Clearing first makes the opening check run. Each later check runs only while the
			// previous one returned Success, so the result carries the first failure; for example,
			// a bad Relationship means neither telephone is checked.
			returnStatus.Clear();

			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateVolunteerId(base.VolunteerId, appCon);

			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateKinsName(base.KinsName);

			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateRelationship(base.Relationship);

			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateTelephone(base.Telephone);

			if (returnStatus.Status == ReturnStatusIndicator.Success)
				returnStatus = ValidateAlternateTelephone(base.AlternateTelephone);

			return returnStatus;
		}

		/// <summary>
		/// The new keyword hides the base static method. This version passes the value straight
		/// through, so callers using this class get the base rule unchanged.
		/// </summary>
		public static new ReturnStatus ValidateVolunteerId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = NextOfKinBase.ValidateVolunteerId(value, appCon);

			return returnStatus;
		}

		public static new ReturnStatus ValidateKinsName(string value)
		{
			ReturnStatus returnStatus = NextOfKinBase.ValidateKinsName(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateRelationship(string value)
		{
			ReturnStatus returnStatus = NextOfKinBase.ValidateRelationship(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateTelephone(string value)
		{
			ReturnStatus returnStatus = NextOfKinBase.ValidateTelephone(value);

			return returnStatus;
		}

		public static new ReturnStatus ValidateAlternateTelephone(string value)
		{
			ReturnStatus returnStatus = NextOfKinBase.ValidateAlternateTelephone(value);

			return returnStatus;
		}

		public static DataSet GetQuickList(int volId, ApplicationConnection appCon)
		{
			// The aliases give the columns property-style names. The rows land in a table named
			// NextOfKinList, which is empty when the volunteer has no next of kin.
			string strCmd = "Select id ID, " +
				"VolunteerFK VolunteerId, " +
				"KinsName KinsName, " +
				"Relationship Relationship, " +
				"Telephone Telephone, " +
				"AlternateTelephone AlternateTelephone " +
				" FROM " + NextOfKinMsSqlSrv.tableName +
				" WHERE VolunteerFK = @volId ";
			SqlDataAdapter da = new SqlDataAdapter(strCmd, appCon.ConnectString);
			da.SelectCommand.Parameters.AddWithValue("@volId", volId);
			DataSet ds = new DataSet();
			da.Fill(ds, "NextOfKinList");
			da.Dispose();

			return ds;
		}

		public static DataSet GetListOfStationsForNOK(int nokId, ApplicationConnection appCon)
		{
			// The joins run from the next-of-kin row to its volunteer, then to each of that
			// volunteer's station profiles. This yields one row per linked institution, labelled
			// as name followed by the station number in parentheses.
			string strCmd = "SELECT " +
				" VI.NameOfInstitution + ' (' + VI.StationNumber + ') ' AS StationDisplayName, " +
				" VI.Id AS StationID " +
				" FROM " + NextOfKinMsSqlSrv.tableName +
				" NOK " +
				" INNER JOIN " + VolunteerMsSqlSrv.tableName +
				" VOL ON NOK.VolunteerFK = VOL.Id " +
				" INNER JOIN " + StationProfileMsSqlSrv.tableName +
				" VOLSP ON VOL.Id " +
				" = VOLSP. VolunteerFK INNER JOIN " + InstitutionMsSqlSrv.tableName +
				" VI ON VI.Id = VOLSP.StationFK " +
				" WHERE NOK.Id = @nokId ";
			SqlDataAdapter da = new SqlDataAdapter(strCmd, appCon.ConnectString);
			da.SelectCommand.Parameters.AddWithValue("@nokId", nokId);
			DataSet ds = new DataSet();
			da.Fill(ds, "StationListForNextOfKin");
			da.Dispose();

			return ds;
		}

		public static int GetVolunteerId(int nokId, ApplicationConnection appCon)
		{
			int returnValue = 0;

			string strCmd = "SELECT VolunteerFK AS VolunteerId " +
				" FROM " + NextOfKinMsSqlSrv.tableName +
				" WHERE Id = @nokId ";
			SqlDataAdapter da = new SqlDataAdapter(strCmd, appCon.ConnectString);
			da.SelectCommand.Parameters.AddWithValue("@nokId", nokId);
			DataSet ds = new DataSet();
			da.Fill(ds, "VolId");
			da.Dispose();

			// No matching row leaves 0 as the result. The cast expects VolunteerId to hold a
			// non-null int.
			if (ds.Tables["VolId"].Rows.Count > 0)
			{
				DataRow dr = ds.Tables["VolId"].Rows[0];
				returnValue = (int)dr["VolunteerId"];
			}
			ds.Dispose();

			return returnValue;
		}

		/// <summary>
		/// Internal, so only code in this assembly can overwrite the inherited version field.
		/// </summary>
		internal void SetVersion(int version)
		{
			this.version = version;
		}
	}
}
