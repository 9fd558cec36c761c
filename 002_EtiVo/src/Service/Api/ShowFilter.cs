/*
 * Holds one show filter read from XML: title, episode and channel strings, an air-date range, a
 * completion-date range and an include flag. Load is called with the reader on the filter's start
 * element. It reads forward, stores recognized child elements in the fields, and hands the AirDate
 * and CompleteDate subtrees to the two DateRange instances. It returns at the matching end tag.
 * Any element that is absent leaves its default: an empty string, a fresh range, or FilterIn true.
 */
using System;
using System.Xml;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// encapsulation of an auto etivo filter.
	/// </summary>
	public class ShowFilter
	{
		private string m_title=String.Empty;
		private string m_episode=String.Empty;
		private string m_channel=String.Empty;
		private DateRange m_airRange=new DateRange();
		private DateRange m_completeRange=new DateRange();
		private bool m_filterIn=true;

		public ShowFilter()
		{
		}

		public string Title
		{
			get
			{
				return m_title;
			}
		}

		public string Episode
		{
			get
			{
				return m_episode;
			}
		}

		public string Channel
		{
			get
			{
				return m_channel;
			}
		}

		public DateRange AirRange
		{
			get
			{
				return m_airRange;
			}
		}

		public DateRange CompleteRange
		{
			get
			{
				return m_completeRange;
			}
		}

		public bool FilterIn
		{
			get
			{
				return m_filterIn;
			}
		}

		public void Load( XmlTextReader reader )
		{
			// The start element's name marks where reading stops, so Load consumes exactly this
			// filter's subtree and leaves the reader on its end tag.
			string endElementName=reader.Name;
			while( reader.Read() )
			{
				string nextString=null;
				switch( reader.NodeType )
				{
					case XmlNodeType.Element:
						if( Utils.ReadStringElement( reader, "Channel", ref m_channel ) )
							continue;
						if( Utils.ReadStringElement( reader, "Title", ref m_title ) )
							continue;
						if( Utils.ReadStringElement( reader, "Episode", ref m_episode ) )
							continue;
						if( Utils.ReadStringElement( reader, "FilterIn", ref nextString ) )
						{
							// The comparison is case-sensitive against Boolean.TrueString
							// ("True"), so "True" sets the flag and "true", "1" or any other text
							// clears it.
							m_filterIn=( nextString==Boolean.TrueString );
							continue;
						}
						if( reader.Name=="AirDate" )
						{
							m_airRange.Load( reader );
							continue;
						}
						if( reader.Name=="CompleteDate" )
						{
							m_completeRange.Load( reader );
							continue;
						}
						// An unrecognized element is not skipped as a whole; the loop reads on
						// into its children, so a Title nested inside it would still be stored.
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
