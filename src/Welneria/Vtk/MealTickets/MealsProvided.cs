using System;
using System.Data;

using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

using System.Data.SqlClient;
using Welneria.Fennodex.Utility;

using Welneria.Vtk.Kernel.Data.SystemTables;

namespace Welneria.Vtk.MealTickets
{
    /// <summary>
    /// User-maintainable class for MealsProvided.
    /// </summary>
    /// <remarks>
    /// <para>Business rules for <see cref="MealsProvided"/> should be placed in this class.</para>
    /// <para>Please see the <b>DataClassBuilder.chm</b> documentation for more details.</para>
    /// <para>Generated code start date: 2/11/2008 4:16:51 PM</para>
    /// <para>Last modification: 7/21/2010 11:35:11 AM</para>
    /// </remarks>
    public class MealsProvided : MealsProvidedBase
    {
        #region Constructors

        /// <summary>
        /// Constructor to get by primary key. 
        /// </summary>
        /// <param name="id">The <see cref="Id"/> value of the record to get.</param>
        /// <param name="appCon">A valid open <see cref="ApplicationConnection"/>.</param>
        public MealsProvided(int id, ApplicationConnection appCon) : base(id, appCon){}

        /// <summary>
        /// Private constructor used by the <see cref="AddRecord"/> routine.
        /// </summary>
        private MealsProvided(ApplicationConnection appCon) : base(appCon){}

        #endregion

        #region Methods

