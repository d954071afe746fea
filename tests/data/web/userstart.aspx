<%@ Page Language="C#" %>
<%@ Register TagPrefix="WelneriaVtk" Namespace="Welneria.Vtk.WebControlLibrary" Assembly="Welneria.Vtk.Backend" %>
<script runat="server">
	// a volunteer's station and name, handed on to userpage.aspx
	void Page_Load(object sender, EventArgs e)
	{
		userHeader.CurrentLanguage = Request.QueryString["lang"];
		userHeader.CurrentStationId = Convert.ToInt32(Request.QueryString["station"]);
		userHeader.CurrentStationDisplayName = Request.QueryString["stationName"];
		userHeader.CurrentVolFullNameForReports = Request.QueryString["volunteer"];
		userHeader.ServerTransfer("userpage.aspx");
	}
</script>
<html><body><form runat="server"><WelneriaVtk:VtkUserPageHeader id="userHeader" runat="server" /></form></body></html>
