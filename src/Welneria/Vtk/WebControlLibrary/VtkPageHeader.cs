using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.Xml;
using Welneria.Vtk.Kernel.Common;
using Welneria.Fennodex.Security;

namespace Welneria.Vtk.WebControlLibrary
{
	/// <summary>
	/// Page header showing the selected station, the application version and links to the options and help pages.
	/// </summary>
	[ToolboxData("<WelneriaVtk:VtkPageHeader runat=server></WelneriaVtk:VtkPageHeader>")]
	[DefaultProperty("ChangeEnabled")]
	[Designer(typeof(VtkPageHeaderDesigner))]
	public class VtkPageHeader : Control, INamingContainer
	{
		#region XML Setting Construction

		private const string monthText = "Month";
		private const string dayText = "Day";
		private const string yearText = "Year";

		private string AppVersion = string.Empty;
		private string HelpPage = string.Empty;

		// stores the "URL html" ie. <A HREF=""></A>
		private StringBuilder ChangeDivision = null;
		private string CurrentPage = string.Empty;

		// constant that contains the URL parameter that is used for storing the current station number passed through the URL
		private const string URLPARAMETER = "StationId";
		private string pageName;

		private IDictionary config;
		private XmlDocument XmlDivisionList;
		private XmlNodeList XmlDivisions;
		private XmlDocument XmlSecurityList;

		#endregion

		#region Public Properties and Methods

		private const string PROPERTYCHANGEENABLED = "WelneriaPageHeaderDivChangeEnabled";
		private const string PROPERTYSELECTEDNAME = "WelneriaPageHeaderDivSelectedName";
		private const string PROPERTYSELECTEDNUMBER = "WelneriaPageHeaderDivSelectedNumber";
		private const string PROPERTYSELECTEDID = "WelneriaPageHeaderDivSelectedId";

		/// <summary>
		/// Determines whether to enable or disable the link to change stations.
		/// </summary>
		[Category("Behavior")]
		[Bindable(true)]
		[DefaultValue(true)]
		[ReadOnly(false)]
		[Description("Determines whether to enable or disable the link to change stations.")]
		public bool ChangeEnabled
		{
			get
			{
				return (ViewState[PROPERTYCHANGEENABLED] != null) ? (bool)ViewState[PROPERTYCHANGEENABLED] : true;
			}
			set
			{
				ViewState[PROPERTYCHANGEENABLED] = value;
			}
		}

		/// <summary>
		/// The user's currently selected Station Name, populated after IsDivSelected call.
		/// </summary>
		[Category("Data")]
		[Bindable(false)]
		[DefaultValue("")]
		[ReadOnly(true)]
		[Description("The user's currently selected Station Name, populated after IsDivSelected call.")]
		public string DivSelectedName
		{
			get
			{
				return (ViewState[PROPERTYSELECTEDNAME] != null) ? (string)ViewState[PROPERTYSELECTEDNAME] : "";
			}
			set
			{
				ViewState[PROPERTYSELECTEDNAME] = value;
			}
		}

		/// <summary>
		/// The user's currently selected Station Number, populated after IsDivSelected call.
		/// </summary>
		[Category("Data")]
		[Bindable(false)]
		[DefaultValue("")]
		[ReadOnly(true)]
		[Description("The user's currently selected Station Number, populated after IsDivSelected call.")]
		public string DivSelectedNumber
		{
			get
			{
				return (ViewState[PROPERTYSELECTEDNUMBER] != null) ? (string)ViewState[PROPERTYSELECTEDNUMBER] : "";
			}
			set
			{
				ViewState[PROPERTYSELECTEDNUMBER] = value;
			}
		}

		/// <summary>
		/// The user's currently selected Station ID, populated after IsDivSelected call.
		/// </summary>
		[Category("Data")]
		[Bindable(false)]
		[DefaultValue(-1)]
		[ReadOnly(true)]
		[Description("The user's currently selected Station ID, populated after IsDivSelected call.")]
		public int DivSelectedId
		{
			get
			{
				return (ViewState[PROPERTYSELECTEDID] != null) ? (int)ViewState[PROPERTYSELECTEDID] : -1;
			}
			set
			{
				ViewState[PROPERTYSELECTEDID] = value;
			}
		}

		/// <summary>
		/// Contains the page the user is currently trying to access.
		/// </summary>
		[Category("Data")]
		[Bindable(false)]
		[DefaultValue(-1)]
		[ReadOnly(true)]
		[Description("Contains the page the user is currently trying to access.")]
		public string PageName
		{
			get
			{
				return pageName;
			}
			set
			{
				pageName = value;
			}
		}

		/// <summary>
		/// Gets the URL parameter that controls allows pages and the page header to communicate the
		/// currently selected station.
		/// </summary>
		public static string GetURLParameterString()
		{	return URLPARAMETER;	}

