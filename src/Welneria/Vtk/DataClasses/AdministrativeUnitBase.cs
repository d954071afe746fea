/*
 * Holds one administrative unit record read-only: id, name, number, type and version have getters
 * but no setters, so values change only when AdministrativeUnitMsSqlSrv writes the protected
 * internal fields. Both constructors first record the id and create that data service in
 * FillCommon. The id constructor then calls Refresh, while the DataRow constructor loads the given
 * row through Populate. ToString returns the id, and ToString(prop) picks one field by its exact
 * name.
 */
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
   /// <summary>
   /// Business rules and data for VTK Administrative Unit logic.
   /// </summary>

   public abstract class AdministrativeUnitBase : EntityBase
   {

      #region Fields

      /// <summary>
      /// These fields are protected internal so that AdministrativeUnitMsSqlSrv.Populate, which
      /// does not derive from this class, can assign them directly. Missing numbers arrive as
      /// int.MinValue and missing strings as string.Empty.
      /// </summary>
      protected internal int             id;
      protected internal string          unitName;
      protected internal int             unitNumber;
      protected internal string          type;
      protected internal int             version;

      #endregion Fields

      #region Properties

      public int ID
      {
         get{ return id; }
      }

      public string UnitName
      {
         get{ return unitName; }
      }
    
      public int UnitNumber
      {
         get{ return unitNumber; }
      }
    
      public string Type
      {
         get{ return type; }
      }
    
      public int Version
      {
         get{ return version; }
      }

      #endregion Properties

      #region Constructors.

      /// <summary>
      /// Class constuctor.  Create instance of AdministrativeUnitBase using primary key value.
      /// </summary>
   
      protected AdministrativeUnitBase( int id, ApplicationConnection  appCon ) : base( appCon )
      {
         FillData(id);
      }

      /// <summary>
      /// Class constuctor.  Create instance of AdministrativeUnitBase using a populated DataRow.
      /// </summary>

      protected AdministrativeUnitBase( DataRow dr, ApplicationConnection  appCon ) : base( appCon )
      {
         // If the row's Id is DBNull or not an int, this cast throws InvalidCastException before
         // any field is set.
         FillCommon( (int)dr["Id"]);
         Populate(dr);
      }

      #endregion Constructors.

      #region Methods

      private void FillData(int id)
      {
         FillCommon(id);     
         Refresh();
      }

      private void FillCommon(int id)
      {
         this.id               = id;

         dataSrv               = new AdministrativeUnitMsSqlSrv( this );
      }

      public override void Dispose()
      {
         dataSrv.Dispose();
      }

      public static bool DoesExist(int idValue)
      {
         return AdministrativeUnitMsSqlSrv.DoesExist(idValue);
      }


      public override string ToString()
      {
		   return id.ToString();
      }

      /// <summary>
      /// Matching is exact and case-sensitive. ToString("Type") returns type, but ToString("type")
      /// or any unknown name falls back to ToString() and returns the id, e.g. "42".
      /// </summary>
      public virtual string ToString( string prop )
      {
         if( prop == "ID" )
   		   return id.ToString();
         else
            if( prop == "UnitName" )
            return unitName.ToString();
         else
            if( prop == "UnitNumber" )
            return unitNumber.ToString();
         else
            if( prop == "Type" )
            return type.ToString();
         else
            if( prop == "Version" )
            return version.ToString();
         else
		      return ToString();
      }


      #endregion Methods
   }
}
