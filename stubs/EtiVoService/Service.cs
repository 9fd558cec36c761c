// A stand-in for the EtiVo service: it fetches and encodes nothing. This file answers the
// commands of the client library from the state in memory, and changes that state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using EtiVo.Lib;

namespace EtiVoService
{
	/// <summary>
	/// Executes one command line (its word and its decoded arguments) and returns its answer.
	/// </summary>
	internal class Service
	{
		private const double UpdatingSeconds = 3.0;

		private ServiceData m_data = new ServiceData();
		private Stopwatch m_upTime = new Stopwatch();
		private object m_lock = new object();

		public Service(string dataFile)
		{
			m_data.Load(dataFile);
		}

		public void Started()
		{
			m_upTime.Reset();
			m_upTime.Start();
		}

		public string Execute(string command, string[] args)
		{
			lock (m_lock)
			{
				switch (command)
				{
					case Commands.Status: return Status();
					case Commands.AutoTivo: return AutoTivo(args);
					case Commands.ListQueue: return ShowList(m_data.Shows.Where(s => s.IsQueued));
					case Commands.ListComplete: return ShowList(m_data.Shows.Where(s => s.IsFinished));
					case Commands.Search: return Search(args);
					case Commands.ListVideoSources: return VideoSources();
					case Commands.UList: return NotQueuedList(args);
					case Commands.UEnqueue: return UEnqueue(args);
					case Commands.Enqueue: return Enqueue(args);
					case Commands.Delete: return Delete(args);
					case Commands.ListAutoTiVo: return AutoTiVoList();
					case Commands.CreateAutoTiVo: return CreateAutoTiVo();
					case Commands.SetAutoTiVo: return SetAutoTiVo(args);
					case Commands.DeleteAutoTiVo: return DeleteAutoTiVo(args);
					case Commands.EncoderSettingList: return EncoderSettings();
					default: return Answer.Code(ReturnCode.UnknownCommand);
				}
			}
		}

		/// <summary>
		/// Reads "KEY value KEY value ..." into a table; null when a value is missing or a key is
		/// not one of those allowed.
		/// </summary>
		private static Dictionary<string, string> Pairs(string[] args, params string[] keys)
		{
			if (args.Length % 2 != 0)
				return null;
			Dictionary<string, string> pairs = new Dictionary<string, string>();
			for (int i = 0; i < args.Length; i += 2)
			{
				string key = args[i].ToUpperInvariant();
				if (Array.IndexOf(keys, key) < 0)
					return null;
				pairs[key] = args[i + 1];
			}
			return pairs;
		}

