using System;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains the name of one encoder setting of the service.
	/// </summary>
	public class EncoderSettingItem
	{
		public EncoderSettingItem()
		{
		}

		public string Name
		{
			set { m_name = value; }
			get { return m_name; }
		}

		/// <summary>
		/// Starts empty, but the list reader sets it to null when the name attribute is missing.
		/// </summary>
		private string m_name = String.Empty;
	}
}
