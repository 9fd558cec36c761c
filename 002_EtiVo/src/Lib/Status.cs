namespace EtiVo.Lib
{
	/// <summary>
	/// The string state. Handed back by the server whenever there is a response.
	/// </summary>
	public class Status
	{
		/// <summary>
		/// These are item states as they appear in listings, such as Preparing and Success in the
		/// LIST output. They are static readonly rather than const, so referencing code reads them
		/// at run time.
		/// </summary>
		public static readonly string NotInQueue="NotInQueue";
		public static readonly string Pending="Pending";
		public static readonly string Preparing="Preparing";
		public static readonly string Fetching="Fetching";
		public static readonly string Fetched="Fetched";
		public static readonly string Encoding="Encoding";
		public static readonly string Encoded="Encoded";
		public static readonly string GeneratingPreviews="GeneratingPreviews";
		public static readonly string Success="Success";
		public static readonly string Failed="Failed";

		/// <summary>
		/// Status has only a private constructor, so this instance method can only be reached from
		/// code inside Status.
		/// </summary>
		public string Inter(string st)
		{
			return st;
		}


		private Status()
		{
		}


	}
}
