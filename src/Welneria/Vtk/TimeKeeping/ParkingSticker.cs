/*
 * Extends ParkingStickerBase with a factory for new stickers tied to a station profile, an ordered
 * validation chain and a query that lists one station profile's stickers as a DataSet. Validate
 * passes each field to a static wrapper that delegates to the base class's matching check.
 * GetQuickList reads the table directly through a SqlDataAdapter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.Kernel.Data;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.TimeKeeping
{
    public class ParkingSticker : ParkingStickerBase 
    {

        // Business Properties and Methods
        #region " Constructors "

        public ParkingSticker(): base() { }

        public ParkingSticker ( int id ): base(   id ) { }
        #endregion

        #region " Methods "

		#region " Factory methods "
		public static ParkingSticker AddRecord(int stationProfileId )
		{
       		ParkingSticker current = new ParkingSticker();
			// StationProfileId is assigned after FillDataNew, so the caller's value replaces
			// whatever FillDataNew sets for it.
			current.FillDataNew();
			current.StationProfileId = stationProfileId;
			return current;
		}
        #endregion

		// Check to see if all required fields are available
		//		and valid before saving
		public override ReturnStatus Validate()
		{
			// Clearing first makes the chain start from Okay, so the first check runs.
			returnStatus.Clear();

			// Each check runs only while the status is still Okay, so the first failure is
			// returned and later checks are skipped. For example, a bad sticker number means the
			// state and plate are never checked.
			if ( returnStatus.Status == ReturnStatusIndicator.Okay )
			    returnStatus = ValidateStationProfileId( this.StationProfileId, this.appCon );
			if ( returnStatus.Status == ReturnStatusIndicator.Okay )
			    returnStatus = ValidateStickerNumber( this.StickerNumber );
			if ( returnStatus.Status == ReturnStatusIndicator.Okay )
			    returnStatus = ValidateStateId( this.StateId, this.appCon );
			if ( returnStatus.Status == ReturnStatusIndicator.Okay )
			    returnStatus = ValidateLicensePlate( this.LicensePlate );

			return returnStatus;
		}

		
		/// <summary>
		/// These static wrappers let a single field be checked without an instance.
		/// </summary>
		public static ReturnStatus ValidateStationProfileId( Int32 value, ApplicationConnection appCon  )
		{
			ReturnStatus status = ParkingStickerBase.ValidateStationProfileId( value, appCon );
			return status;
		}

		public static ReturnStatus ValidateStickerNumber( string value )
		{
			ReturnStatus status = ParkingStickerBase.ValidateStickerNumber( value );
			return status;
		}

		public static ReturnStatus ValidateStateId( Int32 value, ApplicationConnection appCon  )
		{
			ReturnStatus status = ParkingStickerBase.ValidateStateId( value, appCon );
			return status;
		}

		public static ReturnStatus ValidateLicensePlate( string value )
		{
			ReturnStatus status = ParkingStickerBase.ValidateLicensePlate( value );
			return status;
		}

		// Static methods	
		public static DataSet GetQuickList(int  stationProfileId,  ApplicationConnection appCon )
		{
			
			string sql = string.Empty;
			// The column aliases make the DataSet columns carry the property names, so
			// StationProfileFK appears as StationProfileId.
			sql = @"Select Id ID, StationProfileFK StationProfileId, StateFK StateId, LicensePlate LicensePlate, StickerNumber StickerNumber " +
						" FROM " + ParkingStickerMsSqlSrv.tableName + 
						" WHERE StationProfileFK = @StationProfileId ";
			
    		SqlDataAdapter myData = new SqlDataAdapter(sql, appCon.ConnectString);
			// The station profile id is bound as a parameter rather than joined into the SQL text.
			myData.SelectCommand.Parameters.AddWithValue("@StationProfileId", stationProfileId);
			DataSet ds = new DataSet();
    		// Fill opens and closes the connection itself and stores the rows in a table named
    		// ParkingStickerList.
    		myData.Fill(ds, "ParkingStickerList");
    		myData.Dispose();
			return ds;
    		
		}

        #endregion

        #region " Internal "

        internal void SetVersion(int version)
        {this.version = version;}        
       
        #endregion
       
    }
}
