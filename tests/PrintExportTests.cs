/*
 * Drives printing and export end to end. Each test opens a report from the shared server fixture
 * and clicks toolbar slot 13 or 14. It then fills the dialog through named components on the event
 * thread. Finally it checks either the printer lines captured from standard output or the files
 * written into a temporary folder. xUnit builds a new instance for each test, so every test gets
 * its own folder, and Dispose deletes it with its contents.
 */
using com.solrivik.viewer;
using com.solrivik.viewer.exportdlg;
using com.solrivik.viewer.print;
using javax.swing;
using Xunit;

namespace ViewerTests
{
	// Printing and export from the toolbar, on the report server stand-in and its printer.
	[Collection("server")]
	public class PrintExportTests : IDisposable
	{
		private readonly ReportServerFixture server;
		/// <summary>
		/// HTML export also creates a subfolder here, which is why Dispose deletes recursively.
		/// </summary>
		private readonly string folder = Directory.CreateTempSubdirectory("export").FullName;

		public PrintExportTests(ReportServerFixture server) => this.server = server;

		public void Dispose() => Directory.Delete(folder, true);

		private OpenViewer OpenReport1()
		{
			// The mark is taken before the viewer opens, so the first page's text, printed as it
			// shows, lies within what WaitFor scans.
			int mark = ScreenOutput.Mark();
			var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			ScreenOutput.WaitFor("Fjord Trading", mark);
			return open;
		}

		private static T Named<T>(java.awt.Container root, string name) where T : java.awt.Component
			=> OpenViewer.Find<T>(root, c => name.Equals(c.getName()));

		// Clicks print in the toolbar and plays the person's part in the print dialog.
		private static PrintDialog PrintThroughDialog(OpenViewer open, string range)
		{
			// Slot 13 is the action the toolbar shows as "Print (Ctrl+P)", and slot 14 below is
			// "Export".
			open.Click(13);
			var dialog = OpenViewer.WaitForWindow<PrintDialog>();
			OpenViewer.OnEventThread(() =>
			{
				// A null range picks all pages; otherwise the text goes into the field as typed,
				// and the dialog's own check decides it, so "3-1" is refused.
				if (range == null) Named<JRadioButton>(dialog, "Vrb_allPages").doClick();
				else Named<JTextField>(dialog, "Vtf_pageRange").setText(range);
				// OK is clicked in the same event-thread job as the choices, so the dialog reads
				// them before it acts.
				Named<JButton>(dialog, "Vbtn_ok").doClick();
			});
			return dialog;
		}

		// Page text per printed page: 1 "Fjord Trading", 2 "Sol y Sombra", 3 "Grand total".
		[Theory]
		[InlineData(null, "Fjord Trading|Sol y Sombra|Grand total", "")]
		[InlineData("2", "Sol y Sombra", "Fjord Trading|Grand total")]
		[InlineData("3, 1", "Fjord Trading|Grand total", "Sol y Sombra")]
		public void ToolbarPrintPrintsTheChosenPages(string range, string printed, string notPrinted)
		{
			using var open = OpenReport1();
			int mark = ScreenOutput.Mark();
			PrintThroughDialog(open, range);
			string[] expected = printed.Split('|');
			// Waiting for the last expected page and then 300 ms more gives stray extra pages time
			// to print, so the count check below would catch them.
			ScreenOutput.WaitFor(expected[^1], mark);
			Thread.Sleep(300);
			// With range "3, 1" the expected order is page 1 then page 3, so pages print in
			// ascending order, not in the order typed.
			string[] lines = ScreenOutput.Since(mark).Split('\n').Where(l => l.StartsWith("[printer] page ")).ToArray();
			Assert.Equal(expected.Length, lines.Length);
			for (int i = 0; i < expected.Length; i++) Assert.Contains(expected[i], lines[i]);
			foreach (string text in notPrinted.Split('|', StringSplitOptions.RemoveEmptyEntries)) Assert.DoesNotContain(lines, l => l.Contains(text));
		}

		[Fact]
		public void ABadPageRangeKeepsThePrintDialogOpenAndPrintsNothing()
		{
			using var open = OpenReport1();
			int mark = ScreenOutput.Mark();
			PrintDialog dialog = PrintThroughDialog(open, "3-1");
			ScreenOutput.WaitFor("The page range is not valid", mark);
			Assert.True(dialog.isShowing());
			// Nothing with the printer prefix may appear since the mark, neither before nor after
			// the refusal.
			Assert.DoesNotContain("[printer]", ScreenOutput.Since(mark));
		}

