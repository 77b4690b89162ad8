using com.solrivik.viewer;
using javax.swing;
using Xunit;

namespace ViewerTests
{
	// Parameter prompts of prompts.rpt, entered through the prompt dialog's own editors.
	[Collection("server")]
	public class PromptTests
	{
		private readonly ReportServerFixture server;

		public PromptTests(ReportServerFixture server) => this.server = server;

		// Opens prompts.rpt and waits for the prompt dialog it asks for.
		private OpenViewer Open(out JDialog dialog)
		{
			var open = new OpenViewer(new URLRenderData(server.Url("prompts.rpt")));
			dialog = OpenViewer.WaitForWindow<JDialog>(d => OpenViewer.Find<SwingPromptDialog>(d, p => true) != null);
			return open;
		}

		// Selects the prompt's row in the dialog's tree, types each entry into the editor's next
		// editable field (or picks it in a read-only choice list), then presses the editor's Add
		// button if it has one.
		private static void Enter(JDialog dialog, int row, string[] entries)
		{
			var tree = OpenViewer.Find<JTree>(dialog, t => true);
			OpenViewer.OnEventThread(() => tree.setSelectionRow(row));
			OpenViewer.OnEventThread(() =>
			{
				var fields = new List<JTextField>();
				OpenViewer.Find<JTextField>(dialog, f => { if ("promptDialog.inputBox".Equals(f.getName()) && f.isShowing() && f.isEditable()) fields.Add(f); return false; });
				for (int i = 0; i < fields.Count; i++) fields[i].setText(entries[i]);
				if (fields.Count == 0)
				{
					var choices = OpenViewer.Find<JComboBox>(dialog, c => c.isShowing());
					for (int i = 0; i < choices.getItemCount(); i++)
						if (choices.getItemAt(i).ToString() == entries[0]) choices.setSelectedIndex(i);
				}
				OpenViewer.Find<JButton>(dialog, b => "promptDialog.addValue".Equals(b.getName()))?.doClick();
			});
		}

		private static void Press(java.awt.Container window, string text) =>
			OpenViewer.OnEventThread(() => OpenViewer.Find<JButton>(window, b => b.getText() == text && b.isShowing()).doClick());

		[Theory]
		[InlineData(0, "Customer: 'Nordic Ltd'", "Nordic Ltd")]
		[InlineData(1, "Minimum amount: 250.5", "250.5")]
		[InlineData(2, "Start date: Date(2025,3,14)", "3/14/2025")]
		[InlineData(3, "Shipped only: false", "False")]
		[InlineData(4, "Order numbers: 5.0 to 50.0", "5", "50")]
		[InlineData(5, "Regions: ['West']", "West")]
		public void EnteredValueReachesPage1(int row, string shown, params string[] entries)
		{
			int mark = ScreenOutput.Mark();
			using var open = Open(out JDialog dialog);
			Enter(dialog, row, entries);
			Press(dialog, "OK");
			ScreenOutput.WaitFor(shown, mark);
		}

		// OK on an entry the prompt's own check refuses: its message is shown, the dialog stays
		// open and no page is fetched.
		[Theory]
		[InlineData(1, "Invalid value. Expected type: Number", "x12")]
		[InlineData(4, "Invalid range: Upper limit must be higher than lower limit.", "", "5")]
		public void RefusedEntryIsShownAndNothingSent(int row, string shown, params string[] entries)
		{
			int mark = ScreenOutput.Mark();
			using var open = Open(out JDialog dialog);
			Enter(dialog, row, entries);
			Press(dialog, "OK");
			ScreenOutput.WaitFor(shown, mark);
			Press(OpenViewer.WaitForWindow<JDialog>(d => d.getTitle() == "Invalid value"), "OK");
			Assert.False(ScreenOutput.Wait(() => ScreenOutput.Since(mark).Contains("Orders by Prompt"), 1));
			Assert.True(dialog.isShowing());
			Press(dialog, "Cancel");
		}

		// A date range whose default leaves both bounds out: its editor is built, and OK sends the
		// default as the range of the days it holds.
		[Fact]
		public void DateRangeDefaultWithExcludedBoundsIsSent()
		{
			int mark = ScreenOutput.Mark();
			using var open = Open(out JDialog dialog);
			OpenViewer.OnEventThread(() => OpenViewer.Find<JTree>(dialog, t => true).setSelectionRow(6));
			Press(dialog, "OK");
			ScreenOutput.WaitFor("Period: Date(2024,1,5) to Date(2024,1,20)", mark);
		}

		// A range that a host program builds from two times of day keeps its bounds as times.
		[Fact]
		public void ARangeOfTimesKeepsItsBoundsAsTimes()
		{
			var range = new RangePromptValue(new com.solrivik.viewer.Range(new java.sql.Time(9, 30, 0), new java.sql.Time(17, 0, 0), false, false), 10);
			Assert.Equal("Time(9,30,0) _to_ Time(17,0,0)", range.GetStringRepresentation());
		}

		// Refresh with promptonrefresh=true asks again; the value entered then reaches
		// the page, and the dialog does not come back.
		[Fact]
		public void RefreshAsksAgainAndNewValueReachesPage()
		{
			int mark = ScreenOutput.Mark();
			using var open = new OpenViewer(new URLRenderData(server.Url("prompts.rpt") + "&promptonrefresh=true"));
			JDialog dialog = OpenViewer.WaitForWindow<JDialog>(d => OpenViewer.Find<SwingPromptDialog>(d, p => true) != null);
			Enter(dialog, 0, new[] { "Nordic Ltd" });
			Press(dialog, "OK");
			ScreenOutput.WaitFor("Customer: 'Nordic Ltd'", mark);
			open.Click(ActionPool.REFRESH);
			dialog = OpenViewer.WaitForWindow<JDialog>(d => OpenViewer.Find<SwingPromptDialog>(d, p => true) != null);
			Enter(dialog, 0, new[] { "Baltic AB" });
			Press(dialog, "OK");
			ScreenOutput.WaitFor("Customer: 'Baltic AB'", mark);
			Assert.False(ScreenOutput.Wait(() => dialog.isShowing(), 1));
		}

		// Cancel closes the dialog and leaves the report unopened: no page is fetched.
		[Fact]
		public void CancelLeavesReportUnopened()
		{
			int mark = ScreenOutput.Mark();
			using var open = Open(out JDialog dialog);
			Press(dialog, "Cancel");
			Assert.False(ScreenOutput.Wait(() => ScreenOutput.Since(mark).Contains("Orders by Prompt"), 1));
			Assert.False(dialog.isShowing());
		}
	}
}
