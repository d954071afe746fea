using System;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses.Parameters;
using Welneria.Vtk.DataClasses.StoredProcedures;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// VAEmployeeStatus Base that implements EntityBase class. This class
	/// contains variables, properties and methods that are always customized.
	/// </summary>
	[DebuggerStepThrough()]
	public abstract class VAEmployeeStatusBase : EntityBase
	{
		/// <summary>
		/// Instantiates an instance of VAEmployeeStatusBase class for a new record (not saved in the database yet).
		/// </summary>
		/// <param name="appCon">ApplicationConnection instance</param>
		protected VAEmployeeStatusBase(ApplicationConnection appCon) : base(appCon) {}

		/// <summary>
		/// Instantiates an instance of VAEmployeeStatusBase class for a saved record in the database. The
		/// record will be retrieved from the database according to the ID.
		/// </summary>
		/// <param name="id">ID of the record.</param>
		/// <param name="appCon">ApplicationConnection instance.</param>
		protected VAEmployeeStatusBase(int id, ApplicationConnection appCon) : base(appCon) {FillData(id);}

		/// <summary>
		/// Instantiates an instance of VAEmployeeStatusBase class from a DataRow.
		/// </summary>
		/// <param name="dr">A DataRow instanc with values already fetched from the database.</param>
		/// <param name="appCon">ApplicationConnection instance.</param>
		protected VAEmployeeStatusBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			// FillCommon comes first so the id and the data service are set before the row's
			// values are applied.
			FillCommon((int) dr["Id"]);
			Populate(dr);
		}

		/// <summary>
		/// This fills the data for a new record.
		/// </summary>
		protected void FillDataNew()
		{
			// The id stays 0 until Insert returns the real one. Delete ignores ids that are not
			// above 0.
			FillCommon(0);		
			isNew = true;

			vaEmployeeStatus = System.String.Empty;
			description = System.String.Empty;
			// New records start at version 1, and Insert passes this as Ver.
			version = 1;
		}

		/// <summary>
		/// This method initializes the properties and fetch data from the database
		/// if the record exist.
		/// </summary>
		/// <param name="id">The IDENTITY COLUMN value of the record.</param>
		void FillData(int id)
		{
			FillCommon(id);			
			// The id and the data service must be set before Refresh loads the stored record.
			Refresh();
		}

		/// <summary>
		/// This method initializes methods used in constructors.
		/// </summary>
		/// <param name="id">The IDENTITY COLUMN value of the record.</param>
		void FillCommon(int id)
		{
			this.id = id;
			this.allowDelete = true;
			this.allowUnDelete = true;				
			// A new data service is created on every call, bound to this instance.
			this.dataSrv = new VAEmployeeStatusMsSqlSrv(this);
		}

		/// <summary>
		/// Dispose process.
		/// </summary>
		public override void Dispose()
		{
			this.dataSrv.Dispose();
		}

		/// <summary>
		/// This validates the value given for VaEmployeeStatus property.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>A ReturnStatus instance.</returns>
		protected static ReturnStatus ValidateVAEmployeeStatus(string value)
		{

			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "VAEmployeeStatus";
			rs.PropertyName = "VAEmployeeStatus";

			// Required
			if (rs.Status == ReturnStatusIndicator.Success && value == String.Empty)
			{
				// An empty value fails here. Because the status is no longer Success, the length
				// check is skipped.
				rs.Status = ReturnStatusIndicator.ValidationError;
				rs.ErrorText = "Error: 'VAEmployeeStatus' is a required. No value is entered.";
			}

			// Max length
			if (rs.Status == ReturnStatusIndicator.Success && value.Length > 2)
			{
				// At most 2 characters are allowed. For example, "ABC" has length 3 and fails.
				rs.Status = ReturnStatusIndicator.ValidationError;
				rs.ErrorText = "Error: 'VAEmployeeStatus' length (" + value.Length + ") is greater than 2 characters.";
			}
		
			return rs;
		}

		/// <summary>
		/// This validates the value given for Description property.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>A ReturnStatus instance.</returns>
		protected static ReturnStatus ValidateDescription(string value)
		{
			ReturnStatus rs = new ReturnStatus();
			rs.ClassName = "VAEmployeeStatus";
			rs.PropertyName = "Description";

			// Description is optional. An empty value passes without a length check.
			if (value == String.Empty) return rs;

			// Max length
			if (rs.Status == ReturnStatusIndicator.Success && value.Length > 100)
			{
				// The limit is 100 characters, so 101 characters fails.
				rs.Status = ReturnStatusIndicator.ValidationError;
				rs.ErrorText = "Error: 'Description' length (" + value.Length + ") is greater than 100 characters.";
			}
		
			return rs;
		}

		/// <summary>
		/// Persists the instance to the database.
		/// </summary>
		/// <returns>ReturnStatus</returns>
		public override ReturnStatus Save()
		{
			// Deleting bypasses validation and the change check. The current returnStatus is
			// returned as it is.
			if (this.isDeleted)
			{
				this.dataSrv.Delete();
				return returnStatus;
			}

			// BypassValidation clears the previous status instead of calling Validate.
			if (appCon.BypassValidation) returnStatus.Clear();
			else returnStatus = Validate();

			// A non-Success status throws before any insert or update.
			if (returnStatus.Status != ReturnStatusIndicator.Success)
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);

			// Without changes nothing is written and no refresh happens.
			if (isChanged)
			{
				if (isNew)
				{								
					// The returned id replaces 0. Clearing isNew makes the next Save update
					// instead of insert.
					id = dataSrv.Insert();					
					isNew = false;
				}
				else dataSrv.Update();							

				// Cleared before Refresh so the reloaded values start out unchanged.
				isChanged = false;
				Refresh();
			}

			return returnStatus;
		}

		/// <summary>
		/// Checks if the record exist in the database.
		/// </summary>
		/// <param name="idValue">Theidentity column value of the record to retrieve.</param>
		/// <param name="appCon">A ApplicationConnection instance</param>
		/// <returns>True if the record exist, otherwise false</returns>
		public static bool DoesExist(int idValue, ApplicationConnection appCon)
		{		
			return VAEmployeeStatusMsSqlSrv.DoesExist(idValue, appCon);					
		}

		/// <summary>
		/// Returns a string representation of an instance.
		/// </summary>
		/// <returns>A string</returns>
		public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// Returns a string representation of an instance.
		/// </summary>
		/// <param name="prop">Name of the column</param>
		/// <returns>A string</returns>
		public virtual string ToString(string prop)
		{		
			if (prop == "ID")return id.ToString();
			if (prop == "VAEmployeeStatus") return vaEmployeeStatus.ToString();
			if (prop == "Description") return description.ToString();
			if (prop == "Version") return version.ToString();
		
			// Unrecognised property names return the id.
			return ToString();
		}

		// <summary>
		/// Auxiliary variables for validation. Kept to negate the need 
		/// to instantiate instance for validation methods.
		/// </summary>
		protected internal int id;
		protected internal string vaEmployeeStatus;
		protected internal string description;
		protected internal int version;		

		/// <summary>
		/// ID Property
		/// </summary>
		public int ID {get{return this.id;}}

		/// <summary>
		/// VaEmployeeStatus Property
		/// </summary>
		public string VAEmployeeStatus
		{
			get {return vaEmployeeStatus;}
			// Every assignment sets isChanged, even when the value is the same.
			set {isChanged = true; vaEmployeeStatus = value;}
		}

		/// <summary>
		/// Description Property
		/// </summary>
		public string Description
		{
			get {return description;}
			set {isChanged = true; description = value;}
		}

		/// <summary>
		/// Version Property
		/// </summary>
		public int Version {get{return this.version;}}
		
	}
}
