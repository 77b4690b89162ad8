using com.solrivik.viewer;
using Xunit;

namespace ViewerTests
{
	// Issue 8: DocumentView and the page display chain, on the report server stand-in.
	[Collection("server")]
	public class DisplayTests
	{
		private readonly ReportServerFixture server;

		public DisplayTests(ReportServerFixture server) => this.server = server;

		[Fact]
		public void ProgramShowsPage1OfReport1()
		{
			int mark = ScreenOutput.Mark();
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			string screen = ScreenOutput.WaitFor("Fjord Trading", mark);
			Assert.Contains("Sales by Region", screen);
			Assert.DoesNotContain("Sol y Sombra", screen);
		}
	}
}
