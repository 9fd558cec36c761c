using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using SourceGrid2;
using EtiVo.Service.Api;
using Xunit;
using CheckBox = SourceGrid2.Cells.Real.CheckBox;

namespace EtiVo.Tests
{
	/// <summary>
	/// One test for each job of EtiVoFace, run in its window against the service stand-in.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// A copy of the stand-in's data whose shows' files are programs that write down that they were opened.
		/// </summary>
		internal static string PlayableData(out string played)
		{
			// A GUID names the folder, so each call gets its own script files and its own played
			// log.
			string folder = Path.Combine(Path.GetTempPath(), "etivo-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			played = Path.Combine(folder, "played");
			string data = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EtiVoData.xml"))
				.Replace("file:///srv/etivo/Shows/", folder + "/");
			// Each match runs from the folder up to the next '<', so it is one whole file path
			// taken from an element's text.
			foreach (Match file in Regex.Matches(data, Regex.Escape(folder) + "/[^<]+"))
			{
				// Each show file becomes a shell script that appends its own path ($0) to the
				// played log, so launching the show from the window leaves a line there.
				File.WriteAllText(file.Value, "#!/bin/sh\necho \"$0\" >> \"" + played + "\"\n");
				// The scripts need the execute bit to be launched. Waiting on each chmod makes
				// every file executable before the path is returned.
				ProcessStartInfo chmod = new ProcessStartInfo("/bin/chmod", "+x \"" + file.Value + "\"");
				chmod.UseShellExecute = false;
				Process.Start(chmod).WaitForExit();
			}
			string path = Path.Combine(folder, "EtiVoData.xml");
			File.WriteAllText(path, data);
			return path;
		}

		private static bool Played(string played, string show)
		{
			// The log does not exist until some script has run, so a missing file counts as not
			// played; a substring match ignores the folder prefix.
			return File.Exists(played) && File.ReadAllText(played).Contains(show);
		}

		[Fact]
		public void StartOpensTheMainWindowConnectedToTheService()
		{
			using (Face face = new Face())
			{
				face.Start();

				Assert.True(face.Window.Visible);
				Assert.NotNull(face.Get<EtiVoServer>("server"));
				Assert.Empty(face.Messages);
				// Face configures a refresh interval of -1, and with that setting the timer stays
				// off.
				Assert.False(face.Get<System.Windows.Forms.Timer>("RefreshTimer").Enabled);
			}
		}

		[Fact]
		public void StatusTabShowsTheServiceFigures()
		{
			using (Face face = new Face())
			{
				face.Start();

				Assert.Equal("Uptime: 0d 0h 0m", face.Get<Label>("StatsUptime").Text);
				Assert.Equal("Successful Encodings: 4", face.Get<Label>("StatsSuccess").Text);
				Assert.Equal("Failed Encodings: 2", face.Get<Label>("StatsFailed").Text);
				Assert.Equal("Total shows encoded on EtiVo: 4", face.Get<Label>("StatsTotalEncoded").Text);
				Assert.Equal("Total fetched megabytes: 1800", face.Get<Label>("StatsTotalFetched").Text);
			}
		}

		[Fact]
		public void AddToQueueListsFiltersAndSchedulesTheCheckedShows()
		{
			using (Face face = new Face())
			{
				face.Start();
				// The refresh button stays disabled while the window is still reading the show
				// sources.
				Assert.False(face.Get<System.Windows.Forms.Button>("RefreshQueueShow").Enabled);
				face.WaitForShowsOnTivo();
				// Column 1 holds show names; Column skips the header row 0.
				Assert.Equal(new[] { "Avengers_The Master Plan_80_70864", "Midsomer Murders_Written in Blood_80_71020",
					"Nova_Hunting the Elements_80_71102", "Doctor Who_Blink_80_71301", "Nature_The Cheetah Children_80_71344" },
					face.Column("ShowsOnTivo", 1));
				Assert.Equal("Bedroom", face.Value("ShowsOnTivo", 1, "Doctor Who_Blink_80_71301", 2));

				// The filter is matched without regard to case, as "nova" still finds the Nova
				// show.
				face.Get<TextBox>("QueueShowFilter").Text = "nova";
				face.Click("RefreshQueueShow");
				face.WaitForShowsOnTivo();
				Assert.Equal(new[] { "Nova_Hunting the Elements_80_71102" }, face.Column("ShowsOnTivo", 1));

				face.Get<TextBox>("QueueShowFilter").Text = "";
				face.Click("RefreshQueueShow");
				face.WaitForShowsOnTivo();
				// A click on the header cell of the check column checks every row; the second
				// click clears them all, so only the next clicked row stays checked.
				face.Click("ShowsOnTivo", 0, 0);
				Assert.All(face.Column("ShowsOnTivo", 0), value => Assert.Equal("True", value));
				face.Click("ShowsOnTivo", 0, 0);
				face.Click("ShowsOnTivo", face.Row("ShowsOnTivo", 1, "Doctor Who_Blink_80_71301"), 0);
				face.Click("ScheduleShow");
				face.WaitForShowsOnTivo();

				Assert.Equal(new[] { "The shows have been queued for encoding." }, face.Messages);
				Assert.Equal(4, face.Column("ShowsOnTivo", 1).Count);
				Assert.DoesNotContain("Doctor Who_Blink_80_71301", face.Column("ShowsOnTivo", 1));
				Assert.Equal("Bedroom", face.Value("QueuedShows", 0, "Doctor Who_Blink_80_71301", 6));
				Assert.Single((System.Collections.Generic.List<System.Net.Sockets.TcpClient>) typeof(EtiVoService.Server)
					.GetField("m_clients", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(face.Service));

				// With the service stopped, a refresh opens two message boxes. Together with the
				// earlier scheduling message that makes three, and the wait also lets the list
				// update finish.
				face.Service.Stop();
				face.Click("RefreshQueueShow");
				Face.WaitFor(() => face.Messages.Count == 3 && !face.Window.UpdatingShowsList);
				Assert.StartsWith("The EtiVo service could not be contacted.", face.Messages[1]);
				Assert.StartsWith("An unhandled exception was thrown: Cannot contact EtiVo.", face.Messages[2]);
				// The service restarts on the same port, and the next refresh works again without
				// restarting the window.
				face.Service.Start(face.Port);
				face.Click("RefreshQueueShow");
				face.WaitForShowsOnTivo();
				Assert.Equal(4, face.Column("ShowsOnTivo", 1).Count);
			}
		}

		[Fact]
		public void QueuedTabShowsTheQueueAndRefreshes()
		{
			using (Face face = new Face())
			{
				face.Start();
				string show = "Masterpiece_Bleak House_80_70955";

				Assert.Equal("Encoding", face.Value("QueuedShows", 0, show, 1));
				Assert.Equal("Encoding with WmvLow.wme", face.Value("QueuedShows", 0, show, 2));
				// Columns 3 and 4 are checked only for being non-empty.
				Assert.NotEqual("", face.Value("QueuedShows", 0, show, 3));
				Assert.NotEqual("", face.Value("QueuedShows", 0, show, 4));
				Assert.Equal("42%", face.Value("QueuedShows", 0, show, 5));
				Assert.Equal("Bedroom", face.Value("QueuedShows", 0, show, 6));
				Assert.Equal("N/A", face.Value("QueuedShows", 0, "Avengers_The Town of No Return_80_70870", 5));

				// A show queued by another client shows up only after the refresh click.
				using (EtiVoServer client = face.Client())
					client.UEnqueue("Nature_The Cheetah Children_80_71344", "WmvLow.wme", "Bedroom");
				face.Click("RefreshQueuedShows");
				Assert.Equal("Pending", face.Value("QueuedShows", 0, "Nature_The Cheetah Children_80_71344", 1));
			}
		}

		[Fact]
		public void CompletedTabDeletesPlaysAndBrowsesTheShowsOfItsRows()
		{
			string played;
			// PlayableData lets clicks on column 5 launch the scripts instead of real media.
			using (Face face = new Face(null, PlayableData(out played)))
			{
				face.Start();
				Assert.Equal(new[] { "Avengers", "Nova", "Midsomer Murders", "Nature" }, face.Column("CompleteShows", 1));
				Assert.Equal("Cosmic Voyage", face.Value("CompleteShows", 1, "Nova", 2));
				Assert.Equal("524288000", face.Value("CompleteShows", 1, "Nova", 3));
				// Dates are compared through ToLongDateString, so the assertion follows whatever
				// culture the test runs in.
				Assert.Equal(new DateTime(2026, 12, 1).ToLongDateString(), face.Value("CompleteShows", 1, "Nova", 4));
				Assert.Equal(new DateTime(2026, 12, 2).ToLongDateString(), face.Value("CompleteShows", 1, "Nova", 6));

				face.Click("CompleteShows", face.Row("CompleteShows", 1, "Nova"), 5);
				// The script runs in its own process, so the test polls the log instead of
				// checking it at once.
				Face.WaitFor(() => Played(played, "Nova_Cosmic%20Voyage_80_70701.wmv"));
				// Mono opens no folder: its attempt fails where a desktop would show it.
				Assert.Throws<Win32Exception>(() => face.Click("CompleteShows", face.Row("CompleteShows", 1, "Nova"), 7));

				// Each of the three delete buttons removes the row checked before it, leaving only
				// Nature.
				face.Click("CompleteShows", face.Row("CompleteShows", 1, "Nova"), 0);
				face.Click("ButtonCompleteDelete");
				face.Click("CompleteShows", face.Row("CompleteShows", 1, "Avengers"), 0);
				face.Click("ButtonCompleteDeleteSpec");
				face.Click("CompleteShows", face.Row("CompleteShows", 1, "Midsomer Murders"), 0);
				face.Click("ButtonCompleteDeletePerm");
				Assert.Equal(new[] { "Nature" }, face.Column("CompleteShows", 1));

				// Another client removes a show that is not in this list, and after a refresh the
				// list is unchanged.
				using (EtiVoServer client = face.Client())
					client.DeleteShow(DeleteMethod.Remove, "Nova_Fabric of the Cosmos_80_70802");
				face.Click("RefreshCompleted");
				Assert.Equal(new[] { "Nature" }, face.Column("CompleteShows", 1));
				Assert.Empty(face.Messages);
			}
		}

		[Fact]
		public void FailedTabShowsReasonsAndEnqueuesAShowAgain()
		{
			using (Face face = new Face())
			{
				face.Start();
				Assert.Equal("The TiVo stopped sending the show after 212 MB.", face.Value("FailShows", 0, "Nova_Fabric of the Cosmos_80_70802", 1));
				Assert.Equal("The encoder stopped with exit code 3.", face.Value("FailShows", 0, "Frontline_The Choice_80_70811", 1));

				// Clicking column 3 of a failed row enqueues the show again. The window then
				// reloads its lists, hence the wait.
				face.Click("FailShows", face.Row("FailShows", 0, "Frontline_The Choice_80_70811"), 3);
				face.WaitForShowsOnTivo();
				Assert.Equal(new[] { "Nova_Fabric of the Cosmos_80_70802" }, face.Column("FailShows", 0));
				Assert.Equal("Pending", face.Value("QueuedShows", 0, "Frontline_The Choice_80_70811", 1));

				// Once the other failed show is enqueued by a client and the tab refreshed, the
				// failed list is empty.
				using (EtiVoServer client = face.Client())
					client.Enqueue("Nova_Fabric of the Cosmos_80_70802");
				face.Click("RefreshFailedShows");
				Assert.Empty(face.Column("FailShows", 0));
			}
		}

		[Fact]
		public void CatalogListsNewestFirstFiltersAndActsOnItsRows()
		{
			string played;
			using (Face face = new Face(null, PlayableData(out played)))
			{
				face.Start();
				// The catalog lists the newest show first.
				Assert.Equal(new[] { "Nature", "Midsomer Murders", "Nova", "Avengers" }, face.Column("Catalog", 1));
				Assert.Equal("700Mb", face.Value("Catalog", 1, "Avengers", 3));
				Assert.Equal(new DateTime(2026, 11, 16).ToShortDateString(), face.Value("Catalog", 1, "Avengers", 4));

				// Both filters apply together: "o" on the title and "COSMIC", in a different case,
				// on the episode.
				face.Get<TextBox>("TitleFilter").Text = "o";
				face.Get<TextBox>("EpisodeFilter").Text = "COSMIC";
				face.Click("RefreshEncodedShows");
				Assert.Equal(new[] { "Nova" }, face.Column("Catalog", 1));
				// After filtering, row 1 is the only data row.
				face.Click("Catalog", 1, 5);
				Face.WaitFor(() => Played(played, "Nova_Cosmic%20Voyage_80_70701.wmv"));
				face.Click("Catalog", 1, 0);
				face.Click("CatalogButtonDelete");
				Assert.Empty(face.Column("Catalog", 1));

				face.Get<TextBox>("TitleFilter").Text = "";
				face.Get<TextBox>("EpisodeFilter").Text = "";
				face.Click("RefreshEncodedShows");
				face.Click("Catalog", face.Row("Catalog", 1, "Midsomer Murders"), 0);
				face.Click("CatalogButtonDeleteSpec");
				face.Click("Catalog", face.Row("Catalog", 1, "Avengers"), 0);
				face.Click("CatalogButtonDeletePerm");
				Assert.Equal(new[] { "Nature" }, face.Column("Catalog", 1));
				Assert.Empty(face.Messages);
			}
		}

		[Fact]
		public void AutoTiVoTabSetsTheStateAndAddsEditsAndDeletesEntries()
		{
			using (Face face = new Face())
			{
				face.Start();
				Assert.True(face.Get<RadioButton>("AutoTivoStatusOff").Checked);
				// Checking the radio button sends the state to the service at once, with no
				// refresh, as the client read shows.
				face.Get<RadioButton>("AutoTivoStatusOn").Checked = true;
				using (EtiVoServer client = face.Client())
					Assert.True(((AutoTivoResult) client.GetAutoTivo()).On);

				// Column 2 holds the entry titles and serves as the key column here.
				Assert.Equal("234 WTVH", face.Value("AutoTivoList", 2, "Avengers", 4));
				Assert.Equal("True", face.Value("AutoTivoList", 2, "Avengers", 5));
				Assert.Equal(new DateTime(2026, 11, 1).ToShortDateString() + " - " + new DateTime(2027, 3, 31).ToShortDateString(),
					face.Value("AutoTivoList", 2, "Avengers", 6));
				Assert.Equal("N/A", face.Value("AutoTivoList", 2, "Avengers", 7));

				object encoders = null;
				// The action is queued before the click. Face's timer runs it on the dialog once
				// the dialog opens, and the OK result closes the dialog.
				face.Dialogs.Enqueue(dialog =>
				{
					encoders = dialog.EditAutoTivoEncoderBox.Items.Count;
					dialog.EditAutoTivoTitleText.Text = "Nova";
					dialog.EditAutoTivoAirDateStart.Text = "2/1/2027";
					dialog.DialogResult = DialogResult.OK;
				});
				face.Click("AddAutoTivoItem");
				Assert.Equal(2, encoders);
				// With only a start date given, the date column reads "From" and that date.
				Assert.Equal("From " + new DateTime(2027, 2, 1).ToShortDateString(), face.Value("AutoTivoList", 2, "Nova", 6));

				string title = null;
				Form edited = null;
				face.Dialogs.Enqueue(dialog =>
				{
					edited = dialog;
					title = dialog.EditAutoTivoTitleText.Text;
					dialog.EditAutoTivoChannelText.Text = "24 WCNY";
					dialog.EditAutoTivoCompleteDateEnd.Text = "1/31/2027";
					dialog.EditAutoTivoActiveBox.Text = "True";
					dialog.DialogResult = DialogResult.OK;
				});
				// A day-first culture: the dialog still fills in the month first, as its labels and its parse read it.
				System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				// The culture is switched only around the click and restored in finally, so the
				// later date assertions use the original culture.
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
				try
				{
					// Clicking column 0 of an entry opens the edit dialog filled with that entry.
					face.Click("AutoTivoList", face.Row("AutoTivoList", 2, "Nova"), 0);
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = culture;
				}
				Assert.Equal("Nova", title);
				Assert.True(edited.IsDisposed);
				// A refresh shows that the edits reached the service while the start date set
				// earlier stayed.
				face.Click("RefreshAutoTivoList");
				Assert.Equal("From " + new DateTime(2027, 2, 1).ToShortDateString(), face.Value("AutoTivoList", 2, "Nova", 6));
				Assert.Equal("24 WCNY", face.Value("AutoTivoList", 2, "Nova", 4));
				Assert.Equal("True", face.Value("AutoTivoList", 2, "Nova", 5));
				Assert.Equal("Until " + new DateTime(2027, 1, 31).ToShortDateString(), face.Value("AutoTivoList", 2, "Nova", 7));

				// A click on column 1 deletes that entry.
				face.Click("AutoTivoList", face.Row("AutoTivoList", 2, "Avengers"), 1);
				Assert.Equal(new[] { "Nova" }, face.Column("AutoTivoList", 2));

				using (EtiVoServer client = face.Client())
					client.DeleteAutoTiVoEntry(((AutoTiVoEntry) ((AutoTiVoListResult) client.GetAutoTiVoEntryCollection()).List[0]).Id);
				face.Click("RefreshAutoTivoList");
				Assert.Empty(face.Column("AutoTivoList", 2));
				Assert.Empty(face.Messages);
			}
		}

		[Fact]
		public void AboutTabShowsTheCreditsAndTheSourceGridLicence()
		{
			using (Face face = new Face())
			{
				face.Start();
				// The about text is checked only for contained phrases, not for its whole wording.
				string about = face.Get<TextBox>("AboutText").Text;

				Assert.Contains("EtiVoFace written by Dale Varrow", about);
				Assert.Contains("SourceGrid - .NET(C#) Grid control", about);
			}
		}

		[Fact]
		public void RefreshTimerRedrawsEveryTab()
		{
			using (Face face = new Face())
			{
				// This call overrides Face's -1 interval and must come before Start for the timer
				// to run. The window's timer still runs at 1000 ms, as the assertion pins.
				Face.Configure(face.Port, "", 500);
				face.Start();
				System.Windows.Forms.Timer timer = face.Get<System.Windows.Forms.Timer>("RefreshTimer");
				Assert.True(timer.Enabled);
				Assert.Equal(1000, timer.Interval);

				using (EtiVoServer client = face.Client())
				{
					client.DeleteShow(DeleteMethod.Remove, "Nova_Cosmic Voyage_80_70701");
					client.SetAutoTivo(true);
				}
				// The wait ends once the timer has redrawn the status tab; the other tabs are then
				// checked for the same changes.
				Face.WaitFor(() => face.Get<Label>("StatsSuccess").Text == "Successful Encodings: 3");
				Assert.True(face.Get<RadioButton>("AutoTivoStatusOn").Checked);
				Assert.DoesNotContain("Nova", face.Column("CompleteShows", 1));
				Assert.DoesNotContain("Nova", face.Column("Catalog", 1));
			}
		}

		[Fact]
		public void HeaderClicksSortAndEdgeDragsSizeColumnsAcrossRefreshes()
		{
			string played;
			using (Face face = new Face(null, PlayableData(out played)))
			{
				face.Start();
				Grid grid = face.Get<Grid>("CompleteShows");

				// The first header click sorts the column ascending and the second sorts it
				// descending.
				face.Click("CompleteShows", 0, 1);
				Assert.Equal(new[] { "Avengers", "Midsomer Murders", "Nature", "Nova" }, face.Column("CompleteShows", 1));
				face.Click("CompleteShows", 0, 1);
				Assert.Equal(new[] { "Nova", "Nature", "Midsomer Murders", "Avengers" }, face.Column("CompleteShows", 1));

				int width = grid.Columns[2].Width;
				// Both the sort order and the dragged width (+40) stay after a refresh rebuilds
				// the rows.
				face.Drag("CompleteShows", 2, 40);
				face.Click("RefreshCompleted");
				Assert.Equal(new[] { "Nova", "Nature", "Midsomer Murders", "Avengers" }, face.Column("CompleteShows", 1));
				Assert.Equal(width + 40, grid.Columns[2].Width);

				face.Click("CompleteShows", face.Row("CompleteShows", 1, "Midsomer Murders"), 5);
				Face.WaitFor(() => Played(played, "Midsomer%20Murders_Dead%20Man's%20Eleven_80_70745.wmv"));
				// After the descending sort, row 1 is Nova, so deleting it leaves the other three
				// in order.
				face.Click("CompleteShows", 1, 0);
				face.Click("ButtonCompleteDelete");
				Assert.Equal(new[] { "Nature", "Midsomer Murders", "Avengers" }, face.Column("CompleteShows", 1));
			}
		}

		[Fact]
		public void AnErrorThatNothingCatchesIsShownInAMessageBox()
		{
			using (Face face = new Face())
			{
				// The handler is called directly by reflection; the window is not started, and
				// Face's timer still catches the message box.
				MethodInfo handler = typeof(global::EtiVoFace.EtiVoFace).GetMethod("Application_ThreadException", BindingFlags.Static | BindingFlags.NonPublic);
				handler.Invoke(null, new object[] { null, new ThreadExceptionEventArgs(new InvalidOperationException("The grid broke.")) });

				Assert.StartsWith("An unhandled exception was thrown: The grid broke.", Assert.Single(face.Messages));
			}
		}
	}
}
