/*
 * Reads the encoder setting list from the root element the reader sits on. It makes an
 * EncoderSettingItem from the Name attribute of each setting element, in document order, and stops
 * at the root's end tag.
 */
using System.Xml;
using System.Collections;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Represents the list of encoder settings.
	/// </summary>
	public class EncoderSettingListResult : Result
	{
		public EncoderSettingListResult()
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
						if (Reader.Name == XmlStrings.Session.EncoderSetting)
						{
							EncoderSettingItem item = new EncoderSettingItem();
							// A missing Name attribute sets null, replacing the item's empty
							// default.
							item.Name = Reader.GetAttribute(XmlStrings.Session.Name);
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
