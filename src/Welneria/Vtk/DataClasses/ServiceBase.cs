/*
 * Holds a benefiting-service record's fields, checks each field against its length and required
 * rules, and saves through a ServiceMsSqlSrv created in FillCommon. Every property setter marks
 * the entity changed, while the data service writes the protected internal fields directly when
 * loading. Save deletes an entity marked deleted. Otherwise it validates unless the connection
 * bypasses validation, then inserts or updates only a changed entity and calls Refresh. Missing
 * values are held as String.Empty for strings and int.MinValue for StationId.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses
{
	public abstract class ServiceBase : EntityBase
	{
		#region Data Members

		/// <summary>
		/// These fields are protected internal so ServiceMsSqlSrv.Populate can set them directly;
		/// that bypasses the setters and leaves isChanged alone.
		/// </summary>
		protected internal int id;		
		protected internal string code;		
		protected internal string serviceName;		
		protected internal string subdivision;		
		protected internal string abbreviation;		
		protected internal string scope;		
		protected internal int stationId;		
		/// <summary>
		/// Has no setter, and neither Insert nor Update sends it; it gets a value only from
		/// FillDataNew or from the database row.
		/// </summary>
		protected internal string serviceWithSubdivision;
		protected internal int version;		

		#endregion	

		#region Public Properties

		/// <summary>
		/// Every setter marks the entity changed, even when the new value equals the old one.
		/// </summary>
		public int ID
		{
			get {return id;}
			set {isChanged = true; id = value;}
		}
		
		public string Code
		{
			get {return code;}
			set {isChanged = true; code = value;}
		}
		
		public string ServiceName
		{
			get {return serviceName;}
			set {isChanged = true; serviceName = value;}
		}
		
		public string Subdivision
		{
			get {return subdivision;}
			set {isChanged = true; subdivision = value;}
		}
		
		public string Abbreviation
		{
			get {return abbreviation;}
			set {isChanged = true; abbreviation = value;}
		}
		
		public string Scope
		{
			get {return scope;}
			set {isChanged = true; scope = value;}
		}
		
		public int StationId
		{
			get {return stationId;}
			set {isChanged = true; stationId = value;}
		}
		
		public string ServiceWithSubdivision
		{
			get {return serviceWithSubdivision;}
		}
		
		public int Version
		{
			get {return version;}
		}
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Leaves dataSrv unset, so FillDataNew must run before Save or Dispose.
		/// </summary>
		protected ServiceBase(ApplicationConnection appCon) : base (appCon)
		{}

		/// <summary>
		/// Loads an existing record: FillCommon binds the data service, then Refresh fills the
		/// fields.
		/// </summary>
		protected ServiceBase(int id, ApplicationConnection appCon) : base (appCon)
		{
			FillData(id);
		}
	
		/// <summary>
		/// The Id column is cast straight to int, so the row must hold a non-null Id.
		/// </summary>
		protected ServiceBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			FillCommon((int)dr["Id"]);
			Populate(dr);
		}

		#endregion

		/// <summary>
		/// Prepares an unsaved entity with id 0 and version 1. Because isChanged is not set here,
		/// Save inserts it only after some property setter has run.
		/// </summary>
		protected void FillDataNew()
		{
			FillCommon(0);			
			
			isNew = true;
			
			code = String.Empty;
			serviceName = String.Empty;
			subdivision = String.Empty;
			abbreviation = String.Empty;
			scope = String.Empty;
			stationId = int.MinValue;
			serviceWithSubdivision = String.Empty;
			version = 1;
		}

		private void FillData(int id)
		{
			FillCommon(id);
			Refresh();
		}

		/// <summary>
		/// Each call creates a new ServiceMsSqlSrv bound to this entity and allows both delete and
		/// undelete.
		/// </summary>
		private void FillCommon(int id)
		{
			this.id = id;
			allowDelete = true;
			allowUnDelete = true;
			dataSrv = new ServiceMsSqlSrv(this);
		}

		public override void Dispose()
		{
			 dataSrv.Dispose();
		}

		/// <summary>
		/// Each check runs only while the status is still Valid, so only the first failure's
		/// message is kept; for example, "ABCDE" fails the length check with 5 &gt; 4.
		/// </summary>
		protected static ReturnStatus ValidateCode(string value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "Service";
			retStatus.PropertyName = "Code";
			
			if (retStatus.Status == ReturnStatusIndicator.Valid  &&  value == String.Empty)
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Code' is a required. No value is entered.";
			}

			if (retStatus.Status == ReturnStatusIndicator.Valid && (value.Length > 4))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Code' length (" + value.Length + ") is greater than 4 characters.";
			}

			return retStatus;

		}
		
		/// <summary>
		/// Required, with at most 35 characters; a 36-character name fails the second check.
		/// </summary>
		protected static ReturnStatus ValidateServiceName(string value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "Service";
			retStatus.PropertyName = "ServiceName";
			
			if (retStatus.Status == ReturnStatusIndicator.Valid  &&  value == String.Empty)
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'ServiceName' is a required. No value is entered.";
			}

			if (retStatus.Status == ReturnStatusIndicator.Valid && (value.Length > 35))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'ServiceName' length (" + value.Length + ") is greater than 35 characters.";
			}

			return retStatus;

		}
		
		/// <summary>
		/// Only null is rejected as missing here, so an empty string passes; more than 30
		/// characters fails.
		/// </summary>
		protected static ReturnStatus ValidateSubdivision(string value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "Service";
			retStatus.PropertyName = "Subdivision";
			
			if (retStatus.Status == ReturnStatusIndicator.Valid  &&  value == null)
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Subdivision' is a required. No value is entered.";
			}

			if (retStatus.Status == ReturnStatusIndicator.Valid && (value.Length > 30))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Subdivision' length (" + value.Length + ") is greater than 30 characters.";
			}

			return retStatus;

		}
		
		protected static ReturnStatus ValidateAbbreviation(string value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "Service";
			retStatus.PropertyName = "Abbreviation";

			// Allow Empty Strings, convert them to nulls in Database
			if (value == String.Empty)
				return retStatus;

			// Eight or more characters fail; for example, "ABCDEFGH" gives length 8 > 7.
			if (retStatus.Status == ReturnStatusIndicator.Valid && (value.Length > 7))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Abbreviation' length (" + value.Length + ") is greater than 7 characters.";
			}

			return retStatus;

		}
		
		/// <summary>
		/// Scope must be exactly one character: empty fails as required, and two or more fail the
		/// length check.
		/// </summary>
		protected static ReturnStatus ValidateScope(string value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "Service";
			retStatus.PropertyName = "Scope";
			
			if (retStatus.Status == ReturnStatusIndicator.Valid  &&  value == String.Empty)
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Scope' is a required. No value is entered.";
			}

			if (retStatus.Status == ReturnStatusIndicator.Valid && (value.Length > 1))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'Scope' length (" + value.Length + ") is greater than 1 characters.";
			}

			return retStatus;

		}
		
		/// <summary>
		/// int.MinValue, the missing-value sentinel, passes. Other values are looked up through
		/// StationParametersBase.DoesExist only when DoForeignKeyChecks is on, so with checks off
		/// any number passes.
		/// </summary>
		protected static ReturnStatus ValidateStationId(int value,ApplicationConnection appCon)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "Service";
			retStatus.PropertyName = "StationId";

			// Allow data to be null if M:1 relationship... FK must be the Primary Key of related view
			if (value == int.MinValue)
				return retStatus;

			if (retStatus.Status == ReturnStatusIndicator.Valid && appCon.DoForeignKeyChecks && !StationParametersBase.DoesExist(value))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "'StationId' is not valid. (" + value + ")";
			}
			return retStatus;
		}

		/// <summary>
		/// The order matters: a deleted entity is removed without validation. Otherwise validation
		/// may throw WelneriaValidationException, and only a changed entity is written and
		/// refreshed.
		/// </summary>
		public override ReturnStatus Save()
		{
			if (isDeleted)
			{
				// Returns the previous returnStatus and leaves isDeleted and the other flags as
				// they were.
				dataSrv.Delete();
				return returnStatus;
			}
			
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();

			if (returnStatus.Status != ReturnStatusIndicator.Valid)
				throw new WelneriaValidationException(returnStatus.ErrorText,returnStatus.ClassName,returnStatus.PropertyName);

			if (isChanged)
			{
				if (isNew)
				{
					// Insert's returned id replaces the field and isNew is cleared, so a later
					// Save after more changes goes to Update.
					id = dataSrv.Insert();
					isNew = false;
				}
				else
					dataSrv.Update();

				// isChanged is cleared before Refresh, and Refresh runs only when something was
				// written.
				isChanged = false;
				Refresh();
			}			

			return returnStatus;
		}
				
		public static bool DoesExist(int idValue)
		{	
			return ServiceMsSqlSrv.DoesExist(idValue);
		}

		public override string ToString()
		{
			return id.ToString();
		}
		
		/// <summary>
		/// Unknown property names fall back to ToString(); for example, "Scope" returns the scope
		/// text, while "Foo" returns "0" for a new entity.
		/// </summary>
		public virtual string ToString(string prop)
		{
			if (prop=="ID")
				return id.ToString();
			else if (prop=="Code")
				return code.ToString();
			else if (prop=="ServiceName")
				return serviceName.ToString();
			else if (prop=="Subdivision")
				return subdivision.ToString();
			else if (prop=="Abbreviation")
				return abbreviation.ToString();
			else if (prop=="Scope")
				return scope.ToString();
			else if (prop=="StationId")
				return stationId.ToString();
			else if (prop=="ServiceWithSubdivision")
				return serviceWithSubdivision.ToString();
			else if (prop=="Version")
				return version.ToString();
			else 
				return ToString();	
		}	
	}
}
