/*
 * Holds one video file's format name, size and URIs; the URI collection is created with the
 * object, exposed without a setter, and filled by ReadUris.
 */
using System;
using System.Xml;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	public class VideoFile
	{
		public VideoFile()
		{
		}

		public ShowUriCollection ShowUriCollection
		{
			get { return m_uriCollection; }
		}

		public long Size
		{
			set { m_size = value; }
			get { return m_size; }
		}

		public string FormatName
		{
			set { m_formatName = value; }
			get { return m_formatName; }
		}

		/// <summary>
		/// Expects the reader on the opening tag of the URI list; an empty element has no end tag,
		/// so it returns at once. Each Uri element adds a ShowUri with its Protocol attribute, null
		/// when absent, and its text.
		/// </summary>
		internal void ReadUris(XmlTextReader reader)
		{
			if (reader.IsEmptyElement)
				return;

			string elementName = reader.Name;
			ShowUri item = null;

			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.EndElement:
						if ( reader.Name == elementName )
							return;

						break;
					case XmlNodeType.Element:
						if (reader.Name == XmlStrings.Session.Uri)
						{
							item = new ShowUri();
							item.Protocol = reader.GetAttribute(XmlStrings.Session.Protocol);
							item.Uri = reader.ReadString();
							ShowUriCollection.Add(item);
							item = null;
						}
						break;
				}
			}
		}

		private string m_formatName = String.Empty;
		private long m_size = 0;
		private ShowUriCollection m_uriCollection = new ShowUriCollection();
	}
}
