<%@ Page Language="C#" %>
<%@ Register TagPrefix="WelneriaVtk" Namespace="Welneria.Vtk.WebControlLibrary" Assembly="Welneria.Vtk.Backend" %>
<script runat="server">
	// ?page= is the page the security file grants or denies, ?role= a role looked up at the selected station;
	// without ?page the header renders with no IsDivSelected call, ?change=off shows the station without the list
	void Page_Load(object sender, EventArgs e)
	{
		vtkHeader.ChangeEnabled = Request.QueryString["change"] != "off";
		if (Request.QueryString["page"] == null)
			return;
		bool granted = vtkHeader.IsDivSelected(Request.QueryString["page"]);
		Response.Write("<p id=\"check\">" + granted + "|" + vtkHeader.DivSelectedId + "|" + vtkHeader.DivSelectedNumber + "|" + vtkHeader.DivSelectedName + "|"
			+ (Request.QueryString["role"] != null && vtkHeader.IsInVtkRole(Request.QueryString["role"], vtkHeader.DivSelectedId)) + "</p>");
	}
</script>
<html><body><form runat="server"><WelneriaVtk:VtkPageHeader id="vtkHeader" runat="server" /></form></body></html>
