<%@ Page Language="C#" %>
<%@ Register TagPrefix="WelneriaVtk" Namespace="Welneria.Vtk.WebControlLibrary" Assembly="Welneria.Vtk.Backend" %>
<html><body><form runat="server"><WelneriaVtk:VtkCompositeDate id="vtkDate" Enabled="false" runat="server" /></form></body></html>
