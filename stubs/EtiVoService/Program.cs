// A stand-in for the EtiVo service: it fetches and encodes nothing. It answers the commands of
// the client library (EtiVoLib) from the shows of its data file, kept in memory.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace EtiVoService
{
	internal class Program
	{
		private const string Usage =
			"Usage: EtiVoService.exe [port] [data file] [password]\n" +
			"  A stand-in for the EtiVo service, listening on 127.0.0.1 (port 6969 by default) and\n" +
			"  answering from the data file (EtiVoData.xml beside the program by default).\n" +
			"  With a password, clients must send it before any other command.";

		private static int Main(string[] args)
		{
			int port = 6969;
			string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EtiVoData.xml");
			string password = String.Empty;

			if (args.Length > 3 || (args.Length > 0 &&
				!int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port)))
			{
				Console.Error.WriteLine(Usage);
				return 1;
			}
			if (args.Length > 1)
				dataFile = args[1];
			if (args.Length > 2)
				password = args[2];

			Server server = new Server(dataFile, password);
			try
			{
				server.Start(port);
			}
			catch (SocketException e)
			{
				Console.Error.WriteLine("Cannot listen on 127.0.0.1:{0}: {1}", port, e.Message);
				return 1;
			}
			Console.WriteLine("EtiVo service stand-in listening on 127.0.0.1:{0}, data from {1}", port, dataFile);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
