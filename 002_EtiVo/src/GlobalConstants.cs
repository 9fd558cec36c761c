namespace EtiVo
{
  	public class GlobalConstants
	{
		public const string EtiVoVersion="0.1.1412.7";
		public const string EtiVoCompany="fennonix.com";
		public const string EtiVoCopyrights="Copyright fennonix.com 2004 - 2005";
		public const string EtiVoProduct="Fennonix.Com EtiVo Suite";

		/// <summary>
		/// Constants-only holder; the private constructor keeps it from being instantiated.
		/// </summary>
		private GlobalConstants()
		{
		}
	}
}
