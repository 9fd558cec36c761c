/*
 * Collects the text of every Title element beneath the result's opening element into a list of
 * TitleItem objects, in document order, stopping at the end tag whose name matches the element
 * Read started on.
 */
using System.Xml;
using System.Collections;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Represents a list of titles.
	/// </summary>
	public class TitleListResult : Result
	{
		public TitleListResult()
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
						if (Reader.Name == XmlStrings.Session.Title)
						{
							string text = Reader.ReadString();
							TitleItem item = new TitleItem();
							item.Title = text;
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
