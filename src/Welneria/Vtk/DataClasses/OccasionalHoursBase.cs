/*
 * Holds one occasional-hours record in memory and persists it through an OccasionalHoursMsSqlSrv
 * bound to the instance. Setters flag edits in isChanged, static helpers check single values
 * against required, foreign-key and length rules, and Save either deletes, or validates and then
 * inserts or updates before Refresh. Unset values are sentinels: int.MinValue for integers,
 * String.Empty for text and DateTime.MinValue for the date. Unlike NextOfKinBase, the constructors
 * take no ApplicationConnection and call the base constructor without arguments.
 */
using System;
using System.Data           ;
using Welneria.Vtk.Kernel.Common ;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Auto-generated entity object for the VtkOccasionalHours entity.	
	/// Version: 1.0.1794.39265
	/// </summary>
	public abstract class OccasionalHoursBase : EntityBase
	{
		#region Instance Variable Declarations
		/// <summary>
		/// Integer fields use int.MinValue, and dateWorkProvided uses DateTime.MinValue, to mean
		/// "not set". The validators below treat these sentinels as missing.
		/// </summary>
		protected internal int				            id		                ;
		protected internal int				            stationId		            ;
		protected internal string			            comments		            ;
		protected internal int				            organizationId		        ;
		protected internal int				            serviceAssignmentId		    ;
		protected internal int				            numberInGroup		        ;
		protected internal int				            totalHours		            ;
		protected internal DateTime			            dateWorkProvided		    ;
		protected internal string			            recordStatus		        ;
		protected internal int				            version		                ;
		#endregion
		
		#region Properties
		public int ID
		{
			get{ return this.id; }
		}
		public int StationId
		{
			get{ return this.stationId; }
			set{ isChanged = true; this.stationId = value;}
		}
		public string Comments
		{
			get{ return this.comments; }
			set{ isChanged = true; this.comments = value;}
		}
		public int OrganizationId
		{
			get{ return this.organizationId; }
			set{ isChanged = true; this.organizationId = value;}
		}
		public int ServiceAssignmentId
		{
			get{ return this.serviceAssignmentId; }
			set{ isChanged = true; this.serviceAssignmentId = value;}
		}
		public int NumberInGroup
		{
			get{ return this.numberInGroup; }
			set{ isChanged = true; this.numberInGroup = value;}
		}
		public int TotalHours
		{
			get{ return this.totalHours; }
			set{ isChanged = true; this.totalHours = value;}
		}
		public DateTime DateWorkProvided
		{
			get{ return this.dateWorkProvided; }
			set{ isChanged = true; this.dateWorkProvided = value;}
		}
		public string RecordStatus
		{
			get{ return this.recordStatus; }
			// Unlike the other setters, this one does not set isChanged, so changing only
			// RecordStatus gives Save nothing to write.
			set{this.recordStatus = value;}
		}
		public int Version
		{
			get{ return this.version; }
		}
		#endregion



		#region Constructors

		/// <summary>
		/// Does not call FillCommon, so no OccasionalHoursMsSqlSrv is created here; FillDataNew
		/// creates one.
		/// </summary>
		protected OccasionalHoursBase() { }
		protected OccasionalHoursBase( int id ) 
		{
			FillData( id );
		}
		protected OccasionalHoursBase( DataRow dr ) 
		{
			// The row must hold a non-null integer Id, or the cast throws. FillCommon runs before
			// Populate, so the data service exists first.
			FillCommon( (int) dr["Id"] );
			Populate( dr );
		}
		/// <summary>
		/// Sets id 0 and isNew, so Save calls Insert. RecordStatus starts as "E" and Version as 1.
		/// Each required field holds its sentinel, so its validator fails until the field is set.
		/// </summary>
		protected void FillDataNew() 
		{
			FillCommon( 0 );
			isNew							=	true;
			stationId							=	int.MinValue;
			comments							=	String.Empty;
			organizationId							=	int.MinValue;
			serviceAssignmentId							=	int.MinValue;
			numberInGroup							=	int.MinValue;
			totalHours							=	int.MinValue;
			dateWorkProvided							=	DateTime.MinValue;
			recordStatus							=	"E";
			version							=	1;
		}
		private void FillData( int id )
		{
			FillCommon( id );
			Refresh();
		}
		private void FillCommon( int id )
		{
			this.id = id;
			allowDelete					= true;
			allowUnDelete				= true;
			// Each call binds a new OccasionalHoursMsSqlSrv to this object.
			dataSrv						= new OccasionalHoursMsSqlSrv( this );
		}
		#endregion

		#region IDisposable Implemenation
		public override void  Dispose()
		{
			dataSrv.Dispose();
		}
		#endregion

		#region Validate
		/// <summary>
		/// Two steps. int.MinValue fails as required. Otherwise, when appCon.DoForeignKeyChecks is
		/// on, StationParametersBase.DoesExist must find the value. With the checks off, any value
		/// other than the sentinel passes, 0 included.
		/// </summary>
		protected static ReturnStatus ValidateStationId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "StationId";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == int.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'StationId' is a required. No value is entered.";
				}
			}
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( appCon.DoForeignKeyChecks )
				{
					bool exists             = StationParametersBase.DoesExist( value );
					if ( ! exists )
					{
						retVal.Status		  = ReturnStatusIndicator.Invalid;
						retVal.ErrorText	  = "'StationId' is not valid. (" + value + ")";
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Optional, at most 40 characters. "" returns at once with the status untouched, 40
		/// characters pass, and 41 fail with the length in the message.
		/// </summary>
		protected static ReturnStatus ValidateComments( string value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "Comments";
		
			
			// If informational validation start here
			if ( value.Equals( String.Empty ) )
				return retVal;
			
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value.Length > 40 )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'Comments' length (" + value.Length + ") is greater than 40 characters.";
				}
			}

			return retVal;
		}

		/// <summary>
		/// Same two-step rule as StationId, but the lookup uses OrganizationBase.DoesExist.
		/// </summary>
		protected static ReturnStatus ValidateOrganizationId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "OrganizationId";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == int.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'OrganizationId' is a required. No value is entered.";
				}
			}
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( appCon.DoForeignKeyChecks )
				{
					bool exists             = OrganizationBase.DoesExist( value );
					if ( ! exists )
					{
						retVal.Status		  = ReturnStatusIndicator.Invalid;
						retVal.ErrorText	  = "'OrganizationId' is not valid. (" + value + ")";
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Same two-step rule, but the lookup uses ServiceBase.DoesExist.
		/// </summary>
		protected static ReturnStatus ValidateServiceAssignmentId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "ServiceAssignmentId";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == int.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'ServiceAssignmentId' is a required. No value is entered.";
				}
			}
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( appCon.DoForeignKeyChecks )
				{
					bool exists             = ServiceBase.DoesExist( value );
					if ( ! exists )
					{
						retVal.Status		  = ReturnStatusIndicator.Invalid;
						retVal.ErrorText	  = "'ServiceAssignmentId' is not valid. (" + value + ")";
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Only int.MinValue is rejected. Zero, negative and very large counts all pass.
		/// </summary>
		protected static ReturnStatus ValidateNumberInGroup( int value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "NumberInGroup";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == int.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'NumberInGroup' is a required. No value is entered.";
				}
			}

			return retVal;
		}

		/// <summary>
		/// Only the sentinel is rejected, with no range check; for example, 0 or -5 hours passes.
		/// </summary>
		protected static ReturnStatus ValidateTotalHours( int value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "TotalHours";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == int.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'TotalHours' is a required. No value is entered.";
				}
			}

			return retVal;
		}

		/// <summary>
		/// Only DateTime.MinValue counts as missing; any other date, past or future, passes.
		/// </summary>
		protected static ReturnStatus ValidateDateWorkProvided( DateTime value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "OccasionalHours";
			retVal.PropertyName	= "DateWorkProvided";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == DateTime.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'DateWorkProvided' is a required. No value is entered.";
				}
			}

			return retVal;
		}
		#endregion

		#region Save
		/// <summary>
		/// Delete takes priority: a deleted record skips validation and returns the existing
		/// returnStatus. Otherwise the result of validation, unless appCon bypasses it, must be
		/// Valid, or WelneriaValidationException is thrown before any write.
		/// </summary>
		public override ReturnStatus Save()
		{
			if ( isDeleted )
			{
				dataSrv.Delete();
				return returnStatus;
			}

			if ( appCon.BypassValidation )
				returnStatus.Clear();
			else
				returnStatus = Validate();

			if ( returnStatus.Status != ReturnStatusIndicator.Valid )
				throw new WelneriaValidationException( returnStatus.ErrorText,
												  returnStatus.ClassName,
												  returnStatus.PropertyName );			

			// isChanged is reset before Refresh and only inside this branch. An unchanged record
			// therefore skips both the write and the Refresh call.
			if ( isChanged )
			{
				if ( isNew )
				{
					id					= dataSrv.Insert();
					isNew = false;
				}
				else
					dataSrv.Update();

				isChanged					= false;
				Refresh();
			}

			return returnStatus;
		}

		#endregion

		#region DoesExist
		public static bool DoesExist( int         idValue )
		{
			// Checks by key without loading or constructing a record.
			return OccasionalHoursMsSqlSrv.DoesExist( idValue );
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			return this.id.ToString();
		}
		public virtual string ToString( string prop )
		{
			// Names must match exactly, including case, and an unknown name falls back to the id.
			// The date is formatted with the current culture, and an unset date prints as
			// DateTime.MinValue.
			if ( prop == "ID" )
				return id.ToString();
			else if ( prop == "StationId" )
				return stationId.ToString();
			else if ( prop == "Comments" )
				return comments.ToString();
			else if ( prop == "OrganizationId" )
				return organizationId.ToString();
			else if ( prop == "ServiceAssignmentId" )
				return serviceAssignmentId.ToString();
			else if ( prop == "NumberInGroup" )
				return numberInGroup.ToString();
			else if ( prop == "TotalHours" )
				return totalHours.ToString();
			else if ( prop == "DateWorkProvided" )
				return dateWorkProvided.ToString();
			else if ( prop == "RecordStatus" )
				return recordStatus.ToString();
			else if ( prop == "Version" )
				return version.ToString();
			
			return ToString();
		}
		#endregion
	}
}
