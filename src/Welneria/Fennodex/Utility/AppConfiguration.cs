using System;

using System.Configuration;

using System.IO;

using System.Xml;

using System.Text;



namespace Welneria.Fennodex.Utility {



 /// <summary>

 ///    AppConfiguration reads an xml configuration file upon load.

 ///    

 ///    AppConfiguration objects implement the IConfigurationSectionHandler interface 

 ///    so as to provide a way to cummunicate with the Web/Windows Application 

 ///    Configuration Settings Object.

 ///    

 ///    TECHNICAL NOTE: Setting either the Web.Config or App.Config within the context

 ///    of the DOT NET environment uses the <section name="FennodexConfiguration"

 ///    type="Welneria.Fennodex.Utility.AppConfiguration, Welneria.Fennodex.Utility"/> tag combinations.

 /// </summary>       

 public class AppConfiguration : IConfigurationSectionHandler {

  private string m_ConfigFilename;

  private XmlDocument m_xmlDoc;

  private Welneria.Fennodex.Utility.WelneriaLog myLog;



  /// <summary>

  ///   Default Constructor initalizing the Xml document.

  /// </summary>       

  public AppConfiguration() {

   m_xmlDoc = new XmlDocument();

  }



  /// <summary>

  ///   Constructor initalizing the Xml document and setting the

  ///   Configuration file name.

  /// </summary>       

  public AppConfiguration(string ConfigFilename) {

   this.m_xmlDoc = new XmlDocument();

   this.m_ConfigFilename = ConfigFilename;

  }



  /// <summary>

  ///    Shared component make accessable to other static components which

  ///    create a pre-instianted AppConfiguration.

  /// </summary>       

  static public AppConfiguration GetAppConfiguration() {

   // GetConfig returns whatever Create produced for the registered section, so the cast fails
   // unless the section is registered with this handler type.
   System.Object oResult = System.Configuration.ConfigurationSettings.GetConfig("FennodexConfiguration");

   if (oResult == null) throw new WelneriaException("The call to the URT's  ConfigurationSettings.GetConfig() returned a null object.");

   return (AppConfiguration) oResult ;

  }



  /// <summary>

  ///    Shared component make accessable to other static components which

  ///    create a pre-instianted AppConfiguration.

  /// </summary>       

  static public AppConfiguration GetAppConfiguration(string configSettingsNodeName) {

   System.Object oResult = System.Configuration.ConfigurationSettings.GetConfig(configSettingsNodeName);

   if (oResult == null) throw new WelneriaException("The call to the URT's  ConfigurationSettings.GetConfig() returned a null object.");

   return (AppConfiguration) oResult ;

  }



  /// <summary>

  ///   The Configuration XML File name which holds the location of 

  ///   user application settings.

  /// </summary>       

  public String ConfigFilename {

   get { return m_ConfigFilename; }

   set { m_ConfigFilename = value; }

  }



  /// <summary>

  ///   The XmlDoc related to the configuration file

  /// </summary>       

  public XmlDocument XmlDoc {

   get { return m_xmlDoc; }

  }



  /// <summary>

  ///   Open the Config file and read the contents into the Xml DOM

  /// </summary>       

  public void Load() {



   if (m_ConfigFilename=="") 

    WelneriaException.ThrowWelneriaException("Unable to load the configuration file because the " + 

     "ConfigFilename property has not been set."); 

   try {

    m_xmlDoc.Load(m_ConfigFilename);

   } catch(Exception Ex) {

    string ErrMsg = String.Format("AppConfiguration.Load() failed on file [{0}]. Nested Exception " +

     "info contains the details.", m_ConfigFilename);

    WelneriaException.ThrowAndLogException(300, ErrMsg, myLog, Ex);

   }

  }



  /// <summary>

  ///   Open the Config file and read the contents into the Xml DOM

  /// </summary>       

  public void Load(string fileName) {

   m_ConfigFilename = fileName;

   Load();

  }


