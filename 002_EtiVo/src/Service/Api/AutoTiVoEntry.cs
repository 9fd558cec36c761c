/*
 * Holds one AutoTiVo entry read from the service's XML. Load takes the id, the active flag and the
 * encoder setting name from the attributes of the element the reader sits on. It then passes any
 * Filter child to the ShowFilter and returns at the element's end tag.
 */
using System;
using System.Xml;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// One AutoTiVo entry: a filter of shows that the service queues by itself.
	/// </summary>
	public class AutoTiVoEntry
	{
		private string m_id=String.Empty;
		private bool m_active=false;
		private string m_wmeFileToUse=String.Empty;
		private ShowFilter m_showFilter=new ShowFilter();

		public AutoTiVoEntry()
		{
		}

		public string Id
		{
			get
			{
				return m_id;
			}
		}

		public bool Active
		{
			get
			{
				return m_active;
			}
		}

		public string WmeFileToUse
		{
			get
			{
				return m_wmeFileToUse;
			}
		}

		public ShowFilter ShowFilter
		{
			get
			{
				return m_showFilter;
			}
		}

		internal void Load( XmlTextReader reader )
		{
			// GetAttribute gives null for a missing attribute, so Id and WmeFileToUse can end up
			// null rather than empty.
			m_id=reader.GetAttribute( XmlStrings.AutoTiVoList.Id );
			// Only the exact text "True" counts, so "true" or a missing attribute reads as false.
			m_active=( reader.GetAttribute( XmlStrings.AutoTiVoList.Active )==Boolean.TrueString );
			m_wmeFileToUse=reader.GetAttribute( XmlStrings.AutoTiVoList.WmeFileToUse );

			// An empty element has no end tag to stop at, so reading on would walk into the nodes
			// after it.
			if( reader.IsEmptyElement )
				return;

			string endElementName=reader.Name;
			while( reader.Read() )
			{
				switch( reader.NodeType )
				{
					case XmlNodeType.Element:
						if( reader.Name==XmlStrings.AutoTiVoList.Filter )
							m_showFilter.Load( reader );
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