		// Chooses the format in the export dialog's list as a person would, types the file name and presses OK.
		private static ExportDialog ExportThroughDialog(OpenViewer open, string formatName, string file, string option = null)
		{
			open.Click(14);
			var dialog = OpenViewer.WaitForWindow<ExportDialog>();
			OpenViewer.OnEventThread(() =>
			{
				JList list = Named<JList>(dialog, "Vlst_ExportFormats");
				ListModel model = list.getModel();
				// Rows match by their shown text; if none matches, First throws inside the
				// event-thread job, and the file name and OK steps never run.
				int row = Enumerable.Range(0, model.getSize()).First(i => formatName.Equals(model.getElementAt(i)));
				list.setSelectedIndex(row);
				// The option names a button such as Vrb_DelimiterSemicolon, which per the third
				// data row swaps the commas around each row for semicolons.
				if (option != null) Named<AbstractButton>(dialog, option).doClick();
				Named<JTextField>(dialog, "Vtf_SaveAs").setText(file);
				OpenViewer.Find<JButton>(dialog, b => "OK".Equals(b.getText())).doClick();
			});
			return dialog;
		}

		[Theory]
		[InlineData("Text", "report.txt", null, "  Fjord Trading         12    4,800.00")]
		[InlineData("CSV (Comma Separated Values)", "report.csv", null, ",\"Sol y Sombra          15    6,020.00\",")]
		[InlineData("CSV (Comma Separated Values)", "report.csv", "Vrb_DelimiterSemicolon", ";\"Sol y Sombra          15    6,020.00\";")]
		public void ToolbarExportWritesTheReportRows(string formatName, string fileName, string option, string row)
		{
			using var open = OpenReport1();
			string file = Path.Combine(folder, fileName);
			ExportThroughDialog(open, formatName, file, option);
			// The file can exist before writing ends, so the wait also needs "Grand total", which
			// is the last page's text.
			Assert.True(ScreenOutput.Wait(() => File.Exists(file) && File.ReadAllText(file).Contains("Grand total")), $"{file} was not written");
			string text = File.ReadAllText(file);
			Assert.Contains(row, text);
			Assert.Contains("Tejo Imports", text);
		}

		// orders.rpt allows txt, csv, ps2 and html: the list offers the two that have a name, in its
		// own order, and the export runs.
		[Fact]
		public void ExportDialogListsTheFormatsTheReportAllows()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("orders.rpt")));
			string file = Path.Combine(folder, "orders.txt");
			var list = Named<JList>(ExportThroughDialog(open, "Text", file), "Vlst_ExportFormats");
			// Four formats are allowed but only two have a name, and they appear in the list's own
			// order, CSV before Text.
			Assert.Equal(new object[] { "CSV (Comma Separated Values)", "Text" }, Enumerable.Range(0, list.getModel().getSize()).Select(i => list.getModel().getElementAt(i)));
			Assert.True(ScreenOutput.Wait(() => File.Exists(file) && File.ReadAllText(file).Contains("Tejo Imports")), $"{file} was not written");
		}

		[Fact]
		public void ToolbarExportToHtmlWritesTheMainFileAndItsParts()
		{
			using var open = OpenReport1();
			ExportThroughDialog(open, "HTML", Path.Combine(folder, "sales.htm"));
			// The main file takes the server's name with the chosen extension; the parts go into a folder named after it.
			string css = Path.Combine(folder, "report1", "report.css");
			// If the style sheet never appears, the message lists everything written under the
			// folder instead.
			Assert.True(ScreenOutput.Wait(() => File.Exists(css)), "no style sheet part: " + string.Join(", ", Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories)));
			Assert.Contains("<h1>Sales by Region</h1>", File.ReadAllText(Path.Combine(folder, "report1.htm")));
		}

		[Fact]
		public void ExportToAFormatTheServerRefusesShowsTheServersMessage()
		{
			using var open = OpenReport1();
			int mark = ScreenOutput.Mark();
			ExportThroughDialog(open, "Adobe PDF", Path.Combine(folder, "report.pdf"));
			// The error dialog must open before the server's refusal text is looked for in the
			// output.
			OpenViewer.WaitForWindow<JErrorDialog>();
			ScreenOutput.WaitFor("export format 'pdf' is not supported", mark);
		}
	}
}
