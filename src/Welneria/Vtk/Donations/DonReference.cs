/*
 * Wraps the donation-reference record base with a public load-by-id constructor, a factory for new
 * records and a validation pass. Validate checks only the DonationReference value, through a
 * static wrapper that hides the base rule and passes its status back unchanged.
 */
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Donations
{
    public class DonReference : DonReferenceBase
    {
        #region Constructors

        public DonReference(int id, ApplicationConnection appCon)
            : base(id, appCon)
        { }

        /// <summary>
        /// Private so that new records can only be created through AddRecord, which also runs
        /// FillDataNew before handing the object out.
        /// </summary>
        private DonReference(ApplicationConnection appCon)
            : base(appCon)
        { }

        #endregion

        #region Factory

        public static DonReference AddRecord(ApplicationConnection appCon)
        {
            DonReference tissueReference = new DonReference(appCon);
            tissueReference.FillDataNew();
            return tissueReference;
        }

        #endregion

        #region Validation

        public override ReturnStatus Validate()
        {
            this.returnStatus.Clear();
            if (this.returnStatus.Status == ReturnStatusIndicator.Successful)
                this.returnStatus = ValidateDonationReference(DonationReference);
            return this.returnStatus;
        }

        public static new ReturnStatus ValidateDonationReference(string value)
        {
            ReturnStatus rs = DonReferenceBase.ValidateDonationReference(value);
            return rs;
        }

        #endregion
    }
}
