 /*
  * Holds the settings for one XML source (a file, a query run against a named database connection,
  * or a document supplied directly) and loads it into an XmlDocument on demand. The Filename,
  * DBConnectionName and XmlDocumentObject setters clear the other two, so the last one set wins.
  * InitializeDocumentObject validates the settings, loads once, and then reuses the loaded
  * document until a setter clears it.
  */
 using System;
 using System.Xml;

 namespace Welneria.Fennodex.Utility
 {
	public class XmlDataSource
	{
		private string m_Filename;
		private string m_AppConfigFilename;
		private string m_XPathQuery;
		private string m_DBConnectionName;
		private string m_StoredProcedure;
		private string m_SqlQuery;
		private XmlDocument m_XmlDocumentObject;

		public XmlDataSource()
		{
		}

		public void InitializeDocumentObject()
		{
			// An existing document means either it was supplied directly or an earlier call loaded
			// it; Filename stays set after a load, so this check is what prevents reloading the
			// file every time.
			if (XmlDocumentObject != null)
				return;
			
			if (DBConnectionName == null && Filename == null && XmlDocumentObject == null)
				throw new WelneriaException("You have not specified a Xml source.  You must supply a DBConnectionName, XmlFilename or provide " +
					"a preloaded XmlDocumentObject.  Please specify exactly one to have this control class retrieve your data.  To bypass this " +
					"feature override the Control_Init() event and do not call the base class implementation.\n");
			
			// With a connection name, exactly one of SqlQuery and StoredProcedure must be set;
			// both or neither throws. Without one, these two fields are ignored.
			if ((SqlQuery != null && StoredProcedure != null) || (SqlQuery == null && StoredProcedure == null))
				if (DBConnectionName != null)
					throw new WelneriaException(string.Format("When you specify a DBConnectionName you must supply either a SqlQuery or a StoredProcedure and you cannot supply both. " +
						"SqlQuery: {0}\nXmlDataSourceParms.StoredProcedure: {1}",((SqlQuery==null)?"[null]":SqlQuery),((StoredProcedure==null)?"[null]":StoredProcedure)));
			// Validation errors above are thrown as they are; only load failures below are wrapped
			// with a dump of these settings.
			try
			{
				if (Filename != null)
				{
					m_XmlDocumentObject = new XmlDocument();
					// With no resolver, external references such as a DTD are not fetched during
					// Load.
					m_XmlDocumentObject.XmlResolver = null;
					m_XmlDocumentObject.Load(Filename);
				}
				else if (DBConnectionName != null)
				{
					string xml = "";
					AppConfiguration appConfig = new AppConfiguration(AppConfigFilename);
					appConfig.Load();
					// ExecuteSql fills xml through the ref argument; the result must be one
					// well-formed document for LoadXml to accept it.
					if (SqlQuery != null)
						appConfig.GetDBConnection(DBConnectionName).ExecuteSql(ref xml, SqlQuery, System.Data.CommandType.Text);
					else
						appConfig.GetDBConnection(DBConnectionName).ExecuteSql(ref xml, StoredProcedure, System.Data.CommandType.StoredProcedure);
					m_XmlDocumentObject = new XmlDocument();
					m_XmlDocumentObject.LoadXml(xml);
				}
			}
			catch(Exception e)
			{
				throw new WelneriaException("Caught an Exception in XmlDataSource::InitializeDocumentObject():\n" + this.ToString(), e);
			}
		}

		public override string ToString()
		{
			string res = base.ToString() + "\n";
			try
			{
				// The document itself is shown only as [OK] or [null] so the dump stays short.
				res += string.Format("XmlDataSource properties...\nAppConfigFilename: {0}\nDBConnectionName: {1}\nFilename: {2}\nSqlQuery: {3}\nStoredProcedure: {4}" +
					"\nXmlDocumentObject: {5}\nXPathQuery: {6}\n",((AppConfigFilename==null)?"[null]":AppConfigFilename),((DBConnectionName==null)?"[null]":DBConnectionName),
					((Filename==null)?"[null]":Filename),((SqlQuery==null)?"[null]":SqlQuery),
					((StoredProcedure==null)?"[null]":StoredProcedure),((XmlDocumentObject==null)?"[null]":"[OK]"),((XPathQuery==null)?"[null]":XPathQuery));
			}
			catch(Exception e)
			{
				res += "XmlDataSource data not available due to exception: " + e.Message;
			}
			return res;
		}

		#region Public Properties

		public string Filename
		{
			get
			{return m_Filename;}
			set
			{
				m_Filename = value;
				m_XmlDocumentObject = null;
                m_DBConnectionName = null;
			}
		}

		public string AppConfigFilename
		{
			get 
			{return m_AppConfigFilename;}
			set 
			{m_AppConfigFilename = value;}
		}

		public string XPathQuery
		{
			get 
			{return m_XPathQuery;}
			set 
			{m_XPathQuery = value;}
		}

		public string DBConnectionName
		{
			get 
			{return m_DBConnectionName;}
			set 
			{
				m_DBConnectionName = value;
				m_Filename = null;
				m_XmlDocumentObject = null;
			}
		}

		public string StoredProcedure
		{
			get 
			{return m_StoredProcedure;}
			set 
			{m_StoredProcedure = value;}
		}

		public string SqlQuery
		{
			get 
			{return m_SqlQuery;}
			set 
			{m_SqlQuery = value;}
		}

		public XmlDocument XmlDocumentObject
		{
			get
			{return m_XmlDocumentObject;}
			set
			{
				m_XmlDocumentObject = value;
				m_Filename = null;
				m_DBConnectionName = null;
			}
		}

		#endregion
	}

 }
