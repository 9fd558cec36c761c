namespace EtiVo.Service.Api
{
	/// <summary>
	/// Instructions to the service on how to handle removal of show files.
	/// </summary>
	public enum DeleteMethod
	{
		/// <summary>
		/// Remove is first, so it is the default for an unset value.
		/// </summary>
		Remove,
		Specific,
		Permanent
	}
}
