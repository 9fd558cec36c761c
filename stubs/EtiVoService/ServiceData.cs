// A stand-in for the EtiVo service: it fetches and encodes nothing. This file holds its state
// (shows, video sources, AutoTiVo entries, encoder settings) and reads it from the data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using EtiVo.Lib;

namespace EtiVoService
{
	/// <summary>
	/// One show: on a video source (NotInQueue), queued or in progress, or finished.
	/// </summary>
	internal class Show
	{
		public string Name = String.Empty;
		public string Source = String.Empty;
		public string Status = EtiVo.Lib.Status.NotInQueue;
		public int PercentComplete = -1;
		public DateTime StartTime = DateTime.MinValue;
		public DateTime LastStatusChange = DateTime.MinValue;
		public string FailReason = String.Empty;
		public string ExtraInfo = String.Empty;
		public string Title = String.Empty;
		public string Episode = String.Empty;
		public string Description = String.Empty;
		public string Channel = String.Empty;
		public DateTime AirDate = DateTime.MinValue;
		public DateTime FinishDate = DateTime.MinValue;
		public bool HasFile = false;
		public long FileSize = 0;
		public string FileType = String.Empty;
		public string HttpUri = String.Empty;
		public string FileUri = String.Empty;

		public bool IsFinished
		{
			get { return Status == EtiVo.Lib.Status.Success || Status == EtiVo.Lib.Status.Failed; }
		}

		public bool IsQueued
		{
			get { return Status != EtiVo.Lib.Status.NotInQueue && !IsFinished; }
		}
	}

	/// <summary>
	/// One AutoTiVo entry and its filter.
	/// </summary>
	internal class AutoTiVoItem
	{
		public int Id;
		public bool Active = false;
		public string Wme = String.Empty;
		public string Title = String.Empty;
		public string Episode = String.Empty;
		public string Channel = String.Empty;
		public DateTime AirStart = DateTime.MinValue;
		public DateTime AirEnd = DateTime.MinValue;
		public DateTime CompleteStart = DateTime.MinValue;
		public DateTime CompleteEnd = DateTime.MinValue;
		public bool FilterIn = true;
	}

	/// <summary>
	/// The whole state of the service, as read from the data file.
	/// </summary>
	internal class ServiceData
	{
		public bool AutoTivo = false;
		public List<string> EncoderSettings = new List<string>();
		public List<string> SourceNames = new List<string>();
		public List<string> SourceTypes = new List<string>();
		public List<Show> Shows = new List<Show>();
		public List<AutoTiVoItem> AutoTiVoItems = new List<AutoTiVoItem>();
		public int NextAutoTiVoId = 1;

		public static DateTime ParseDate(string text)
		{
			return DateTime.Parse(text, CultureInfo.InvariantCulture);
		}

		public Show FindShow(string name)
		{
			foreach (Show show in Shows)
				if (show.Name == name)
					return show;
			return null;
		}

		public AutoTiVoItem FindAutoTiVoItem(string id)
		{
			foreach (AutoTiVoItem item in AutoTiVoItems)
				if (item.Id.ToString(CultureInfo.InvariantCulture) == id)
					return item;
			return null;
		}

