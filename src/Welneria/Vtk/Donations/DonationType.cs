using System;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;
using System.Resources;
using System.Text;

/*    
* This is class file is designed to hold data coming from or going to the DonationTypeMsSqlSrv table
*/
namespace Welneria.Vtk.Donations {
	public class DonationType : DonationTypeBase {
        /// <summary>
        /// This is used to construct a DonationType object based on data already in the table, where id indictates the row id
        /// </summary>
        /// <param name="id">The row id that this DonationType object is based on</param>
        /// <param name="appCon">The database connection to use</param> 
        public DonationType(int id, ApplicationConnection appCon)
            : base(id, appCon)
        {
        }


        /// <summary>
        /// This can be used to construct a DonationType object based on a row in a dataset.  For example this could be used after a database
        /// query.
        /// </summary>
        /// <param name="appCon">The database connection to use</param> 
        private DonationType(ApplicationConnection appCon)
            : base( appCon)
        {
        }

        /// <summary>
        /// This is used to add a new DonationType object.  It makes sure that all initialization happens correctly.
        /// </summary>
        /// <param name="appCon">The database connection to use</param> 
        public static DonationType AddRecord(ApplicationConnection appCon)
        {
            // The constructor is private, so a new row can only be created here and always goes
            // through FillDataNew before it is returned.
            DonationType donationType = new DonationType(appCon);
            donationType.FillDataNew();
            return donationType;
        }

        

		/// <summary>
		/// This validates all the properties of a donationType; if it returns an error this means that data within the
        /// object is invalid.
		/// </summary> 
		public override ReturnStatus Validate()
		{
			// Clearing first means a failure left from an earlier call cannot block the check
			// below, so the result reflects this call alone.
			returnStatus.Clear();
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateDonationType(this.DonationType);
        	return returnStatus;
		}

		public static ReturnStatus ValidateDonationType(string value) 
		{
			ReturnStatus returnStatus = DonationTypeBase.ValidateDonationType(value);
			return returnStatus;
		} 


        /// <summary>
        /// Get a quick list of DonationType datarows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickList(int idValue)
        {
            string query = "Select ID As ID, DonationType As DonationType, Ver As Version FROM  " + DonationTypeMsSqlSrv.tableName;
            StringBuilder sbQuery = new StringBuilder(query);

            // Zero means no filter and every row is returned; any other value limits the list to
            // that Id, e.g. 7 appends " WHERE Id = '7' ".
            if (idValue != 0)
                sbQuery.Append(" WHERE Id = '" + idValue + "' ");
            
            return ApplicationConnection.ExecuteQuery(sbQuery.ToString(), "DonationTypeList");
        }

        /// <summary>
        /// Get a quick list of DonationType datarows for one row or for all rows to be accessed in the form a dataset. 
        /// </summary> 
        public static DataSet GetQuickList()
        {
            // Zero is the value the overload treats as all rows.
            return GetQuickList(0);
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can overwrite the version.
        /// </summary>
        internal void SetVersion(int version)
		{
			this.version = version;
		}
		
	}
}
