/*
 * Holds one video source's name, type, progress and status, keeping the status both as the
 * received text and as a SourceStatus value.
 */
using System;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains information about the current video source state.
	/// </summary>
	public class VideoSourceItem
	{
		public VideoSourceItem()
		{
			m_name = String.Empty;
			m_type = String.Empty;
			m_progress = String.Empty;
			m_sourceStatusString = SourceStatus.Unknown.ToString();
			m_sourceStatus = SourceStatus.Unknown;
		}

		public string Name
		{
			set { m_name = value; }
			get { return m_name; }
		}

		public string Type
		{
			set { m_type = value; }
			get { return m_type; }
		}

		public string SourceStatusString
		{
			// Null or empty input is ignored. Other text is stored even when the case-sensitive
			// parse fails, which leaves SourceStatus as it was: "Ready" gives Ready, while "ready"
			// keeps the earlier value.
			set
			{
				if (!Utils.IsNullOrEmpty(value))
				{
					m_sourceStatusString = value;
					try
					{
						m_sourceStatus = (SourceStatus) Enum.Parse(typeof(SourceStatus), m_sourceStatusString, false);
					}
					catch
					{
					}
				}
			}
			get { return m_sourceStatusString; }
		}

		public SourceStatus SourceStatus
		{
			get { return m_sourceStatus; }
		}

		public string Progress
		{
			set { m_progress = value; }
			get { return m_progress; }
		}

		private string m_name;
		private string m_type;
		private string m_progress;
		private string m_sourceStatusString;
		private SourceStatus m_sourceStatus;
	}
}
