<%@ Page Language="C#" %>
<%@ Register TagPrefix="WelneriaVtk" Namespace="Welneria.Vtk.WebControlLibrary" Assembly="Welneria.Vtk.Backend" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
			userHeader.VerifyStation();
	}
</script>
<html><body><form runat="server"><WelneriaVtk:VtkUserPageHeader id="userHeader" runat="server" /></form></body></html>