		/// <summary>
		/// Must call this method in the page's Page_Load function to determine whether
		/// the user has access to that particular page.  Always call this in the Page_Load method,
		/// in the <p>if (!IsPostBack){}</p> section.
		/// </summary>
		/// <returns>The result of the check if the user is validated in the Xml file.</returns>
		/// 
		/// <example>
		/// <p>Sample Usage #1:</p>
		/// <code>
		/// if (!IsPostBack)
		/// {
		///		if (!vtkHeader.IsDivSelected())
		///			Response.Redirect("authorize.aspx?redirect=" + Request.ServerVariables["SCRIPT_NAME"], true);
		/// }
		/// </code>
		/// <p>Sample Usage #2 (if you need to declare another page's permissions):</p>
		/// <code>
		/// if (!IsPostBack)
		/// {
		///		if (!vtkHeader.IsDivSelected("manage"))										(this specifies manage permissions)
		///			Response.Redirect("authorize.aspx?redirect=" + Request.ServerVariables["script_name"], true);
		/// }
		/// </code>
		/// </example>
		[Description("Always call this in the Page_Load method, in the if (!IsPostBack){} section.")]
		public bool IsDivSelected()
		{
			if (GetSelectedDivision())
			{
				EnsureChildControls();
				return true;
			}
			else
				return false;
		}

		public bool IsDivSelected(string PageName)
		{
			this.PageName = PageName;
			return IsDivSelected();
		}

		private bool GetSelectedDivision()
		{

			try
			{	// populate config object
				config = (IDictionary)System.Configuration.ConfigurationSettings.GetConfig("FennodexConfiguration/Application");
			}
			catch{
			}

			bool AccessApproved = false;

			try
			{	// populate XML objects
				XmlDivisionList = new XmlDocument();

				string AUTH_USER = this.Page.Request.ServerVariables["AUTH_USER"];
				XmlDivisionList = ApplicationConnection.GetXmlDivisionList(AUTH_USER);

				Page.Trace.Warn("Authorize", XmlDivisionList.DocumentElement.SelectNodes("Division").Count.ToString());
				if (XmlDivisionList.DocumentElement.SelectNodes("Division").Count == 0)
					return false;

				XmlSecurityList = new XmlDocument();
				XmlSecurityList.Load(((string)this.config["Security"]));

				// figure out what the selected division should be
				DivSelectedId = -1;

				// if there are no divisions return false
				// else get division from query string
				// else get default division from config file
				// else get first division
				if (XmlDivisionList == null)
				{
					Page.Trace.Warn("XmlDivisionList == null", true.ToString());
					return false;
				}

				// if the URL Parameter was passed then set the default station to the station number in the URL parameter
				if (this.Page.Request.QueryString[URLPARAMETER] != null)
					SetSelectedDivision(XmlDivisionList.DocumentElement.SelectSingleNode("Division[@Id=" + Convert.ToInt32(Page.Request.QueryString[URLPARAMETER]) + "]"));

				// if no URL parameter was passed then get the default station from the config file
				else if (XmlDivisionList.DocumentElement.Attributes.GetNamedItem("DefaultDivision") != null)
				{
					string defaultDivision = XmlDivisionList.DocumentElement.Attributes.GetNamedItem("DefaultDivision").Value;
					SetSelectedDivision(XmlDivisionList.DocumentElement.SelectSingleNode("Division[@Id=" + defaultDivision + "]"));
				}
				
				// if all other atempts to get the default station fails, take the first station in the division list
				else if (XmlDivisionList.DocumentElement.ChildNodes.Count > 0)
					SetSelectedDivision(XmlDivisionList.DocumentElement.ChildNodes[0]);
			}
			catch
			{
				return false;
			}

			Page.Trace.Warn("PageName", PageName);
			Page.Trace.Warn("XmlDivision", XmlDivisionList.OuterXml);
			Page.Trace.Warn("DivSelectedId", DivSelectedId.ToString());

			if (PageName != "AUTHORIZE")
				AccessApproved = Fennodex.Security.Security.IsInRole(PageName, XmlDivisionList, XmlSecurityList, DivSelectedId.ToString());
			else
				AccessApproved = true;

			return AccessApproved;
		}
		/// <summary>
		/// set's the selected division and returns true, or false if node is null
		/// </summary>
		/// <param name="XmlDivision"></param>
		/// <returns></returns>
		private bool SetSelectedDivision(XmlNode XmlDivision)
		{
			DivSelectedId = Convert.ToInt32(XmlDivision.Attributes.GetNamedItem("Id").Value);
			DivSelectedNumber = XmlDivision.Attributes.GetNamedItem("Number").Value;
			DivSelectedName = XmlDivision.Attributes.GetNamedItem("Name").Value;

			return true;
		}
		#endregion

		#region Page Event Handlers

