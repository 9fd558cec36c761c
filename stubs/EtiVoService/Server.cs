// A stand-in for the EtiVo service: it fetches and encodes nothing. This file listens on the
// loopback address, serves each connection on its own thread, and checks the password.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EtiVo.Lib;

namespace EtiVoService
{
	/// <summary>
	/// The stand-in service: answers the client library's commands, one line each, from the state
	/// read from its data file.
	/// </summary>
	public class Server
	{
		private Service m_service;
		private string m_password;
		private TcpListener m_listener;
		private Thread m_acceptThread;
		private List<TcpClient> m_clients = new List<TcpClient>();
		private volatile bool m_running = false;

		/// <summary>
		/// Reads the data file. An empty or null password lets every client in.
		/// </summary>
		public Server(string dataFile, string password)
		{
			m_service = new Service(dataFile);
			m_password = password ?? String.Empty;
		}

		/// <summary>
		/// Listens on 127.0.0.1:port and accepts connections on a background thread; returns at once.
		/// </summary>
		public void Start(int port)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			m_service.Started();
			m_running = true;
			m_acceptThread = new Thread(Accept);
			m_acceptThread.IsBackground = true;
			m_acceptThread.Start();
		}

		/// <summary>
		/// Stops listening and closes the open connections.
		/// </summary>
		public void Stop()
		{
			if (m_listener != null)
				m_listener.Stop();
			lock (m_clients)
			{
				m_running = false;
				foreach (TcpClient client in m_clients)
					client.Close();
				m_clients.Clear();
			}
			if (m_acceptThread != null)
				m_acceptThread.Join();
		}

		private void Accept()
		{
			while (m_running)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					break;
				}
				catch (ObjectDisposedException)
				{
					break;
				}
				lock (m_clients)
				{
					if (!m_running)
					{
						client.Close();
						break;
					}
					m_clients.Add(client);
				}
				Thread thread = new Thread(Serve);
				thread.IsBackground = true;
				thread.Start(client);
			}
		}

		/// <summary>
		/// Decodes one argument sent through the client's UrlEncode: '+' is a space, %XX a byte, UTF-8.
		/// </summary>
		private static string Decode(string word)
		{
			return Uri.UnescapeDataString(word.Replace('+', ' '));
		}

		private void Serve(object state)
		{
			TcpClient client = (TcpClient) state;
			try
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
				StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
				bool allowed = (m_password.Length == 0);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] words = line.Split(' ');
					string command = words[0].ToUpperInvariant();
					string[] args = new string[words.Length - 1];
					for (int i = 1; i < words.Length; i++)
						args[i - 1] = Decode(words[i]);
					Console.WriteLine(command == Commands.Password ? Commands.Password + " ***" : line);

					string answer;
					if (command == Commands.Quit)
						answer = Answer.Code(ReturnCode.Goodbye);
					else if (command == Commands.Password && args.Length != 1)
						answer = Answer.Code(ReturnCode.BadParams);
					else if (command == Commands.Password)
					{
						bool right = (m_password.Length == 0 || args[0] == m_password);
						allowed = allowed || right;
						answer = Answer.Code(right ? ReturnCode.Success : ReturnCode.NeedPassword);
					}
					else if (!allowed)
						answer = Answer.Code(ReturnCode.NeedPassword);
					else
						answer = m_service.Execute(command, args);

					writer.Write(answer);
					writer.Write(".\r\n");
					writer.Flush();
					if (command == Commands.Quit)
						break;
				}
			}
			catch (IOException)
			{
				// the client went away
			}
			catch (ObjectDisposedException)
			{
				// Stop closed the connection
			}
			finally
			{
				lock (m_clients)
					m_clients.Remove(client);
				client.Close();
			}
		}
	}
}
