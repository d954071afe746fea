using System;
using System.Data;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Base class for a NACStatus.
	/// </summary>
	public abstract class NACStatusBase : EntityBase
	{
		protected internal int id;
		protected internal string membershipStatus;
		protected internal string description;
		protected internal int version;

		/// <summary>
		/// The system generated Id for a NACStatus object in Vita.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
		}

		public string MembershipStatus
		{
			get
			{
				return membershipStatus;
			}
			set
			{
				isChanged = true;
				membershipStatus = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				isChanged = true;
				description = value;
			}
		}

		public int Version
		{
			get
			{
				return version;
			}
		}

		/// <summary>
		/// Constructor, when no specific id is to be used.
		/// </summary>
		/// <param name="appCon">The connection to the database.</param>
		protected NACStatusBase(ApplicationConnection appCon) : base(appCon) {}

		/// <summary>
		/// Constructor, when the id of the NACStatus is known.
		/// </summary>
		/// <param name="id">
		/// The id of the instance.
		/// </param>
		/// <param name="appCon">The connection to the database.</param>
		protected NACStatusBase(int id, ApplicationConnection appCon) : base(appCon)
		{
			FillData(id);
		}

		/// <summary>
		/// Constructor, uses datarow for values.
		/// </summary>
		/// <remarks>
		/// Use a DataRow to retrieve values for the instance.
		/// </remarks>
		/// <param name="dr">
		/// The datarow that contains the data associated for the instance.
		/// </param>
		/// <param name="appCon">The connection to the database.</param>
		protected NACStatusBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// FillCommon runs first so the data service exists before the row is applied; Populate
			// then sets id again from the row.
			FillCommon((int)dr[NACStatusMsSqlSrv.idField]);
			Populate(dr);
		}

		/// <summary>
		/// Sets data for a new object instance.
		/// </summary>
		protected void FillDataNew()
		{
			// New instances start with id 0, which Delete skips, and version 1.
			FillCommon(0);

			isNew = true;
			membershipStatus = string.Empty;
			description = string.Empty;
			version = 1;
		}

		/// <summary>
		/// Retrieve the entire instance's data from the database.
		/// </summary>
		/// <param name="id">The id of the instance.</param>
		private void FillData(int id)
		{
			FillCommon(id);
			Refresh();
		}

		/// <summary>
		/// Common work for creating an instance.
		/// </summary>
		/// <param name="id">The id of the instance.</param>
		private void FillCommon(int id)
		{
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			dataSrv = new NACStatusMsSqlSrv(this);
		}
		/// <summary>
		/// Clean any objects for finished with instance.
		/// </summary>
		public override void Dispose()
		{
			dataSrv.Dispose();
		}

		/// <summary>
		/// Validation of MembershipStatus property.
		/// </summary>
		/// <returns>A return status instance.</returns>
		protected static ReturnStatus ValidateMembershipStatus(string value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "NACStatus";
			rs.PropertyName = "MembershipStatus";
			// The Status == 0 guards keep only the first failure, so an empty value reports
			// "required" and never the length check.
			if (rs.Status == 0
				&& value == string.Empty)
			{
				rs.Status = ReturnStatusIndicator.Error;
				rs.ErrorText = "'MembershipStatus' is a required. No value is entered.";
			}
			if (rs.Status == 0
				&& value.Length > 30)
			{
				rs.Status = ReturnStatusIndicator.Error;
				rs.ErrorText = "'MembershipStatus' length ("+value.Length+") is greater than 30 characters.";
			}
			return rs;
		}
		/// <summary>
		/// Validation of Description property.
		/// </summary>
		/// <returns>A return status instance.</returns>
		protected static ReturnStatus ValidateDescription(string value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "NACStatus";
			rs.PropertyName = "Description";
			// Description is optional: an empty value passes, and otherwise up to 800 characters
			// are allowed, so 801 fails.
			if (value == string.Empty)
				return rs;
			if (rs.Status == 0
				&& value.Length > 800)
			{
				rs.Status = ReturnStatusIndicator.Error;
				rs.ErrorText = "'Description' length ("+value.Length+") is greater than 800 characters.";
			}
			return rs;
		}
		/// <summary>
		/// Save any instance data to the database.
		/// </summary>
		/// <returns>A return status instance.</returns>
		public override ReturnStatus Save()
		{
			// A deleted instance is removed without validation, and the status from the last save
			// is returned unchanged.
			if(isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();
			// A validation failure throws before any write, so nothing is inserted or updated.
			if (returnStatus.Status != ReturnStatusIndicator.NoError)
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			if (isChanged)
			{
				if (isNew)
				{
					// Insert supplies the database key, and isNew is cleared so the next save goes
					// through Update.
					id = dataSrv.Insert();
					isNew = false;
				}
				else
					dataSrv.Update();
				isChanged = false;
				// Refresh runs only after a write and with id already holding the inserted key.
				Refresh();
			}
			return returnStatus;
		}
		/// <summary>
		/// Checks to see if a NACStatus entity object with the passed in ID value
		/// exists in the database.
		/// </summary>
		public static bool DoesExist(int idValue)
		{
			return NACStatusMsSqlSrv.DoesExist(idValue);
		}

		/// <summary>
		/// Convert a NACStatus to a string representation.
		/// </summary>
		/// <returns>A string object.</returns>
		public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// Convert a NACStatus to a string representation.
		/// </summary>
		/// <returns>A string object.</returns>
		public virtual string ToString(string prop)
		{
			if (prop == "ID")
				return id.ToString();
			if (prop == "MembershipStatus")
				return membershipStatus.ToString();
			if (prop == "Description")
				return description.ToString();
			if (prop == "Version")
				return version.ToString();
			// An unknown property name falls back to the id string.
			return ToString();
		}
	}
}
