namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains the current installation state.
	/// </summary>
	public enum ServiceStatus
	{
		/// <summary>
		/// Service isn't installed.
		/// </summary>
		Uninstalled,

		/// <summary>
		/// Service is installed, but isn't running.
		/// </summary>
		Stopped,

		/// <summary>
		/// Service is installed, and is running.
		/// </summary>
		Running
	}
}
