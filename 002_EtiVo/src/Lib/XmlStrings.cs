/*
 * Holds the string constants that name XML elements and attributes, grouped into nested classes by
 * the document they belong to: notification settings, ban list settings, AutoTiVo settings, show
 * filters, the session exchange with the service, and per-show runtime info. The result readers in
 * this namespace compare XmlTextReader.Name and GetAttribute arguments against these values, and
 * those comparisons are case-sensitive, so each value must match the markup character for
 * character. Changing a value changes which markup the readers accept.
 */
using System;

namespace EtiVo.Lib
{
	/// <summary>
	/// Only a container for the nested groups; the private constructor keeps it from being
	/// instantiated.
	/// </summary>
	public class XmlStrings
	{
		private XmlStrings()
		{
		}
		
		/// <summary>
		/// Names for the document whose root element is NotificationSettings.
		/// </summary>
		public class Notification
		{
			public const string DocumentElement = "NotificationSettings";
			public const string NotificationsElement = "Notifications";
			public const string NotificationElement = "Notification";
			public const string ShowName = "ShowName";
			public const string Episode = "Episode";
			public const string Channel = "Channel";
			public const string Type = "Type";
			public const string Email = "Email";
			public const string Id = "Id";
			public const string Active = "Active";

			private Notification()
			{
			}
		}

		/// <summary>
		/// Unlike Notification, Session and ShowInfo, this group and AutoTiVoList and ShowFilter
		/// have public constructors, so instances can be created although they carry only
		/// constants.
		/// </summary>
		public class BanList
		{
			public const string DocumentElement = "BanListSettings";
			public const string SignaturesElement = "Signatures";
			public const string SignatureElement = "Signature";
			public const string Id = "Id";
			public const string DeleteMethod = "DeleteMethod";

			public BanList()
			{
			}
		}

		public class AutoTiVoList
		{
			public const string DocumentElement = "AutoTiVoSettings";
			public const string AutoTiVoEntryCollection = "AutoTiVoEntryCollection";
			public const string AutoTiVoEntry = "AutoTiVoEntry";
			public const string Id = "Id";
			public const string Filter = "Filter";
			public const string AllByDefault = "AllByDefault";
			public const string Active = "Active";
			/// <summary>
			/// The constant name and its value differ: the markup text is "Wme", so that is what a
			/// reader keyed on WmeFileToUse matches.
			/// </summary>
			public const string WmeFileToUse = "Wme";
			public const string Index = "Index";

			public AutoTiVoList()
			{
			}
		}

		public class ShowFilter
		{
			public const string Title = "Title";
			public const string Episode = "Episode";
			public const string Channel = "Channel";
			public const string AirDate = "AirDate";
			public const string CompleteDate = "CompleteDate";
			/// <summary>
			/// "start" is the one lowercase value in this group; an element or attribute spelled
			/// "Start" would not match it.
			/// </summary>
			public const string Start = "start";
			public const string End = "End";
			public const string FilterIn = "FilterIn";

			public ShowFilter()
			{
			}
		}

		/// <summary>
		/// Names used in the replies that the Result subclasses in this namespace parse.
		/// </summary>
		public class Session
		{
			public const string NotificationCreated = "NotificationCreated";
			public const string AutoTiVoEntryCreated = "AutoTiVoEntryCreated";

			// Status stuff
			public const string AutoTivo = "AutoTivo";
			public const string Status = "Status";
			/// <summary>
			/// StatusResult parses UpTime as a TimeSpan and the three counters below as
			/// invariant-culture integers.
			/// </summary>
			public const string UpTime = "UpTime";
			public const string SuccessfulEncodings = "SuccessfulEncodings";
			public const string FailedEncodings = "FailedEncodings";
			public const string TotalFetchedMegabytes = "TotalFetchedMegabytes";
			public const string AverageTransfer = "AverageTransfer";
			public const string TotalEncodedShows = "TotalEncodedShows";

			// Queue item stuff
			public const string QueueList = "QueueList";

			public const string ShowQueueItem = "ShowQueueItem";
			public const string ShowName = "ShowName";
			public const string Source = "Source";
			/// <summary>
			/// QueueItemStatus and Status both hold "Status", so a reader keyed on either matches
			/// the same name; which one applies depends only on the enclosing element.
			/// </summary>
			public const string QueueItemStatus = "Status";
			public const string PercentComplete = "PercentComplete";
			/// <summary>
			/// StatusResult stores this element's text as the initialisation failure reason,
			/// keeping only the first occurrence.
			/// </summary>
			public const string FailReason = "FailReason";
			public const string StartTime = "StartTime";
			public const string LastStatusChange = "LastStatusChange";
			public const string EncoderStatus = "EncoderStatus";
			public const string ExtraInfo = "ExtraInfo";

