/*
 * Holds an affiliation between a station and an organization and decides when and how it is
 * written. Setting StationId or OrganizationId marks the object changed. Save then validates,
 * unless the connection bypasses validation, and calls Insert for a new object or Update for a
 * loaded one through the AffiliatedOrganizationMsSqlSrv created in FillCommon. A deleted object
 * goes straight to Delete without validation. The static validators check that a value was entered
 * and, when the connection asks for foreign key checks, that the referenced station or
 * organization exists.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses
{
   /// <summary>
   /// Business rules and data for VTK AffiliatedOrganization logic.
   /// </summary>
   [Serializable()]
   public abstract class AffiliatedOrganizationBase : EntityBase
   {

      #region Fields

      protected internal int             id;
      protected internal int             stationId;
      protected internal int             organizationId;
      protected internal int             version;

      #endregion Fields

      #region Properties

      public int ID
      {
         get{ return id; }
      }

      public int StationId
      {
         get{ return stationId; }
         // Any assignment sets isChanged, even one that stores the same value, so Save will write
         // the row.
         set{ isChanged = true;
             stationId = value;
         }
      }       

      public int OrganizationId
      {
         get{ return organizationId; }
         set{ isChanged = true;
             organizationId = value;
         }
      }       

      public int Version
      {
         get{ return version; }
      }

      #endregion Properties

      #region Constructors.

      /// <summary>
      /// Class constructor.  Create instance of AffiliatedOrganizationBase.
      /// </summary>
    
      protected AffiliatedOrganizationBase( ApplicationConnection  appCon ) : base( appCon )
      {
      }

      /// <summary>
      /// Class constuctor.  Create instance of AffiliatedOrganizationBase using primary key value.
      /// </summary>
   
      protected AffiliatedOrganizationBase( int id, ApplicationConnection  appCon ) : base( appCon )
      {
         FillData(id);
      }

      /// <summary>
      /// Class constuctor.  Create instance of AffiliatedOrganizationBase using a populated DataRow.
      /// </summary>

      protected AffiliatedOrganizationBase( DataRow dr, ApplicationConnection  appCon ) : base( appCon )
      {
         // If the row's Id is DBNull, this cast throws before the row is loaded.
         FillCommon( (int)dr["Id"]);
         Populate(dr);
      }

      #endregion Constructors.

      #region Methods

      /// <summary>
      /// Prepares an unsaved object. Id 0 with isNew true makes Save insert, and since the data
      /// service deletes only ids above 0, deleting an unsaved object writes nothing. Both ids
      /// start as int.MinValue, so they fail validation until they are set. The appCon-only
      /// constructor creates no data service, so this call is what supplies it.
      /// </summary>
      protected void FillDataNew()
      {
         FillCommon(0);     
         isNew                       = true;
         stationId                   = int.MinValue;
         organizationId              = int.MinValue;
         version                     = 1;
      }

      private void FillData(int id)
      {
         FillCommon(id);     
         Refresh();
      }

      private void FillCommon(int id)
      {
         this.id               = id;

         allowDelete           = true;
         allowUnDelete         = true;

         dataSrv               = new AffiliatedOrganizationMsSqlSrv( this );
      }

      public override void Dispose()
      {
         dataSrv.Dispose();
      }


      /// <summary>
      /// Each check runs only while the status is still Ok, so only the first failure is reported.
      /// int.MinValue gives the required message. For example, 12 with foreign key checks on and no
      /// station 12 gives "'StationId' is not valid. (12)".
      /// </summary>
      protected static ReturnStatus ValidateStationId( int    value, ApplicationConnection appCon )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"AffiliatedOrganization";
		      rs.PropertyName=	"StationId";

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value == int.MinValue )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'StationId' is a required. No value is entered.";
            }

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( ( appCon.DoForeignKeyChecks ) && ( StationParametersBase.DoesExist( value ) == false ) )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'StationId' is not valid. (" + value + ")";
            }

        return rs;
      }


      protected static ReturnStatus ValidateOrganizationId( int    value, ApplicationConnection appCon )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"AffiliatedOrganization";
		      rs.PropertyName=	"OrganizationId";

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value == int.MinValue )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'OrganizationId' is a required. No value is entered.";
            }

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( ( appCon.DoForeignKeyChecks ) && ( OrganizationBase.DoesExist( value ) == false ) )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'OrganizationId' is not valid. (" + value + ")";
            }

        return rs;
      }

      public override ReturnStatus Save()
      {
         // A deletion skips validation and returns the current returnStatus unchanged.
         if( isDeleted == true)
         {
            dataSrv.Delete();
            return returnStatus;
         }
         else
         {
         if( appCon.BypassValidation )
            returnStatus.Clear();
         else
            returnStatus = Validate();

         // An invalid status throws WelneriaValidationException, so nothing is written and
         // isChanged stays set.
         if( returnStatus.Status != ReturnStatusIndicator.Ok )
            throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName );

         // An unchanged object makes no database call. After a write, isChanged is cleared and no
         // Refresh follows, so Version and the other fields keep the values that were sent.
         if( isChanged )
         {
            if( isNew )
            {
               // Insert returns the owner's id after copying in the new key when the procedure
               // reports one; otherwise the id stays as it was.
               id = dataSrv.Insert();
               isNew = false;
            }
            else
               dataSrv.Update();

            isChanged = false;
         }
         return returnStatus;
         }
      }


      public static bool DoesExist(int idValue)
      {
         return AffiliatedOrganizationMsSqlSrv.DoesExist(idValue);
      }


      public override string ToString()
      {
		   return id.ToString();
      }

      public virtual string ToString( string prop )
      {
         if( prop == "ID" )
   		   return id.ToString();
         else
            if( prop == "StationId" )
            return stationId.ToString();
         else
            if( prop == "OrganizationId" )
            return organizationId.ToString();
         else
            if( prop == "Version" )
            return version.ToString();
         else
		      return ToString();
      }


      #endregion Methods
   }
}
