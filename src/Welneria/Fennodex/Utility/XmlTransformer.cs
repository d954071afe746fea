 /*
  * Runs an XSLT transform over an XML source, both described by public settings objects, and
  * writes the result to a stream, an XmlDocument, or a string. Each Transform call first loads
  * both sources through InitializeDocuments, then applies the stylesheet with the current
  * XsltArguments. Failures are logged with full details and rethrown unchanged.
  */
 using System;
 using System.IO;
 using System.Xml;
 using System.Xml.XPath;
 using System.Xml.Xsl;

 namespace Welneria.Fennodex.Utility
 {
	public class XmlTransformer
	{
		public XmlDataSource XmlDataSourceParms;
		public XslDataSource XslDataSourceParms;
		private XsltArgumentList m_XsltArguments;
		private XPathNavigator m_XmlDocNavigator;

		/// <summary>
		/// Construct a new XmlTransformer object
		/// </summary>
		public XmlTransformer()
		{
			m_XsltArguments = new XsltArgumentList();
			XslDataSourceParms = new XslDataSource();
			XmlDataSourceParms = new XmlDataSource();
		}

		#region Public Methods & Properties

		public XsltArgumentList XsltArguments
		{
			get 
			{	return m_XsltArguments;}
			set 
			{	m_XsltArguments = value;}
		}

		// Stream

		public void Transform(Stream outputStream)
		{
			try
			{
				InitializeDocuments();
				XslDataSourceParms.XslTransformObject.Transform(m_XmlDocNavigator, m_XsltArguments, outputStream);
			}
			catch (Exception e)
			{
				string details = "Caught and exception in XmlTransformer.Transform(XmlDocument):\n" + WelneriaLog.BuildExceptionDetails(e);
				details += this.ToString();
				WelneriaLog.WriteLog("Welneria.Fennodex.Utility", "Application", details);
				// A bare throw keeps the original stack trace for the caller after the event-log
				// entry is written.
				throw;
			}
		}

		// XmlDocument

		public void Transform(XmlDocument outputDoc)
		{
			try
			{
				InitializeDocuments();
				// This overload of Transform returns an XmlReader over the output, which Load
				// reads fully, replacing any previous content of outputDoc.
				outputDoc.Load(XslDataSourceParms.XslTransformObject.Transform(m_XmlDocNavigator, m_XsltArguments));
			}
			catch(Exception e)
			{
				string details = "Caught and exception in XmlTransformer.Transform(XmlDocument):\n" + WelneriaLog.BuildExceptionDetails(e);
				details += this.ToString();
				WelneriaLog.WriteLog("Welneria.Fennodex.Utility", "Application", details);
				throw;
			}
		}

		public string Transform()
		{
			MemoryStream ms = new MemoryStream();
			Transform(ms);
			// Rewinds the stream because Transform left its position at the end; the reader then
			// decodes bytes using any byte order mark, falling back to UTF-8.
			ms.Seek(0,SeekOrigin.Begin);
			StreamReader sr = new StreamReader(ms);
			return sr.ReadToEnd();
		}

		public string Transform(string xmlSourceFilename, string xslSourceFilename)
		{
			// Setting Filename discards any loaded document, so each call rereads both files.
			XmlDataSourceParms.Filename = xmlSourceFilename;
			XslDataSourceParms.Filename = xslSourceFilename;
			return Transform();
		}

		public void Transform(XmlDocument outputDoc, string xmlSourceFilename, string xslSourceFilename)
		{
			XmlDataSourceParms.Filename = xmlSourceFilename;
			XslDataSourceParms.Filename = xslSourceFilename;
			Transform(outputDoc);
		}

		public void Transform(Stream outputStream, string xmlSourceFilename, string xslSourceFilename)
		{
			XmlDataSourceParms.Filename = xmlSourceFilename;
			XslDataSourceParms.Filename = xslSourceFilename;
			Transform(outputStream);
		}

		#endregion



		#region Private Methods

		private void InitializeDocuments()
		{
			// Order matters: the XML source must be loaded before its navigator is taken, and the
			// navigator is rebuilt each call so it follows the current document.
			this.XmlDataSourceParms.InitializeDocumentObject();
			this.XslDataSourceParms.InitializeDocumentObject();
			this.m_XmlDocNavigator = this.XmlDataSourceParms.XmlDocumentObject.CreateNavigator();
		}

		#endregion
		
		#region Helper members

		public override string ToString()
		{
			string ret = base.ToString() + "\n";
			try
			{
				ret += this.XmlDataSourceParms.ToString();
				ret += this.XslDataSourceParms.ToString();
			}
			catch (Exception e)
			{
				ret += "XmlTransformer data not available due to exception: " + e.Message;
			}
			return ret;
		}

		#endregion	
	}

 }
