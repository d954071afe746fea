/*
 * Provides the volunteer adjustment record type for time keeping, adding to its base class a
 * factory for new records, a chained validation routine and two SQL Server queries keyed by
 * profile. Validate runs the base class field checks in a fixed order and stops at the first
 * failure. The static Validate* methods only forward to the base class versions, so callers can
 * check a single value before assigning it. GetQuickList and GetSumOfAdjustmentHours each build
 * their own connection from the supplied ApplicationConnection. Both read the table named by
 * VolunteerAdjustmentsMsSqlSrv.tableName, filtered on its ProfilesFK column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.TimeKeeping
{
    public class VolunteerAdjustments : VolunteerAdjustmentsBase
    {

        public VolunteerAdjustments() : base() { }

        public VolunteerAdjustments( int id ) : base( id ) { }

        /// <summary>
        /// Default AddRecord which adds a row to the database specifying profile id.
        /// </summary>
        /// <value>
        ///		  <RefSpecs>
        ///			<RefSpec type="def" refid="" />
        ///		  </RefSpecs>
        /// </value>                        
        public static VolunteerAdjustments AddRecord( int profileId )
        {
            // FillDataNew runs before ProfileId is assigned, so the caller's profile id is set
            // after whatever values FillDataNew loads. The object is returned in memory, with no
            // save call made here.
            VolunteerAdjustments volunteerAdjustments = new VolunteerAdjustments();
            volunteerAdjustments.FillDataNew();
            volunteerAdjustments.ProfileId = profileId;
            return volunteerAdjustments;
        }
	

        /// <value>
        ///		  <RefSpecs>
        ///			<RefSpec type="def" refid="" />
        ///		  </RefSpecs>
        /// </value>                        
        public override ReturnStatus Validate()
        {
            // Clear status each time called
            base.returnStatus.Clear();

            // Each check runs only while the status is still Success, so the first failing field's
            // status is the one returned and the later checks are skipped. For example, a bad
            // StationId means ProfileId, VolunteerId, date, hours and description are never
            // checked, so the order of these blocks is the order in which errors surface.
            if ( base.returnStatus.Status == ReturnStatusIndicator.Success )
                base.returnStatus = ValidateStationId( base.StationId, base.appCon );

            if ( base.returnStatus.Status == ReturnStatusIndicator.Success )
                base.returnStatus = ValidateProfileId( base.ProfileId, base.appCon );

            if ( base.returnStatus.Status == ReturnStatusIndicator.Success )
                base.returnStatus = ValidateVolunteerId( base.VolunteerId, base.appCon );

            if ( base.returnStatus.Status == ReturnStatusIndicator.Success )
                base.returnStatus = ValidateAdjustmentDate( base.AdjustmentDate );

            if ( base.returnStatus.Status == ReturnStatusIndicator.Success )
                base.returnStatus = ValidateAdjustmentHours( base.AdjustmentHours );

            if ( base.returnStatus.Status == ReturnStatusIndicator.Success )
                base.returnStatus = ValidateAdjustmentDescription( base.AdjustmentDescription );

            return returnStatus;
        }

        /// <summary>
        /// Validate StationId
        /// </summary>
        /// <value>
        ///   <RefSpecs>
        ///	    <RefSpec type="def" refid="VTK.VolunteerAdjustments.StationId.Validate" />
        ///	  </RefSpecs>
        /// </value>          
        public static ReturnStatus ValidateStationId( int value, ApplicationConnection appCon )
        {
            // Forwards to the base class check, casting the connection to the fully qualified
            // Kernel.Common type, and returns that status unchanged.
            ReturnStatus status = VolunteerAdjustmentsBase.ValidateStationId( value, (Welneria.Vtk.Kernel.Common.ApplicationConnection)appCon );
            return status;
        }

        /// <summary>
        /// Validate ProfileId
        /// </summary>
        /// <value>
        ///   <RefSpecs>
        ///	    <RefSpec type="def" refid="VTK.VolunteerAdjustments.ProfileId.Validate" />
        ///	  </RefSpecs>
        /// </value>          
        public static ReturnStatus ValidateProfileId( int value, ApplicationConnection appCon )
        {
            ReturnStatus status = VolunteerAdjustmentsBase.ValidateProfileId( value, (Welneria.Vtk.Kernel.Common.ApplicationConnection)appCon );
            return status;
        }

        /// <summary>
        /// Validate VolunteerId
        /// </summary>
        /// <value>
        ///   <RefSpecs>
        ///	    <RefSpec type="def" refid="VTK.VolunteerAdjustments.VolunteerId.Validate" />
        ///	  </RefSpecs>
        /// </value>          
        public static ReturnStatus ValidateVolunteerId( int value, ApplicationConnection appCon )
        {
            ReturnStatus status = VolunteerAdjustmentsBase.ValidateVolunteerId( value, (Welneria.Vtk.Kernel.Common.ApplicationConnection)appCon );
            return status;
        }

        /// <summary>
        /// Validate AdjustmentDate
        /// </summary>
        /// <value>
        ///   <RefSpecs>
        ///	    <RefSpec type="def" refid="VTK.VolunteerAdjustments.AdjustmentDate.Validate" />
        ///	  </RefSpecs>
        /// </value>          
        public static ReturnStatus ValidateAdjustmentDate( DateTime value )
        {
            // The date, hours and description checks take no connection, so only the value is
            // forwarded.
            ReturnStatus status = VolunteerAdjustmentsBase.ValidateAdjustmentDate( value );
            return status;
        }

        /// <summary>
        /// Validate AdjustmentHours
        /// </summary>
        /// <value>
        ///   <RefSpecs>
        ///	    <RefSpec type="def" refid="VTK.VolunteerAdjustments.AdjustmentHours.Validate" />
        ///	  </RefSpecs>
        /// </value>          
        public static ReturnStatus ValidateAdjustmentHours( int value )
        {
            ReturnStatus status = VolunteerAdjustmentsBase.ValidateAdjustmentHours( value );
            return status;
        }

        /// <summary>
        /// Validate AdjustmentDescription
        /// </summary>
        /// <value>
        ///   <RefSpecs>
        ///	    <RefSpec type="def" refid="VTK.VolunteerAdjustments.AdjustmentDescription.Validate" />
        ///	  </RefSpecs>
        /// </value>          
        public static ReturnStatus ValidateAdjustmentDescription( string value )
        {
            ReturnStatus status = VolunteerAdjustmentsBase.ValidateAdjustmentDescription( value );
            return status;
        }

        public static DataSet GetQuickList ( int profileId, ApplicationConnection appCon )
        {
            // Each column is aliased to the record's property name, so readers of the DataSet see
            // ProfileId rather than ProfilesFK, for example. The profile id goes in as a SQL
            // parameter and is not concatenated into the text.
            string sqlStr = "Select Id ID, StationFK StationId, ProfilesFK ProfileId, VolunteerFK VolunteerId, AdjustmentDate AdjustmentDate, AdjustmentHours AdjustmentHours, AdjustmentDescription AdjustmentDescription  FROM " + VolunteerAdjustmentsMsSqlSrv.tableName + " WHERE ProfilesFK = @ProfileId ";
            SqlConnection connection = new SqlConnection ( appCon.ConnectString );
            SqlCommand command = new SqlCommand ( sqlStr, connection );
            command.Parameters.AddWithValue ( "@ProfileId", profileId );
            SqlDataAdapter adapter = new SqlDataAdapter ( command );
            DataSet dataset = new DataSet ();
            // Fill opens and closes a closed connection by itself, so no explicit Open is needed.
            // The rows land in a table named VolunteerAdjustmentsList, which is empty when the
            // profile has no adjustments.
            adapter.Fill ( dataset, "VolunteerAdjustmentsList" );
            adapter.Dispose ();
            command.Dispose ();
            connection.Dispose ();
            return dataset;
        }

        public static int GetSumOfAdjustmentHours ( int profileId, ApplicationConnection appCon )
        {
            // Grouping by ProfilesFK and keeping only the requested group yields exactly one row
            // when the profile has adjustments and no row otherwise. For example, entries of 3, 2
            // and 5 hours give one row with AdjHours 10.
            string sqlStr = "SELECT Sum(AdjustmentHours) AdjHours FROM " + VolunteerAdjustmentsMsSqlSrv.tableName + " GROUP BY ProfilesFK HAVING ProfilesFK = @ProfileId";
            SqlConnection connection = new SqlConnection ( appCon.ConnectString );
            SqlCommand command = new SqlCommand ( sqlStr, connection );
            command.Parameters.AddWithValue ( "@ProfileId", profileId );
            SqlDataAdapter adapter = new SqlDataAdapter ( command );
            DataSet dataset = new DataSet ();
            adapter.Fill ( dataset, "AdjustmentId" );
            adapter.Dispose ();
            command.Dispose ();
            connection.Dispose ();
            // Starting at zero means a profile with no adjustments returns 0 and does not fail on
            // a missing row. "AdjustmentId" is only the name given to the filled table.
            int totalAdjustmentHours = 0;
            if ( dataset.Tables["AdjustmentId"].Rows.Count == 1 )
                totalAdjustmentHours = (int)dataset.Tables["AdjustmentId"].Rows[0]["AdjHours"];

            return totalAdjustmentHours;
        }

        /// <summary>
        /// Lets code in the same assembly overwrite the version field inherited from the base
        /// class.
        /// </summary>
        internal void SetVersion ( int version ) { this.version = version; }
    }
}
