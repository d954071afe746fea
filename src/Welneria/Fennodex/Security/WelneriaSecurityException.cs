 /*
  * Exception for security failures that can carry an XmlNode of extended error details;
  * constructors taking that node append tag to the message so readers know to inspect Errors.
  */
 using System;
 using System.Xml;

 namespace Welneria.Fennodex.Security
 { 
	public class WelneriaSecurityException : System.ApplicationException
	{
		/// <summary>
		/// Stays null unless an errors-taking constructor or the setter fills it.
		/// </summary>
		private XmlNode m_Errors = null;
		public const string tag = "\nSee Errors property for extended error information.\n";

		public WelneriaSecurityException() : base()
		{
		}

		public WelneriaSecurityException(string message) : base(message)
		{
		}

		public WelneriaSecurityException(string message, Exception innerException):base(message, innerException)
		{
		}

		public WelneriaSecurityException(string message, XmlNode errors) : 
			base(message + tag)
		{
			m_Errors = errors;
		}

		public WelneriaSecurityException(string message, Exception innerException, XmlNode errors) : 
			base(message + tag, innerException)
		{
			m_Errors = errors;
		}

		public XmlNode Errors
		{
			get {return m_Errors;}
			set {m_Errors = value;}
		}
	}

 }
