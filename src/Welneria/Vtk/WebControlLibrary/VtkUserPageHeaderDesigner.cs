/*
 * Gives the design surface fixed HTML previewing the header's three cells, with placeholder text
 * for the station, the volunteer and the logout link.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.ComponentModel;

namespace Welneria.Vtk.WebControlLibrary
{
	public class VtkUserPageHeaderDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			return "<table width=\"100%\" bgcolor=\"#eeeeee\"><tr><td align=\"left\" width=\"25%\">Station DisplayName</td><td align=\"center\" width=\"50%\" Style=\"FONT-SIZE: 12pt;FONT-WEIGHT: bold;\">Volunteer Name</td><td align=\"right\" width=\"25%\"><a href=\"\">Log Out</a></td></tr></table>";
		}
	}
}