  /// <summary>
  ///   ComponentAttributes are used to store 'generic' attribues associated with
  ///   a component like a Font or Color object background value.
  ///   This method accesses such configuration settings and saves 
  ///   them in the Xml DOM.
  /// </summary>       
  public string this[string index ] {

   get {

    // index is inserted into the XPath as an attribute name, so it must be a valid XML name. The
    // first element carrying that attribute, in document order, is read.
    XmlNode node = m_xmlDoc.SelectSingleNode("//ComponentAttributes[@" + index + "]");

    ////Emit the value of the ComponentAttribute if the <ComponentAttribute>index</Component> Tag.

    if (node == null) WelneriaException.ThrowWelneriaException("Attempt to retrieve the ComponentAttribute '" +

     index + "' failed because the <ComponentAttribute> tag in the XML file is either missing or " +

     "there is more than one.");

    return node.Attributes.GetNamedItem(index).Value;

   }

   // Only attributes that occur on exactly one element can be changed, so this setter never adds a
   // new setting.
   set {

    //Prevent the user from creating a ComponentAttribute which is not in the config file and preventthem 

    // forT from storing it in the web.config file.

    if (m_xmlDoc.SelectNodes("//ComponentAttributes[@" + index + "]").Count != 1)

     throw new WelneriaException("Setting ComponentAttributes is only allowed on existing items and in objects " +

      "not containing a hierarchy of files.");

    //Select the location within the configuration xml file to save the data.

    XmlNode node = m_xmlDoc.SelectSingleNode("//ComponentAttributes");

    if (node == null) WelneriaException.ThrowWelneriaException("Attempt to set the ComponentAttribute '" +

     index + "' failed because the <ComponentAttribute> tag in the XML file is either missing or " +

     "there is more than one.");


    //Create an XmlNode attribute. Set it's Value to the value passed by the accessor method.

    XmlNode attribute = m_xmlDoc.CreateAttribute(index); 

    // SetNamedItem replaces an attribute with the same name, so the existing value is overwritten
    // rather than duplicated.
    attribute.Value = value;



    //Save the new attribute to the appropriate location in the xml document object model.

    node.Attributes.SetNamedItem(attribute);

   }

  }

  

  /// <summary>

  ///   DBConnection are provide access to an embedded DOT NET SQL Connection

  ///   DBConnections allows the application to obtain the database 

  ///   connection string.

  /// </summary>       

  public DBConnection GetDBConnection(string DBConnectionName) { 



   // The name is wrapped in single quotes, so it must not contain an apostrophe. The first
   // matching DBConnection anywhere in the document is used.
   XmlNode DBConnectionNode = GetConfigNode("//DBConnection[@DBConnectionName = '" +

    DBConnectionName +"']");   



   ////Emit the value of the DBConnection Attribute (hence DBConnectionName) which identifies

   //the locally unique connection required for multiple database connections per single application.

   if (DBConnectionNode == null) WelneriaException.ThrowWelneriaException("Attempt to retrieve the DBConnection '" +

    DBConnectionName + "' failed because there are no <DBConnection> tags in the XML file with " +

    "that name.");

   return new DBConnection(DBConnectionNode);

  }

 

  /// <summary>

  ///   Retrieves a configuration node by name.

  ///	</summary>

  /// <param name="NodeXPath">The path to the node in the web.config file such as //DBConfiguration[@Name='<connection name>']</param>

  /// <returns>The xml node located at the specified path</returns>
  public XmlNode GetConfigNode(string NodeXPath) {
   // Returns the first match in document order, or null when nothing matches. Callers check for
   // null themselves.
   return  m_xmlDoc.SelectSingleNode(NodeXPath);
  }

  /// <summary>
  ///   DSNData in this context provides access to the connection informtion for a Direct SQL
  ///		Database (DSN) Connection.
  ///	</summary>
  /// <param name="SectionGroupName">The section group for which the data is required.</param>
  /// <param name="DSNName">The name of the DSN connection to be retrieved.</param>
  /// <returns>Returns a XmlNode object related the the requested DSNName request.</returns>      
  public XmlNode GetDSNConfigData(string SectionGroupName, string DSNName) {
   XmlNode DSNConnectionNode;
   // These paths start at a root element named configuration, which matches a file read by Load();
   // a document built by Create has <Doc> as its root. An empty name takes the first DSN in the
   // group.
   if( DSNName == string.Empty)
    DSNConnectionNode = GetConfigNode("configuration/" + SectionGroupName + "/DSN");
   else
    DSNConnectionNode = GetConfigNode("configuration/" + SectionGroupName + "/DSN" + 
     "[@Name = '" + DSNName + "']");
   if( DSNConnectionNode== null) 
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the DSN '" + DSNName + "' failed because there are no " +
     "<DSN> tags in the XML file with that name.");
   return DSNConnectionNode;
  }

  /// <summary>
  ///   Support SetData for the indicated node name.  Checks appropriate existance prior
  ///		to setting the attribute.
  /// </summary>
  /// <param name="SectionGroupName">Provides the 'starting point' in the configuration files.</param>
  /// <param name="DSNName">The registered name of the DSN at the location of the web.config.</param>
  /// <param name="NodeName">The atribute to be set with the data.</param>
  /// <param name="Data">The data.</param>
  public void SetDSNConfigData(string SectionGroupName, string DSNName, string NodeName, string Data) {
   XmlNode DSNConnectionNode;
   // Only an attribute that already exists on the DSN can be changed; a missing attribute raises
   // an error and is never created.
   DSNConnectionNode = m_xmlDoc.SelectSingleNode("configuration/" + SectionGroupName + "/DSN[@Name = '" +
    DSNName + "']");
   if( DSNConnectionNode== null) 
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the DSN Connection Data '" + DSNName + 
     "' failed because there are no <DSN> tags in the XML file with that name.");

