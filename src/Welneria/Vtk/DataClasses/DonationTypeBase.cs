namespace Welneria.Vtk.DataClasses
{
	using System;
	using System.Data;
	using Welneria.Vtk.Kernel.Common;

	#region DonationType
	/// <summary>
	/// Donation Type Class
	/// </summary>
	public abstract class DonationTypeBase : EntityBase
	{
		#region Class fields
		protected internal int id;
		protected internal string donationType;
		protected internal int version;
		#endregion

		#region Class constructors/destructors
		/// <summary>
		/// Donation Type constructor
		/// </summary>
		protected DonationTypeBase(ApplicationConnection appCon) : base(appCon) {}

		/// <summary>
		/// DonationType constructor - Acts upon the id passed from the page
		/// </summary>
		protected DonationTypeBase(int id, ApplicationConnection appCon) : base(appCon)
		{
			FillData(id);
		}

		/// <summary>
		/// DonationType constructor
		/// </summary>
		protected DonationTypeBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// FillCommon must run before Populate because it sets the id and creates dataSrv for
			// this instance.
			FillCommon((int)dr["ID"]);
			Populate(dr);
		}

		/// <summary>
		/// Fill data for a new record
		/// </summary>
		protected void FillDataNew()
		{
			FillCommon(0);
			this.isNew=true;
			// New records carry int.MinValue as their id until Insert assigns the stored id during
			// Save; the 0 passed to FillCommon is replaced here.
			this.id=int.MinValue;
			this.donationType=String.Empty;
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
			this.id = id;
			this.allowDelete = true;
			this.allowUnDelete = true;

			dataSrv = new DonationTypeMsSqlSrv(this);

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
		/// ID of the Donation Type
		/// </summary>
		public int ID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Details of the donation type
		/// </summary>
		public string DonationType
		{
			get
			{
				return this.donationType;
			}
			set 
			{
				// Every assignment marks the object changed, even one that repeats the current
				// value.
				this.isChanged=true;
				this.donationType = value;
			}
		}

		/// <summary>
		/// Concurrency Check
		/// </summary>
		public int Version
		{
			get { return this.version; }
		}
		#endregion

		#region Validate Methods
		/// <summary>
		/// Validates the donationType
		/// </summary>
		protected static ReturnStatus ValidateDonationType(string value)
		{
			ReturnStatus lrs = new ReturnStatus();
			lrs.ClassName = "DonationType";
			lrs.PropertyName = "DonationType";

			if(lrs.Status == ReturnStatusIndicator.Good)
			{
				if (value == String.Empty)
				{
					lrs.Status = ReturnStatusIndicator.Invalid;
					lrs.ErrorText = "Error: 'DonationType' is a required. No value is entered.";
				}
			}

			if(lrs.Status == ReturnStatusIndicator.Good)
			{
				// The limit is 20 characters, so a 21-character value is rejected.
				if(value.Length > 20)
				{
					lrs.Status = ReturnStatusIndicator.Invalid;
					lrs.ErrorText = "Error: 'DonationType' length (" + value.Length.ToString() + ") is greater than 20 characters.";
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
			// A deleted object is removed without validation, and the current returnStatus comes
			// back unchanged.
			if(isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}

			// When validation is bypassed, any earlier status is cleared instead of running
			// Validate.
			if(appCon.BypassValidation)
			{
				returnStatus.Clear();
			}
			else
			{
				returnStatus=Validate();
			}

			// A non-good status is thrown as an exception rather than returned, so nothing is
			// written.
			if(returnStatus.Status != ReturnStatusIndicator.Good)
			{
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			}

			// Unchanged objects are neither written nor refreshed.
			if(isChanged)
			{
				if(isNew)
				{
					// Insert returns the new id, which replaces the int.MinValue placeholder.
					this.id=dataSrv.Insert();
					this.isNew=false;
				}
				else
				{
					dataSrv.Update();
				}
			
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
		/// Check for the existance of the DonationType
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return DonationTypeMsSqlSrv.DoesExist(idValue);
		}

		/// <summary>
		/// To String representation of the Donation Type
		/// </summary>
		/// <returns>id</returns>
		public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// To String representation of a property
		/// </summary>
		/// <param name="prop">Property Name</param>
		/// <returns>Property Value</returns>
		public virtual string ToString(string prop)
		{
			switch (prop)
			{
				case "ID":
					return id.ToString();

				case "DonationType":
					return donationType.ToString();

				case "Version":
					return version.ToString();

				default:
					// Unrecognised property names fall back to the id.
					return ToString();
			}
		}
		#endregion
	}
	#endregion
}
