namespace EtiVo.Lib
{
	/// <summary>
	/// Enumeration that represents the status of the encoder (external exe) we're running.
	/// </summary>
	public enum EncoderStatus
	{
		/// <summary>
		/// Encoding isn't processing a show at the moment.
		/// </summary>
		NotRunning,

		/// <summary>
		/// The encoding engine is running at the moment.
		/// </summary>
		Running,

		/// <summary>
		/// Represents success.
		/// </summary>
		Success,

		/// <summary>
		/// Represents failure.
		/// </summary>
		Failure,
	}
}