   if(m_xmlDoc.SelectSingleNode("configuration/" + SectionGroupName + "/DSN[@Name = '" +
    DSNName + "']").Attributes.GetNamedItem(NodeName) == null )
   {
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Attribute ('" + NodeName + 
     "') from Configuration Element ('" + DSNName + "') failed because there are no <DSN> tags in the XML file " +
     "with that attribute name.");
   } 
   else
   {
    m_xmlDoc.SelectSingleNode("configuration/" + SectionGroupName + "/DSN[@Name = '" +
     DSNName + "']").Attributes.GetNamedItem(NodeName).Value = Data;
   }
  }

  /// <summary>
  ///   DBData in this context provides acess to the connection informtion for a Database
  ///		(DB) Connection.
  ///	</summary>
  /// <param name="SectionGroupName">The section group for which the data is required.</param>
  /// <param name="DBConnectionName">The name of the DB connection to be retrieved.</param>
  /// <returns>Returns a XmlNode object related the the requested DBConnectionName request.</returns>      
  public XmlNode GetDBConfigData(string SectionGroupName, string DBConnectionName) {
   XmlNode DBConnectionNode;
   if( DBConnectionName == string.Empty)
    DBConnectionNode = GetConfigNode("configuration/" + SectionGroupName + "/DBConnection");
   else
    DBConnectionNode = GetConfigNode("configuration/" + SectionGroupName + "/DBConnection" + 
     "[@Name = '" + DBConnectionName + "']");
   if( DBConnectionNode== null) 
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Database Connection '" + DBConnectionName + "' failed " +
     "because there are no <DBConnection> tags in the XML file with that name.");
   return DBConnectionNode;
  }

  /// <summary>
  ///   Support SetData for the indicated node name.  Checks appropriate existance prior
  ///		to setting the attribute.
  /// </summary>
  /// <param name="SectionGroupName">Provides the 'starting point' in the configuration files.</param>
  /// <param name="DBConnectionName">The registered name of the DB at the location of the web.config.</param>
  /// <param name="NodeName">The atribute to be set with the data.</param>
  /// <param name="Data">The data.</param>
  public void SetDBConfigData(string SectionGroupName, string DBConnectionName, string NodeName, string Data) {
   XmlNode DBConnectionNode;
   // As with DSN data, only an existing attribute of the DBConnection can be changed.
   DBConnectionNode = m_xmlDoc.SelectSingleNode("configuration/" + SectionGroupName + 
    "/DBConnection[@Name = '" + DBConnectionName + "']");
   if( DBConnectionNode== null) 
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Database Connection Data '" + DBConnectionName + 
     "' failed because there are no <DBConnection> tags in the XML file with that name.");
   if(m_xmlDoc.SelectSingleNode("configuration/" + SectionGroupName + "/DBConnection[@Name = '" +
    DBConnectionName + "']").Attributes.GetNamedItem(NodeName) == null )
   {
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Attribute ('" + NodeName + "') from Configuration " +
     "Element ('" + DBConnectionName + "') failed because there are no <DBConnection> tags in the XML file with " +
     "that attribute name.");
   } 
   else
   {
    XmlNode DBData = GetConfigNode("configuration/" + SectionGroupName + "/DBConnection[@Name = '" +
     DBConnectionName + "']");
    DBData.Attributes.GetNamedItem(NodeName).Value = Data;
   }
  }


  public XmlNode GetAppConfigData(string SectionGroupName, string ApplicationName) {
   XmlNode AppConnectionNode;
   // An empty name selects the first Application element in the section group.
   if( ApplicationName == string.Empty)
    AppConnectionNode = GetConfigNode("configuration/" + SectionGroupName + "/Application");
   else
    AppConnectionNode = GetConfigNode("configuration/" + SectionGroupName + "/Application" + 
     "[@Name = '" + ApplicationName + "']");
   if( AppConnectionNode== null) 
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Application Data '" + ApplicationName + "' failed " +
     "because there are no <Application> tags in the XML file with that name.");
 
   return AppConnectionNode;
  }
  
  /// <summary>
  ///   Support SetData for the indicated node name.  Checks appropriate existance prior
  ///		to setting the attribute.	
  /// </summary>
  /// <param name="ApplicationName">The name of the Application.</param>
  /// <param name="NodeName">The atribute to be set with the data.</param>
  /// <param name="Data">The data.</param>
  public void SetAppConfigData(string ApplicationName, string NodeName, string Data) {
   XmlNode AppNode;
   // Unlike GetAppConfigData, this searches the whole document, so the first Application with this
   // Name in any section group is changed.
   AppNode = m_xmlDoc.SelectSingleNode("//Application[@Name = '" + ApplicationName + "']");
   if( AppNode== null) 
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Application Data '" + ApplicationName + "' failed " +
     "because there are no <Application> tags in the XML file with that name.");
   if(m_xmlDoc.SelectSingleNode("//Application[@Name = '" + ApplicationName + "']").Attributes.GetNamedItem(NodeName) == null )
   {
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Attribute ('" + NodeName + "') from Configuration " +
     "Element ('" + ApplicationName + "') failed because there are no <Application> tags in the XML file " +
     "with that attribute name.");
   } 
   else
   {
    GetConfigNode("//Application[@Name = '" + ApplicationName + "']").Attributes.GetNamedItem(NodeName).Value = Data;
   }
  }

  ///   CustomConfigData is a generic accessor for arbitrary application specific configuration data.
  public XmlNode GetCustomConfigData(string SectionGroupName, string ElementLocalName, string ElementAttributeName,
   string ElementAttributeValue) {

   XmlNode CustomNode;
   string XPath;    

   // With no attribute name, the first element with this local name is returned. Otherwise the
   // value is wrapped in single quotes and must not contain an apostrophe.
   if( ElementAttributeName == string.Empty || ElementAttributeName == null)
   {
    XPath = "configuration/" + SectionGroupName + "/" + ElementLocalName;   
    CustomNode = GetConfigNode(XPath);
   }
   else
   {
    XPath = "configuration/" + SectionGroupName + "/" + ElementLocalName + 
     "[@" + ElementAttributeName + "='" + ElementAttributeValue + "']";
    CustomNode = GetConfigNode(XPath);
   }
   if( CustomNode == null) {
    WelneriaException.ThrowWelneriaException("Attempt to retrieve the Custom Data from '" + 
     ElementLocalName + "' failed because there are no <" + ElementLocalName+ 
     "> tags in the web.config file at XPath '" + XPath + "'.");   
   }
   return CustomNode;
  }


  /// <summary>The actual hook for NET CLR when it uses ConfigurationSettings object. All other methods 
  ///   simply ride this method.
  /// </summary>       
  public object Create(object parent, object configContext, XmlNode xmlNode)
  {
   // Merge configurations if appending.
   AppConfiguration oMergeconfigAllAppsInOnefileObject = (AppConfiguration) parent;
   try 
   {
    // parent is null at the outermost configuration level. The section is wrapped in <Doc> to give
    // the document a single root, which later levels prepend into.
    if (oMergeconfigAllAppsInOnefileObject == null ) {  // Create the XML DOM
     m_xmlDoc.CreateXmlDeclaration( "1.0", "UTF-8", "" );
     XmlDocumentFragment xmlFragament = m_xmlDoc.CreateDocumentFragment();
     xmlFragament.InnerXml = "<Doc>" + xmlNode.OuterXml + "</Doc>";
     m_xmlDoc.AppendChild( xmlFragament );
    } else {
     // A nested level copies the parent's whole document and puts its own section first.
     // First-match lookups such as GetConfigNode therefore see values from the nearer level before
     // the inherited ones.
     m_xmlDoc.LoadXml( oMergeconfigAllAppsInOnefileObject.XmlDoc.OuterXml );
     XmlDocumentFragment xmlFragament = m_xmlDoc.CreateDocumentFragment();
     xmlFragament.InnerXml = xmlNode.OuterXml;
     m_xmlDoc.DocumentElement.PrependChild( xmlFragament ); //XmlDeclaration causes fatal 
     // exceptions. Use builtin declaration
    }
   } 
   finally 
   {
   }
   // Returns this instance, which is the object GetAppConfiguration receives.
   return this;
  }

  /// <summary>
  ///   Saves the configturation back to the original file
  /// </summary>       
  public void Save() {
   // Throws when no file name was given to the constructor or to Load.
   Save(m_ConfigFilename);
  }

  /// <summary>
  ///   Saves the configturation to the indicated file
  /// </summary>       
  public void Save(string filename) {
   if (filename == null || filename=="") throw new WelneriaException("No filename was specified for the AppConfiguration"
    + " object to save.");

   //Reset the attributes of the existing file so that it can be overwritten.
   if (System.IO.File.Exists(filename) )
    System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);

   //Create a new empty file.
   XmlTextWriter newXmlFile = new XmlTextWriter(filename, System.Text.Encoding.UTF8 );
   newXmlFile.Formatting = Formatting.Indented;
   newXmlFile.Indentation = 2;
   // WriteContentTo writes the document's children without an enclosing element, re-indented by
   // two spaces.
   m_xmlDoc.WriteContentTo( newXmlFile );
   newXmlFile.Close();
  }
 }
}
