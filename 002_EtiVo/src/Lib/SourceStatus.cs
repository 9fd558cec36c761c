namespace EtiVo.Lib
{
	/// <summary>
	/// Represents the state of a video source.
	/// </summary>
	public enum SourceStatus
	{
		/// <summary>
		/// Status names are parsed case-sensitively from server text, so they must match exactly.
		/// </summary>
		Unknown,
		NotReady,
		Stale,
		Updating,
		Ready
	}
}
