/*
 * Holds a shirt-size record's name and version; setting SizeName marks the entity changed, and
 * reads and writes go through a ShirtSizeMsSqlSrv created in FillCommon. Save deletes an entity
 * marked deleted. Otherwise it validates unless the connection bypasses validation, then inserts
 * or updates only a changed entity and calls Refresh.
 */
using System;
using System.Data;
using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses
{
	public abstract class ShirtSizeBase : EntityBase
	{
		#region Data Members

		protected internal int id;
		protected internal string sizeName;		
		protected internal int version;		

		#endregion	

		#region Public Properties

		/// <summary>
		/// Has no setter; the id comes from FillCommon or from Insert's result in Save.
		/// </summary>
		public int ID
		{
			get {return id;}
		}
		
		public string SizeName
		{
			get {return sizeName;}
			set {isChanged = true; sizeName = value;}
		}
		
		public int Version
		{
			get {return version;}
		}
		
		#endregion
		
		#region Constructors

		protected ShirtSizeBase(ApplicationConnection appCon) : base (appCon)
		{}

		protected ShirtSizeBase(int id, ApplicationConnection appCon) : base (appCon)
		{
			FillData(id);
		}
	
		protected ShirtSizeBase(DataRow dr, ApplicationConnection appCon) : base(appCon)
		{
			FillCommon((int)dr["Id"]);
			Populate(dr);
		}

		#endregion

		/// <summary>
		/// Prepares an unsaved entity with id 0 and version 1. isChanged is not set, so Save
		/// inserts it only after SizeName has been assigned.
		/// </summary>
		protected void FillDataNew()
		{
			FillCommon(0);			
			
			isNew = true;
			
			sizeName = String.Empty;
			version = 1;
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
			dataSrv = new ShirtSizeMsSqlSrv(this);
		}

		public override void Dispose()
		{
			 dataSrv.Dispose();
		}

		/// <summary>
		/// An empty name fails as required, and more than 15 characters fails, for example a
		/// 16-character name; only the first failure is reported.
		/// </summary>
		protected static ReturnStatus ValidateSizeName(string value)
		{
			ReturnStatus retStatus = new ReturnStatus();
			retStatus.ClassName = "ShirtSize";
			retStatus.PropertyName = "SizeName";
			
			if (retStatus.Status == ReturnStatusIndicator.Valid  &&  value == String.Empty)
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "Error: 'SizeName' is a required. No value is entered.";
			}

			if (retStatus.Status == ReturnStatusIndicator.Valid && (value.Length > 15))
			{
				retStatus.Status = ReturnStatusIndicator.Invalid;
				retStatus.ErrorText = "Error: 'SizeName' length (" + value.Length + ") is greater than 15 characters.";
			}

			return retStatus;

		}
		

		public override ReturnStatus Save()
		{
			if (isDeleted)
			{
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
					// The inserted id replaces 0 and isNew is cleared, so later saves go to
					// Update.
					id = dataSrv.Insert();
					isNew = false;
				}
				else
					dataSrv.Update();

				isChanged = false;
				Refresh();
			}			

			return returnStatus;
		}
				
		public static bool DoesExist(int idValue)
		{	
			return ShirtSizeMsSqlSrv.DoesExist(idValue);
		}

		public override string ToString()
		{
			return id.ToString();
		}
		
		/// <summary>
		/// Unknown property names fall back to the id text from ToString().
		/// </summary>
		public virtual string ToString(string prop)
		{
			if (prop=="ID")
				return id.ToString();
			else if (prop=="SizeName")
				return sizeName.ToString();
			else if (prop=="Version")
				return version.ToString();
			else 
				return ToString();	
		}	
	}
}
