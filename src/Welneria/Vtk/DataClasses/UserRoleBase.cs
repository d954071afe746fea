using System; 
using System.Data; 

using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common; 

namespace Welneria.Vtk.DataClasses {
	/// <summary>
	/// Code for User__base user role business entity.
	/// </summary>
    public abstract class UserRoleBase : EntityBase	{

		#region Fields

        protected internal int id;
        protected internal int institutionId;
        protected internal int userId;
        protected internal int roleId;
        protected internal int version;

		#endregion Fields

        #region Properties
		/// <summary>
        /// Property ID. 
		/// </summary>
        public int ID  {  
            // ID has no public setter; it is set from the constructor argument or row, or by
            // Insert during Save.
            get  { return id; }  
        }  


		/// <summary>
        /// Property InstitutionId. 
		/// </summary>
        public int InstitutionId  { 
            get  { return institutionId; } 
			set 
			 { 
				// The entity is marked changed even when the new value equals the old one.
				isChanged = true;
				institutionId = value; 
			 } 
        } 


		/// <summary>
        /// Property UserId. 
		/// </summary>
        public int UserId  { 
            get  { return userId; } 
			set 
			 { 
				isChanged = true;
				userId = value; 
			 } 
        } 


		/// <summary>
        /// Property RoleId. 
		/// </summary>
        public int RoleId  { 
            get  { return roleId; } 
			set 
			 { 
				isChanged = true;
				roleId = value; 
			 } 
        } 

        /// <summary>
        /// Property Version. 
        /// </summary> 
        public int Version { 
            // Version has no public setter; FillDataNew sets it to 1.
            get  { return version; }  
        } 
        #endregion

        #region Ctors

		/// <summary>
		/// Default Constructor.
		/// </summary>
		protected UserRoleBase(ApplicationConnection appCon) : base(appCon) {
		}


		/// <summary>
		/// Constructor instantiating data from id.
		/// </summary>
		protected UserRoleBase(int id, ApplicationConnection appCon) : base(appCon) {
			FillData(id);
		}

		/// <summary>
		/// Constructor instantiating data from DataRow.
		/// </summary>
		protected UserRoleBase(DataRow dr, ApplicationConnection appCon) : base(appCon) {
			// The field values come from the row rather than from a query; FillCommon sets the id
			// and data service first.
			FillCommon((int) dr["Id"]);
			Populate(dr);
		} 
		#endregion

        #region Public Methods

		/// <summary>
		/// Fill the virtual fields for a new record.
		/// </summary>
		protected void FillDataNew() {
			FillCommon(0);

			isNew = true;
			// Int32.MinValue stands for "no value"; the Validate* methods report it as a missing
			// required field.
			institutionId = Int32.MinValue;
			userId = Int32.MinValue;
			roleId = Int32.MinValue;
			// A new record starts at version 1 with id 0 until it is inserted.
			version = 1;
		}

		/// <summary>
		/// Fill the virtual fields with the given ID.
		/// </summary>
        private void FillData(int id) {
			// Refresh runs after FillCommon, which sets the id and creates dataSrv.
			FillCommon(id);
            Refresh();
        }

		private void FillCommon(int id) {
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			// Each call builds a new data service bound to this entity; Dispose releases it.
			dataSrv = new UserRoleMsSqlSrv(this);
		} 

		/// <summary>
		/// Empty Object on dispose.
		/// </summary>
		public override void Dispose() {
			dataSrv.Dispose();
		}
        #endregion

        #region Validation

		/// <summary>
		/// Indicates if the given value passes the required field validation.
		/// </summary>
		/// <param name="value">A value for InstitutionId.</param>
		/// <param name="appCon">The application connection information.</param>
		/// <returns>True, if property value meets required field criteria; otherwise, false.</returns>
		protected static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon) {
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "UserRole";
			ret.PropertyName = "InstitutionId";

			// check requiredness of data.
			if (ret.Status == ReturnStatusIndicator.Valid
				&& value == Int32.MinValue) {
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "'InstitutionId' is a required. No value is entered.";
			}

			// check referential integrity of data.
			if (ret.Status == ReturnStatusIndicator.Valid
				&& appCon.DoForeignKeyChecks && !InstitutionBase.DoesExist(value)) {
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "'InstitutionId' is not valid. (" + value + ")";
			}

			return ret;
		}

