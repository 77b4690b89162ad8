/*
 * Runs one report server shared by every test class in the "server" collection, created once
 * before them and stopped after them.
 */
using ReportServer;
using Xunit;

namespace ViewerTests
{
	// Starts the report server stand-in on a free loopback port, as its Program.Main does.
	public sealed class ReportServerFixture : IDisposable
	{
		private readonly HttpServer server;

		public ReportServerFixture()
		{
			ReportService service = null;
			// Port 0 lets the server pick a free port. The handler reads service only when a
			// request arrives, after Run starts, by which time service has been built with the
			// port Start returned.
			server = new HttpServer(0, (method, path, parameters) => service.Handle(path, parameters), false);
			Port = server.Start();
			service = new ReportService(AppContext.BaseDirectory, Port);
			new Thread(server.Run) { IsBackground = true }.Start();
		}

		public int Port { get; }

		public string Url(string report) => $"http://127.0.0.1:{Port}/?report=file:d:/2/1/{report}";

		public void Dispose() => server.Stop();
	}

	[CollectionDefinition("server")]
	public sealed class ServerCollection : ICollectionFixture<ReportServerFixture>
	{
	}
}
