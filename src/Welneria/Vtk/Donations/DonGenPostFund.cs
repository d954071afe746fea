using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;
using System.Data.SqlClient;
using Welneria.Vtk.DataClasses;
using System.Resources;

/*    
* This is class file is designed to hold data coming from or going to the DonGenPostFundMsSqlSrv table
*/
namespace Welneria.Vtk.Donations {
	/// <summary>
	/// Both the per-object check and the static single-value check delegate to DonGenPostFundBase.
	/// </summary>
	public class DonGenPostFund : DonGenPostFundBase {
        /// <summary>
        /// This is used to construct a DonGenPostFund object based on data already in the table, where id indictates the row id
        /// </summary>
        /// <param name="id">The row id that this DonGenPostFund object is based on</param>
        /// <param name="appCon">The database connection to use</param> 
        public DonGenPostFund(int id, ApplicationConnection appCon)
            : base(id, appCon)
        {
        }


        /// <summary>
        /// This can be used to construct a DonGenPostFund object based on a row in a dataset.  For example this could be used after a database
        /// query.
        /// </summary>
        /// <param name="appCon">The database connection to use</param> 
        private DonGenPostFund(ApplicationConnection appCon)
            : base( appCon)
        {
        }

        /// <summary>
        /// This is used to add a new DonGenPostFund object.  It makes sure that all initialization happens correctly.
        /// </summary>
        /// <param name="appCon">The database connection to use</param> 
        public static DonGenPostFund AddRecord(ApplicationConnection appCon)
        {
            // The constructor is private, so this is the only way to create a new record here, and
            // FillDataNew always runs before the object is returned.
            DonGenPostFund donGenPostFund = new DonGenPostFund(appCon);
            donGenPostFund.FillDataNew();
            return donGenPostFund;
        }

        

		/// <summary>
		/// This validates all the properties of a donGenPostFund; if it returns an error this means that data within the
        /// object is invalid.
		/// </summary> 
		public override ReturnStatus Validate()
		{
			// Only GeneralPostFund is checked. If Clear leaves a status other than Success, that
			// cleared status is returned unchanged.
			returnStatus.Clear();
            if (returnStatus.Status == ReturnStatusIndicator.Success)
            	returnStatus = ValidateGeneralPostFund(GeneralPostFund);
        	return returnStatus;
		}

		/// <summary>
		/// This is static, so a single value can be checked without an instance. It passes the
		/// value straight to the base rule.
		/// </summary>
		public static ReturnStatus ValidateGeneralPostFund(string value) 
		{
			ReturnStatus returnStatus = DonGenPostFundBase.ValidateGeneralPostFund(value);
			return returnStatus;
		} 
		
	}
}
