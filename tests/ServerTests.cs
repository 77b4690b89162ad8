/*
 * Checks URLRenderData against the shared server fixture: a known report's page count and
 * first-page bytes, and a missing report failing as ViewerException.
 */
using com.solrivik.viewer;
using Xunit;

namespace ViewerTests
{
	// Opens reports on the report server stand-in through URLRenderData, as Program.cs does.
	[Collection("server")]
	public class ServerTests
	{
		private readonly ReportServerFixture server;

		/// <summary>
		/// xUnit injects the fixture, so both tests reach the same server.
		/// </summary>
		public ServerTests(ReportServerFixture server) => this.server = server;

		[Fact]
		public void OpensReport1LikeTheProgram()
		{
			var data = new URLRenderData(server.Url("report1.rpt"));
			Assert.Equal(3, data.GetPageCount());
			byte[] page = data.GetPageData(1);
			Assert.Equal(new byte[] { 0x1A, 0x58, 0x4D, 0x4C }, page.Take(4).ToArray());
			Assert.True(Packets.HoldsText(page, "Fjord Trading"));
		}

		[Fact]
		public void UnknownReportReachesTheCallerAsViewerException()
		{
			var data = new URLRenderData(server.Url("missing.rpt"));
			// The failure is expected on page fetch, not on construction.
			var ex = Assert.Throws<ViewerException>(() => data.GetPageData(1));
			Assert.Contains("missing.rpt", ex.getMessage());
		}
	}
}
