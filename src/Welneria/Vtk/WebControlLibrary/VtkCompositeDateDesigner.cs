/*
 * Renders a design-time preview of VtkCompositeDate as three single-item drop-down lists for
 * month, day and year, separated by spaces. The item in each list shows either the control's
 * current Date or the header texts. The lists are written through an HtmlTextWriter into a string,
 * which is returned as the designer HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.IO;

namespace Welneria.Vtk.WebControlLibrary
{
	/// <summary>
	/// Provides the design-time HTML for VtkCompositeDate.
	/// </summary>
	public class VtkCompositeDateDesigner : ControlDesigner
	{
		private const string monthText = "Month";
		private const string dayText = "Day";
		private const string yearText = "Year";
		public override string GetDesignTimeHtml()
		{
			// render three sample drop down lists for the designer
			StringWriter sw = new StringWriter();
			HtmlTextWriter tw = new HtmlTextWriter(sw);

			VtkCompositeDate objControl = (VtkCompositeDate)Component;

			DropDownList ddlMonth = new DropDownList();
			DropDownList ddlDay = new DropDownList();
			DropDownList ddlYear = new DropDownList();

			// One literal instance is rendered twice, once between month and day and once between
			// day and year.
			LiteralControl literal = new LiteralControl(" " );

			ddlMonth.Items.Clear();
			ddlDay.Items.Clear();
			ddlYear.Items.Clear();

			// Date yields DateTime.MinValue when no date is stored or the lists hold no valid
			// date, so that value selects the header preview.
			if (objControl.Date != DateTime.MinValue)
				{
				// The "MMMM" format gives the full month name, so a Date in month 3 shows March.
				ddlMonth.Items.Add(new ListItem(objControl.Date.ToString("MMMM"), "0"));
				ddlDay.Items.Add(new ListItem(objControl.Date.Day.ToString(), "0"));
				ddlYear.Items.Add(new ListItem(objControl.Date.Year.ToString(), "0"));
				}
			else
			{
				if (objControl.FirstItemHeader)
				{
					// The value -1 matches the header marker that the runtime control inserts in
					// each list.
					ddlMonth.Items.Add(new ListItem(monthText, "-1"));
					ddlDay.Items.Add(new ListItem(dayText, "-1"));
					ddlYear.Items.Add(new ListItem(yearText, "-1"));
				}
				else
				{
					ddlMonth.Items.Add(new ListItem("January", "0"));
					ddlDay.Items.Add(new ListItem("1", "0"));
					ddlYear.Items.Add(new ListItem(objControl.YearListBegin.ToString(), "0"));
				}
				
			}

			ddlMonth.RenderControl(tw);
			literal.RenderControl(tw);
			ddlDay.RenderControl(tw);
			literal.RenderControl(tw);
			ddlYear.RenderControl(tw);
			
			return sw.ToString();

		}
	}
}
