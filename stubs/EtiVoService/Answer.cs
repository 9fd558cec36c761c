// A stand-in for the EtiVo service: it fetches and encodes nothing. This file writes one answer:
// a single XML element, indented, that the client library's Result classes read.
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using EtiVo.Lib;

namespace EtiVoService
{
	/// <summary>
	/// Builds the XML of one answer. Empty values, unknown numbers and unknown dates are left out,
	/// since the readers parse whatever they find.
	/// </summary>
	internal class Answer
	{
		private StringWriter m_text = new StringWriter(CultureInfo.InvariantCulture);
		private XmlTextWriter m_writer;

		public Answer()
		{
			m_writer = new XmlTextWriter(m_text);
			m_writer.Formatting = Formatting.Indented;
		}

		/// <summary>
		/// The answer that carries only a return code: &lt;Result Code="101"&gt;Success&lt;/Result&gt;.
		/// </summary>
		public static string Code(ReturnCode code)
		{
			Answer answer = new Answer();
			answer.Start(XmlStrings.Session.Result);
			answer.Attribute(XmlStrings.Session.Code, ((int) code).ToString(CultureInfo.InvariantCulture));
			answer.Text(Message(code));
			answer.End();
			return answer.ToString();
		}

		private static string Message(ReturnCode code)
		{
			switch (code)
			{
				case ReturnCode.Success: return "Success";
				case ReturnCode.DeletionDeferred: return "Deletion deferred until the show's file is written";
				case ReturnCode.UnknownCommand: return "Unknown command";
				case ReturnCode.CantFindItem: return "Can't find the given item";
				case ReturnCode.BadParams: return "Bad command format";
				case ReturnCode.AlreadyEnqueued: return "The show is already queued";
				case ReturnCode.NeedPassword: return "A valid password is needed";
				case ReturnCode.Goodbye: return "Goodbye";
				default: return code.ToString();
			}
		}

		public void Start(string name)
		{
			m_writer.WriteStartElement(name);
		}

		public void End()
		{
			m_writer.WriteEndElement();
		}

		public void Attribute(string name, string value)
		{
			if (value == null || value.Length == 0)
				return;
			m_writer.WriteStartAttribute(name, null);
			Text(value);
			m_writer.WriteEndAttribute();
		}

		public void Element(string name, string value)
		{
			if (value == null || value.Length == 0)
				return;
			m_writer.WriteStartElement(name);
			Text(value);
			m_writer.WriteEndElement();
		}

		public void Element(string name, DateTime value)
		{
			if (value != DateTime.MinValue)
				Element(name, value.ToString("s", CultureInfo.InvariantCulture));
		}

		public void Element(string name, long value)
		{
			if (value >= 0)
				Element(name, value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Writes a value with its line breaks as character references, so that no line of the
		/// answer can be the lone "." that ends it.
		/// </summary>
		public void Text(string value)
		{
			int start = 0;
			for (int i = 0; i < value.Length; i++)
				if (value[i] == '\r' || value[i] == '\n')
				{
					m_writer.WriteString(value.Substring(start, i - start));
					m_writer.WriteCharEntity(value[i]);
					start = i + 1;
				}
			m_writer.WriteString(value.Substring(start));
		}

		/// <summary>
		/// The XML written, its lines ended by CRLF (without the closing "." line).
		/// </summary>
		public override string ToString()
		{
			m_writer.Flush();
			return m_text.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n";
		}
	}
}
