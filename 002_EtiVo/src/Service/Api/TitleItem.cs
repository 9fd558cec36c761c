using System;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains information about a single title returned by the server.
	/// </summary>
	public class TitleItem
	{
		public TitleItem()
		{
		}

		public string Title
		{
			set { m_title = value; }
			get { return m_title; }
		}

		/// <summary>
		/// Starts empty rather than null, so callers can read Title without checks.
		/// </summary>
		private string m_title = String.Empty;
	}
}
