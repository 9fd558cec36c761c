using System;
using System.Globalization;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains the return code of a command and its text.
	/// </summary>
	public class CodeResult : Result
	{
		public override void Read()
		{
			// The code attribute must be present and a plain integer, or Read throws before the
			// text is read.
			m_resultNumber = Int32.Parse(Reader.GetAttribute(XmlStrings.Session.Code), CultureInfo.InvariantCulture);
			m_resultString = Reader.ReadString();
		}

		public int ResultNumber
		{
			get { return m_resultNumber; }
		}

		public string ResultString
		{
			get { return m_resultString; }
		}

		private int m_resultNumber;
		private string m_resultString = String.Empty;
	}
}
