using System;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains whether the service queues shows by itself.
	/// </summary>
	public class AutoTivoResult : Result
	{
		public override void Read()
		{
			// On is true only when the element text is exactly "True".
			m_on = (Reader.ReadString() == Boolean.TrueString);
		}

		public bool On
		{
			get { return m_on; }
		}

		private bool m_on;
	}
}
