/*
 * Builds a list of VideoSourceItem objects from the VideoSource elements found before the end tag
 * matching the element Read started on, taking each item's fields from attributes.
 */
using System;
using System.Xml;
using System.Collections;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{	
	/// <summary>
	/// Represents a list of video sources.
	/// </summary>
	public class VideoSourceListResult : Result
	{
		public VideoSourceListResult()
		{
		}

		public override void Read()
		{
			string elementName = Reader.Name;

			while (Reader.Read())
			{
				switch (Reader.NodeType)
				{
					case XmlNodeType.Element:
						if (Reader.Name == XmlStrings.Session.VideoSource)
						{
							// GetAttribute returns null for a missing attribute; Name, Type and
							// Progress then hold null, while a missing status leaves the item's
							// status Unknown.
							string source = Reader.GetAttribute(XmlStrings.Session.Name);
							string type = Reader.GetAttribute(XmlStrings.Session.Type);
							string progress = Reader.GetAttribute(XmlStrings.Session.Progress);
							string status = Reader.GetAttribute(XmlStrings.Session.SourceStatus);

							VideoSourceItem item = new VideoSourceItem();
							item.Name = source;
							item.Type = type;
							item.SourceStatusString = status;
							item.Progress = progress;

							m_list.Add(item);
						}

						break;
					case XmlNodeType.EndElement:
						if (Reader.Name == elementName)
							return;
						break;
				}
			}
		}

		public ArrayList List
		{
			get { return m_list; }
		}

		private ArrayList m_list = new ArrayList();
	}
}
