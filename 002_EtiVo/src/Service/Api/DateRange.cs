/*
 * A date range for a show filter in which DateTime.MinValue marks an open end: HasStart and HasEnd
 * test against it, and HasRange is true when either end is set. Load fills the ends from the Start
 * and End children of the element the reader sits on and returns at its end tag.
 */
using System;
using System.Globalization;
using System.Xml;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// A range of dates of a show filter; either end may be open.
	/// </summary>
	public class DateRange
	{
		/// <summary>
		/// A real date equal to MinValue can't be told apart from an open end.
		/// </summary>
		private DateTime m_start=DateTime.MinValue;
		private DateTime m_end=DateTime.MinValue;

		public DateRange()
		{
		}

		public bool HasRange
		{
			get
			{
				return HasStart || HasEnd;
			}
		}

		public bool HasStart
		{
			get
			{
				return m_start!=DateTime.MinValue;
			}
		}

		public bool HasEnd
		{
			get
			{
				return m_end!=DateTime.MinValue;
			}
		}

		public DateTime Start
		{
			get
			{
				return m_start;
			}
		}

		public DateTime End
		{
			get
			{
				return m_end;
			}
		}

		public void Load( XmlTextReader reader )
		{
			if( reader.IsEmptyElement )
				return;

			string endElementName=reader.Name;
			while( reader.Read() )
			{
				string nextDate=null;
				switch( reader.NodeType )
				{
					case XmlNodeType.Element:
						// DateTime.Parse with the invariant culture throws FormatException on text
						// it can't read, and that ends the whole Load.
						if( Utils.ReadStringElement( reader, XmlStrings.ShowFilter.Start, ref nextDate ) )
							m_start=DateTime.Parse( nextDate, CultureInfo.InvariantCulture );
						else if( Utils.ReadStringElement( reader, XmlStrings.ShowFilter.End, ref nextDate ) )
							m_end=DateTime.Parse( nextDate, CultureInfo.InvariantCulture );
						break;
					case XmlNodeType.EndElement:
						if( reader.Name==endElementName )
							return;
						break;
				}
			}
		}
	}
}
