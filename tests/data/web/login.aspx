<%@ Page Language="C#" %>
<script runat="server">
	// signs on the user named in ?user= (Forms authentication); Log Out comes back here with ?StationId=
	void Page_Load(object sender, EventArgs e)
	{
		if (Request.QueryString["user"] != null)
			FormsAuthentication.SetAuthCookie(Request.QueryString["user"], false);
		Response.Write("login StationId=" + Request.QueryString["StationId"]);
	}
</script>