        /// <summary>
        /// Static method for adding a new record to the database.
        /// </summary>
        /// <param name="appCon">A valid open <see cref="ApplicationConnection"/>.</param>
        /// <returns>Returns a <see cref="MealsProvided"/> instance representing the new record.</returns>
        /// <remarks>
        /// Objects created with the Add routine should be used to call their Save routine only once.
        /// </remarks>
        public static MealsProvided AddRecord (ApplicationConnection appCon)
        {
            // The private constructor is reached only from here. Every new record is therefore set
            // up by FillDataNew before a caller gets it.
            MealsProvided mealsProvided = new MealsProvided(appCon);
            mealsProvided.FillDataNew();
            // Per the remarks above, Save should be called only once on this instance.
            return mealsProvided;
        }

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Defines the default rules for validating the member fields. ValidateXXXX() - You can define your own code for validating individual field data in this method.
        /// </summary>
        /// <returns>Returns a <b>ReturnStatus</b> instance describing the results of the validation attempt.</returns>
        /// <remarks>
        /// <para>Routine checks each of of the following values to determine validity:</para>
        /// <para><see cref="MealsProvidedBase.DateOfMeal"/></para>
        /// <para><see cref="MealsProvidedBase.InstitutionId"/></para>
        /// <para><see cref="MealsProvidedBase.VolunteerId"/></para>
        /// <para><see cref="MealsProvidedBase.NumberOfMeals"/></para>
        /// <para><see cref="MealsProvidedBase.IsUnscheduled"/></para>
        /// <para><see cref="MealsProvidedBase.NameOfUnscheduled"/></para>
        /// <para><see cref="MealsProvidedBase.HowAdded"/></para>
        /// <para><see cref="MealsProvidedBase.IsReprinted"/></para>
        /// <para><see cref="MealsProvidedBase.TimeLastPrinted"/></para>
        /// <para><see cref="MealsProvidedBase.IsRemovedFromList"/></para>
        /// </remarks>
        public override ReturnStatus Validate ()
        {
            // The status is reset first so that a result from an earlier call cannot stop this run
            // at its first check.
            returnStatus.Clear();

			// Each check runs only while the status is still Clear, so the first failing field is
			// the only one reported. Changing the order of these lines changes which error the
			// caller sees.
			if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateDateOfMeal( DateOfMeal);}
            // The two foreign-key checks are the only ones given the connection.
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateInstitutionId( InstitutionId, appCon);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateVolunteerId( VolunteerId, appCon);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateNumberOfMeals( NumberOfMeals);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateIsUnscheduled( IsUnscheduled);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateNameOfUnscheduled( NameOfUnscheduled);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateHowAdded( HowAdded);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateIsReprinted( IsReprinted);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateTimeLastPrinted( TimeLastPrinted);}
            if( returnStatus.Status == ReturnStatusIndicator.Clear){returnStatus = ValidateIsRemovedFromList( IsRemovedFromList);}
            return returnStatus;
        }

        #endregion        
        #region Validation

        /// <summary>
	    /// Validation routine for  DateOfMeal. 
        /// Calls <see cref="MealsProvidedBase.ValidateDateOfMeal"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><c>DateTime.MinValue</c> is greater than <paramref name="value"/>,</para>
        /// <para><c>DateTime.MaxValue</c> is less than <paramref name="value"/>,</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateDateOfMeal (DateTime value)
        {
            // Each Validate method below hides the base static method of the same name with new
            // and passes straight through to it. Field-specific rules can be added here without
            // touching the base class.
            return MealsProvidedBase.ValidateDateOfMeal( value);
        }

        /// <summary>
	    /// Validation routine for  InstitutionId. 
        /// Calls <see cref="MealsProvidedBase.ValidateInstitutionId"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <param name="appCon">An open ApplicationConnection.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><paramref name="value"/> is not a valid reference to <see cref="Welneria.Vtk.DataClasses.InstitutionBase()"/>, </para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateInstitutionId (int value, ApplicationConnection appCon)
        {
            return MealsProvidedBase.ValidateInstitutionId( value, appCon);
        }

        /// <summary>
	    /// Validation routine for  VolunteerId. 
        /// Calls <see cref="MealsProvidedBase.ValidateVolunteerId"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <param name="appCon">An open ApplicationConnection.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><paramref name="value"/> is not a valid reference to <see cref="Welneria.Vtk.DataClasses.VolunteerBase()"/>, </para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateVolunteerId (int value, ApplicationConnection appCon)
        {
            return MealsProvidedBase.ValidateVolunteerId( value, appCon);
        }

        /// <summary>
	    /// Validation routine for  NumberOfMeals. 
        /// Calls <see cref="MealsProvidedBase.ValidateNumberOfMeals"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><c>Int32.MinValue</c> is greater than <paramref name="value"/>,</para>
        /// <para><c>Int32.MaxValue</c> is less than <paramref name="value"/>,</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateNumberOfMeals (int value)
        {
            // The Int32 bounds in the remarks cannot be exceeded by an int, so this range check
            // alone never rejects a value.
            return MealsProvidedBase.ValidateNumberOfMeals( value);
        }

        /// <summary>
	    /// Validation routine for  IsUnscheduled. 
        /// Calls <see cref="MealsProvidedBase.ValidateIsUnscheduled"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateIsUnscheduled (bool value)
        {
            return MealsProvidedBase.ValidateIsUnscheduled( value);
        }

        /// <summary>
	    /// Validation routine for  NameOfUnscheduled. 
        /// Calls <see cref="MealsProvidedBase.ValidateNameOfUnscheduled"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><c>0</c> is greater than <paramref name="value"/>.length,</para>
        /// <para><c>50</c> is less than <paramref name="value"/>.length,</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateNameOfUnscheduled (string value)
        {
            // Per the remarks, lengths from 0 to 50 pass, so an empty name is accepted at this
            // level.
            return MealsProvidedBase.ValidateNameOfUnscheduled( value);
        }

        /// <summary>
	    /// Validation routine for  HowAdded. 
        /// Calls <see cref="MealsProvidedBase.ValidateHowAdded"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><c>0</c> is greater than <paramref name="value"/>.length,</para>
        /// <para><c>128</c> is less than <paramref name="value"/>.length,</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateHowAdded (string value)
        {
            // The HowAdded limit is 128 characters, wider than the 50 allowed for
            // NameOfUnscheduled.
            return MealsProvidedBase.ValidateHowAdded( value);
        }

        /// <summary>
	    /// Validation routine for  IsReprinted. 
        /// Calls <see cref="MealsProvidedBase.ValidateIsReprinted"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateIsReprinted (bool value)
        {
            return MealsProvidedBase.ValidateIsReprinted( value);
        }

        /// <summary>
	    /// Validation routine for  TimeLastPrinted. 
        /// Calls <see cref="MealsProvidedBase.ValidateTimeLastPrinted"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
        /// <para>Status = <b>DataError</b> if:</para>
	    /// <para><c>DateTime.MinValue</c> is greater than <paramref name="value"/>,</para>
        /// <para><c>DateTime.MaxValue</c> is less than <paramref name="value"/>,</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateTimeLastPrinted (DateTime value)
        {
            return MealsProvidedBase.ValidateTimeLastPrinted( value);
        }

        /// <summary>
	    /// Validation routine for  IsRemovedFromList. 
        /// Calls <see cref="MealsProvidedBase.ValidateIsRemovedFromList"/>.
	    /// </summary>
	    /// <param name="value">The value to validate.</param>
        /// <remarks>
        /// <para>Returns a <b>ReturnStatus</b> instance with data.</para>
	    /// <para>Status = <b>Clear</b> if validation passes.</para>
        /// </remarks>
        public static new ReturnStatus ValidateIsRemovedFromList (bool value)
        {
            return MealsProvidedBase.ValidateIsRemovedFromList( value);
        }        
        #endregion

		#region Quick List		
		/// <summary>
        /// Returns a <see cref="DataSet"/> of all MealsProvided objects by id.
        /// </summary>
        /// <param name="idValue">The value of the <see cref="Id"/> to return. </param>
        /// <param name="appCon">An open <see cref="ApplicationConnection"/>.</param>
        /// <returns>A <see cref="DataSet"/> of all MealsProvided records with <see cref="Id"/> = idValue.</returns>
		public static DataSet GetQuickList( int idValue, ApplicationConnection appCon)
		{
			// The aliases rename the foreign-key columns to the property names InstitutionId and
			// VolunteerId, and Ver to Version. Callers bind by these names, so they must stay in
			// step with the properties.
			string sql = "Select "                 
				+ "Id As ID, "
				+ "DateOfMeal As DateOfMeal, "
				+ "InstitutionFK As InstitutionId, "
				+ "VolunteerFK As VolunteerId, "
				+ "NumberOfMeals As NumberOfMeals, "
				+ "IsUnscheduled As IsUnscheduled, "
				+ "NameOfUnscheduled As NameOfUnscheduled, "
				+ "HowAdded As HowAdded, "
				+ "IsReprinted As IsReprinted, "
				+ "TimeLastPrinted As TimeLastPrinted, "
				+ "IsRemovedFromList As IsRemovedFromList, "
				+ "Ver As Version "
				+ "FROM  " + MealsProvidedMsSqlSrv.tableName
				+ " WHERE Id = @Id ";			           
			// Built from a connection string, the adapter opens and closes its own connection
			// during Fill. The caller's open connection is not used.
			SqlDataAdapter da = new SqlDataAdapter(sql, appCon.ConnectString);
			da.SelectCommand.Parameters.AddWithValue("@Id", idValue);
			DataSet dsListAll = new DataSet();
            // The rows land in a table named MealsProvidedList. At most the rows matching one Id
            // are returned, and an unknown Id gives an empty table.
            da.Fill(dsListAll,"MealsProvidedList");
			// The filled DataSet keeps its rows after the adapter is disposed.
			da.Dispose();
			
			return dsListAll;				
		}
        #endregion

        /// <summary>
		/// Returns a <see cref="DataSet"/> of the meal tickets for the given day, institution and volunteer.
		/// </summary>
		/// <returns>A <see cref="DataSet"/> of the meal tickets.</returns>
        public static DataSet GetMealTicketList( DateTime DateOfMeal, int InstitutionId, int NumberOfMeals, int VolunteerFK)
		{
			string sql = 
				"VtkDailyMealsQuery '" + DateOfMeal.ToString("MM/dd/yyyy") + "', " + InstitutionId.ToString() + ", " + 
                        NumberOfMeals.ToString() + ", " + VolunteerFK.ToString();
			// This uses the static ApplicationConnection, not a connection passed in by the
			// caller.
			return ApplicationConnection.ExecuteQuery(sql, "MealTicketList");
		}
        /// <summary>
		/// Returns a <see cref="NameObjectCollection"/> of the meal tickets for the given day, institution and volunteer.
		/// </summary>
		/// <returns>A <see cref="NameObjectCollection"/> of the meal tickets.</returns>
        public static NameObjectCollection GetMealTicketDRList(DateTime DateOfMeal, int InstitutionId, int NumberOfMeals, int VolunteerFK)
        {
            // This builds the same statement as GetMealTicketList, so the two methods return the
            // same rows in different shapes. A change to the argument list has to be made in both.
            string sql =
                "VtkDailyMealsQuery '" + DateOfMeal.ToString("MM/dd/yyyy") + "', " + InstitutionId.ToString() + ", " +
                        NumberOfMeals.ToString() + ", " + VolunteerFK.ToString();
            // No connection is set on the command here.
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.CommandText = sql;
            // With Text, the procedure name and its arguments run as one batch, so the values bind
            // by position. Their order must match the order of the procedure's parameters.
            sqlComm.CommandType = CommandType.Text;

            // The result is a NameObjectCollection rather than a DataSet.
            return ApplicationConnection.ExecuteReader(sqlComm);
        }

        /// <summary>
		/// Returns a <see cref="DataSet"/> of the months following the last closed month up to the current month.
		/// </summary>
		/// <returns>A <see cref="DataSet"/> of months.</returns>
        public static DataSet GetMonthsList()
        {
            int totalMonths;

            //Get Closed month
            DateTime closedMonthData = Welneria.Vtk.Kernel.Data.SystemTables.RollupLog.GetClosedMonth();

            //Get the currentmonth
            DateTime currentData = DateTime.Now;

            //Create a dataset of months
            DataSet dsMonth = new DataSet("ListOfMonths");
            dsMonth.Tables.Add("MonthsList");
            DataTable dtMonth = dsMonth.Tables["MonthsList"];
            dtMonth.Columns.Add(new DataColumn("Month", Type.GetType("System.Int32")));
            dtMonth.Columns.Add(new DataColumn("Year", Type.GetType("System.Int32")));
            dtMonth.Columns.Add(new DataColumn("Display", Type.GetType("System.String")));
            
            //Fill in the dataset
            DataRow drMonth;
            //Set the total number of months to go forward
            if (closedMonthData.Month > currentData.Month) { totalMonths = currentData.Month + (12 - closedMonthData.Month); }
            else { totalMonths = currentData.Month - closedMonthData.Month; }

            //Go forward total number of months required, set month and year values
            for (int counter = closedMonthData.Month + 1; counter <= totalMonths + closedMonthData.Month; counter++)
            {
                drMonth = dtMonth.NewRow();
                // A counter above 12 belongs to the year after the closed month's year. The year
                // is advanced by one at most, because the counter never reaches 25 when
                // totalMonths is below 12.
                if (counter > 12)
                {
                    drMonth["Month"] = counter - 12;
                    drMonth["Year"] = closedMonthData.Year + 1;
                    // Month and Year are stored as plain numbers for callers to use. Display is
                    // the only column meant to be shown, such as the month name followed by the
                    // four-digit year.
                    drMonth["Display"] = GetMonth(new DateTime(closedMonthData.Year + 1, counter - 12, 1).Month) + " " + Convert.ToString(closedMonthData.Year + 1);
                    dtMonth.Rows.Add(drMonth);
                }
                else
                {
                    drMonth["Month"] = counter;
                    drMonth["Year"] = closedMonthData.Year;
                    drMonth["Display"] = GetMonth(new DateTime(closedMonthData.Year, counter, 1).Month) + " " + (closedMonthData.Year).ToString();
                    dtMonth.Rows.Add(drMonth);
                }
            }
            return dsMonth;
        }


        /// <summary>
        /// Maps 1 to 12 to English month names. Any other value gives "UNKNOWN" rather than
        /// throwing.
        /// </summary>
        public static string GetMonth(int Month)
        {
            // The names are fixed English text and do not follow the current culture.
            switch (Month)
            {
                case 1:
                    return "January";
                case 2:
                    return "February";
                case 3:
                    return "March";
                case 4:
                    return "April";
                case 5:
                    return "May";
                case 6:
                    return "June";
                case 7:
                    return "July";
                case 8:
                    return "August";
                case 9:
                    return "September";
                case 10:
                    return "October";
                case 11:
                    return "November";
                case 12:
                    return "December";
                default:
                    return "UNKNOWN";
            }
        }

        /// <summary>
        /// Lets code in the same assembly overwrite the stored version value directly, without
        /// reading the record again.
        /// </summary>
        internal void SetVersion(int version)
        {
            this.version = version;
        }
    }
}
