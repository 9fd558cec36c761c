namespace EtiVo.Lib
{
	/// <summary>
	/// Contains the type of video: episodic or movie. Used to determine what template to use when encoding.
	/// </summary>
	public enum ShowType
	{
		/// <summary>
		/// Movie is first, so it is the default for an unset value.
		/// </summary>
		Movie,
		Episodic
	}
}
