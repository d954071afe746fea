/*
 * Returns a fixed HTML table as the design-time preview of VtkPageHeader, showing an unselected
 * station label and a help image, whatever the control's property values are.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;

namespace Welneria.Vtk.WebControlLibrary
{
	/// <summary>
	/// Provides the design-time HTML for VtkPageHeader.
	/// </summary>
	public class VtkPageHeaderDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			return @"<table width=""100%"" bgcolor=""#eeeeee""><tr><td align=""left"">Station: not selected</td><td align=""right""><img src=""images/help.gif"" border=""0""/></td></tr></table>";
		}
	}
}
