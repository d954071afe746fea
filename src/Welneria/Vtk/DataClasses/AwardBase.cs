/*
 * Holds an award's name, code, hour counts and type, and writes changes through the AwardMsSqlSrv
 * created in FillCommon. Each setter marks the object changed. Save validates unless the
 * connection bypasses validation, throws on an invalid result, then inserts a new object or
 * updates a loaded one and calls Refresh. The static validators each return a ReturnStatus tagged
 * with the class and property name. Name and code are required and limited in length, both hour
 * counts must be entered, and the type is optional but at most one character.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses
{
   /// <summary>
   /// Business rules and data for VTK Award logic.
   /// </summary>

   public abstract class AwardBase : EntityBase
   {

      #region Fields

      protected internal int             id;
      protected internal string          awardName;
      protected internal string          awardCode;
      protected internal int             requiredHours;
      protected internal int             awardHours;
      protected internal string          awardType;
      protected internal int             version;

      #endregion Fields

      #region Properties

      public int ID
      {
         get{ return id; }
      }

      public string AwardName
      {
         get{ return awardName; }
         // Every assignment sets isChanged, even one that stores the same value, so Save will
         // write the record.
         set{ isChanged = true;
             awardName = value;
         }
      }       

      public string AwardCode
      {
         get{ return awardCode; }
         set{ isChanged = true;
             awardCode = value;
         }
      }       

      public int RequiredHours
      {
         get{ return requiredHours; }
         set{ isChanged = true;
             requiredHours = value;
         }
      }       

      public int AwardHours
      {
         get{ return awardHours; }
         set{ isChanged = true;
             awardHours = value;
         }
      }       

      public string AwardType
      {
         get{ return awardType; }
         set{ isChanged = true;
             awardType = value;
         }
      }       

      public int Version
      {
         get{ return version; }
      }

      #endregion Properties

      #region Constructors.

      /// <summary>
      /// Class constructor.  Create instance of AwardBase.
      /// </summary>
    
      protected AwardBase( ApplicationConnection  appCon ) : base( appCon )
      {
      }

      /// <summary>
      /// Class constuctor.  Create instance of AwardBase using primary key value.
      /// </summary>
   
      protected AwardBase( int id, ApplicationConnection  appCon ) : base( appCon )
      {
         FillData(id);
      }

      /// <summary>
      /// Class constuctor.  Create instance of AwardBase using a populated DataRow.
      /// </summary>

      protected AwardBase( DataRow dr, ApplicationConnection  appCon ) : base( appCon )
      {
         FillCommon( (int)dr["Id"]);
         Populate(dr);
      }

      #endregion Constructors.

      #region Methods

      /// <summary>
      /// Sets up an unsaved award: id 0 and isNew true send the next changed Save to Insert. The
      /// empty name and code and the int.MinValue hours are the unentered values that their
      /// validators reject, while an empty type is accepted. Version starts at 1.
      /// </summary>
      protected void FillDataNew()
      {
         FillCommon(0);     
         isNew                       = true;
         awardName                   = string.Empty;
         awardCode                   = string.Empty;
         requiredHours               = int.MinValue;
         awardHours                  = int.MinValue;
         awardType                   = string.Empty;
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

         // allowDelete and allowUnDelete are set for every instance, whether new or loaded.
         allowDelete           = true;
         allowUnDelete         = true;

         dataSrv               = new AwardMsSqlSrv( this );
      }

      public override void Dispose()
      {
         dataSrv.Dispose();
      }


      /// <summary>
      /// Checks stop at the first failure. An empty name gives the required message, and a
      /// 50-character name gives "'AwardName' length (50) is greater than 45 characters." A null
      /// value passes the empty test and then throws at value.Length.
      /// </summary>
      protected static ReturnStatus ValidateAwardName( string value )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"Award";
		      rs.PropertyName=	"AwardName";

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value == string.Empty )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'AwardName' is a required. No value is entered.";
            }

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value.Length > 45 )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'AwardName' length (" + value.Length.ToString() + ") is greater than 45 characters.";
            }

        return rs;
      }

      protected static ReturnStatus ValidateAwardCode( string value )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"Award";
		      rs.PropertyName=	"AwardCode";

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value == string.Empty )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'AwardCode' is a required. No value is entered.";
            }

         // The code may hold at most 2 characters, so "AB" passes and "ABC" is rejected as length
         // 3.
         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value.Length > 2 )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'AwardCode' length (" + value.Length.ToString() + ") is greater than 2 characters.";
            }

        return rs;
      }

      /// <summary>
      /// Only presence is checked, so 0 or a negative count is accepted, while int.MinValue means
      /// nothing was entered.
      /// </summary>
      protected static ReturnStatus ValidateRequiredHours( int    value )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"Award";
		      rs.PropertyName=	"RequiredHours";

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value == int.MinValue )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'RequiredHours' is a required. No value is entered.";
            }

        return rs;
      }

      protected static ReturnStatus ValidateAwardHours( int    value )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"Award";
		      rs.PropertyName=	"AwardHours";

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value == int.MinValue )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'AwardHours' is a required. No value is entered.";
            }

        return rs;
      }

      protected static ReturnStatus ValidateAwardType( string value )
      {
         ReturnStatus	rs = new ReturnStatus();
		      rs.ClassName	=	"Award";
		      rs.PropertyName=	"AwardType";
         // An empty type is optional and returns Ok at once. A non-empty type must be exactly one
         // character long.
         if( value == string.Empty )
            return rs;

         if( rs.Status == ReturnStatusIndicator.Ok )
            if( value.Length > 1 )
            {
               rs.Status = ReturnStatusIndicator.Invalid;
               rs.ErrorText = "'AwardType' length (" + value.Length.ToString() + ") is greater than 1 character.";
            }

        return rs;
      }

      public override ReturnStatus Save()
      {
         // A deleted award goes straight to Delete with no validation and returns the current
         // returnStatus.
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

         // A failed validation throws WelneriaValidationException before any write, leaving
         // isChanged set.
         if( returnStatus.Status != ReturnStatusIndicator.Ok )
            throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName );

         // An unchanged award is neither written nor refreshed.
         if( isChanged )
         {
            if( isNew )
            {
               // Insert's result becomes the id, and clearing isNew makes later changed saves call
               // Update.
               id = dataSrv.Insert();
               isNew = false;
            }
            else
               dataSrv.Update();

            isChanged = false;

            // Refresh runs only after a write, once isChanged has been cleared.
            Refresh();
         }

        return returnStatus;
         }
      }


      public static bool DoesExist(int idValue)
      {
         return AwardMsSqlSrv.DoesExist(idValue);
      }


      public override string ToString()
      {
		   return id.ToString();
      }

      /// <summary>
      /// Property names must match exactly. ToString("AwardHours") on an award whose hours are
      /// unset gives "-2147483648", and an unknown name returns the id.
      /// </summary>
      public virtual string ToString( string prop )
      {
         if( prop == "ID" )
   		   return id.ToString();
         else
            if( prop == "AwardName" )
            return awardName.ToString();
         else
            if( prop == "AwardCode" )
            return awardCode.ToString();
         else
            if( prop == "RequiredHours" )
            return requiredHours.ToString();
         else
            if( prop == "AwardHours" )
            return awardHours.ToString();
         else
            if( prop == "AwardType" )
            return awardType.ToString();
         else
            if( prop == "Version" )
            return version.ToString();
         else
		      return ToString();
      }


      #endregion Methods
   }
}
