<%@ Page Language="C#" %>
<%@ Import Namespace="Welneria.Vtk.WebControlLibrary" %>
<script runat="server">
	// ends the transaction ?end= if given, then reserves a new transaction id in the session and writes it
	void Page_Load(object sender, EventArgs e)
	{
		if (Request.QueryString["end"] != null)
			WelneriaWebUtility.EndTransaction(Session, Request.QueryString["end"]);
		Response.Write(WelneriaWebUtility.GetTransactionId(Session));
	}
</script>
