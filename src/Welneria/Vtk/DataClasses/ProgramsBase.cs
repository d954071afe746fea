/*
 * Holds the fields of a program record (code, name, scope, institution id and version), with
 * static validation helpers and a Save that hands database work to a ProgramsMsSqlSrv data
 * service. Every constructor except the appCon-only one goes through FillCommon, which sets the id
 * and creates the data service. The id constructor then calls Refresh, and the DataRow constructor
 * calls Populate. Setters of editable properties mark the object changed. Save uses the deleted,
 * new and changed flags to choose between Delete, Insert and Update, and it validates first unless
 * appCon.BypassValidation is set.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
	///<summary>
	///
	/// Source File Name:   ProgramsBase.cs
	///
	/// Description:        Abstract parent Class for Programs.
	///
	///---------------------------------------------------------------------------
	///</summary>
	public abstract class ProgramsBase : EntityBase
	{	
		
		/// <summary>
		/// The fields are protected internal so the data service can write them directly.
		/// int.MinValue and String.Empty mark "no value", as FillDataNew sets them.
		/// </summary>
		protected internal int id;
		protected internal int code;
		protected internal string programName;
		protected internal string scope;
		protected internal int institutionId;
		protected internal int version;
		/// <summary>
		/// These two flags are changed only through their accessors, which do not set isChanged.
		/// </summary>
		protected internal bool isCodeExisting;
		protected internal bool isProgramNameExisting;
		
		//Section: Accessors
		public int ID
		{
			get { return id; }
		}
		public int Code
		{
			// Setters mark the object changed so that Save writes it; ID and Version have no
			// setter.
			set { isChanged=true; code = value;}
			get { return code; }
		}
		public string ProgramName
		{
			set { isChanged=true; programName = value;}
			get { return programName; }
		}
		public string Scope
		{
			set { isChanged=true; scope = value;}
			get { return scope; }
		}
		public int InstitutionId
		{
			set { isChanged=true; institutionId = value;}
			get { return institutionId; }
		}
		public int Version
		{
			get { return version; }
		}
		
		public bool IsCodeExisting
		{
			get {return isCodeExisting;}
			set {isCodeExisting=value;}
		}

		public bool IsProgramNameExisting
		{
			get {return isProgramNameExisting;}
			set {isProgramNameExisting=value;}
		}

		//Section: Constructors
		protected ProgramsBase(ApplicationConnection appCon): base (appCon){}
		
		protected ProgramsBase(int id,ApplicationConnection appCon) : base(appCon)
		{
			// Loads the record for this id through FillData, which calls Refresh.
			FillData(id);
		}

		protected ProgramsBase(DataRow dr,ApplicationConnection appCon) : base(appCon)
		{
			// The row's "Id" column is cast directly to int, so the row must contain a non-NULL
			// Id.
			FillCommon((int)dr["Id"]);
			Populate(dr);
		}

        protected void FillDataNew()
		{
			// A new record gets id 0 and isNew. Code and institution id start as int.MinValue, so
			// ValidateCode reports a missing code until one is set, while ValidateInstitutionId
			// accepts the empty value.
			FillCommon(0);
			isNew = true;
			
			code = int.MinValue ;
			
			programName = String.Empty;
			
			scope = String.Empty;
			
			institutionId = int.MinValue ;
			
			version = 1; //The default value.
		}

		private void FillData(int id)
		{               
			FillCommon(id);
			Refresh();
		}
		private void FillCommon(int id)
		{  
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;        
			// Each FillCommon call creates a new data service bound to this object.
			dataSrv = new ProgramsMsSqlSrv(this);
		}
		
		public override void Dispose()
		{    
			dataSrv.Dispose();
		}
		//Section: Validation

		protected static ReturnStatus ValidateCode(int value, string Scope)
		{
			
			// Each check runs only while the status is still OK, so only the first failure's
			// message is kept. Example: with scope "N" and value int.MinValue, the required check
			// fails and the range check is skipped.
			ReturnStatus returnStatus			= new ReturnStatus();
			returnStatus.ClassName				= "Programs";
			returnStatus.PropertyName			= "Code";

			#region Bounds and Required Checks                          
			
			/******Required Check********/
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				if( value == int.MinValue  )
				{
					returnStatus.Status = ReturnStatusIndicator.Failed;
					returnStatus.ErrorText = "'Code' is a required. No value is entered.";
				}
			}

			/******Bounds Check for National********/
			if( Scope == "N")
			{
				if (returnStatus.Status == ReturnStatusIndicator.OK)
				{
					// National codes must be 1 to 99, so 150 fails for scope "N". Local codes must
					// be 100 to 999, so 50 fails for scope "L". Any other scope gets no range
					// check.
					if( value < 1 || value > 99)
					{
						returnStatus.Status = ReturnStatusIndicator.Failed;
						returnStatus.ErrorText = "'Code' for National must be between "+"001"+ " and "+"099";
						return returnStatus;
					}
				}
			}

			/******Bounds Check  for Local********/
			if( Scope == "L")
			{
				if (returnStatus.Status == ReturnStatusIndicator.OK)
				{
					if( value < 100 || value > 999)
					{
						returnStatus.Status = ReturnStatusIndicator.Failed;
						returnStatus.ErrorText = "'Code' for Local must be between "+"100"+ " and "+"999";
					}
				}
			}
			#endregion
			
			return returnStatus;
			
		}

		protected static ReturnStatus ValidateProgramName(string value)
		{
			ReturnStatus returnStatus			= new ReturnStatus();
			returnStatus.ClassName				= "Programs";
			returnStatus.PropertyName			= "ProgramName";

			#region Bounds and Required Checks                          
			
			/******Required Check********/
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				if( value == String.Empty  )
				{
					returnStatus.Status = ReturnStatusIndicator.Failed;
					returnStatus.ErrorText = "'ProgramName' is a required. No value is entered.";
				}
			}

			/******Length Check********/
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				// An empty name fails the required check first. A name of 31 or more characters
				// fails here.
				if(value.Length > 30)
				{
					returnStatus.Status = ReturnStatusIndicator.Failed;
					returnStatus.ErrorText = "'ProgramName' length (" + value.Length +") is greater than "+"30"+ " characters.";
				}
			}
			#endregion
			
			return returnStatus;
			
		}

		protected static ReturnStatus ValidateScope(string value)
		{
			ReturnStatus returnStatus			= new ReturnStatus();
			returnStatus.ClassName				= "Programs";
			returnStatus.PropertyName			= "Scope";

			#region Bounds and Required Checks                          
			
			/******Required Check********/
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				if( value == String.Empty  )
				{
					returnStatus.Status = ReturnStatusIndicator.Failed;
					returnStatus.ErrorText = "'Scope' is a required. No value is entered.";
				}
			}

			/******Length Check********/
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				// Together with the required check, this accepts exactly one character.
				if(value.Length > 1)
				{
					returnStatus.Status = ReturnStatusIndicator.Failed;
					returnStatus.ErrorText = "'Scope' length (" + value.Length +") is greater than "+"1"+ " characters.";
				}
			}
			#endregion
			
			return returnStatus;
			
		}

		protected static ReturnStatus ValidateInstitutionId(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus			= new ReturnStatus();
			returnStatus.ClassName				= "Programs";
			returnStatus.PropertyName			= "InstitutionId";
			// int.MinValue means no institution is given, so it passes without a key lookup.
			if (value == int.MinValue)
				return returnStatus;
			
			#region Foreign Key Check
			   
			/******Key Check********/
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				// The existence lookup runs only when appCon.DoForeignKeyChecks is set.
				if(appCon.DoForeignKeyChecks && ! (ServicesBase.DoesExist(value)) )
				{
					returnStatus.Status = ReturnStatusIndicator.Failed;
					returnStatus.ErrorText = "'InstitutionId' is not valid. ("+value+")";
				}
			}
			#endregion
			
			return returnStatus;
			
		   
		}

		//Section: Commands
		
		public override ReturnStatus Save()
        {
            // Deleted objects go straight to Delete without validation and return the current
            // status unchanged.
            if (isDeleted)
            {
                dataSrv.Delete();
                return returnStatus;
            }
            if (appCon.BypassValidation)
                returnStatus.Clear();
            else
                returnStatus = Validate();

            // A failed validation is raised as an exception carrying the error text, class name
            // and property name.
            if (returnStatus.Status != ReturnStatusIndicator.OK)
                throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
            if (isChanged)
            {
                if (isNew)
                {
                    // Insert returns the new id, which replaces the 0 set by FillDataNew.
                    // Unchanged objects skip the database entirely.
                    id = dataSrv.Insert();
                    isNew = false;
                }
                else
                    dataSrv.Update();
                isChanged = false;
                // Reloads the stored values, such as the version, after the write.
                Refresh();
            }
            return returnStatus;
        }
		
		public static bool DoesExist (int idValue)
		{
			return ProgramsMsSqlSrv.DoesExist(idValue );
		}//end DoesExist

		//Section: ToString
		public override string ToString()
		{
			return id.ToString();
		}
		public virtual string ToString(string prop)
		{
			
			// Property names are matched case-sensitively. Any other string, such as "scope",
			// falls back to the id. Example: "Scope" returns the scope text.
			if( prop == "ID")
				return id.ToString();	
					
			if( prop == "Code")
				return code.ToString();	
					
			if( prop == "ProgramName")
				return programName.ToString();	
					
			if( prop == "Scope")
				return scope.ToString();	
					
			if( prop == "InstitutionId")
				return institutionId.ToString();	
					
			if( prop == "Version")
				return version.ToString();	
					
			else
				return this.ToString();
			
		}
		
	}//End of class
}//End of namespace
