using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Diagnostics;

namespace Welneria.Fennodex.Security {
 /// <summary>
 /// A utility class which provides role based security services.
 /// </summary>
 public class Security {
  private string selectedDivision; 
  private XmlDocument xmlSecurity;
  private XmlNodeList XmlSecurityList;
  private XmlNodeList XmlDivision;
  private XmlDocument xmlDivisionList;

  public Security(){}
  public Security(XmlDocument XmlSecurity, XmlDocument XmlDivisionList, string SelectedDivision){
   this.XmlDivisionList = XmlDivisionList;
   this.XmlSecurity = XmlSecurity;
   this.SelectedDivision = SelectedDivision;
  }

  /// <summary>
  /// Builds a one-off instance for the check; the constructor takes the security document first and
  /// the division list second, the reverse of this method's parameter order.
  /// </summary>
  public static bool IsInRole(string PageName, XmlDocument XmlDivisionList, XmlDocument XmlSecurityList, string SelectedDivision)
  {
   Security sec = new Security(XmlSecurityList, XmlDivisionList, SelectedDivision);
   return sec.IsInRole(PageName);
  }

  /// <summary>
  /// The node's DisplayText is matched against the Name attributes under Security/Menu;
  /// GetAttribute returns an empty string when the attribute is absent, and an empty name is
  /// granted.
  /// </summary>
  public bool  IsInRole(XPathNodeIterator XPathNode)
  {
   String SecureArea=XPathNode.Current.GetAttribute("SecureArea", String.Empty);
   String DisplayText=XPathNode.Current.GetAttribute("DisplayText", String.Empty);
   return IsInRole(DisplayText);
	
  }

  /// <summary>
  /// Tests if the person logged on to this site is a member of the role
  /// </summary>
  private bool  IsInRole(string PageName){
   //If the PageName is empty, return true. This allows us to see content like the default.aspx page
   if(PageName == string.Empty)
    return true;
   else{
    //Verify that some XML exists at this node.
    if( XmlSecurity.SelectSingleNode("Security/Menu//*[@Name=" + XPathLiteral(PageName) + "]/Roles") == null)
     return false;
    else
    {
     // Uses the Roles children of the first menu entry, at any depth, whose Name matches the page.
     XmlSecurityList = XmlSecurity.SelectSingleNode("Security/Menu//*[@Name=" + XPathLiteral(PageName) + "]/Roles").ChildNodes;
     //... only allow content if they have a division selected.


     //Test role memebership based on current user's division
     if(SelectedDivision == string.Empty)
      return false;
     else
     {
      // A selected division that is missing from the list is denied, the same as an empty
      // selection.
      XmlNode divisionNode = XmlDivisionList.SelectSingleNode("DivisionList/Division[@Id=" + XPathLiteral(SelectedDivision) + "]");
      if (divisionNode == null)
       return false;
      XmlDivision = divisionNode.ChildNodes;		

      //Check to see if the selected division has permissions to see this item
      foreach (XmlNode xmlDivisions in XmlDivision)
      {
       // Access is granted on the first role entry that shares a Name with a child of the division
       // and has Access exactly "GRANT", compared case-sensitively. Nodes without attributes are
       // skipped, but every element compared must carry Name, and matching role entries must carry
       // Access.
       foreach(XmlNode xmlSecureList in  XmlSecurityList)
        if (xmlDivisions.Attributes != null && xmlSecureList.Attributes != null
         && xmlDivisions.Attributes.GetNamedItem("Name").Value == 
         xmlSecureList.Attributes.GetNamedItem("Name").Value)
         if( xmlSecureList.Attributes.GetNamedItem("Access").Value=="GRANT")
         {
          return true;
         }
      }

      //Security has determined that the user has insufficient group privilages to view the requested content.
      return false;
     }
    }
   }
  }

  //Builds an XPath string literal that matches the given value exactly
  private static string XPathLiteral(string value){
   // XPath 1.0 string literals have no escape character, so the quote that does not occur is used.
   // Text with both kinds is split with concat: a'b"c becomes concat('a',"'",'b"c').
   value = value ?? String.Empty;
   if(value.IndexOf('\'') < 0)
    return "'" + value + "'";
   if(value.IndexOf('"') < 0)
    return "\"" + value + "\"";
   return "concat('" + value.Replace("'", "',\"'\",'") + "')";
  }

  //Write to Event Log
  private static void WriteLog(string sSource, string sLog, string sEvent){
   //Check to see if the source exists. The log will auto create.
   if(!EventLog.SourceExists(sSource))
   {
    EventLog.CreateEventSource(sSource, sLog);
   }
   EventLog.WriteEntry(sSource, sEvent, EventLogEntryType.Warning, 234);
  }

  #region Properties
  public XmlDocument XmlSecurity{
   get{return xmlSecurity;}
   set{xmlSecurity = value;}
  }

  public XmlDocument XmlDivisionList{
   get{return xmlDivisionList;}
   set{xmlDivisionList = value;}
  }

  public String SelectedDivision{
   get{return selectedDivision;}
   set{selectedDivision = value;}
  }
  #endregion
 }	

}