		protected override void CreateChildControls()
		{

			try
			{	// populate config object
				config = (IDictionary)System.Configuration.ConfigurationSettings.GetConfig("FennodexConfiguration/Application");
			}
			catch
			{
			}
			ChangeDivision = new StringBuilder();

			if (XmlDivisionList == null || XmlSecurityList == null)
				GetSelectedDivision();

			string SelectedDivId = DivSelectedId.ToString();

			XmlDivisions = XmlDivisionList.DocumentElement.ChildNodes;

			string divName;
			string divId;
			// show the selected station, or a list to change it
			if (this.ChangeEnabled == false)
				ChangeDivision.Append(XmlDivisionList.DocumentElement.SelectSingleNode("Division[@Id='" + SelectedDivId + "']/@DisplayName").Value);
			else
			{	// Create division ChangeDivision combo box
				ChangeDivision.Append("<select name=\"ChangeDivision\" Id=\"ChangeDivision\" OnChange=\"javascript:ChangeDivisions('" + EncodeScriptString(Page.Request.Url.AbsolutePath) + "?" + URLPARAMETER + "=', this)\">");
				foreach(XmlNode XmlDiv in XmlDivisions)
				{
					divName	= XmlDiv.Attributes.GetNamedItem("DisplayName").Value;
					divId	= XmlDiv.Attributes.GetNamedItem("Id").Value;

					if (SelectedDivId != divId)
						ChangeDivision.Append("<option value=\"" + divId + "\">" + divName + "</option>");
					else
						ChangeDivision.Append("<option value=\"" + divId + "\" selected>" + divName + "</option>");
				}
			}

			ChangeDivision.Append("</select>");


			// add client script to the page to handle roll change via ChangeDivision select and help page open
			Page.RegisterClientScriptBlock("ChangeDivision", "<script language=\"javascript\" src=\"/VTK/Utility/ChangeDivisions.js\"></Script>");
			Page.RegisterClientScriptBlock("Help", "<script language=\"javascript\" src=\"/VTK/Utility/OpenWindow.js\"></script>");

			// determine and set up current, help, version page data
			AppVersion = (string)config["Version"];
			CurrentPage = Page.Request.Url.Segments.GetValue(Page.Request.Url.Segments.GetLength(0) - 1).ToString();
			HelpPage = CurrentPage.Replace(".aspx", "_Help.htm");
			// generate inner html
			Controls.Add(CreatePageHeaderTable());
		}

		/// <summary>
		/// allow easy access to user auth role check
		/// </summary>
		/// <param name="roleName"></param>
		/// <param name="stationId"></param>
		/// <returns></returns>
		public bool IsInVtkRole(string roleName, int stationId)
		{
			if (XmlDivisionList.DocumentElement.SelectSingleNode("Division[@Id=" + stationId + "]/Role[@Name='" + roleName + "']") != null) 
				return true;
			return false;
		}
	#endregion

		#region Control UI Methods

		private Table CreatePageHeaderTable()
		{	// generate page html
			Table innerTable = new Table();
			innerTable.CellPadding = 0;
			innerTable.CellSpacing = 0;
			innerTable.Attributes.Add("Border", "0");
			innerTable.BackColor = ColorTranslator.FromHtml("#eeeeee");
			innerTable.Width = Unit.Percentage(100);
			innerTable.Rows.Add(new TableRow());

			TableRow newRow = innerTable.Rows[0];
			// create left div
			newRow.Cells.Add(new TableCell());
			TableCell newCell = newRow.Cells[0];
			newCell.Attributes.Add("align", "left");
			newCell.Attributes.Add("width", "33%");
			newCell.Controls.Add(new LiteralControl("Station: " + ChangeDivision.ToString()));
			// create center div
			newRow.Cells.Add(new TableCell());
			newCell = newRow.Cells[1];
			newCell.Attributes.Add("align", "center");
			newCell.Attributes.Add("width", "33%");
			innerTable.Rows[0].Cells[1].Controls.Add(new LiteralControl("<B>V" + AppVersion + "</B>"));
			// create right div
			newRow.Cells.Add(new TableCell());
			newCell = newRow.Cells[2];
			newCell.Attributes.Add("align", "right");
			newRow.Cells[2].Controls.Add(new LiteralControl("<a href=\"javascript:OpenWindow('/Vtk/Utility/UserPreference.aspx', 400, 300)\"><img src=\"/VTK/Images/Options.gif\" border=\"0\">"));
			newRow.Cells[2].Controls.Add(new LiteralControl("<a href=\"javascript:OpenWindow('/Vtk/Help/help.aspx?page=" + EncodeScriptString(this.HelpPage) + "&activepage=" + EncodeScriptString(this.CurrentPage) + "')\"><img src=\"/VTK/Images/Help.gif\" border=\"0\"></a>"));
			return innerTable;
		}

		/// <summary>
		/// Escapes a value for use inside a quoted JavaScript string within an HTML attribute.
		/// </summary>
		private static string EncodeScriptString(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (char.IsLetterOrDigit(c) || c == '/' || c == '.' || c == '_' || c == '-')
					sb.Append(c);
				else
					sb.AppendFormat("\\u{0:x4}", (int)c);
			}
			return sb.ToString();
		}

		#endregion
		#region Events
		#endregion
	}
}
