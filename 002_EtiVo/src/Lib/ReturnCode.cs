namespace EtiVo.Lib
{
	/// <summary>
	/// Indicates the program state.
	/// </summary>
	public enum ReturnCode
	{
		/// <summary>
		/// Returned to indicate that command is done. Used for asynchronous commands like "process".
		/// </summary>
		SilentSuccess = 100,

		/// <summary>
		/// Success.
		/// </summary>
		Success = 101,

		/// <summary>
		/// Returned by "delete" to indicate that the deletion has not yet occurred, and won't happen until filesize is non-zero.
		/// </summary>
		DeletionDeferred = 102,

		/// <summary>
		/// Unknown command.
		/// </summary>
		UnknownCommand = 401,

		/// <summary>
		/// Can't find given item.
		/// </summary>
		CantFindItem = 402,

		/// <summary>
		/// Error getting list.
		/// </summary>
		ErrorGettingList = 403,

		/// <summary>
		/// Bad command format.
		/// </summary>
		BadParams = 404,

		/// <summary>
		/// Can't enqueue show that is already enqueued.
		/// </summary>
		AlreadyEnqueued = 405,

		/// <summary>
		/// Command requires a password, sent or otherwise.
		/// </summary>
		NeedPassword = 406,

		/// <summary>
		/// Command failed. Likely incorrect password.
		/// </summary>
		CantShutdown = 407,

		/// <summary>
		/// Encoder was started successfully.
		/// </summary>
		EncoderStarted = 408,

		/// <summary>
		/// No encoder is currently running.
		/// </summary>
		NoEncoder = 409,

		/// <summary>
		/// Encoder is available for use.
		/// </summary>
		EncoderAvailable = 410,

		/// <summary>
		/// Encoder is not available for use.
		/// </summary>
		EncoderUnavailable = 411,

		/// <summary>
		/// Command issued against item that doesn't exists.
		/// </summary>
		NoShowOrBadState = 412,


		/// <summary>
		/// Returned by "exit".
		/// </summary>
		Goodbye = 999
	}
}
