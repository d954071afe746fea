/*
 * Draws a one-row header table with the station name, the volunteer's name and a logout link, and
 * carries that station and volunteer data from page to page. A page that received the data through
 * Context.Items calls VerifyStation, which copies the items into view state and fills the labels.
 * ServerTransfer writes the view state values back into Context.Items before transferring, so the
 * next page's header can read them. Clicking the link bubbles a "Click" command to OnBubbleEvent,
 * which raises Click, signs the user out and redirects to login.aspx with the station id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Web.Security;

namespace Welneria.Vtk.WebControlLibrary
{
	[ToolboxData("<WelneriaVtk:VtkUserPageHeader runat=server></WelneriaVtk:VtkUserPageHeader>"),
	Designer(typeof(VtkUserPageHeaderDesigner))]
	public class VtkUserPageHeader : Control, INamingContainer
	{
		/// <summary>
		/// Query string key used by ServerTransfer and the logout redirect; GetURLParameterString
		/// returns it.
		/// </summary>
		const string STATIONID = "StationId";//Compulsory.

		/// <summary>
		/// Each key names the same value in both Context.Items and ViewState.
		/// </summary>
		const string INFOVOLFULLNAMEFORREPORTS = "WelneriaPageHeaderVolFullNameForReports";
		const string INFOSTATIONDISPLAYNAME = "WelneriaPageHeaderStationDisplayName";
		const string INFOSTATIONID = "WelneriaPageHeaderStationDisplayId";
		const string INFOLANGUAGE = "WelneriaPageHeaderLanguage";

		[Bindable(true), Category("Misc"), ReadOnly(false), DefaultValue(""), Description("Set the language that the control should consider the current language. Currently supporting es and en-US.")]
		public string CurrentLanguage
		{
			get{if (ViewState[INFOLANGUAGE]!=null) return (string)ViewState[INFOLANGUAGE]; else return "en-US";}
			set{ViewState[INFOLANGUAGE]=value;}
		}

		[Bindable(false), Category("Data"), DefaultValue(-1), ReadOnly(true), Description("The volunteer's currently selected station ID. It is populated only after VerifyStation() is called.")]
		public int CurrentStationId
		{
			// -1 means no station; VerifyStation rejects any value below 1.
			get{if (ViewState[INFOSTATIONID]!=null) return(int)ViewState[INFOSTATIONID]; else return -1;}
			set{ViewState[INFOSTATIONID]=value;}
		}

		[Bindable(false), Category("Data"), DefaultValue("not selected"), ReadOnly(true), Description("The volunteer's currently selected Station name (for display). It is populated only after VerifyStation() is called.")]
		public string CurrentStationDisplayName
		{
			get{if (ViewState[INFOSTATIONDISPLAYNAME]!=null) return(string)ViewState[INFOSTATIONDISPLAYNAME];else return "not selected";}
			set{ViewState[INFOSTATIONDISPLAYNAME]=value;}
		}

		[Bindable(false), Category("Data"), DefaultValue("not selected"), ReadOnly(true), Description("The volunteer's FullNameForReports. It is populated only after VerifyStation() is called.")]
		public string CurrentVolFullNameForReports
		{
			get{if (ViewState[INFOVOLFULLNAMEFORREPORTS]!=null) return(string)ViewState[INFOVOLFULLNAMEFORREPORTS];else return "not selected";}
			set{ViewState[INFOVOLFULLNAMEFORREPORTS]=value;}
		}
		private EventHandler ClickEvent;
		[Bindable(true), Category("Misc"), ReadOnly(false), Description("Fired when a volunteer clicks the Change Station link.")]
		public event EventHandler Click
		{add{ClickEvent+=value;} remove{ClickEvent-=value;}}

		public void VerifyStation()
		{
			// Child controls must exist before PopulateControls indexes into Controls.
			EnsureChildControls();
			CurrentStationId=-1;
			if (Context.Items[INFOSTATIONDISPLAYNAME]!=null)
			{
				// Copying into view state keeps the values across postbacks of this page, after
				// this request's Context.Items is gone.
				CurrentLanguage=(string)Context.Items[INFOLANGUAGE];
				CurrentStationId=(int)Context.Items[INFOSTATIONID];
				CurrentStationDisplayName=(string)Context.Items[INFOSTATIONDISPLAYNAME];
				CurrentVolFullNameForReports=(string)Context.Items[INFOVOLFULLNAMEFORREPORTS];
				PopulateControls();
			}
			else
			{
				throw new Exception("Warning: No Station Number Found");
			}
			// A station id of 0 or below coming through Context.Items is rejected here, after the
			// labels have already been filled.
			if (CurrentStationId<1)
				throw new Exception("Warning: No Station Number Found");
		}
		/// <summary>
		/// Relies on the order set in CreateChildControls: index 1 is the station label, 3 the
		/// volunteer label, 5 the logout link. Reordering the children breaks these casts.
		/// </summary>
		private void PopulateControls()
		{
			((Label)Controls[1]).Text=CurrentStationDisplayName;
			((Label)Controls[3]).Text=CurrentVolFullNameForReports;
			if (CurrentLanguage == "es")
				((LinkButton)Controls[5]).Text="Fin de comunicación/Salir";
			else
				((LinkButton)Controls[5]).Text="Log Out";
		}
		/// <summary>
		/// Must run before Server.Transfer, since Context.Items lives only for the current request,
		/// which the target page shares.
		/// </summary>
		private void ContextItemsStuff()
		{
			Context.Items[INFOLANGUAGE]=CurrentLanguage;
			Context.Items[INFOSTATIONDISPLAYNAME]=CurrentStationDisplayName;
			Context.Items[INFOSTATIONID]=CurrentStationId;
			Context.Items[INFOVOLFULLNAMEFORREPORTS]=CurrentVolFullNameForReports;
		}

		///<summary>
		///SEND in the URL the StationID whenever using the control in a web form. 
		///Use VtkUserPageHeader.GetURLParameterString() to get the parameter string to use.
		///</summary>
		///<param name="page">The name of the page to redirect to.</param>
		public void ServerTransfer(string page)
		{
			ContextItemsStuff();
			// For example, page "report.aspx" with station 12 gives "report.aspx?StationId=12".
			Page.Server.Transfer(page  + "?" + STATIONID + "=" + CurrentStationId);
		}

		///<summary>
		///Returns the name of the URL parameter that carries the StationID.
		///</summary>
		public static string GetURLParameterString()
		{
			return STATIONID;
		}
		protected override void CreateChildControls()
		{
			// The even indices below hold the literal HTML for the table cells; the odd indices
			// hold the controls that PopulateControls updates.
			Label lblStationDisplayName = new Label();
			lblStationDisplayName.Text="not selected";
			Label lblVolFullName = new Label();
			lblVolFullName.Text="not selected";
			lblVolFullName.Attributes.Add("Style", "FONT-SIZE: 14pt;FONT-WEIGHT: 600;");
			LinkButton lnkLogout = new LinkButton();
			if (CurrentLanguage == "es")
				lnkLogout.Text = "Fin de comunicación";
			else
				lnkLogout.Text = "Log Out";
			// OnBubbleEvent matches this CommandName; when clicked, the LinkButton bubbles a
			// CommandEventArgs carrying it.
			lnkLogout.CommandName = "Click";

			Controls.AddAt(0, new LiteralControl("<table bgcolor=\"#eeeeee\" width=\"100%\" border=0 cellspacing=2 cellpadding=0><tr><td align=\"left\" width=\"25%\">"));
			Controls.AddAt(1, lblStationDisplayName);
			Controls.AddAt(2, new LiteralControl("</td><td align=\"center\" width=\"50%\">"));
			Controls.AddAt(3, lblVolFullName);
			Controls.AddAt(4, new LiteralControl("</td><td align=\"right\" width=\"25%\">"));
			Controls.AddAt(5, lnkLogout);
			Controls.AddAt(6, new LiteralControl("</td></tr></table>"));

			lblStationDisplayName.EnableViewState = true;
			lblVolFullName.EnableViewState = true;
		}

		protected override bool OnBubbleEvent(object source, EventArgs e)
		{
			bool handled = false;
			// determine if the event is one that should be handled
			if( e is CommandEventArgs )
			{
				CommandEventArgs ea = (CommandEventArgs) e;
				if (ea.CommandName == "Click")
				{ 
					OnClick(ea);
					handled = true;
				}
			}
			// Returning false lets other commands keep bubbling to the parent.
			return handled;
		}
      
		/// <summary>
		/// Subscribers run before sign-out, then the redirect sends the station id on to the login
		/// page.
		/// </summary>
		protected virtual void OnClick(EventArgs e)
		{
			if( ClickEvent != null ) 
			{
				ClickEvent(this, e);
			}
			FormsAuthentication.SignOut();
			Page.Response.Redirect("login.aspx?"+STATIONID + "=" + CurrentStationId);
		}
	}
}
