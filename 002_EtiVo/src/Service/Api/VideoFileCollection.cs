/*
 * A typed list of VideoFile objects over an ArrayList; the indexer casts on the way out and, like
 * ArrayList, throws for an index outside 0 to Count minus 1.
 */
using System.Collections;

namespace EtiVo.Service.Api
{
	public class VideoFileCollection : IEnumerable
	{
		public VideoFileCollection()
		{
		}

		public VideoFile this[int index]
		{
			get { return ((VideoFile) m_list[index]); }
		}

		public void Add(VideoFile videoFile)
		{
			m_list.Add(videoFile);
		}

		public int Count
		{
			get	{ return m_list.Count; }
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		#endregion

		private ArrayList m_list = new ArrayList();
	}
}