		public void Load(string fileName)
		{
			XmlTextReader reader = new XmlTextReader(fileName);
			try
			{
				Show show = null;
				AutoTiVoItem item = null;
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
						continue;

					// the children of a Show or an AutoTiVoEntry lie deeper than depth 2
					if (reader.Depth <= 2)
					{
						show = null;
						item = null;
					}

					switch (reader.Name)
					{
						case XmlStrings.Session.AutoTivo:
							AutoTivo = (reader.ReadString() == Boolean.TrueString);
							break;
						case XmlStrings.Session.EncoderSetting:
							EncoderSettings.Add(reader.GetAttribute(XmlStrings.Session.Name));
							break;
						case XmlStrings.Session.VideoSource:
							SourceNames.Add(reader.GetAttribute(XmlStrings.Session.Name));
							SourceTypes.Add(reader.GetAttribute(XmlStrings.Session.Type));
							break;
						case "Show":
							show = new Show();
							show.Name = reader.GetAttribute("Name");
							show.Source = reader.GetAttribute("Source");
							show.Status = reader.GetAttribute("Status");
							Shows.Add(show);
							break;
						case XmlStrings.AutoTiVoList.AutoTiVoEntry:
							item = new AutoTiVoItem();
							item.Id = int.Parse(reader.GetAttribute(XmlStrings.AutoTiVoList.Id), CultureInfo.InvariantCulture);
							item.Active = (reader.GetAttribute(XmlStrings.AutoTiVoList.Active) == Boolean.TrueString);
							item.Wme = reader.GetAttribute(XmlStrings.AutoTiVoList.WmeFileToUse) ?? String.Empty;
							AutoTiVoItems.Add(item);
							NextAutoTiVoId = Math.Max(NextAutoTiVoId, item.Id + 1);
							break;
						default:
							if (show != null)
								ReadShowField(reader, show);
							else if (item != null)
								ReadAutoTiVoField(reader, item);
							break;
					}
				}
			}
			finally
			{
				reader.Close();
			}
		}

		private static void ReadShowField(XmlTextReader reader, Show show)
		{
			switch (reader.Name)
			{
				case XmlStrings.Session.VideoFile:
					show.HasFile = true;
					show.FileSize = long.Parse(reader.GetAttribute(XmlStrings.Session.FileSize), CultureInfo.InvariantCulture);
					show.FileType = reader.GetAttribute(XmlStrings.Session.Type);
					break;
				case XmlStrings.Session.Uri:
					if (reader.GetAttribute(XmlStrings.Session.Protocol) == "http")
						show.HttpUri = reader.ReadString();
					else
						show.FileUri = reader.ReadString();
					break;
				case XmlStrings.Session.PercentComplete: show.PercentComplete = int.Parse(reader.ReadString(), CultureInfo.InvariantCulture); break;
				case XmlStrings.Session.StartTime: show.StartTime = ParseDate(reader.ReadString()); break;
				case XmlStrings.Session.LastStatusChange: show.LastStatusChange = ParseDate(reader.ReadString()); break;
				case XmlStrings.Session.FailReason: show.FailReason = reader.ReadString(); break;
				case XmlStrings.Session.ExtraInfo: show.ExtraInfo = reader.ReadString(); break;
				case XmlStrings.Session.Title: show.Title = reader.ReadString(); break;
				case XmlStrings.Session.Episode: show.Episode = reader.ReadString(); break;
				case XmlStrings.Session.Description: show.Description = reader.ReadString(); break;
				case XmlStrings.Session.Channel: show.Channel = reader.ReadString(); break;
				case XmlStrings.Session.AirDate: show.AirDate = ParseDate(reader.ReadString()); break;
				case XmlStrings.Session.FinishDate: show.FinishDate = ParseDate(reader.ReadString()); break;
			}
		}

		private static void ReadAutoTiVoField(XmlTextReader reader, AutoTiVoItem item)
		{
			switch (reader.Name)
			{
				case XmlStrings.ShowFilter.Title: item.Title = reader.ReadString(); break;
				case XmlStrings.ShowFilter.Episode: item.Episode = reader.ReadString(); break;
				case XmlStrings.ShowFilter.Channel: item.Channel = reader.ReadString(); break;
				case "AirStart": item.AirStart = ParseDate(reader.ReadString()); break;
				case "AirEnd": item.AirEnd = ParseDate(reader.ReadString()); break;
				case "CompleteStart": item.CompleteStart = ParseDate(reader.ReadString()); break;
				case "CompleteEnd": item.CompleteEnd = ParseDate(reader.ReadString()); break;
				case XmlStrings.ShowFilter.FilterIn: item.FilterIn = (reader.ReadString() == Boolean.TrueString); break;
			}
		}
	}
}
