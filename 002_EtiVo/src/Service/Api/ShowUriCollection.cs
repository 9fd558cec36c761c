/*
 * Keeps ShowUri entries in insertion order and finds them either by position or by protocol name.
 */
using System;
using System.Collections;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Collection of show uris.
	/// </summary>
	public class ShowUriCollection
	{
		private ArrayList m_list=new ArrayList();

		public void Add( ShowUri item )
		{
			m_list.Add( item );
		}

		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		public int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		/// <summary>
		/// An index outside 0 to Count-1 makes ArrayList throw ArgumentOutOfRangeException.
		/// </summary>
		public ShowUri this[int index]
		{
			get
			{
				return (ShowUri) m_list[index];
			}
		}

		/// <summary>
		/// Returns the first entry whose Protocol matches, ignoring case, so "HTTP" finds "http".
		/// It returns null when none matches, and a null argument matches an entry whose Protocol
		/// is null.
		/// </summary>
		public ShowUri this[string protocol]
		{
			get
			{
				foreach( ShowUri item in m_list )
					if( String.Compare( protocol, item.Protocol, true )==0 )
						return item;

				return null;
			}
		}
	}
}