		/// <summary>
		/// Indicates if the given value passes the required field validation.
		/// </summary>
		/// <param name="value">A value for UserId.</param>
		/// <param name="appCon">The application connection information.</param>
		/// <returns>True, if property value meets required field criteria; otherwise, false.</returns>
		protected static ReturnStatus ValidateUserId(int value, ApplicationConnection appCon) {
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "UserRole";
			ret.PropertyName = "UserId";

			// check requiredness of data.
			if (ret.Status == ReturnStatusIndicator.Valid
				&& value == Int32.MinValue) {
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "'UserId' is a required. No value is entered.";
			}

			// check referential integrity of data.
			if (ret.Status == ReturnStatusIndicator.Valid
				&& appCon.DoForeignKeyChecks && !UserBase.DoesExist(value)) {
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "'UserId' is not valid. (" + value + ")";
			}

			return ret;
		}

		/// <summary>
		/// Indicates if the given value passes the required field validation.
		/// </summary>
		/// <param name="value">A value for RoleId.</param>
		/// <param name="appCon">The application connection information.</param>
		/// <returns>True, if property value meets required field criteria; otherwise, false.</returns>
		protected static ReturnStatus ValidateRoleId(int value, ApplicationConnection appCon) {
			ReturnStatus ret = new ReturnStatus();
			ret.ClassName = "UserRole";
			ret.PropertyName = "RoleId";

			// check requiredness of data.
			if (ret.Status == ReturnStatusIndicator.Valid
				&& value == Int32.MinValue) {
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "'RoleId' is a required. No value is entered.";
			}

			// check referential integrity of data.
			if (ret.Status == ReturnStatusIndicator.Valid
				&& appCon.DoForeignKeyChecks && !RoleBase.DoesExist(value)) {
				ret.Status = ReturnStatusIndicator.Invalid;
				ret.ErrorText = "'RoleId' is not valid. (" + value + ")";
			}

			return ret;
		}

		/// <summary>
		/// Saves changes to datasource.
		/// </summary>
        public override ReturnStatus Save() {
			// A deleted entity is removed without validation, and the stored returnStatus is
			// returned as it is.
			if (isDeleted) {
				dataSrv.Delete();
			} else {

				// perform validation of data.
				if (appCon.BypassValidation) returnStatus.Clear();
				else returnStatus = Validate();

				// execute insert/update only if valid.
				if (returnStatus.Status != ReturnStatusIndicator.Valid) {
					// An invalid entity throws instead of returning, so callers never get a
					// non-valid status back from this branch.
					throw new WelneriaValidationException(returnStatus.ErrorText, 
						returnStatus.ClassName, returnStatus.PropertyName);
				}

				// Only Insert or Update clears isChanged, so an unchanged entity makes no database
				// call and is not refreshed.
				if (isChanged) {
					if (isNew) {
						// Insert returns the new key, which replaces the placeholder 0 set by
						// FillDataNew.
						id = dataSrv.Insert();
						isNew = false;
					}
					else dataSrv.Update();
					isChanged = false;

					// requery the database to maintain data integrity.
					Refresh();
				}
			}

			return returnStatus;
		} 
		#endregion

        #region Static Functions
		/// <summary>
		/// Indicates if the given record exists in the database.
		/// </summary>
		/// <param name="idValue">The UserRole record primary key to check.</param>
		/// <returns>True, if database record exists; otherwise, false.</returns>
		public static bool DoesExist(int idValue) { 
			return UserRoleMsSqlSrv.DoesExist(idValue);
		} 
		#endregion

		#region ToString
		/// <summary>
		/// Converts the value to its string representation.
		/// </summary>
		/// <returns>A string representation of the value.</returns>
		public override string ToString() {
			return id.ToString();
		}

		/// <summary>
		/// Converts the property value to its string representation.
		/// </summary>
		/// <param name="prop">The property identifier.</param>
		/// <returns>A string representation of the value.</returns>
		public virtual string ToString(string prop) {
			if (prop == "ID") return id.ToString();
			if (prop == "InstitutionId") return institutionId.ToString();
			if (prop == "UserId") return userId.ToString();
			if (prop == "RoleId") return roleId.ToString();
			if (prop == "Version") return version.ToString();
			// An unrecognised property name returns the id text.
			return this.ToString();
		}
    	#endregion

	} // end class

} // end namespace
