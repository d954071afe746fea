/*
 * Holds one next-of-kin record in memory and moves it to and from the database through a
 * NextOfKinMsSqlSrv bound to the instance. Setters mark edits in isChanged, static helpers check
 * single values, and Save either deletes, or validates and then inserts or updates before calling
 * Refresh. Missing values are kept as sentinels rather than nulls: int.MinValue for integers and
 * String.Empty for text, which are the same values the data service writes for NULL columns. A new
 * record starts through FillDataNew with id 0, while the id and DataRow constructors work from an
 * existing record.
 */
using System;
using System.Data           ;
using Welneria.Vtk.Kernel.Common ;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// Auto-generated entity object for the VtkNextOfKin entity.	
	/// Version: 1.0.1794.39265
	/// </summary>
	[Serializable]
	public abstract class NextOfKinBase : EntityBase
	{
		#region Instance Variable Declarations
		/// <summary>
		/// Protected internal so NextOfKinMsSqlSrv can write the fields directly when populating;
		/// that bypasses the setters and leaves isChanged untouched.
		/// </summary>
		protected internal int				            id		                ;
		protected internal int				            volunteerId		            ;
		protected internal string			            kinsName		            ;
		protected internal string			            relationship		        ;
		protected internal string			            telephone		            ;
		protected internal string			            alternateTelephone		    ;
		protected internal int				            version		                ;
		#endregion
		
		#region Properties
		public int ID
		{
			get{ return this.id; }
		}
		public int VolunteerId
		{
			get{ return this.volunteerId; }
			// Every setter marks the record changed, even when the new value equals the old one,
			// so the next Save writes it.
			set{ isChanged = true; this.volunteerId = value;}
		}
		public string KinsName
		{
			get{ return this.kinsName; }
			set{ isChanged = true; this.kinsName = value;}
		}
		public string Relationship
		{
			get{ return this.relationship; }
			set{ isChanged = true; this.relationship = value;}
		}
		public string Telephone
		{
			get{ return this.telephone; }
			set{ isChanged = true; this.telephone = value;}
		}
		public string AlternateTelephone
		{
			get{ return this.alternateTelephone; }
			set{ isChanged = true; this.alternateTelephone = value;}
		}
		/// <summary>
		/// No setter. The value comes from FillDataNew (1) or from the Ver column on load, and it
		/// is passed to the insert, update and delete procedures.
		/// </summary>
		public int Version
		{
			get{ return this.version; }
		}
		#endregion



		#region Constructors

		protected NextOfKinBase( ApplicationConnection appCon ) : base( appCon ) { }
		/// <summary>
		/// FillData sets the id and creates the data service before it calls Refresh, so the
		/// service already exists when Refresh runs.
		/// </summary>
		protected NextOfKinBase( int id, ApplicationConnection appCon ) : base( appCon ) 
		{
			FillData( id );
		}
		protected NextOfKinBase( DataRow dr, ApplicationConnection appCon ) : base( appCon ) 
		{
			// The row must hold a non-null integer Id, or the cast throws. The id and data service
			// are set up before Populate runs.
			FillCommon( (int) dr["Id"] );
			Populate( dr );
		}
		/// <summary>
		/// Sets id 0 and isNew, so Save calls Insert. Each field gets its sentinel, so
		/// ValidateVolunteerId and ValidateKinsName report them as missing until they are set.
		/// </summary>
		protected void FillDataNew() 
		{
			FillCommon( 0 );
			isNew							=	true;
			volunteerId							=	int.MinValue;
			kinsName							=	String.Empty;
			relationship							=	String.Empty;
			telephone							=	String.Empty;
			alternateTelephone							=	String.Empty;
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
			// Each call creates a new NextOfKinMsSqlSrv bound to this object, which lets it read
			// and write the fields directly.
			allowDelete					= true;
			allowUnDelete				= true;
			dataSrv						= new NextOfKinMsSqlSrv( this );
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
		/// A later check runs only while the status is still Valid. An unset id (int.MinValue) is
		/// therefore reported as required without a database lookup, and VolunteerBase.DoesExist is
		/// asked only when appCon.DoForeignKeyChecks is on.
		/// </summary>
		protected static ReturnStatus ValidateVolunteerId( int value, ApplicationConnection appCon )
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "NextOfKin";
			retVal.PropertyName	= "VolunteerId";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value == int.MinValue )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'VolunteerId' is a required. No value is entered.";
				}
			}
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( appCon.DoForeignKeyChecks )
				{
					bool exists             = VolunteerBase.DoesExist( value );
					if ( ! exists )
					{
						retVal.Status		  = ReturnStatusIndicator.Invalid;
						retVal.ErrorText	  = "'VolunteerId' is not valid. (" + value + ")";
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Required, at most 30 characters. "" fails as missing, a 31-character name fails with
		/// "length (31) is greater than 30 characters.", and exactly 30 characters passes.
		/// </summary>
		protected static ReturnStatus ValidateKinsName( string value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "NextOfKin";
			retVal.PropertyName	= "KinsName";
		
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value.Equals( String.Empty ) )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'KinsName' is a required. No value is entered.";
				}
			}
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value.Length > 30 )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'KinsName' length (" + value.Length + ") is greater than 30 characters.";
				}
			}

			return retVal;
		}

		/// <summary>
		/// Optional. An empty value returns at once with the status untouched, so only non-empty
		/// values are checked against the 15-character limit; a 16-character value fails.
		/// </summary>
		protected static ReturnStatus ValidateRelationship( string value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "NextOfKin";
			retVal.PropertyName	= "Relationship";
		
			
			// If informational validation start here
			if ( value.Equals( String.Empty ) )
				return retVal;
			
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value.Length > 15 )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'Relationship' length (" + value.Length + ") is greater than 15 characters.";
				}
			}

			return retVal;
		}

		protected static ReturnStatus ValidateTelephone( string value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "NextOfKin";
			retVal.PropertyName	= "Telephone";
		
			
			// If informational validation start here
			if ( value.Equals( String.Empty ) )
				return retVal;
			
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value.Length > 30 )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'Telephone' length (" + value.Length + ") is greater than 30 characters.";
				}
			}

			return retVal;
		}

		protected static ReturnStatus ValidateAlternateTelephone( string value)
		{
			ReturnStatus retVal = new ReturnStatus();
			retVal.ClassName	= "NextOfKin";
			retVal.PropertyName	= "AlternateTelephone";
		
			
			// If informational validation start here
			if ( value.Equals( String.Empty ) )
				return retVal;
			
			// If unsuccessful so far, check business rules ...
			if ( retVal.Status == ReturnStatusIndicator.Valid )
			{
				if ( value.Length > 30 )
				{
					retVal.Status		  = ReturnStatusIndicator.Invalid;
					retVal.ErrorText	  = "'AlternateTelephone' length (" + value.Length + ") is greater than 30 characters.";
				}
			}

			return retVal;
		}
		#endregion

		#region Save
		/// <summary>
		/// A deleted record goes straight to Delete and returns the previous returnStatus without
		/// validating. Otherwise validation runs unless appCon.BypassValidation is set, and any
		/// non-Valid result is thrown before anything is written.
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

			// Only an edited record is written. A new one is inserted and takes the returned key,
			// an existing one is updated, and Refresh follows in both cases. isChanged is cleared
			// afterwards even when nothing was written.
			if ( isChanged )
			{
				if ( isNew )
				{
					id					= dataSrv.Insert();
					isNew = false;
				}
				else
					dataSrv.Update();
				Refresh();
			}

			isChanged					= false;
			return returnStatus;
		}

		#endregion

		#region DoesExist
		public static bool DoesExist( int         idValue )
		{
			return NextOfKinMsSqlSrv.DoesExist( idValue );
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			return this.id.ToString();
		}
		/// <summary>
		/// Names must match exactly, including case. Any other name, null included, falls back to
		/// the id. An unset integer prints as the digits of int.MinValue.
		/// </summary>
		public virtual string ToString( string prop )
		{
			if ( prop == "ID" )
				return id.ToString();
			else if ( prop == "VolunteerId" )
				return volunteerId.ToString();
			else if ( prop == "KinsName" )
				return kinsName.ToString();
			else if ( prop == "Relationship" )
				return relationship.ToString();
			else if ( prop == "Telephone" )
				return telephone.ToString();
			else if ( prop == "AlternateTelephone" )
				return alternateTelephone.ToString();
			else if ( prop == "Version" )
				return version.ToString();
			
			return ToString();
		}
		#endregion
	}
}
