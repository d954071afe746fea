/*
 * Holds one general post fund record (ID, institution key and fund text) and tracks edits to it.
 * Every property setter marks the object changed, and Save combines that flag with the new and
 * deleted flags to choose between delete, insert and update. The constructors taking an id or a
 * DataRow, and FillDataNew, call FillCommon, which creates the DonGenPostFundMsSqlSrv that Save,
 * Dispose and Refresh-driven loads depend on.
 */
namespace Welneria.Vtk.DataClasses
{
	using System ;
	using System.Data ;
	using Welneria.Vtk.Kernel.Common ;

	public abstract class DonGenPostFundBase : EntityBase
	{
		protected internal int      id ;
		public int ID
		{
			get { return id ; }
			// The flag is set even when the same value is assigned again, and Save writes to the
			// database only while it is set.
			set { isChanged = true ; id = value ; }
		}

		protected internal int      institutionfk ;
		public int InstitutionFK
		{
			get { return institutionfk ; }
			set { isChanged = true ; institutionfk = value ; }
		}

		protected internal string   generalpostfund ;
		public string GeneralPostFund
		{
			get { return generalpostfund ; }
			set { isChanged = true ; generalpostfund = value ; }
		}

    protected DonGenPostFundBase (ApplicationConnection appCon) : base (appCon)
    {
    }

		protected DonGenPostFundBase (int id, ApplicationConnection appCon) : base (appCon)
		{
			FillData (id) ;
		}

		protected DonGenPostFundBase (DataRow dr, ApplicationConnection appCon) : base (appCon)
		{
	  	// The row's ID is cast directly to int, so the column must be a non-null integer;
	  	// FillCommon creates the data service before Populate runs.
	  	FillCommon((int)dr["ID"]);
			Populate (dr) ;
		}

	protected void FillDataNew ()
		{
			FillCommon(0);

			// Marks the object for insert; the fields then receive Int32.MinValue and empty
			// string, the same markers Populate uses for null columns, replacing the 0 id that
			// FillCommon set.
			isNew = true;

			//Populate:
			id = Int32.MinValue;
			institutionfk = Int32.MinValue;
			generalpostfund = string.Empty;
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
			dataSrv = new DonGenPostFundMsSqlSrv (this) ;
		}
		public override void Dispose () 
		{ 
			dataSrv.Dispose () ; 
		}

		protected static ReturnStatus ValidateGeneralPostFund (string value)
		{
		 ReturnStatus retStatus = new ReturnStatus () ;
			retStatus.ClassName = @"DonGenPostFund" ;
			retStatus.PropertyName = @"DonGenPostFund" ;

			// A check runs only while no earlier check has set a status, so at most one message is
			// kept; a 51-character value gives "length (51) is greater than 50 characters."
			if ((retStatus.Status == ReturnStatusIndicator.None)  &&  (value == string.Empty))
			{
				retStatus.Status = ReturnStatusIndicator.Warning ;
				retStatus.ErrorText = @"Error: 'GeneralPostFund' is a required. No value is entered." ;
			}

			if ((retStatus.Status == ReturnStatusIndicator.None)  &&  (value.Length > 50))
			{
				retStatus.Status = ReturnStatusIndicator.Warning ;
				retStatus.ErrorText = @"Error: 'GeneralPostFund' length (" + value.Length + ") is greater than 50 characters." ;
			}

			return retStatus ;
		}

		public override ReturnStatus Save ()
		{
			// Deleted objects skip validation and return the current returnStatus unchanged.
			if (isDeleted)
			{
				dataSrv.Delete () ;
				return returnStatus ;
			}
			else
			{
				// Any status other than None, a warning included, throws below before anything is
				// written.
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
						// Insert returns the new key, replacing the Int32.MinValue marker; the
						// flags are cleared before Refresh runs.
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

	public static bool DoesExist (int idValue)
	{
		 return DonGenPostFundMsSqlSrv.DoesExist (idValue) ;
	}

		public override string ToString ()
		{
			return id.ToString () ;
		}

		public virtual string ToString (string prop)
		{
				// An unknown property name falls back to ToString(), which returns the id.
				if (prop=="ID")
					return id.ToString () ;
				else if (prop=="InstitutionFK")
					return institutionfk.ToString () ;
				else if (prop=="GeneralPostFund")
					return generalpostfund.ToString () ;
				return this.ToString () ;
		}
	}
}
