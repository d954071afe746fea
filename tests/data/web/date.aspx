<%@ Page Language="C#" %>
<%@ Register TagPrefix="WelneriaVtk" Namespace="Welneria.Vtk.WebControlLibrary" Assembly="Welneria.Vtk.Backend" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			Response.Write("<p id=\"check\">" + vtkDate.Date.ToString("yyyy-MM-dd") + "|" + vtkDate.ValidateErrorMessage + "</p>");
	}
</script>
<html><body><form runat="server"><WelneriaVtk:VtkCompositeDate id="vtkDate" YearListBegin="2000" YearListEnd="2030" runat="server" /></form></body></html>
