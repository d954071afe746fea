 /*
  * Holds either a stylesheet file name or a preloaded XslTransform; setting one clears the other,
  * and InitializeDocumentObject turns a file name into a loaded transform.
  */
 using System;
 using System.Xml.Xsl;

 namespace Welneria.Fennodex.Utility
 {
	public class XslDataSource
	{
		private string m_Filename;
		private XslTransform m_XslTransformObject;
		
		public XslDataSource()
		{
		}

		public void InitializeDocumentObject()
		{
			// Either source is enough; with only a preloaded object, the try block below does
			// nothing.
			if (Filename == null && XslTransformObject == null)
				throw new WelneriaException("You have not specified a Xsl source.  You must supply a XmlFilename or provide " +
					"a preloaded XslTransformObject.  Please specify exactly one to have this control class retrieve your data.  To bypass this " +
					"feature override the Control_Init() event and do not call the base class implementation.\n");

			try
			{
				// Unlike XmlDataSource there is no early return: while Filename is set, every call
				// builds and loads a new XslTransform, so each Transform rereads the stylesheet.
				if (Filename != null)
				{
					m_XslTransformObject = new XslTransform();
					m_XslTransformObject.Load(Filename);
				}
			}
			catch(Exception e)
			{
				throw new WelneriaException("Caught an Exception in XslDataSource::InitializeDocumentObject():\n" + this.ToString(), e);
			}
		}

		public override string ToString()
		{
			string res = base.ToString() + "\n";
			try
			{
				// Like XmlDataSource, reports the transform only as [OK] or [null].
				res += string.Format("XslDatSource properties...\nFilename: {0}\nXslTransformObject: {1}\n",((Filename==null)?"[null]":Filename),((XslTransformObject==null)?"[null]":"[OK]"));
			}
			catch(Exception e)
			{
				res += "XslDataSource data not available due to exception: " + e.Message;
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
				m_XslTransformObject = null;
			}
		}

		public XslTransform XslTransformObject
		{
			get
			{return m_XslTransformObject;}
			set
			{
				m_XslTransformObject = value;
				m_Filename = null;
			}
		}
		#endregion
	}
 }
