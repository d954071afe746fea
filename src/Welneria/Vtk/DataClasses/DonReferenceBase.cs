/*
 * Keeps one donation reference, made of an institution key and a reference text, and saves it
 * through a DonReferenceMsSqlSrv. Setters mark the object changed. Save deletes a deleted object;
 * otherwise it validates, then inserts or updates and refreshes. Any validation status other than
 * None makes it throw.
 */
namespace Welneria.Vtk.DataClasses
{
	using System ;
	using Welneria.Vtk.Kernel.Common ;

	public abstract class DonReferenceBase : EntityBase
	{
		protected internal int      id ;
		public int ID
		{
			get { return id ; }
		}

		protected internal int      institutionfk ;
		public int InstitutionFK
		{
			get { return institutionfk ; }
			set { isChanged = true ; institutionfk = value ; }
		}

		protected internal string   donationreference ;
		public string DonationReference
		{
			get { return donationreference ; }
			set { isChanged = true ; donationreference = value ; }
		}

		protected DonReferenceBase (ApplicationConnection appCon) : base (appCon)
		{
		}

		protected DonReferenceBase (int id, ApplicationConnection appCon) : base (appCon)
		{
			FillData (id) ;
		}

		protected void FillDataNew ()
		{
			FillCommon(0);

			// After FillCommon(0), a new object's ID is reset to Int32.MinValue along with the
			// other fields.
			isNew = true;

			//Populate:
			id = Int32.MinValue;
			institutionfk = Int32.MinValue;
			donationreference = string.Empty;
		}

		private void FillData (int id)
		{
			FillCommon(id);
			Refresh () ;
		}

		private void FillCommon (int id)
		{
			//FillCommon variables:
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			dataSrv = new DonReferenceMsSqlSrv (this) ;
		}
		public override void Dispose () 
		{ 
			dataSrv.Dispose () ; 
		}

		/// <summary>
		/// Checks run only while the status is still None. Empty text gives a Warning; otherwise
		/// text over 50 characters does, so 51 characters gives 'length (51)'. Save treats either
		/// Warning as a failure.
		/// </summary>
		protected static ReturnStatus ValidateDonationReference (string value)
		{
			ReturnStatus retStatus = new ReturnStatus () ;
			retStatus.ClassName = @"DonReference" ;
			retStatus.PropertyName = @"DonationReference" ;

			if ((retStatus.Status == ReturnStatusIndicator.None)  &&  (value == string.Empty))
			{
				retStatus.Status = ReturnStatusIndicator.Warning ;
				retStatus.ErrorText = @"Error: 'DonationReference' is a required. No value is entered." ;
			}

			if ((retStatus.Status == ReturnStatusIndicator.None)  &&  (value.Length > 50))
			{
				retStatus.Status = ReturnStatusIndicator.Warning ;
				retStatus.ErrorText = @"Error: 'DonationReference' length (" + value.Length + ") is greater than 50 characters." ;
			}

			return retStatus ;
		}

		public override ReturnStatus Save ()
		{
			if (isDeleted)
			{
				dataSrv.Delete () ;
				return returnStatus ;
			}
			else
			{
				if (appCon.BypassValidation)
					returnStatus.Clear () ;
				else
					returnStatus = Validate () ;

				if (returnStatus.Status != ReturnStatusIndicator.None)
					throw new WelneriaValidationException (returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName) ;

				if (isChanged)
				{
					if (isNew)
					{
						id = dataSrv.Insert () ;
						isNew = false ;
					}
					else
					{
						dataSrv.Update () ;
					}

					isChanged = false ;
					Refresh () ;
				}

				return returnStatus ;
			}
		}

		/// <summary>
		/// Delegates the existence check to DonReferenceMsSqlSrv.
		/// </summary>
		public static bool DoesExist (int idValue)
		{
			return DonReferenceMsSqlSrv.DoesExist (idValue) ;
		}
	}
}