			public const string ShowInfo = "ShowInfo";
			/// <summary>
			/// Title is also the per-item element that TitleListResult collects.
			/// </summary>
			public const string Title = "Title";
			public const string Episode = "Episode";
			public const string Description = "Description";
			public const string Channel = "Channel";
			public const string Uris = "Uris";
			/// <summary>
			/// VideoFile.ReadUris turns each Uri element, with its Protocol attribute and text,
			/// into a ShowUri.
			/// </summary>
			public const string Uri = "Uri";
			public const string Protocol = "Protocol";
			public const string FinishDate = "FinishDate";
			public const string AirDate = "AirDate";
			public const string Actor = "Actor";
			public const string Actors = "Actors";
			public const string GuestStar = "GuestStar";
			public const string GuestStars = "GuestStars";
			public const string ExecProducer = "ExecProducer";
			public const string ExecProducers = "ExecProducers";
			/// <summary>
			/// The markup text is "PreviewPictureImageCount", which differs from the constant's
			/// name.
			/// </summary>
			public const string PreviewImageCount = "PreviewPictureImageCount";
			/// <summary>
			/// An int rather than a name: -1 marks a preview image count that is not ready yet, a
			/// value no real count can take.
			/// </summary>
			public const int PreviewImageCountNotReady = -1;
			public const string PreviewImagePrefix = "PreviewImagePrefix";
			public const string ShowBaseUri = "ShowBaseUri";

			public const string Code = "Code";
			public const string Result = "Result";
			public const string Titles = "Titles";
			/// <summary>
			/// NewVersion is an element whose Version and Link attributes and whose text
			/// StatusResult reads together.
			/// </summary>
			public const string NewVersion = "NewVersion";
			public const string Version = "Version";
			public const string Link = "Link";
			/// <summary>
			/// StatusResult compares EtiVoReady's text with Boolean.TrueString and parses
			/// InitComplete as an invariant-culture double.
			/// </summary>
			public const string EtiVoReady = "EtiVoReady";
			public const string InitComplete = "InitComplete";
			public const string AutoTiVoInfo = "AutoTiVoInfo";
			/// <summary>
			/// The markup text ends in "Defaults", unlike the constant's name.
			/// </summary>
			public const string QueueAllByDefault = "QueueAllByDefaults";

			public const string EncoderSettingList = "EncoderSettingList";
			public const string EncoderSetting = "EncoderSetting";

			public const string LocationCollection = "LocationCollection";
			/// <summary>
			/// StatusResult reads each Location element's FreeSpace attribute and text into a
			/// LocationInfo.
			/// </summary>
			public const string Location = "Location";
			public const string FreeSpace = "FreeSpace";
			public const string FileSize = "FileSize";

			public const string ShowType = "ShowType";

			public const string VideoFiles = "VideoFiles";
			public const string VideoFile = "VideoFile";

			public const string Type = "Type";
			public const string SourceStatus = "SourceStatus";
			public const string VideoSourceList = "VideoSourceList";
			/// <summary>
			/// VideoSource elements carry Name, Type, Progress and SourceStatus attributes, which
			/// VideoSourceListResult copies into a VideoSourceItem.
			/// </summary>
			public const string VideoSource = "VideoSource";
			public const string Name = "Name";
			public const string Progress = "Progress";

			private Session()
			{
			}
		}

		/// <summary>
		/// Names grouped under the EtiVoRuntimeInfo element name; the private constructor matches
		/// Session's.
		/// </summary>
		public class ShowInfo
		{
			public const string EtiVoRuntimeInfo = "EtiVoRuntimeInfo";

			public const string NeedToDelete = "NeedToDelete";
			public const string OriginalFileName = "OriginalFileName";
			public const string Status = "Status";
			public const string FailureReason = "FailureReason";
			public const string VideoSource = "VideoSource";
			public const string LocalXmlFileName = "LocalXmlFileName";
			public const string RemoteTYFileName = "RemoteTYFileName";
			public const string RemoteXmlFileName = "RemoteXmlFileName";
			public const string PriorityItem = "PriorityItem";
			public const string EncoderSettings = "EncoderSettings";
			public const string SkipEncoding = "SkipEncoding";
			public const string KeepVideoSource = "KeepVideoSource";
			public const string MfsFtpFileSize = "MfsFtpFileSize";

			private ShowInfo()
			{
			}
		}
	}
}
