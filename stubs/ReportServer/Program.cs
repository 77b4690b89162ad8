// Stand-in for the report server that renders reports: the program. It listens on 127.0.0.1 only,
// on port 9000 unless "--port N" (first argument) or the environment variable REPORT_SERVER_PORT
// says otherwise; port 0 picks a free port. Once listening it prints
// "listening on http://127.0.0.1:<port>/" so a caller can read the port. Reports (*.rpt) and plain
// files are read from the program's own folder, or from "--reports DIR". "--verbose" (or
// REPORT_SERVER_VERBOSE=1) prints one line per request.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace ReportServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 9000;
			string folder = AppContext.BaseDirectory;
			bool verbose = Environment.GetEnvironmentVariable("REPORT_SERVER_VERBOSE") == "1";
			string fromEnvironment = Environment.GetEnvironmentVariable("REPORT_SERVER_PORT");
			if (!string.IsNullOrEmpty(fromEnvironment) && !TryPort(fromEnvironment, out port))
			{
				Console.Error.WriteLine("REPORT_SERVER_PORT is not a port number: " + fromEnvironment);
				return 2;
			}
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port" when i + 1 < args.Length:
						if (!TryPort(args[++i], out port))
						{
							Console.Error.WriteLine("--port needs a number from 0 to 65535");
							return 2;
						}
						break;
					case "--reports" when i + 1 < args.Length:
						folder = Path.GetFullPath(args[++i]);
						break;
					case "--verbose":
						verbose = true;
						break;
					default:
						Console.Error.WriteLine("usage: ReportServer [--port N] [--reports DIR] [--verbose]");
						return 2;
				}
			}
			PacketWriter.SelfCheck();
			ReportService service = null;
			HttpServer server = new HttpServer(port, (method, path, parameters) => service.Handle(path, parameters), verbose);
			int actualPort = server.Start();
			service = new ReportService(folder, actualPort);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				server.Stop();
			};
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => server.Stop();
			Console.WriteLine("listening on http://127.0.0.1:" + actualPort.ToString(CultureInfo.InvariantCulture) + "/");
			Console.Out.Flush();
			server.Run();
			return 0;
		}

		private static bool TryPort(string text, out int port)
		{
			return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) && port >= 0 && port <= 65535;
		}
	}
}
