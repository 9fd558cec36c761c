using System;

namespace EtiVo
{
	/// <summary>
	/// Contains the location and free space of a directory.
	/// </summary>
	public class LocationInfo
	{
		/// <summary>
		/// Stored as a long so large free-space values fit. It stays 0 until set.
		/// </summary>
		public long Free
		{
			set { m_free = value; }
			get { return m_free; }
		}

		public string LocationDir
		{
			set { m_locationDir = value; }
			get { return m_locationDir; }
		}

		private long m_free;
		private string m_locationDir = String.Empty;
	}
}