		private static bool ReadNumber(Dictionary<string, string> pairs, string key, ref int value)
		{
			if (!pairs.ContainsKey(key))
				return true;
			return int.TryParse(pairs[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value >= 0;
		}

		private static bool Is(Show show, string status)
		{
			return show.Status == status;
		}

		private string Status()
		{
			IEnumerable<Show> successful = m_data.Shows.Where(s => Is(s, EtiVo.Lib.Status.Success));
			long bytes = successful.Sum(s => s.FileSize);

			Answer answer = new Answer();
			answer.Start(XmlStrings.Session.Status);
			answer.Element(XmlStrings.Session.UpTime, TimeSpan.FromSeconds(Math.Floor(m_upTime.Elapsed.TotalSeconds)).ToString("c"));
			answer.Element(XmlStrings.Session.SuccessfulEncodings, successful.Count());
			answer.Element(XmlStrings.Session.FailedEncodings, m_data.Shows.Count(s => Is(s, EtiVo.Lib.Status.Failed)));
			answer.Element(XmlStrings.Session.TotalEncodedShows, successful.Count());
			answer.Element(XmlStrings.Session.TotalFetchedMegabytes, bytes / 1048576);
			answer.End();
			return answer.ToString();
		}

		private string AutoTivo(string[] args)
		{
			if (args.Length == 0)
			{
				Answer answer = new Answer();
				answer.Element(XmlStrings.Session.AutoTivo, m_data.AutoTivo ? Boolean.TrueString : Boolean.FalseString);
				return answer.ToString();
			}
			if (args.Length == 1 && args[0].ToUpperInvariant() == Commands.On)
				m_data.AutoTivo = true;
			else if (args.Length == 1 && args[0].ToUpperInvariant() == Commands.Off)
				m_data.AutoTivo = false;
			else
				return Answer.Code(ReturnCode.BadParams);
			return Answer.Code(ReturnCode.Success);
		}

		private static string ShowList(IEnumerable<Show> shows)
		{
			Answer answer = new Answer();
			answer.Start(XmlStrings.Session.QueueList);
			foreach (Show show in shows)
				WriteShow(answer, show);
			answer.End();
			return answer.ToString();
		}

		private static void WriteShow(Answer answer, Show show)
		{
			answer.Start(XmlStrings.Session.ShowQueueItem);
			answer.Element(XmlStrings.Session.ShowName, show.Name);
			answer.Element(XmlStrings.Session.QueueItemStatus, show.Status);
			if (show.PercentComplete <= 100)
				answer.Element(XmlStrings.Session.PercentComplete, show.PercentComplete);
			answer.Element(XmlStrings.Session.StartTime, show.StartTime);
			answer.Element(XmlStrings.Session.LastStatusChange, show.LastStatusChange);
			answer.Element(XmlStrings.Session.Source, show.Source);
			answer.Element(XmlStrings.Session.FailReason, show.FailReason);
			answer.Element(XmlStrings.Session.ExtraInfo, show.ExtraInfo);

			answer.Start(XmlStrings.Session.ShowInfo);
			answer.Element(XmlStrings.Session.Title, show.Title);
			answer.Element(XmlStrings.Session.Episode, show.Episode);
			answer.Element(XmlStrings.Session.Description, show.Description);
			answer.Element(XmlStrings.Session.Channel, show.Channel);
			answer.Element(XmlStrings.Session.AirDate, show.AirDate);
			answer.Element(XmlStrings.Session.FinishDate, show.FinishDate);
			if (Is(show, EtiVo.Lib.Status.Success) && show.HasFile)
			{
				answer.Start(XmlStrings.Session.VideoFiles);
				answer.Start(XmlStrings.Session.VideoFile);
				answer.Attribute(XmlStrings.Session.FileSize, show.FileSize.ToString(CultureInfo.InvariantCulture));
				answer.Attribute(XmlStrings.Session.Type, show.FileType);
				answer.Start(XmlStrings.Session.Uris);
				WriteUri(answer, "http", show.HttpUri);
				WriteUri(answer, "file", show.FileUri);
				answer.End();
				answer.End();
				answer.End();
			}
			answer.End();
			answer.End();
		}

		private static void WriteUri(Answer answer, string protocol, string uri)
		{
			if (uri.Length == 0)
				return;
			answer.Start(XmlStrings.Session.Uri);
			answer.Attribute(XmlStrings.Session.Protocol, protocol);
			answer.Text(uri);
			answer.End();
		}

		private string Search(string[] args)
		{
			Dictionary<string, string> pairs = Pairs(args, Commands.TitleArg, Commands.EpisodeArg, Commands.RecentDaysArg,
				Commands.SortByArg, Commands.SortDirArg, Commands.FromIndexArg, Commands.CountIndexArg);
			int recentDays = -1, from = 0, count = int.MaxValue;
			if (pairs == null || !ReadNumber(pairs, Commands.RecentDaysArg, ref recentDays) ||
				!ReadNumber(pairs, Commands.FromIndexArg, ref from) || !ReadNumber(pairs, Commands.CountIndexArg, ref count))
				return Answer.Code(ReturnCode.BadParams);

			string sortBy = pairs.ContainsKey(Commands.SortByArg) ? pairs[Commands.SortByArg].ToUpperInvariant() : Commands.SortByFinishDateVal;
			string sortDir = pairs.ContainsKey(Commands.SortDirArg) ? pairs[Commands.SortDirArg].ToUpperInvariant() : Commands.SortDirDescVal;
			if (sortDir != Commands.SortDirAscVal && sortDir != Commands.SortDirDescVal)
				return Answer.Code(ReturnCode.BadParams);

			IEnumerable<Show> shows = m_data.Shows.Where(s => Is(s, EtiVo.Lib.Status.Success));
			if (pairs.ContainsKey(Commands.TitleArg))
				shows = shows.Where(s => Contains(s.Title, pairs[Commands.TitleArg]));
			if (pairs.ContainsKey(Commands.EpisodeArg))
				shows = shows.Where(s => Contains(s.Episode, pairs[Commands.EpisodeArg]));
			if (recentDays >= 0)
				shows = shows.Where(s => s.FinishDate >= DateTime.Now.AddDays(-recentDays));

			Comparison<Show> compare;
			switch (sortBy)
			{
				case Commands.SortByFinishDateVal: compare = (a, b) => a.FinishDate.CompareTo(b.FinishDate); break;
				case Commands.SortByAirDateVal: compare = (a, b) => a.AirDate.CompareTo(b.AirDate); break;
				case Commands.SortByTitleVal: compare = (a, b) => String.Compare(a.Title, b.Title, StringComparison.OrdinalIgnoreCase); break;
				case Commands.SortByEpisodeVal: compare = (a, b) => String.Compare(a.Episode, b.Episode, StringComparison.OrdinalIgnoreCase); break;
				default: return Answer.Code(ReturnCode.BadParams);
			}

			List<Show> list = shows.ToList();
			list.Sort((a, b) =>
			{
				int order = compare(a, b);
				if (order == 0)
					order = String.CompareOrdinal(a.Name, b.Name);
				return sortDir == Commands.SortDirAscVal ? order : -order;
			});
			return ShowList(list.Skip(from).Take(count));
		}

		private static bool Contains(string text, string part)
		{
			return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private string VideoSources()
		{
			double seconds = m_upTime.Elapsed.TotalSeconds;
			bool updating = seconds < UpdatingSeconds;
			int progress = updating ? (int) (seconds * 100 / UpdatingSeconds) : 100;

			Answer answer = new Answer();
			answer.Start(XmlStrings.Session.VideoSourceList);
			for (int i = 0; i < m_data.SourceNames.Count; i++)
			{
				answer.Start(XmlStrings.Session.VideoSource);
				answer.Attribute(XmlStrings.Session.Name, m_data.SourceNames[i]);
				answer.Attribute(XmlStrings.Session.Type, m_data.SourceTypes[i]);
				answer.Attribute(XmlStrings.Session.Progress, progress.ToString(CultureInfo.InvariantCulture));
				answer.Attribute(XmlStrings.Session.SourceStatus, (updating ? SourceStatus.Updating : SourceStatus.Ready).ToString());
				answer.End();
			}
			answer.End();
			return answer.ToString();
		}

		private string NotQueuedList(string[] args)
		{
			Dictionary<string, string> pairs = Pairs(args, Commands.Source);
			if (pairs == null || !pairs.ContainsKey(Commands.Source))
				return Answer.Code(ReturnCode.BadParams);
			string source = pairs[Commands.Source];
			if (!m_data.SourceNames.Contains(source))
				return Answer.Code(ReturnCode.CantFindItem);
			return ShowList(m_data.Shows.Where(s => s.Source == source && Is(s, EtiVo.Lib.Status.NotInQueue)));
		}

		/// <summary>
		/// Puts a show into the queue: Pending, started now, last in the list.
		/// </summary>
		private void Queue(Show show, string source)
		{
			show.Status = EtiVo.Lib.Status.Pending;
			show.Source = source;
			show.PercentComplete = -1;
			show.StartTime = DateTime.Now;
			show.LastStatusChange = show.StartTime;
			show.FailReason = String.Empty;
			show.ExtraInfo = String.Empty;
			m_data.Shows.Remove(show);
			m_data.Shows.Add(show);
		}

		private string UEnqueue(string[] args)
		{
			Dictionary<string, string> pairs = Pairs(args, Commands.ShowName, Commands.WmeFile, Commands.Source);
			if (pairs == null || !pairs.ContainsKey(Commands.ShowName) || !pairs.ContainsKey(Commands.Source))
				return Answer.Code(ReturnCode.BadParams);

			Show show = m_data.FindShow(pairs[Commands.ShowName]);
			if (show == null || show.Source != pairs[Commands.Source])
				return Answer.Code(ReturnCode.CantFindItem);
			if (!Is(show, EtiVo.Lib.Status.NotInQueue))
				return Answer.Code(ReturnCode.AlreadyEnqueued);
			Queue(show, pairs[Commands.Source]);
			return Answer.Code(ReturnCode.Success);
		}

		private string Enqueue(string[] args)
		{
			if (args.Length != 1)
				return Answer.Code(ReturnCode.BadParams);
			Show show = m_data.FindShow(args[0]);
			if (show == null)
				return Answer.Code(ReturnCode.CantFindItem);
			if (show.IsQueued || Is(show, EtiVo.Lib.Status.Success))
				return Answer.Code(ReturnCode.AlreadyEnqueued);
			Queue(show, show.Source);
			return Answer.Code(ReturnCode.Success);
		}

		private string Delete(string[] args)
		{
			if (args.Length != 2)
				return Answer.Code(ReturnCode.BadParams);
			string method = args[0].ToUpperInvariant();
			if (method != Commands.DeleteRemove && method != Commands.DeleteSpecific && method != Commands.DeletePermanent)
				return Answer.Code(ReturnCode.BadParams);

			Show show = m_data.FindShow(args[1]);
			if (show == null || !show.IsFinished)
				return Answer.Code(ReturnCode.CantFindItem);
			if (Is(show, EtiVo.Lib.Status.Success) && show.FileSize == 0)
				return Answer.Code(ReturnCode.DeletionDeferred);
			m_data.Shows.Remove(show);
			return Answer.Code(ReturnCode.Success);
		}

		private string AutoTiVoList()
		{
			Answer answer = new Answer();
			answer.Start(XmlStrings.AutoTiVoList.AutoTiVoEntryCollection);
			foreach (AutoTiVoItem item in m_data.AutoTiVoItems)
			{
				answer.Start(XmlStrings.AutoTiVoList.AutoTiVoEntry);
				answer.Attribute(XmlStrings.AutoTiVoList.Id, item.Id.ToString(CultureInfo.InvariantCulture));
				answer.Attribute(XmlStrings.AutoTiVoList.Active, item.Active ? Boolean.TrueString : Boolean.FalseString);
				answer.Attribute(XmlStrings.AutoTiVoList.WmeFileToUse, item.Wme);
				answer.Start(XmlStrings.AutoTiVoList.Filter);
				answer.Element(XmlStrings.ShowFilter.Title, item.Title);
				answer.Element(XmlStrings.ShowFilter.Episode, item.Episode);
				answer.Element(XmlStrings.ShowFilter.Channel, item.Channel);
				WriteRange(answer, XmlStrings.ShowFilter.AirDate, item.AirStart, item.AirEnd);
				WriteRange(answer, XmlStrings.ShowFilter.CompleteDate, item.CompleteStart, item.CompleteEnd);
				answer.Element(XmlStrings.ShowFilter.FilterIn, item.FilterIn ? Boolean.TrueString : Boolean.FalseString);
				answer.End();
				answer.End();
			}
			answer.End();
			return answer.ToString();
		}

		private static void WriteRange(Answer answer, string name, DateTime start, DateTime end)
		{
			answer.Start(name);
			answer.Element(XmlStrings.ShowFilter.Start, start);
			answer.Element(XmlStrings.ShowFilter.End, end);
			answer.End();
		}

		private string CreateAutoTiVo()
		{
			AutoTiVoItem item = new AutoTiVoItem();
			item.Id = m_data.NextAutoTiVoId++;
			m_data.AutoTiVoItems.Add(item);

			Answer answer = new Answer();
			answer.Start(XmlStrings.Session.AutoTiVoEntryCreated);
			answer.Attribute(XmlStrings.AutoTiVoList.Id, item.Id.ToString(CultureInfo.InvariantCulture));
			answer.End();
			return answer.ToString();
		}

		/// <summary>
		/// SAT ID id FIELD value [FIELD value ...]: every value is checked before any is set.
		/// </summary>
		private string SetAutoTiVo(string[] args)
		{
			Dictionary<string, string> pairs = Pairs(args, Commands.AutoTiVoEntryId, Commands.FilterTitle, Commands.FilterEpisode,
				Commands.FilterChannel, Commands.FilterAirDateStart, Commands.FilterAirDateEnd, Commands.FilterCompleteDateStart,
				Commands.FilterCompleteDateEnd, Commands.AutoTiVoEntryActive, Commands.WmeFile);
			if (pairs == null || !pairs.ContainsKey(Commands.AutoTiVoEntryId) || pairs.Count < 2)
				return Answer.Code(ReturnCode.BadParams);

			DateTime date;
			bool flag;
			foreach (KeyValuePair<string, string> pair in pairs)
			{
				if (pair.Value.Length == 0)
					continue;
				if (IsDateField(pair.Key) && !DateTime.TryParse(pair.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
					return Answer.Code(ReturnCode.BadParams);
				if (pair.Key == Commands.AutoTiVoEntryActive && !Boolean.TryParse(pair.Value, out flag))
					return Answer.Code(ReturnCode.BadParams);
			}

			AutoTiVoItem item = m_data.FindAutoTiVoItem(pairs[Commands.AutoTiVoEntryId]);
			if (item == null)
				return Answer.Code(ReturnCode.CantFindItem);

			foreach (KeyValuePair<string, string> pair in pairs)
			{
				string value = pair.Value;
				switch (pair.Key)
				{
					case Commands.FilterTitle: item.Title = value; break;
					case Commands.FilterEpisode: item.Episode = value; break;
					case Commands.FilterChannel: item.Channel = value; break;
					case Commands.FilterAirDateStart: item.AirStart = ToDate(value); break;
					case Commands.FilterAirDateEnd: item.AirEnd = ToDate(value); break;
					case Commands.FilterCompleteDateStart: item.CompleteStart = ToDate(value); break;
					case Commands.FilterCompleteDateEnd: item.CompleteEnd = ToDate(value); break;
					case Commands.AutoTiVoEntryActive: item.Active = value.Length > 0 && Boolean.Parse(value); break;
					case Commands.WmeFile: item.Wme = value; break;
				}
			}
			return Answer.Code(ReturnCode.Success);
		}

		private static bool IsDateField(string key)
		{
			return key == Commands.FilterAirDateStart || key == Commands.FilterAirDateEnd ||
				key == Commands.FilterCompleteDateStart || key == Commands.FilterCompleteDateEnd;
		}

		private static DateTime ToDate(string value)
		{
			return value.Length == 0 ? DateTime.MinValue : ServiceData.ParseDate(value);
		}

		private string DeleteAutoTiVo(string[] args)
		{
			Dictionary<string, string> pairs = Pairs(args, Commands.AutoTiVoEntryId);
			if (pairs == null || !pairs.ContainsKey(Commands.AutoTiVoEntryId))
				return Answer.Code(ReturnCode.BadParams);
			AutoTiVoItem item = m_data.FindAutoTiVoItem(pairs[Commands.AutoTiVoEntryId]);
			if (item == null)
				return Answer.Code(ReturnCode.CantFindItem);
			m_data.AutoTiVoItems.Remove(item);
			return Answer.Code(ReturnCode.Success);
		}

		private string EncoderSettings()
		{
			Answer answer = new Answer();
			answer.Start(XmlStrings.Session.EncoderSettingList);
			foreach (string name in m_data.EncoderSettings)
			{
				answer.Start(XmlStrings.Session.EncoderSetting);
				answer.Attribute(XmlStrings.Session.Name, name);
				answer.End();
			}
			answer.End();
			return answer.ToString();
		}
	}
}
