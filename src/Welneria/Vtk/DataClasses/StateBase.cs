/*
 * Holds one state record (name, abbreviation, VA code, version) as read-only values and creates a
 * StateMsSqlSrv bound to itself, which fills the protected internal fields. It is built either
 * from an id, which then calls Refresh, or from an existing DataRow, whose Id column sets the key
 * before the row is copied in.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.DataClasses
{
   public abstract class StateBase : EntityBase
   {     
      /// <summary>
      /// Protected internal so StateMsSqlSrv.Populate can assign them directly; none has a public
      /// setter.
      /// </summary>
      protected internal int id;  
      protected internal string stateName;
      protected internal string abbreviation;
      protected internal string vACode;
      protected internal int version;

      public int ID
        {
          get {return id;}
        }
        
      public string StateName
        {
          get {return stateName;}
        }

      public string Abbreviation
        {
          get {return abbreviation;}
        }
        
      public string VACode
        {
          get {return vACode;}
        }

      public int Version
        {
          get {return version;}
        }
              
      #region constructors
      protected StateBase(int id, ApplicationConnection appCon)  : base(appCon)
        {
        FillData(id);
        }

      /// <summary>
      /// The Id column must hold an int, since it is cast before FillCommon creates the data
      /// service that Populate then uses.
      /// </summary>
      protected StateBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
        {    
        FillCommon( (int)dr["Id"]);
        Populate(dr);   
        }
      #endregion

      private void FillData(int id)
        {
        FillCommon(id);
        Refresh();  
        }
        
      private void FillCommon(int id)
        {
        this.id = id;     
        dataSrv = new StateMsSqlSrv(this);
        }
        
      //Local business Processing  
        
      public override void Dispose()
        {
        dataSrv.Dispose();
        }
        
      //Static methods 
      public static bool DoesExist(int idValue)
       {      
       return StateMsSqlSrv.DoesExist(idValue);
       }       
       
      /// <summary>
      ///   Outputs the object id.
      /// </summary>
      public override string ToString()          
  	  {
  	  return id.ToString();
  	  }	
  	    	  
      /// <summary>
      /// Returns the named property as text; matching is exact and case-sensitive, so any other
      /// name, such as "id", falls back to the id.
      /// </summary>
      public virtual string ToString (string prop)
      {
      if (prop == "ID")  return id.ToString();
      if (prop == "StateName")  return stateName.ToString();
      if (prop == "Abbreviation")  return abbreviation.ToString();
      if (prop == "VACode")  return vACode.ToString();
      if (prop == "Version")  return version.ToString();
      
      return ToString();
      }	
   }
}
