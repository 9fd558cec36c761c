/*
 * Reads a list of shows: each queue item element under the root is read by a new ShowQueueItem
 * from the same reader. List keeps them in document order until the root's end tag.
 */
using System.Xml;
using System.Collections;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Represents a list of shows.
	/// </summary>
	public class QueueListResult : Result
	{
		public QueueListResult()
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
						if (Reader.Name == XmlStrings.Session.ShowQueueItem)
						{
							ShowQueueItem item = new ShowQueueItem();
							// The item shares this reader, so the loop resumes wherever the item's
							// Read leaves it.
							item.Reader = Reader;
							item.Read();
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
