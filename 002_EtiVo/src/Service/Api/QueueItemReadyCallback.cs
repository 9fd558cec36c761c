namespace EtiVo.Service.Api
{
	/// <summary>
	/// Our replacement for the .Net 1.1 delegate definition.
	/// </summary>
	public delegate bool QueueItemReadyCallback(ShowQueueItem item);
}
