/*
 * Donor type lookup record on DonorTypeBase: it loads by id, creates new records only through
 * AddRecord, validates the single DonorType text through a pass-through static rule, and lists
 * types via stored procedures.
 */
using System.Data;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Donations
{
    public class DonorType : DonorTypeBase
    {
        #region Constructors

        public DonorType(int id, ApplicationConnection appCon)
            : base(id, appCon)
        { }
        private DonorType(ApplicationConnection appCon)
            : base(appCon)
        { }

        #endregion

        #region Factory

        public static DonorType AddRecord(ApplicationConnection appCon)
        {
            DonorType donorType = new DonorType(appCon);
            donorType.FillDataNew();
            return donorType;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks only the type text; the status returned is whatever the base rule gives for it.
        /// </summary>
        public override ReturnStatus Validate()
        {
            this.returnStatus.Clear();
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateDonorType(base.DonorType);
            return this.returnStatus;
        }

        public static new ReturnStatus ValidateDonorType(string value)
        {
            ReturnStatus rs = DonorTypeBase.ValidateDonorType(value);
            return rs;
        }

        #endregion

        /// <summary>
        /// Sends the id unquoted to the by-id procedure; unlike Donor.GetQuickList, 0 is not turned
        /// into an unfiltered query here but passed as-is.
        /// </summary>
        public static DataSet GetQuickList(int idValue)
        {
            int numRows = 0;
            return ApplicationConnection.ExecuteQuery("spS_DonorTypeGetQuickListBy_Id " + idValue.ToString(), "DonorTypeList", out numRows);
        }

        /// <summary>
        /// Lists all donor types; the row count returned through numRows is not used.
        /// </summary>
        public static DataSet GetQuickList()
        {
            int numRows = 0;
            return ApplicationConnection.ExecuteQuery("spS_DonorTypeGetQuickList", "DonorTypeList", out numRows);
        }

        internal void SetVersion(int version)
        {
            this.version = version;
        }
    }
}
