/*
 * Talks to the EtiVo service over one TCP connection; CreateEtiVoServer connects and sends the
 * password when there is one. Each public method builds one command line, URL-encoding its
 * free-text arguments, for SendCommand. SendCommand gathers answer lines up to a lone "." and
 * parses them as XML, letting CreateResult pick the Result class by the root element's name.
 * Requests and answers alternate on the shared reader and writer, so calls on one instance must
 * not overlap.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Globalization;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Client of the EtiVo service: one connection, one command line a call, answered by one result.
	/// </summary>
	public class EtiVoServer : IDisposable
	{
		/// <summary>
		/// A number of a query that leaves its part out.
		/// </summary>
		public const int InvalidQueryNumber = -1;

		private EtiVoServer(string server, int port, int timeout)
		{
			// Connects at once, so an unreachable host throws SocketException here and out of
			// CreateEtiVoServer. Both timeouts are in milliseconds and apply to each send and each
			// receive.
			m_client = new TcpClient(server, port);
			m_client.SendTimeout = timeout;
			m_client.ReceiveTimeout = timeout;
			m_reader = new StreamReader(m_client.GetStream(), Encoding.UTF8);
			// UTF8Encoding(false) writes no byte order mark, whereas Encoding.UTF8 would put one
			// in front of the first command.
			m_writer = new StreamWriter(m_client.GetStream(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Connects to the service and sends the password where there is one; null when the service refuses it.
		/// </summary>
		public static EtiVoServer CreateEtiVoServer(string server, int port, int timeout, string password)
		{
			EtiVoServer etiVo = new EtiVoServer(server, port, timeout);

			if (!Utils.IsNullOrEmpty(password))
			{
				CodeResult result;

				try
				{
					// The cast throws InvalidCastException if the service answers with anything
					// but a code result.
					result = (CodeResult) etiVo.SendCommand(Commands.Password + " " + Utils.UrlEncode(password));
				}
				catch
				{
					// The caller never gets this object to dispose, so the socket is closed here
					// before the error goes on. The same holds for the null return below, which
					// sends no quit command.
					etiVo.m_client.Close();
					throw;
				}

				if (result.ResultNumber != (int) ReturnCode.Success)
				{
					etiVo.m_client.Close();
					return null;
				}
			}

			return etiVo;
		}

		public Result GetStatus()
		{
			return SendCommand(Commands.Status);
		}

		public Result GetAutoTivo()
		{
			return SendCommand(Commands.AutoTivo);
		}

		public Result SetAutoTivo(bool on)
		{
			return SendCommand(Commands.AutoTivo + " " + (on ? Commands.On : Commands.Off));
		}

		public Result GetQueueList()
		{
			return SendCommand(Commands.ListQueue);
		}

		public Result GetCompletedList()
		{
			return SendCommand(Commands.ListComplete);
		}

		/// <summary>
		/// Null text and InvalidQueryNumber leave out their argument pairs, while the sort field
		/// and direction are always sent. For example, recentDays 7 with from and count both -1
		/// adds only the recent-days pair with "7" besides the two sort pairs.
		/// </summary>
		public Result QueryFinishedList(string title, string episode, int recentDays, string sortBy, bool ascending, int from, int count)
		{
			StringBuilder line = new StringBuilder(Commands.Search);

			if (title != null)
				line.Append(" " + Commands.TitleArg + " " + Utils.UrlEncode(title));
			if (episode != null)
				line.Append(" " + Commands.EpisodeArg + " " + Utils.UrlEncode(episode));
			if (recentDays != InvalidQueryNumber)
				line.Append(" " + Commands.RecentDaysArg + " " + recentDays.ToString(CultureInfo.InvariantCulture));
			line.Append(" " + Commands.SortByArg + " " + Utils.UrlEncode(sortBy));
			line.Append(" " + Commands.SortDirArg + " " + (ascending ? Commands.SortDirAscVal : Commands.SortDirDescVal));
			if (from != InvalidQueryNumber)
				line.Append(" " + Commands.FromIndexArg + " " + from.ToString(CultureInfo.InvariantCulture));
			if (count != InvalidQueryNumber)
				line.Append(" " + Commands.CountIndexArg + " " + count.ToString(CultureInfo.InvariantCulture));

			return SendCommand(line.ToString());
		}

		public Result GetVideoSourceList()
		{
			return SendCommand(Commands.ListVideoSources);
		}

		public Result GetNotQueuedList(string source)
		{
			return SendCommand(Commands.UList + " " + Commands.Source + " " + Utils.UrlEncode(source));
		}

		public Result UEnqueue(string showName, string encoderSetting, string source)
		{
			return SendCommand(Commands.UEnqueue + " " + Commands.ShowName + " " + Utils.UrlEncode(showName) + " " +
				Commands.WmeFile + " " + Utils.UrlEncode(encoderSetting) + " " + Commands.Source + " " + Utils.UrlEncode(source));
		}

		public Result Enqueue(string showName)
		{
			return SendCommand(Commands.Enqueue + " " + Utils.UrlEncode(showName));
		}

		public Result DeleteShow(DeleteMethod method, string showName)
		{
			string methodArg = Commands.DeleteRemove;

			if (method == DeleteMethod.Specific)
				methodArg = Commands.DeleteSpecific;
			else if (method == DeleteMethod.Permanent)
				methodArg = Commands.DeletePermanent;

			return SendCommand(Commands.Delete + " " + methodArg + " " + Utils.UrlEncode(showName));
		}

		public Result GetAutoTiVoEntryCollection()
		{
			return SendCommand(Commands.ListAutoTiVo);
		}

		public Result CreateAutoTiVoEntry()
		{
			return SendCommand(Commands.CreateAutoTiVo);
		}

		public Result SetAutoTiVoEntry(string id, string field, string value)
		{
			// Only the id and the value are URL-encoded; field goes out as it is, so it must be a
			// single word without spaces.
			return SendCommand(Commands.SetAutoTiVo + " " + Commands.AutoTiVoEntryId + " " + Utils.UrlEncode(id) + " " +
				field + " " + Utils.UrlEncode(value));
		}

		public Result DeleteAutoTiVoEntry(string id)
		{
			return SendCommand(Commands.DeleteAutoTiVo + " " + Commands.AutoTiVoEntryId + " " + Utils.UrlEncode(id));
		}

		public EncoderSettingListResult GetEncoderSettingList()
		{
			// Throws InvalidCastException when the answer is another type, such as a code result.
			return (EncoderSettingListResult) SendCommand(Commands.EncoderSettingList);
		}

		/// <summary>
		/// Says goodbye to the service and closes the connection.
		/// </summary>
		public void Dispose()
		{
			// The finally closes the socket even when the quit command fails, and that failure
			// still reaches the caller.
			try
			{
				SendCommand(Commands.Quit);
			}
			finally
			{
				m_client.Close();
			}
		}

		/// <summary>
		/// Sends one command line and reads its answer: one element, then a line that holds only a dot.
		/// </summary>
		private Result SendCommand(string line)
		{
			// The flush matters because StreamWriter buffers. Without it the command would not
			// reach the service, and ReadLine would wait until the receive timeout.
			m_writer.Write(line + "\r\n");
			m_writer.Flush();

			StringBuilder answer = new StringBuilder();
			string next = m_reader.ReadLine();

			// The end of the stream also ends the answer, so a dropped connection yields whatever
			// lines arrived.
			while (next != null && next != ".")
			{
				answer.Append(next + "\n");
				next = m_reader.ReadLine();
			}

			XmlTextReader reader = new XmlTextReader(new StringReader(answer.ToString()));
			// MoveToContent skips any declaration, whitespace and comments and stops on the root
			// element, whose name CreateResult uses.
			reader.MoveToContent();

			Result result = CreateResult(reader.Name);
			// The Result reads from the reader left on its root element, so Reader must be set
			// before Read.
			result.Reader = reader;
			result.Read();

			return result;
		}

		/// <summary>
		/// Picks the result class by the name of the answer's root element.
		/// </summary>
		private static Result CreateResult(string elementName)
		{
			switch (elementName)
			{
				case XmlStrings.Session.Result:
					return new CodeResult();
				case XmlStrings.Session.Status:
					return new StatusResult();
				case XmlStrings.Session.AutoTivo:
					return new AutoTivoResult();
				case XmlStrings.Session.QueueList:
					return new QueueListResult();
				case XmlStrings.AutoTiVoList.AutoTiVoEntryCollection:
					return new AutoTiVoListResult();
				case XmlStrings.Session.AutoTiVoEntryCreated:
					return new AutoTiVoEntryCreatedResult();
				case XmlStrings.Session.EncoderSettingList:
					return new EncoderSettingListResult();
				case XmlStrings.Session.VideoSourceList:
					return new VideoSourceListResult();
				case XmlStrings.Session.Titles:
					return new TitleListResult();
			}

			throw new XmlException("The EtiVo service gave an unknown answer: " + elementName);
		}

		private TcpClient m_client;
		private StreamReader m_reader;
		private StreamWriter m_writer;
	}
}
