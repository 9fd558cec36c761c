namespace EtiVo.Service.Api
{
	/// <summary>
	/// How long a notification is kept by the server.
	/// </summary>
	public enum NotificationOptions
	{
		/// <summary>
		/// Destroy the notification after the first encounter with it.
		/// </summary>
		Once,

		/// <summary>
		/// Keep the notification intact until the user removes it manually.
		/// </summary>
		Permanent
	}
}
