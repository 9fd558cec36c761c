using System.Xml;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// An answer of the service, read from the reader placed on its element.
	/// </summary>
	public abstract class Result
	{
		/// <summary>
		/// Reader must be set, placed on the result's element, before Read is called.
		/// </summary>
		public abstract void Read();

		public XmlTextReader Reader
		{
			set { m_reader = value; }
			get { return m_reader; }
		}

		private XmlTextReader m_reader;
	}
}
