namespace Welneria.Vtk.DataClasses
{
	using System;
	using Welneria.Vtk.Kernel.Common;

	#region DonorType
	/// <summary>
	/// Donor Type Class
	/// </summary>
	public abstract class DonorTypeBase : EntityBase
	{
		#region Class fields
		protected internal int id;
		protected internal string donorType;
		protected internal int version;
		#endregion

		#region Class constructors/destructors
		/// <summary>
		/// Donor Type constructor
		/// </summary>
		protected DonorTypeBase(ApplicationConnection appCon) : base(appCon) {}

		/// <summary>
		/// DonorType constructor - Acts upon the id passed from the page
		/// </summary>
		protected DonorTypeBase(int id, ApplicationConnection appCon) : base(appCon)
		{
			FillData(id);
		}

		/// <summary>
		/// Fill data for a new record
		/// </summary>
		protected void FillDataNew()
		{
			FillCommon(0);
			this.isNew=true;
			// int.MinValue marks an id not yet assigned by the database. Delete acts only on ids
			// above zero, so deleting a record that was never inserted touches no row.
			this.id=int.MinValue;
			this.donorType=String.Empty;
			// A new record starts at version 1, which Insert passes to the stored procedure as
			// _Ver.
			this.version=1;
		}

		/// <summary>
		/// Fills the data based on the Id
		/// </summary>
		private void FillData(int id)
		{
			FillCommon(id);
			Refresh();
		}

		/// <summary>
		/// Fill common
		/// </summary>
		private void FillCommon(int id)
		{
			// The id is stored before the data service is built because the service's GetIdData
			// builds its SELECT from ID.
			this.id = id;
			this.allowDelete = true;
			this.allowUnDelete = true;

			// The data service reads and writes this object's protected internal fields directly,
			// so it must be bound to this instance.
			dataSrv = new DonorTypeMsSqlSrv(this);

		}

		/// <summary>
		/// Dispose
		/// </summary>
		public override void Dispose()
		{
			dataSrv.Dispose();
		}
		#endregion

		#region Properties
		/// <summary>
		/// ID of the Donor Type
		/// </summary>
		public int ID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Details of the donor type
		/// </summary>
		public string DonorType
		{
			get
			{
				return this.donorType;
			}
			set 
			{
				// Any assignment, even of the same text, marks the record changed, and Save writes
				// only when isChanged is set.
				this.isChanged=true;
				this.donorType = value;
			}
		}
		#endregion

		#region Validate Methods
		/// <summary>
		/// Validates the donorType
		/// </summary>
		protected static ReturnStatus ValidateDonorType(string value)
		{
			ReturnStatus lrs = new ReturnStatus();
			lrs.ClassName = "DonorType";
			lrs.PropertyName = "DonorType";

			if(lrs.Status == ReturnStatusIndicator.Good)
			{
				if (value == String.Empty)
				{
					lrs.Status = ReturnStatusIndicator.Invalid;
					lrs.ErrorText = "Error: 'DonorType' is a required. No value is entered.";
				}
			}

			// The checks run in order and the first failure wins. An empty value reports
			// "required" and never reaches the length check.
			if(lrs.Status == ReturnStatusIndicator.Good)
			{
				// At most 50 characters are allowed. A 51-character value gives "length (51) is
				// greater than 50 characters."
				if(value.Length > 50)
				{
					lrs.Status = ReturnStatusIndicator.Invalid;
					lrs.ErrorText = "Error: 'DonorType' length (" + value.Length.ToString() + ") is greater than 50 characters.";
				}
			}

			return lrs;
		}
		#endregion

		#region Save
		/// <summary>
		/// Save the data
		/// </summary>
		public override ReturnStatus Save()
		{
			// A delete skips validation and the change flags, and returns the status left by
			// earlier calls.
			if(isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}

			if(appCon.BypassValidation)
			{
				returnStatus.Clear();
			}
			else
			{
				returnStatus=Validate();
			}

			if(returnStatus.Status != ReturnStatusIndicator.Good)
			{
				// An invalid status throws instead of being returned, so a returned status has
				// passed this check.
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			}

			if(isChanged)
			{
				if(isNew)
				{
					this.id=dataSrv.Insert();
					// Once inserted, the record is no longer new, so the next Save takes the
					// Update path.
					this.isNew=false;
				}
				else
				{
					dataSrv.Update();
				}
			
				// Insert and Update throw through ErrorHandle on failure, so a failed write leaves
				// isChanged and isNew as they were.
				this.isChanged=false;

				// Refresh the data
				Refresh();
			}
		
			// Return the status
			return returnStatus;
		}
		#endregion

		#region Class methods
		/// <summary>
		/// Check for the existance of the DonorType
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return DonorTypeMsSqlSrv.DoesExist(idValue);
		}
		#endregion
	}
	#endregion
}
