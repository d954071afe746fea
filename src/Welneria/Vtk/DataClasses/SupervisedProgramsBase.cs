using System;
using System.Data;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Base class representing SupervisedPrograms
	/// </summary>
	[Serializable]
	 public abstract class SupervisedProgramsBase : Welneria.Vtk.Kernel.Common.EntityBase
	{
		#region Instance vars

		/// <summary>
		/// Fields are protected internal so the data service can set them without going through the
		/// setters and marking the object changed.
		/// </summary>
		protected internal int					id;
		protected internal int					programId;
		protected internal int					institutionId;
		protected internal int					version;
 
		#endregion

		#region Properties
		/// <summary>
		/// Gets ID
		/// </summary>
		public int ID {get { return id; } }

		/// <summary>
		/// Gets and Sets ProgramId
		/// </summary>
		public int ProgramId
		{
			get {return programId;}
			set 
			{
				// The object is marked changed even when the new value equals the old one.
				isChanged = true;
				programId = value;
			}
		}
 
		/// <summary>
		/// Gets and Sets InstitutionId
		/// </summary>
		public int InstitutionId
		{
			get {return institutionId;}
			set 
			{
				isChanged = true;
				institutionId = value;
			}
		}
 
		/// <summary>
		/// Gets Version
		/// </summary>
		public int Version { get { return version; } }
		#endregion

		#region ctor(s)/init

		/// <summary>
		/// A new instance is made.
		/// </summary>
		protected SupervisedProgramsBase(Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(appCon)
		{
 
		}

		/// <summary>
		/// An instance is made by filling the data of an existing DB record.
		/// </summary>
		/// <param name="id">
		/// Existing database row identifier.
		/// </param>
		protected SupervisedProgramsBase(int id, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon) : base(appCon)
		{
			FillData(id);
		}

		/// <summary>
		/// An instance is made by Populating a passed in DataRow
		/// </summary>
		/// <param name="dr">Populated DataRow.</param>
		protected SupervisedProgramsBase(DataRow dr, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
            : base(appCon)
		{
			// A null "Id" in the row throws here. FillCommon runs first so the id and the data
			// service exist before Populate.
			FillCommon((int)dr["Id"]);
			Populate(dr);
		}

		/// <summary>
		/// Fills Data in a New Instance.
		/// </summary>
		protected void FillDataNew()
		{
			// A new instance has id 0 and its required ids at int.MinValue, so validation rejects
			// it until both are set. Version starts at 1.
			FillCommon(0);
			
			//Object Values
			isNew = true;
			programId = int.MinValue;
			institutionId = int.MinValue;
			version = 1;
 
		}

		/// <summary>
		/// Does the filling of a DB row specifiec by Id based instance.
		/// </summary>
		/// <param name="id">
		/// Existing database row identifier.
		/// </param>
		private void FillData(int id)
		{
			FillCommon(id);
			// FillCommon has already set the id and the data service, which Refresh depends on.
			Refresh();
		}

		/// <summary>
		/// Inits instance values and such.
		/// </summary>
		/// <param name="id">
		/// Existing database row identifier.
		/// </param>
		private void FillCommon(int id)
		{
			this.id = id;
			this.allowDelete = true;
			this.allowUnDelete = true;

			// Each fill creates a fresh data service bound to this instance.
			dataSrv = new SupervisedProgramsMsSqlSrv(this);
		}
		#endregion

		#region IDisposable Implementation
		/// <summary>
		/// Dispose()
		/// </summary>
		public override void Dispose()
		{
			dataSrv.Dispose();
		}
		#endregion

		#region Validation functions.
		/// <summary>
		/// This is a protected static function that is responsible for validating
		/// the value and returning a ReturnStatus object with the proper values.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="appCon"></param>
		/// <returns>
		/// ReturnStatus.
		/// </returns>
		protected static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateProgramId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = new Welneria.Vtk.Kernel.Common.ReturnStatus();
			rs.ClassName = "Class Name: SupervisedPrograms<BR />";
			rs.PropertyName = "Property Name: ProgramId<BR />";

			// Each check runs only while the status is still OK, so only the first error is
			// reported. The required check runs first, so a sentinel is never looked up. The
			// existence check runs only when appCon.DoForeignKeyChecks is set.
			if ( rs.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.OK && value == int.MinValue )
			{
				rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.INVALIDATED;
				rs.ErrorText = "Error: 'ProgramId' is a required. No value is entered.<BR /><BR />";
			}
			if ( rs.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.OK && appCon.DoForeignKeyChecks && !ProgramsBase.DoesExist(value))
			{
				rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.INVALIDATED;
				rs.ErrorText = "Error: 'ProgramId' is not valid. (" + value + ")<BR /><BR />";
			}
			return rs;
		}
		/// <summary>
		/// This is a protected static function that is responsible for validating
		/// the value and returning a ReturnStatus object with the proper values.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="appCon"></param>
		/// <returns>
		/// ReturnStatus.
		/// </returns>
		protected static Welneria.Vtk.Kernel.Common.ReturnStatus ValidateInstitutionId(int value, Welneria.Vtk.Kernel.Common.ApplicationConnection appCon)
		{
			Welneria.Vtk.Kernel.Common.ReturnStatus rs = new Welneria.Vtk.Kernel.Common.ReturnStatus();
			rs.ClassName = "Class Name: SupervisedPrograms<BR />";
			rs.PropertyName = "Property Name: InstitutionId<BR />";

			if ( rs.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.OK && value == int.MinValue )
			{
				rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.INVALIDATED;
				rs.ErrorText = "Error: 'InstitutionId' is a required. No value is entered.<BR /><BR />";
			}
			if ( rs.Status == Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.OK && appCon.DoForeignKeyChecks && !ServicesBase.DoesExist(value))
			{
				rs.Status = Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.INVALIDATED;
				rs.ErrorText = "Error: 'InstitutionId' is not valid. (" + value + ")<BR /><BR />";
			}
			return rs;
		}
		#endregion

		public override Welneria.Vtk.Kernel.Common.ReturnStatus Save()
		{
			// A deleted object skips validation and returns the existing status; the data service
			// itself skips ids of 0 or below.
			if (isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();
            // Any status other than OK throws, so nothing is written for invalid data.
            if (returnStatus.Status != Welneria.Vtk.Kernel.Common.ReturnStatusIndicator.OK)
			{
				throw new Welneria.Vtk.Kernel.Common.WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
			}
			// Unchanged objects make no database call. isChanged is cleared only after Insert or
			// Update returns without throwing.
			if (isChanged)
			{
				if (isNew)
				{
					// Insert returns the new key, and isNew is cleared so the next save updates
					// this row.
					id = dataSrv.Insert();
					isNew = false;
				}
				else
				{
					dataSrv.Update();
				}
				isChanged = false;
			}
			return returnStatus;
		}

		/// <summary>
		/// This function uses the data service to determine if the id exists.
		/// </summary>
		/// <param name="idValue">integer id</param>
		/// <returns>
		/// True if it does exist.
		/// </returns>
		public static bool DoesExist(int idValue)
		{
			return SupervisedProgramsMsSqlSrv.DoesExist(idValue);
		}

		/// <summary>
		/// ToString() override
		/// </summary>
		/// <returns>
		/// The ID field.
		/// </returns>
		public override string ToString()
		{
			return this.id.ToString();
		}

		/// <summary>
		/// This property allows for a way to serialize the value as a string.
		/// </summary>
		/// <returns>
		/// The string representation of the passed in property.
		/// </returns>
		public virtual string ToString(string prop)
		{
			// Values are returned raw, so an unset id prints as "-2147483648". An unknown property
			// name falls back to the ID.
			if (prop == "ID")
				return this.id.ToString();
			else if (prop == "ProgramId")
				return this.programId.ToString();
			else if (prop == "InstitutionId")
				return this.institutionId.ToString();
			else if (prop == "Version")
				return this.version.ToString();
			return ToString();
		}
	}//end public class SupervisedProgramsBase
}//END namespace
