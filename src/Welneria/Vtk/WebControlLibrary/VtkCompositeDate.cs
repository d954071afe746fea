using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welneria.Vtk.WebControlLibrary
{
	/// <summary>
	/// Provides a compact date-handling control for ASP.NET web forms. It encapsulates
	/// three dropdown lists for month, day and year.
	/// </summary>
	[ToolboxData("<WelneriaVtk:VtkCompositeDate runat=server></WelneriaVtk:VtkCompositeDate>")]
	[Description("Provides a compact date-handling control for ASP.NET web forms. It encapsulates three dropdown lists for month, day and year.")]
	[Designer(typeof(VtkCompositeDateDesigner))]
	[DefaultProperty("Date")]
	public class VtkCompositeDate : Control, INamingContainer
	{
		private const string monthText = "Month";
		private const string dayText = "Day";
		private const string yearText = "Year";
		#region Properties

		private const string PropertyYearListBegin = "VtkCompositeDateYearListBegin";
		private const string PropertyYearListEnd = "VtkCompositeDateYearListEnd";

		private const string PropertyFirstItemHeader = "VtkCompositeDateFirstItemHeader";
		private const string PropertyDate = "VtkCompositeDateDate";
		private const string PropertyEnabled = "VtkCompositeDateEnabled";

		private string validateErrorMessage = "";

		/// <summary>
		/// The lists sit at 0, 2 and 4 because spacing literals occupy 1 and 3. These indexes must
		/// match the insertion order in CreateChildControls.
		/// </summary>
		private const int MonthListPosition = 0;
		private const int DayListPosition = 2;
		private const int YearListPosition = 4;

		/// <summary>
		/// Date to set the control to.
		/// </summary>
		[Category("Data")]
		[ReadOnly(false)]
		[Bindable(false)]
		[Description("Date to set the control to.")]
		public DateTime Date
		{
			get
			{
				// Reading Date re-reads the lists and stores the result in ViewState. An invalid
				// pick, such as 30 February, stores DateTime.MinValue and keeps the exception text
				// in ValidateErrorMessage.
				if (Controls.Count > 0)
				{	// try to get date from controls
					try
					{
						ViewState[PropertyDate] = GetDateFromControls();
						ValidateErrorMessage = "";
					}
					catch(Exception error)
					{
						ViewState[PropertyDate] = DateTime.MinValue;
						ValidateErrorMessage = error.Message;
					}
				}
				// Before anything is stored, Date reads as DateTime.MinValue.
				if (ViewState.Count > 0)
					if (ViewState[PropertyDate] != null)
						return (DateTime)ViewState[PropertyDate];
					else
						return DateTime.MinValue;
				else
					return DateTime.MinValue;
			}
			set
			{
				ViewState[PropertyDate] = value;
				// Before the lists exist, the value is only stored. OnInit applies it once the
				// children are created.
				if (Controls.Count > 0)
					SetVisibleDate(value);
			}
		}

		/// <summary>
		/// Holds error message returned if the date in the date controls is invalid.
		/// </summary>
		[Category("Misc")]
		[Description("Holds error message returned if the date in the date controls is invalid.")]
		[DefaultValue("")]
		[Bindable(false)]
		[ReadOnly(true)]
		public string ValidateErrorMessage
		{
			get
			{
				return validateErrorMessage;
			}
			set
			{
				validateErrorMessage = value;
			}
		}

		/// <summary>
		/// The beginning of the year range to use for the Year drop down list.
		/// </summary>
		[Category("Behavior")]
		[Description("The beginning of the year range to use for the Year drop down list.")]
		[DefaultValue(0)]
		[Bindable(false)]
		[ReadOnly(false)]
		public int YearListBegin
		{
			get
			{
				if (ViewState.Count > 0)
					if (ViewState[PropertyYearListBegin] != null)
						return (int)ViewState[PropertyYearListBegin];
					else
						return 0;
				else
					return 0;
			}
			set
			{
				ViewState[PropertyYearListBegin] = value;
				
				if (Controls.Count > 0)
				{
					// Rebuilding the list loses the selection, so the stored date is reselected.
					PopulateYearList();
					if (ViewState[PropertyDate] != null)
						SetVisibleDate((DateTime)ViewState[PropertyDate]);
				}
			}
		}

		/// <summary>
		/// The end of the year range to use for the Year drop down list.
		/// </summary>
		[Category("Behavior")]
		[Description("The end of the year range to use for the Year drop down list.")]
		[DefaultValue(0)]
		[Bindable(false)]
		[ReadOnly(false)]
		public int YearListEnd
		{
			get
			{
				if (ViewState.Count > 0)
					if (ViewState[PropertyYearListEnd] != null)
						return (int)ViewState[PropertyYearListEnd];
					else
						return 0;
				else
					return 0;
			}
			set
			{
				ViewState[PropertyYearListEnd] = value;
				
				if (Controls.Count > 0)
				{
					// Same rebuild-and-reselect as YearListBegin.
					PopulateYearList();
					if (ViewState[PropertyDate] != null)
						SetVisibleDate((DateTime)ViewState[PropertyDate]);
				}
			}
		}

		/// <summary>
		/// Determines whether to include initial items of Day, Month and Year in the three drop down lists.
		/// </summary>
		[Category("Behavior")]
		[Description("Determines whether to include initial items of Day, Month and Year in the three drop down lists.")]
		[DefaultValue(false)]
		[Bindable(false)]
		[ReadOnly(true)]
		public bool FirstItemHeader
		{
			// Always true and the setter ignores its value, so header items are always added.
			get	{ return true; }
			set	{}
		}

		/// <summary>
		/// Enables or disables the three drop down lists.
		/// </summary>
		[Category("Misc")]
		[Description("Holds error message returned if the date in the date controls is invalid.")]
		[DefaultValue("")]
		[Bindable(false)]
		[ReadOnly(false)]
		public bool Enabled
		{
			// The year list's state stands for all three lists, which the setter keeps in step.
			get { EnsureChildControls(); return ((DropDownList)Controls[YearListPosition]).Enabled; }
			set
			{
				EnsureChildControls();
				((DropDownList)Controls[YearListPosition]).Enabled = value;
				((DropDownList)Controls[DayListPosition]).Enabled = value;
				((DropDownList)Controls[MonthListPosition]).Enabled = value;
			}
		}
		#endregion

		#region Protected/Private Methods

		/// <summary>
		/// Method to delegate event OnInit to member functions within the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			this.EnsureChildControls();
			if (ViewState.Count > 0)
				if (ViewState[PropertyDate] != null)
					SetVisibleDate((DateTime)ViewState[PropertyDate]);
		}

		/// <summary>
		/// Creates three drop down lists - Month, Day, Year and appends values to them.
		/// Adds the drop down lists and the literals (needed for spacing) to the control's
		/// default collection.
		/// </summary>
		protected override void CreateChildControls()
		{
			DropDownList ddlMonth = new DropDownList();
			DropDownList ddlDay = new DropDownList();
			DropDownList ddlYear = new DropDownList();

			Controls.AddAt(MonthListPosition, ddlMonth);
			Controls.AddAt(MonthListPosition + 1, new LiteralControl(" "));
			Controls.AddAt(DayListPosition, ddlDay);
			Controls.AddAt(DayListPosition + 1, new LiteralControl(" "));
			Controls.AddAt(YearListPosition, ddlYear);
			
			PopulateMonthList();
			PopulateDayList();
			PopulateYearList();

			SetHeader((DropDownList)Controls[MonthListPosition], monthText);
			SetHeader((DropDownList)Controls[DayListPosition], dayText);
			SetHeader((DropDownList)Controls[YearListPosition], yearText);
		}

		/// <summary>
		/// Populates the year value. The range used is YearListBegin to YearListEnd.
		/// </summary>
		private void PopulateYearList()
		{
			DropDownList ddl = (DropDownList)Controls[YearListPosition];
			ddl.Items.Clear();			// The list can change so having a clear is appropriate for that case.
			SetHeader(ddl, yearText);

			// The bounds are inclusive. With both left at 0, the list holds the header plus a
			// single "0"; if begin is above end, it holds only the header.
			for (int i = YearListBegin; i <= YearListEnd; i++)
			{
				ListItem newItem = new ListItem(i.ToString(), i.ToString());
				ddl.Items.Add(newItem);
			}
		}

		/// <summary>
		/// Populates the day value. The range used is 1..31.
		/// </summary>
		private void PopulateDayList()
		{
			DropDownList ddl = (DropDownList)Controls[DayListPosition];
			// The count guard keeps repeated calls from adding the days twice.
			if (ddl.Items.Count < 31)
			{
				for (int i = 1; i <= 31; i++)
				{
					ListItem newItem = new ListItem(i.ToString(), i.ToString());

					ddl.Items.Add(newItem);
				}
			}

		}

		/// <summary>
		/// Populates the month value. The range used is 1..12.
		/// </summary>
		private void PopulateMonthList()
		{
			DropDownList ddl = (DropDownList)Controls[MonthListPosition];
			if (ddl.Items.Count < 12)
			{
				for (int i = 1; i <= 12; i++)
				{
					ListItem newItem = new ListItem(i.ToString(), i.ToString());
					switch(i)
					{
						case 1: newItem.Text = "January"; break;
						case 2: newItem.Text = "February"; break;
						case 3: newItem.Text = "March"; break;
						case 4: newItem.Text = "April"; break;
						case 5: newItem.Text = "May"; break;
						case 6: newItem.Text = "June"; break;
						case 7: newItem.Text = "July"; break;
						case 8: newItem.Text = "August"; break;
						case 9: newItem.Text = "September"; break;
						case 10: newItem.Text = "October"; break;
						case 11: newItem.Text = "November"; break;
						case 12: newItem.Text = "December"; break;
					}

					ddl.Items.Add(newItem);
				}
			}
		}

		/// <summary>
		/// Gets the date from the child drop down lists. It is called by the via the public
		/// Date property. Throws an exception if one of the date parts is not selected.
		/// </summary>
		/// <returns></returns>
		private DateTime GetDateFromControls()
		{
			int year  = Convert.ToInt32(((DropDownList)Controls[YearListPosition]).SelectedItem.Value);
			int month = Convert.ToInt32(((DropDownList)Controls[MonthListPosition]).SelectedItem.Value);
			int day   = Convert.ToInt32(((DropDownList)Controls[DayListPosition]).SelectedItem.Value);

			// Only when all three are unset does this throw "Not selected". A partial pick passes
			// -1 to DateTime and throws ArgumentOutOfRangeException instead.
			if (year == -1 && month == -1 && day == -1)		// If none are set, report that nothing is selected.
				throw new Exception("Not selected");

			DateTime retDate = DateTime.MinValue;
			
			EnsureChildControls();

			// Throws for a day the month lacks, such as 31 April.
			retDate = new DateTime(year, month, day);

			return retDate;
		}

		/// <summary>
		/// Gets the DateTime value from the Date property and uses its date parts to
		/// update the child drop down list values.
		/// </summary>
		/// <param name="dtDate"></param>
		private void SetVisibleDate(DateTime dtDate)
		{
			// DateTime.MinValue shows the header item in every list.
			if (dtDate == DateTime.MinValue )
			{
				((DropDownList)Controls[MonthListPosition]).SelectedIndex = 0;
				((DropDownList)Controls[DayListPosition]).SelectedIndex = 0;
				((DropDownList)Controls[YearListPosition]).SelectedIndex = 0;
			}
			else
			{

				SetMonth(dtDate.Month);
				SetDay(dtDate.Day);
				SetYear(dtDate.Year);
			}
		}

		/// <summary>
		/// Sets the header in the passed in DropDownList, using the text in headerText. The
		/// value of the header is always -1.
		/// </summary>
		/// <param name="ddlList"></param>
		/// <param name="headerText"></param>
		private void SetHeader(DropDownList ddlList, string headerText)
		{
			if (ddlList.Items.Count > 0)
			{
				if (ddlList.Items[0] != null)
				{
					// Inserts the header only if the first item is not already a header, so
					// repeated calls do not stack them.
					if (ddlList.Items[0].Value != "-1")
						ddlList.Items.Insert(0, new ListItem(headerText, "-1"));
				}
			}
			else
				ddlList.Items.Insert(0, new ListItem(headerText, "-1"));
		}

		/// <summary>
		/// Sets the Month value to the given month.
		/// </summary>
		/// <param name="month"></param>
		private void SetMonth(int month)
		{
			DropDownList ddl = (DropDownList)Controls[MonthListPosition];

			for(int i = 0; i < ddl.Items.Count; i++)
				if (ddl.Items[i].Value == month.ToString())
				{
					ddl.SelectedIndex = i;
					break;
				}
		}

		/// <summary>
		/// Sets the Day value to the given day.
		/// </summary>
		/// <param name="day"></param>
		private void SetDay(int day)
		{
			DropDownList ddl = (DropDownList)Controls[DayListPosition];

			for(int i = 0; i < ddl.Items.Count; i++)
				if (ddl.Items[i].Value == day.ToString())
				{
					ddl.SelectedIndex = i;
					break;
				}
		}

		/// <summary>
		/// Sets the Year value to the given year.
		/// </summary>
		/// <param name="year"></param>
		private void SetYear(int year)
		{
			// Assigning YearListBegin or YearListEnd rebuilds the list through their setters. With
			// begin still 0 and the year within range, begin moves to the year: end 2030 and year
			// 2024 give 2024..2030.
			DropDownList ddl = (DropDownList)Controls[YearListPosition];

			// Extend the year range so that it includes the given year
			if (year < YearListBegin)
				YearListBegin = year;
			else
				if (year > YearListEnd)
					YearListEnd = year;
				else
					if (YearListBegin == 0)
						YearListBegin = year;

			// Now select the appropriate year
			for(int i = 0; i < ddl.Items.Count; i++)
				if (ddl.Items[i].Value == year.ToString())
				{
					ddl.SelectedIndex = i;
					break;
				}
		}
		#endregion Protected/Private Methods

		#region Public Methods
		/// <summary>
		/// Deprecated method, that has been no-op'd. Existing code calling this method
		/// will not be affected; its functionality has been subsumed in the control itself.
		/// </summary>
		[Description("Deprecated method, that has been no-op'd. Existing code calling this method will not be affected; its functionality has been subsumed in the control itself.")]
		public void InitializeControl()
		{	// The control will re-initialize automatically if it is re-rendered.
		}
		#endregion Public Methods
	}
}
