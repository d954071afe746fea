/*
 * Holds one games schedule record in memory: host station, game type, start and end dates, plus an
 * id and version that only the data service writes. Property setters flag the object as changed.
 * Save then validates it and either inserts or updates through the GamesScheduleMsSqlSrv created
 * in FillCommon and calls Refresh, or deletes the record when the object is marked deleted. Unset
 * values are held as Int32.MinValue or DateTime.MinValue, the same sentinels the data service uses
 * for NULL columns and the validators here reject as missing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Welneria.Vtk.Kernel.Common;
using Welneria.Vtk.DataClasses;

namespace Welneria.Vtk.DataClasses
{
	public abstract class GamesScheduleBase: EntityBase
	{
		/// <summary>
		/// These fields are protected internal so that GamesScheduleMsSqlSrv.Populate and Insert
		/// can write them directly, without setting isChanged.
		/// </summary>
		protected internal int id;
		protected internal int hostStationFk;
		protected internal int gameTypeFk;
		protected internal DateTime startDate;
		protected internal DateTime endDate;
		protected internal int version;
		
		public int ID
		{
			get
			{
				return id;
			}
		}
		public int HostStationFk
		{
			get
			{
				return hostStationFk;
			}
			set
			{
				// Any assignment marks the object changed, even one that stores the same value, so
				// the next Save writes it.
				isChanged = true;
				hostStationFk = value;
			}
		}
		public int GameTypeFk
		{
			get
			{
				return gameTypeFk;
			}
			set
			{
				isChanged = true;
				gameTypeFk = value;
			}
		}
		public DateTime StartDate
		{
			get
			{
				return startDate;
			}
			set
			{
				isChanged = true;
				startDate = value;
			}
		}
		public DateTime EndDate
		{
			get
			{
				return endDate;
			}
			set
			{
				isChanged = true;
				endDate = value;
			}
		}
		public int Version
		{
			get
			{
				return version;
			}
		}
		
		///
		/// <constructor name="GamesSchedule">
		/// Constructs a base class to initialize an instance of the GamesSchedule class.
		/// </constructor>
		///
		protected GamesScheduleBase(): base()
		{
		}
		
		/// <summary>
		/// Loads an existing record: FillData sets the id and creates the data service, then calls
		/// Refresh.
		/// </summary>
		protected GamesScheduleBase(int id): base()
		{
			this.FillData(id);
		}
		
		/// <summary>
		/// This constructor and the parameterless one do not call FillCommon, so this class creates
		/// no data service for them. FillDataNew does, and must run before Save or Dispose.
		/// </summary>
		protected GamesScheduleBase(ApplicationConnection appCon): base(appCon)
		{
		}
		
		protected GamesScheduleBase(int id, ApplicationConnection appCon): base(appCon)
		{
			FillData(id);
		}

		///
		/// <constructor name="GamesSchedule">
		/// Constructs an GamesSchedule instance with the given DataRow.
		/// </constructor>
		///
		protected GamesScheduleBase(DataRow dr, ApplicationConnection appCon): base(appCon)
		{
			// The Id column is cast directly, so it must be non-null. FillCommon runs before
			// Populate so that the data service exists when the row is read.
			FillCommon((int) dr["Id"]);
			Populate(dr);
		}
		
		///
		/// <method name="FillDataNew">
		/// Fills the properties of the instance with empty values.
		/// </method>
		///
		protected void FillDataNew()
		{
			// A new object gets id 0, which the data service's Delete skips. It also gets
			// sentinels for every required value, which the Validate methods below report as
			// missing, and version 1.
			FillCommon(0);
			isNew = true;
			hostStationFk = Int32.MinValue;
			gameTypeFk = Int32.MinValue;
			startDate = DateTime.MinValue;
			endDate = DateTime.MinValue;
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
			this.allowDelete = true;
			this.allowUnDelete = true;
			
			this.dataSrv = new GamesScheduleMsSqlSrv(this);
		}

		public override void Dispose()
		{
			dataSrv.Dispose();
		}

		protected static ReturnStatus ValidateHostStationFk(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "GamesSchedule";
			returnStatus.PropertyName = "HostStationFk";
			
			// Each check runs only while the status is still OK, so the first failure is the one
			// kept. A value of Int32.MinValue reports the required error and skips the lookup.
			// Otherwise, when DoForeignKeyChecks is on, the value must exist as an InstitutionBase
			// id.
			if ((returnStatus.Status == ReturnStatusIndicator.OK) 
			     && (value == Int32.MinValue))
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText = "Error: 'HostStationFk' is a required. No value is entered.";
			}
			
			if ((returnStatus.Status == ReturnStatusIndicator.OK) 
				&& (appCon.DoForeignKeyChecks) 
				&& (!InstitutionBase.DoesExist(value)))
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText = "Error: 'HostStationFk' is not valid. (" + value + ")";
			}
			
			return returnStatus;
		}
		
		protected static ReturnStatus ValidateGameTypeFk(int value, ApplicationConnection appCon)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "GamesSchedule";
			returnStatus.PropertyName = "GameTypeFk";
			
			if ((returnStatus.Status == ReturnStatusIndicator.OK) 
			     && (value == Int32.MinValue))
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText = "Error: 'GameTypeFk' is a required. No value is entered.";
			}
			
			// Follows the same order as ValidateHostStationFk, but checks the value against
			// GameTypeBase.
			if ((returnStatus.Status == ReturnStatusIndicator.OK) 
				&& (appCon.DoForeignKeyChecks) 
				&& (!GameTypeBase.DoesExist(value)))
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText = "Error: 'GameTypeFk' is not valid. (" + value + ")";
			}
			
			return returnStatus;
		}
		
		protected static ReturnStatus ValidateStartDate(DateTime value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "GamesSchedule";
			returnStatus.PropertyName = "StartDate";
			
			// Only the unset sentinel DateTime.MinValue is rejected; any other date passes.
			if ((returnStatus.Status == ReturnStatusIndicator.OK) 
			     && (value == DateTime.MinValue))
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText = "Error: 'StartDate' is a required. No value is entered.";
			}
			
			return returnStatus;
		}
		
		protected static ReturnStatus ValidateEndDate(DateTime value)
		{
			ReturnStatus returnStatus = new ReturnStatus();
			returnStatus.ClassName = "GamesSchedule";
			returnStatus.PropertyName = "EndDate";
			
			if ((returnStatus.Status == ReturnStatusIndicator.OK) 
			     && (value == DateTime.MinValue))
			{
				returnStatus.Status = ReturnStatusIndicator.Error;
				returnStatus.ErrorText = "Error: 'EndDate' is a required. No value is entered.";
			}
			
			return returnStatus;
		}
		
		public override ReturnStatus Save()
		{
			// A deleted object is removed without validation, and the status left from earlier
			// calls is returned.
			if (isDeleted)
			{
				dataSrv.Delete();
				return returnStatus;
			}
			
			// BypassValidation clears the status instead of calling Validate, which lets the write
			// below proceed.
			if (appCon.BypassValidation)
				returnStatus.Clear();
			else
				returnStatus = Validate();
			if (returnStatus.Status == ReturnStatusIndicator.OK)
			{
				// An unchanged object returns without touching the database. A new object takes
				// the id that Insert returns, and after either write isChanged is reset before
				// Refresh runs.
				if (isChanged)
				{
					if (isNew)
					{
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
			else
				throw new WelneriaValidationException(returnStatus.ErrorText, returnStatus.ClassName, returnStatus.PropertyName);
		}
		
		public static bool DoesExist(int idValue)
		{
			return GamesScheduleMsSqlSrv.DoesExist(idValue);
		}

		public override string ToString()
		{
			return id.ToString();
		}

		/// <summary>
		/// An unrecognised name falls back to ToString(), which returns the id. Unset ints print as
		/// -2147483648.
		/// </summary>
		public virtual string ToString(string prop)
		{
			if (prop == "ID") 
				return id.ToString();
			else if (prop == "HostStationFk") 
				return hostStationFk.ToString();
			else if (prop == "GameTypeFk") 
				return gameTypeFk.ToString();
			else if (prop == "StartDate") 
				return startDate.ToString();
			else if (prop == "EndDate") 
				return endDate.ToString();
			else if (prop == "Version") 
				return version.ToString();
			else
				return ToString();
		}
	}
}
