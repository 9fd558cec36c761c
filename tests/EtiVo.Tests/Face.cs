using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SourceGrid2;
using EtiVo.Service.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EtiVo.Tests
{
	/// <summary>
	/// The service stand-in on a free loopback port and EtiVoFace's main window started against it.
	/// A timer answers the message boxes and dialogs that a handler opens, and keeps their messages.
	/// </summary>
	public class Face : IDisposable
	{
		/// <summary>
		/// Reaches private and static members too, so the tests can read the window's own controls
		/// and set its config fields.
		/// </summary>
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public readonly EtiVoService.Server Service;
		/// <summary>
		/// Chosen as the field initialises, before the constructor body, so the service, Configure
		/// and Client all share one port.
		/// </summary>
		public readonly int Port = FreePort();
		public global::EtiVoFace.EtiVoFace Window;
		public readonly List<string> Messages = new List<string>();
		public readonly Queue<Action<global::EtiVoFace.AddEditAutoTivoItem>> Dialogs = new Queue<Action<global::EtiVoFace.AddEditAutoTivoItem>>();
		private readonly System.Windows.Forms.Timer m_answer = new System.Windows.Forms.Timer();

		public Face(string servicePassword = null, string dataFile = "EtiVoData.xml")
		{
			// The data file is resolved against the test output folder, not the working directory.
			Service = new EtiVoService.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFile), servicePassword);
			Service.Start(Port);
			// A refresh interval of -1 leaves the window's refresh timer off, as the start test
			// checks.
			Configure(Port, servicePassword ?? "", -1);
			// A WinForms timer ticks on the UI thread, so it still runs inside the modal loop of a
			// message box or dialog that a handler opened.
			m_answer.Interval = 50;
			m_answer.Tick += Answer;
			m_answer.Start();
		}

		/// <summary>
		/// A loopback port that nothing listens on, below 32768 as the face keeps it in a short.
		/// </summary>
		public static int FreePort()
		{
			Random random = new Random();
			while (true)
			{
				// Kept below 32768 so the cast to short in Configure never wraps to a negative
				// port.
				TcpListener listener = new TcpListener(IPAddress.Loopback, random.Next(20000, 32000));
				try
				{
					listener.Start();
					return ((IPEndPoint) listener.LocalEndpoint).Port;
				}
				catch (SocketException)
				{
				}
				finally
				{
					// Runs after a successful Start too, so the returned port is free again for
					// the service to bind.
					listener.Stop();
				}
			}
		}

		/// <summary>
		/// Sets what the face would read from App.config.
		/// </summary>
		public static void Configure(int port, string password, int refreshInterval)
		{
			Type config = typeof(global::EtiVoFace.Config);
			config.GetField("etivoServer", Members).SetValue(null, "127.0.0.1");
			config.GetField("etivoServerPort", Members).SetValue(null, (short) port);
			config.GetField("password", Members).SetValue(null, password);
			config.GetField("refreshInterval", Members).SetValue(null, refreshInterval);
		}

		public global::EtiVoFace.EtiVoFace Start()
		{
			Window = new global::EtiVoFace.EtiVoFace();
			Window.Show();
			// Lets the window's load and first reads from the service run before the test looks at
			// it.
			Pump(100);
			return Window;
		}

		/// <summary>
		/// Waits until the Add To Queue list has read every source.
		/// </summary>
		public void WaitForShowsOnTivo()
		{
			// The refresh button stays disabled while the list loads. The extra pump lets the grid
			// take the last rows.
			WaitFor(() => Get<System.Windows.Forms.Button>("RefreshQueueShow").Enabled && !Window.UpdatingShowsList);
			Pump(300);
		}

		public EtiVoServer Client()
		{
			return EtiVoServer.CreateEtiVoServer("127.0.0.1", Port, 10000, "");
		}

		public T Get<T>(string name)
		{
			return (T) typeof(global::EtiVoFace.EtiVoFace).GetField(name, Members).GetValue(Window);
		}

		public object Call(string name, params object[] args)
		{
			try
			{
				return typeof(global::EtiVoFace.EtiVoFace).GetMethod(name, Members).Invoke(Window, args);
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the window's own exception, so Assert.Throws sees its type rather than
				// TargetInvocationException.
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Clicks a button of the window, on its tab as a user would.
		/// </summary>
		public void Click(string button)
		{
			System.Windows.Forms.Button control = Get<System.Windows.Forms.Button>(button);
			Control page = control.Parent;
			// The button must sit on a tab page. Otherwise the walk reaches a null parent and
			// throws.
			while (!(page is TabPage))
				page = page.Parent;
			Get<TabControl>("MainTab").SelectedTab = (TabPage) page;
			Pump(50);
			control.PerformClick();
			Pump(100);
		}

		/// <summary>
		/// Clicks a cell of a grid with the mouse.
		/// </summary>
		public void Click(string grid, int row, int column)
		{
			Grid control = Get<Grid>(grid);
			// Every row is taken as the font height plus 8 and row 0 is the header. With a 13 px
			// font, row 2 is clicked at y = 2 × 21 + 10 = 52.
			int height = control.Font.Height + 8;
			// The middle of the column: with widths 30 and 100, column 1 is clicked at x = 30 + 50
			// = 80.
			Point point = new Point(Left(control, column) + control.Columns[column].Width / 2, row * height + height / 2);
			Mouse(control, "OnMouseDown", point);
			Mouse(control, "OnMouseUp", point);
			Pump(100);
		}

		/// <summary>
		/// Drags the right edge of a column's header by a number of pixels.
		/// </summary>
		public void Drag(string grid, int column, int by)
		{
			Grid control = Get<Grid>(grid);
			// y = 3 falls inside the header row, and x is exactly on the column's right edge.
			Point edge = new Point(Left(control, column) + control.Columns[column].Width, 3);
			Mouse(control, "OnMouseDown", edge);
			Mouse(control, "OnMouseMove", new Point(edge.X + by, 3));
			Mouse(control, "OnMouseUp", new Point(edge.X + by, 3));
		}

		private static int Left(Grid grid, int column)
		{
			int left = 0;
			for (int i = 0; i < column; i++)
				left += grid.Columns[i].Width;
			return left;
		}

		private static void Mouse(Grid grid, string name, Point point)
		{
			try
			{
				// Calls Control's protected handlers directly, so no real cursor is moved: left
				// button, one click, no wheel delta.
				typeof(Control).GetMethod(name, Members).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// The values of a column of a grid, from row 1 on.
		/// </summary>
		public List<string> Column(string grid, int column)
		{
			Grid control = Get<Grid>(grid);
			List<string> values = new List<string>();
			// Row 0 is the header, so list index 0 is grid row 1.
			for (int row = 1; row < control.RowsCount; row++)
				values.Add(Convert.ToString(control[row, column].Value));
			return values;
		}

		/// <summary>
		/// The row of a grid whose cell in a column holds a value.
		/// </summary>
		public int Row(string grid, int column, string value)
		{
			// A missing value gives 0, the header row. Clicking it sorts rather than failing, and
			// Value then indexes -1 and throws.
			return Column(grid, column).IndexOf(value) + 1;
		}

		/// <summary>
		/// A cell's value in the row whose cell in the key column holds the key.
		/// </summary>
		public string Value(string grid, int keyColumn, string key, int column)
		{
			return Column(grid, column)[Row(grid, keyColumn, key) - 1];
		}

		public static void WaitFor(Func<bool> done)
		{
			// After 20 seconds the test fails with "timed out".
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Pump(10);
			}
		}

		public static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			// Pumps at least once, even for 0 ms.
			do
			{
				Application.DoEvents();
				// Keeps the wait from spinning the CPU between message batches.
				Thread.Sleep(5);
			}
			while (DateTime.Now < end);
		}

		private void Answer(object sender, EventArgs e)
		{
			// Iterates over a copy, since closing a form changes Application.OpenForms during the
			// loop.
			foreach (Form open in new List<Form>(OpenForms()))
			{
				if (open == Window || open.IsDisposed || !open.Visible)
					continue;

				// Forms with a msgbox_text field are the window's message boxes. Their text is
				// kept and they are closed.
				FieldInfo text = open.GetType().GetField("msgbox_text", Members);
				if (text != null)
				{
					Messages.Add((string) text.GetValue(open));
					open.Close();
				}
				else if (open is global::EtiVoFace.AddEditAutoTivoItem && Dialogs.Count > 0)
					Dialogs.Dequeue()((global::EtiVoFace.AddEditAutoTivoItem) open);
				else
					open.DialogResult = DialogResult.Cancel;
				// Only one form is handled per tick. The next one waits 50 ms.
				return;
			}
		}

		private static IEnumerable<Form> OpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		public void Dispose()
		{
			if (Window != null && !Window.IsDisposed)
			{
				// Stops further refreshes and waits out the one in progress, so none runs against
				// a disposed window or a stopped service.
				Get<System.Windows.Forms.Timer>("RefreshTimer").Stop();
				WaitFor(() => !Window.UpdatingShowsList);
				Pump(300);
				Window.Dispose();
			}
			m_answer.Dispose();
			// The service stops last, after the window has finished talking to it.
			Service.Stop();
		}
	}
}
