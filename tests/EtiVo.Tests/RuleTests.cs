/*
 * Checks, with xUnit, how queue, title and AutoTiVo lists are parsed from XML, how values are
 * URL-encoded, how date ranges are worded, how the entry dialog validates input, how show
 * deletions are reported and how a client connects to the service with a password. The parsing
 * tests pass literal XML through the Read and Range helpers. The user-interface tests drive a Face
 * object: they queue dialog handlers, click controls and compare the messages it collects. The
 * last test plays the service itself on a loopback socket.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using EtiVo.Service.Api;
using Xunit;

namespace EtiVo.Tests
{
	/// <summary>
	/// The rules and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Builds a result from an XML string. MoveToContent puts the reader on the root element
		/// before Read is called, and Reader must be set first because Read takes no arguments.
		/// </summary>
		private static T Read<T>(string xml) where T : Result, new()
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.MoveToContent();
			T result = new T();
			result.Reader = reader;
			result.Read();
			return result;
		}

		/// <summary>
		/// Same approach as Read, but a DateRange is handed the reader through Load instead of a
		/// Reader property.
		/// </summary>
		private static DateRange Range(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.MoveToContent();
			DateRange range = new DateRange();
			range.Load(reader);
			return range;
		}

		[Fact]
		public void ListsOfSeveralItemsReadWholeWithoutWhiteSpaceAndWithEmptyElements()
		{
			// Item B has an empty VideoFiles element and no Status, and item C puts VideoFiles
			// before Status. The whole list must still come back as three items.
			QueueListResult shows = Read<QueueListResult>("<QueueList>" +
				"<ShowQueueItem><ShowName>A</ShowName><Status>Failed</Status><FailReason>No signal</FailReason><VideoFiles><VideoFile Type=\"avi\" /></VideoFiles></ShowQueueItem>" +
				"<ShowQueueItem><ShowName>B</ShowName><VideoFiles /><PercentComplete>42</PercentComplete></ShowQueueItem>" +
				"<ShowQueueItem><ShowName>C</ShowName><VideoFiles><VideoFile FileSize=\"7\" Type=\"wmv\"><Uris><Uri Protocol=\"http\">http://h/C.wmv</Uri>" +
				"<Uri Protocol=\"file\">file:///f/C.wmv</Uri></Uris></VideoFile></VideoFiles><Status>Success</Status><PercentComplete>5</PercentComplete>" +
				"<LastStatusChange>" + DateTime.Now.AddHours(-2).ToString("s") + "</LastStatusChange></ShowQueueItem></QueueList>");

			Assert.Equal(3, shows.List.Count);
			ShowQueueItem a = (ShowQueueItem) shows.List[0], b = (ShowQueueItem) shows.List[1], c = (ShowQueueItem) shows.List[2];
			Assert.Equal(new[] { "A", "B", "C" }, new[] { a.ShowName, b.ShowName, c.ShowName });
			Assert.Equal("No signal", a.FailReason);
			Assert.Equal(ShowQueueItem.Status.Failed, a.ItemStatus);
			Assert.Equal(42, b.PercentComplete);
			// With no Status element, B is expected to fall back to NotInQueue.
			Assert.Equal(ShowQueueItem.Status.NotInQueue, b.ItemStatus);
			Assert.Equal(ShowQueueItem.Status.Success, c.ItemStatus);
			Assert.Equal(2, c.VideoFileCollection[0].ShowUriCollection.Count);
			Assert.Equal("file:///f/C.wmv", c.VideoFileCollection[0].ShowUriCollection[1].Uri);
			Assert.Equal("avi", a.VideoFileCollection[0].FormatName);
			// The expected time fits a straight-line estimate. Two hours for 5 percent scales to
			// 40 hours in total, which leaves 38 hours remaining.
			Assert.StartsWith("38:00:", c.EstimatedTime);

			TitleListResult titles = Read<TitleListResult>("<Titles><Title>Nova</Title><Title>Nature</Title></Titles>");
			Assert.Equal(new[] { "Nova", "Nature" }, new[] { ((TitleItem) titles.List[0]).Title, ((TitleItem) titles.List[1]).Title });

			// Entry 1 has only a start date and entry 2 only an End date. Each also carries one
			// empty range, so both the open and the absent range cases are read.
			AutoTiVoListResult entries = Read<AutoTiVoListResult>("<AutoTiVoEntryCollection>" +
				"<AutoTiVoEntry Id=\"1\" Active=\"True\" Wme=\"WmvLow.wme\"><Filter><Title>Nova</Title><AirDate><start>2026-01-02T00:00:00</start></AirDate><CompleteDate /></Filter></AutoTiVoEntry>" +
				"<AutoTiVoEntry Id=\"2\" Active=\"False\"><Filter><Channel>24</Channel><AirDate /><CompleteDate><End>2026-02-03T00:00:00</End></CompleteDate></Filter></AutoTiVoEntry>" +
				"</AutoTiVoEntryCollection>");

			Assert.Equal(2, entries.List.Count);
			AutoTiVoEntry first = (AutoTiVoEntry) entries.List[0], second = (AutoTiVoEntry) entries.List[1];
			Assert.Equal(new[] { "1", "2" }, new[] { first.Id, second.Id });
			Assert.True(first.Active);
			Assert.False(second.Active);
			Assert.Equal("WmvLow.wme", first.WmeFileToUse);
			Assert.Equal("Nova", first.ShowFilter.Title);
			Assert.Equal(new DateTime(2026, 1, 2), first.ShowFilter.AirRange.Start);
			Assert.False(first.ShowFilter.CompleteRange.HasRange);
			Assert.Equal("24", second.ShowFilter.Channel);
			Assert.False(second.ShowFilter.AirRange.HasRange);
			Assert.Equal(new DateTime(2026, 2, 3), second.ShowFilter.CompleteRange.End);
		}

		[Fact]
		public void UrlEncodeEscapesEveryCharacterThatAValueCanHoldButTheSafeOnes()
		{
			// Utils is found by name through reflection, and the method is invoked as a static,
			// with a null target.
			MethodInfo encode = typeof(EtiVoServer).Assembly.GetType("EtiVo.Service.Api.Utils").GetMethod("UrlEncode", new[] { typeof(string) });

			// Percent, space, equals, question mark and hash are escaped, with spaces becoming '+'
			// and hex in lower case. The apostrophe, underscore, parentheses, hyphen, dot, star
			// and exclamation mark pass through unchanged.
			Assert.Equal("50%25+off+%3d+deal%3f+%231+it's_(A-1).*!", encode.Invoke(null, new object[] { "50% off = deal? #1 it's_(A-1).*!" }));
		}

		[Fact]
		public void StringRangeNamesOpenAndClosedRanges()
		{
			using (Face face = new Face())
			{
				// The window is created directly, without Start, so StringRange can be called with
				// no service running. That is why the test disposes it itself.
				face.Window = new global::EtiVoFace.EtiVoFace();
				string from = new DateTime(2026, 1, 2).ToShortDateString(), until = new DateTime(2026, 2, 3).ToShortDateString();

				Assert.Equal("N/A", face.Call("StringRange", Range("<AirDate />")));
				Assert.Equal("From " + from, face.Call("StringRange", Range("<AirDate><start>2026-01-02T00:00:00</start></AirDate>")));
				Assert.Equal("Until " + until, face.Call("StringRange", Range("<AirDate><End>2026-02-03T00:00:00</End></AirDate>")));
				Assert.Equal(from + " - " + until, face.Call("StringRange",
					Range("<AirDate><start>2026-01-02T00:00:00</start><End>2026-02-03T00:00:00</End></AirDate>")));
				face.Window.Dispose();
			}
		}

		[Fact]
		public void EntryDialogRefusesAnEmptyEntryAndAnUnreadableDateUntilTheyAreCorrected()
		{
			using (Face face = new Face())
			{
				face.Start();
				// Handlers run in queue order, one for each time the dialog opens. The first
				// presses OK on an empty form, the second fills in an episode with an unreadable
				// date, and the third corrects the date.
				face.Dialogs.Enqueue(dialog => dialog.DialogResult = DialogResult.OK);
				face.Dialogs.Enqueue(dialog =>
				{
					dialog.EditAutoTivoEpisodeText.Text = "Blink";
					dialog.EditAutoTivoCompleteDateStart.Text = "the 3rd of May";
					dialog.DialogResult = DialogResult.OK;
				});
				face.Dialogs.Enqueue(dialog =>
				{
					dialog.EditAutoTivoCompleteDateStart.Text = "5/3/2027";
					dialog.DialogResult = DialogResult.OK;
				});
				face.Click("AddAutoTivoItem");

				Assert.Equal(new[] { "Atleast one of Show Name, Episode, Channel, Air Date or Complete Date needs to contain data.",
					"The value entered in 'Complete date - start' was not recognized. Please make sure you enter the date in the form of mm/dd/yyyy." },
					face.Messages);
				// "5/3/2027" is read as the 3rd of May, matching the mm/dd/yyyy form named in the
				// message. With only a start date, the range reads "From".
				Assert.Equal("From " + new DateTime(2027, 5, 3).ToShortDateString(), face.Value("AutoTivoList", 3, "Blink", 7));
			}
		}

		[Fact]
		public void DeleteShowReportsADeferredAndAFailedDeletion()
		{
			using (Face face = new Face())
			{
				face.Start();
				// The Remove request is expected to be deferred and the Permanent one to fail,
				// each reported through its own message.
				face.Window.DeleteShow(Read<ShowQueueItem>("<ShowQueueItem><ShowName>Nature_Snow Leopard_80_70990</ShowName></ShowQueueItem>"), DeleteMethod.Remove);
				face.Window.DeleteShow(Read<ShowQueueItem>("<ShowQueueItem><ShowName>Nova_Gone_80_1</ShowName></ShowQueueItem>"), DeleteMethod.Permanent);
				// Pump lets the queued window work run so that both messages arrive before the
				// asserts.
				Face.Pump(200);

				Assert.Equal(2, face.Messages.Count);
				Assert.Equal("Nature_Snow Leopard_80_70990 had its deletion deffered. The files must be in use.", face.Messages[0]);
				Assert.StartsWith("Nova_Gone_80_1 had its deletion fail. ", face.Messages[1]);
				// A deferred deletion leaves the Nature show in the completed list.
				Assert.Contains("Nature", face.Column("CompleteShows", 1));
			}
		}

		[Fact]
		public void ServiceThatIsNotThereOrRefusesThePasswordIsNotContacted()
		{
			using (Face face = new Face("secret"))
			{
				// FreePort gives a port with nothing listening, so the first Start cannot reach
				// the service. The second Start reaches it but sends the wrong password.
				Face.Configure(Face.FreePort(), "", -1);
				face.Start();
				Assert.True(face.Window.IsDisposed || !face.Window.Visible);

				Face.Configure(face.Port, "wrong", -1);
				face.Start();
				Assert.True(face.Window.IsDisposed || !face.Window.Visible);
				Assert.Equal(2, face.Messages.FindAll(message => message.StartsWith("The EtiVo service could not be contacted.")).Count);

				// A wrong password yields null rather than a server object, while the right one
				// connects and reports the four encodings expected from the service the fixture
				// runs.
				Assert.Null(EtiVoServer.CreateEtiVoServer("127.0.0.1", face.Port, 10000, "wrong"));
				using (EtiVoServer server = EtiVoServer.CreateEtiVoServer("127.0.0.1", face.Port, 10000, "secret"))
					Assert.Equal(4, ((StatusResult) server.GetStatus()).SuccessfulEncodings);
			}
		}

		[Fact]
		public void AnUnreadableAnswerToThePasswordIsThrownAndClosesTheConnection()
		{
			// Port 0 lets the system choose a free port, which is read back later from
			// LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			bool closed = false;
			Thread service = new Thread(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					// Reads and discards the line the client sends before answering it with text
					// that is not XML.
					new StreamReader(stream).ReadLine();
					byte[] answer = Encoding.ASCII.GetBytes("garbage\r\n.\r\n");
					stream.Write(answer, 0, answer.Length);
					// The timeout keeps this read from waiting forever. A read of zero bytes means
					// the client closed the connection, while an IOException leaves closed false
					// and fails the test.
					stream.ReadTimeout = 5000;
					try
					{
						closed = stream.Read(new byte[1], 0, 1) == 0;
					}
					catch (IOException)
					{
					}
				}
			});
			service.Start();

			Assert.Throws<XmlException>(() => EtiVoServer.CreateEtiVoServer("127.0.0.1", ((IPEndPoint) listener.LocalEndpoint).Port, 10000, "secret"));
			// Joining first ensures the thread has written closed before it is asserted.
			service.Join();
			listener.Stop();
			Assert.True(closed);
		}
	}
}
