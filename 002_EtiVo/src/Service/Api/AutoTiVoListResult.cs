/*
 * Reads the AutoTiVo entry collection: each entry element under the root becomes an AutoTiVoEntry
 * that loads itself from the same reader, and reading stops at the root's end tag.
 */
using System.Xml;
using System.Collections;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Represents the list of AutoTiVo entries.
	/// </summary>
	public class AutoTiVoListResult : Result
	{
		public AutoTiVoListResult()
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
						if (Reader.Name == XmlStrings.AutoTiVoList.AutoTiVoEntry)
						{
							AutoTiVoEntry item = new AutoTiVoEntry();
							// Load leaves the shared reader on the entry's end tag, or on the
							// entry itself when it is empty, so this loop resumes after the entry.
							item.Load(Reader);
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
