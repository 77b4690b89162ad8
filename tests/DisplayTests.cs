/*
 * Tests of the viewer's page display: each test opens a report through OpenReport, drives toolbar
 * actions, the page field, the zoom box, the tool menu or synthetic mouse events on the event
 * thread, then checks the effect. Checks read the view's properties, the clipboard, or the frame's
 * text picture that ScreenOutput records. Shows and LastPicture look only at the most recent
 * complete picture, so a check passes once the latest rendering has caught up. ScreenOutput.Mark
 * taken before an action limits WaitFor to output written after that action.
 */
using com.solrivik.viewer;
using java.awt;
using java.awt.@event;
using javax.swing;
using Xunit;

namespace ViewerTests
{
	// DocumentView and the page display chain, on the report server stand-in.
	[Collection("server")]
	public class DisplayTests
	{
		/// <summary>
		/// The fixture comes from the "server" collection, so every test class in that collection
		/// shares it and server.Url builds the report addresses.
		/// </summary>
		private readonly ReportServerFixture server;

		public DisplayTests(ReportServerFixture server) => this.server = server;

		[Fact]
		public void ProgramShowsPage1OfReport1()
		{
			// The mark is taken before the viewer opens, so WaitFor cannot match output left by an
			// earlier test.
			int mark = ScreenOutput.Mark();
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			string screen = ScreenOutput.WaitFor("Fjord Trading", mark);
			Assert.Contains("Sales by Region", screen);
			// "Sol y Sombra" is on page 2, as the navigation test shows, so its absence proves
			// only page 1 is displayed.
			Assert.DoesNotContain("Sol y Sombra", screen);
		}

		[Fact]
		public void ToolbarAndPageFieldReachTheRightPage()
		{
			using var open = OpenReport1();
			// report1 has three pages: page 1 shows "Fjord Trading", page 2 "Sol y Sombra", page 3
			// "Grand total".
			open.Click(ActionPool.LAST_PAGE);
			Shows("Grand total", "Sol y Sombra");
			Assert.False(Enabled(open, ActionPool.NEXT_PAGE) || Enabled(open, ActionPool.LAST_PAGE), "next/last enabled on the last page");
			open.Click(ActionPool.PREV_PAGE);
			Shows("Sol y Sombra", "Grand total");
			open.Click(ActionPool.FIRST_PAGE);
			Shows("Fjord Trading", "Sol y Sombra");
			Assert.False(Enabled(open, ActionPool.FIRST_PAGE) || Enabled(open, ActionPool.PREV_PAGE), "first/prev enabled on page 1");
			open.Click(ActionPool.NEXT_PAGE);
			Shows("Sol y Sombra", "Fjord Trading");
			var field = OpenViewer.Find<JTextField>(open.Frame, f => f.getName() == "Vtf_currentPage");
			// postActionEvent fires the field's action as Enter would, so the typed number goes
			// through the same check as a person's input.
			OpenViewer.OnEventThread(() => { field.setText("3"); field.postActionEvent(); });
			Shows("Grand total", "Sol y Sombra");
		}

		[Fact]
		public void ToolbarAndZoomBoxChangeTheZoomAndRenderAgain()
		{
			using var open = OpenReport1();
			var page = OpenViewer.Find<JComponent>(open.Frame, c => c.getName() == "Vpnl_SwingPageView");
			// The page width less 3 is the part that scales: Zoomed expects it to equal width
			// times the factor within 1 px. For a width of 600, 150% needs 899 to 901.
			int width = page.getWidth() - 3;
			open.Click(ActionPool.ZOOM_IN);
			Zoomed(open, page, width, 1.5f, "150%");
			open.Click(ActionPool.ZOOM_OUT);
			// From 150%, two zoom-out steps land on 75%, as the next check asserts.
			open.Click(ActionPool.ZOOM_OUT);
			Zoomed(open, page, width, 0.75f, "75%");
			var box = OpenViewer.Find<com.solrivik.viewer.widgets.ZoomComboBox>(open.Frame, b => b.isShowing());
			// Index 1 of the zoom box is asserted to give 200%.
			OpenViewer.OnEventThread(() => box.setSelectedIndex(1));
			Zoomed(open, page, width, 2f, "200%");
		}

		// The view modes lay the pages out in columns and rows: the scroll range shows it.
		[Theory]
		[InlineData(ActionPool.VIEW_SINGLE_PAGE, 1, 1, 1)]
		[InlineData(ActionPool.VIEW_SINGLE_CONTINUOUS, 4, 1, 3)]
		[InlineData(ActionPool.VIEW_DOUBLE_PAGE, 2, 2, 1)]
		[InlineData(ActionPool.VIEW_DOUBLE_CONTINUOUS, 8, 2, 2)]
		public void ToolbarSwitchesTheViewMode(int action, int mode, int columns, int rows)
		{
			using var open = OpenReport1();
			// A different mode is chosen first, so the action under test really changes the mode.
			// That is single continuous before double page, and double page before the others.
			open.Click(action == ActionPool.VIEW_DOUBLE_PAGE ? ActionPool.VIEW_SINGLE_CONTINUOUS : ActionPool.VIEW_DOUBLE_PAGE);
			open.Click(action);
			var page = OpenViewer.Find<JComponent>(open.Frame, c => c.getName() == "Vpnl_SwingPageView");
			var view = PageArea(open).getViewport().getView();
			string laidOut = "";
			// Columns and rows are estimated by dividing the scrolled view's size by one page plus
			// a 10 px gap and rounding. Three pages in single continuous mode give a height near
			// 3×(page+10), so "1x3".
			bool ok = ScreenOutput.Wait(() => (laidOut = $"{Math.Round(view.getWidth() / (page.getWidth() + 10.0))}x{Math.Round(view.getHeight() / (page.getHeight() + 10.0))}") == $"{columns}x{rows}", 5);
			Assert.True(ok && open.View.ViewMode == mode, $"view mode {open.View.ViewMode}, pages laid out {laidOut}");
		}

		[Theory]
		[InlineData(ActionPool.HAND_TOOL, 1, Cursor.HAND_CURSOR)]
		[InlineData(ActionPool.TEXT_SELECT, 2, Cursor.TEXT_CURSOR)]
		[InlineData(ActionPool.IMAGE_SELECT, 3, Cursor.CROSSHAIR_CURSOR)]
		public void ToolbarSwitchesTheMouseMode(int action, int mode, int cursor)
		{
			using var open = OpenReport1();
			// As with view modes, a different tool is picked first so the tested choice is a real
			// change.
			ChooseTool(open, action == ActionPool.TEXT_SELECT ? ActionPool.IMAGE_SELECT : ActionPool.TEXT_SELECT);
			ChooseTool(open, action);
			Assert.Equal(mode, open.View.MouseActionMode);
			Assert.Equal(cursor, ((JComponent)PageArea(open).getViewport().getView()).getCursor().getType());
		}

		// A drag along the row of "Fjord Trading" (page at 10,10 in the page area; the server's body rows are
		// 300 twips = 20 px apart from 1260 twips = 84 px down, so the fourth row spans y 155..175).
		[Fact]
		public void SelectedTextIsCopiedThroughThePopupMenu()
		{
			using var open = OpenReport1();
			var empty = new java.awt.datatransfer.StringSelection("");
			// The clipboard is emptied first, so text left by an earlier copy cannot satisfy the
			// final assertion.
			Toolkit.getDefaultToolkit().getSystemClipboard().setContents(empty, empty);
			ChooseTool(open, ActionPool.TEXT_SELECT);
			var pane = (JComponent)PageArea(open).getViewport().getView();
			// y 165 lies inside the fourth body row, 155..175, and the drag runs across it from x
			// 5 to 600.
			Drag(pane, 5, 165, 600, 165);
			// A right press flagged as a popup trigger opens the context menu over the selection.
			OpenViewer.OnEventThread(() => Mouse(pane, MouseEvent.MOUSE_PRESSED, 300, 165, MouseEvent.BUTTON3, true));
			// The item is matched by its localized text, so the test does not depend on the
			// language in use.
			Func<JMenuItem, bool> copy = i => i.getText() == com.solrivik.viewer.i18n.Localizer.GetString("popup.copy");
			var popup = OpenViewer.WaitForWindow<Window>(x => OpenViewer.Find(x, copy) != null);
			OpenViewer.OnEventThread(() => OpenViewer.Find(popup, copy).doClick());
			var clip = Toolkit.getDefaultToolkit().getSystemClipboard().getContents(null);
			Assert.Equal("Fjord Trading         12    4,800.00", clip.getTransferData(java.awt.datatransfer.DataFlavor.stringFlavor));
		}

		// The snapshot tool copies the dragged rectangle, less its 1-pixel edges, as an image when the mouse is let go.
		[Fact]
		public void SnapshotIsCopiedAsAnImage()
		{
			using var open = OpenReport1();
			int mark = ScreenOutput.Mark();
			ChooseTool(open, ActionPool.IMAGE_SELECT);
			Drag((JComponent)PageArea(open).getViewport().getView(), 50, 50, 150, 100);
			var clip = Toolkit.getDefaultToolkit().getSystemClipboard().getContents(null);
			var image = (Image)clip.getTransferData(java.awt.datatransfer.DataFlavor.imageFlavor);
			// The drag spans 100×50 px; less a 1 px edge on each side that leaves 98×48.
			Assert.Equal((98, 48), (image.getWidth(null), image.getHeight(null)));
			ScreenOutput.WaitFor(com.solrivik.viewer.i18n.Localizer.GetString("snapshot.successful"), mark);
		}

		// Enter in the page field goes only to a page of the report; anything else puts the shown page back.
		[Theory]
		[InlineData("4")]
		[InlineData("two")]
		public void PageFieldRefusesWhatIsNoPage(string typed)
		{
			using var open = OpenReport1();
			var field = OpenViewer.Find<JTextField>(open.Frame, f => f.getName() == "Vtf_currentPage");
			OpenViewer.OnEventThread(() => { field.setText(typed); field.postActionEvent(); });
			// "4" is past the three pages and "two" is no number; in both cases the field reverts
			// to "1" and the view stays on page 1.
			Assert.Equal("1", field.getText());
			Assert.Equal(1, open.View.GetCurrentPage());
		}

		[Fact]
		public void RefreshFetchesThePageAgain()
		{
			// The test edits a copy, so report1.rpt, which the other tests read, stays unchanged.
			string file = Path.Combine(AppContext.BaseDirectory, "refresh.rpt");
			File.Copy(Path.Combine(AppContext.BaseDirectory, "report1.rpt"), file, true);
			try
			{
				using var open = OpenReport(server.Url("refresh.rpt"));
				// The file changes only after the first page is shown, so only a fresh fetch can
				// show the new name.
				File.WriteAllText(file, File.ReadAllText(file).Replace("Fjord Trading", "Fjord Handel"));
				open.Click(ActionPool.REFRESH);
				Shows("Fjord Handel", "Fjord Trading");
			}
			finally
			{
				File.Delete(file);
			}
		}

		private static bool Enabled(OpenViewer open, int action) => open.Viewer.GetActionPool().GetViewerAction(action).isEnabled();

		private OpenViewer OpenReport1() => OpenReport(server.Url("report1.rpt"));

		private static OpenViewer OpenReport(string url)
		{
			int mark = ScreenOutput.Mark();
			var open = new OpenViewer(new URLRenderData(url));
			ScreenOutput.WaitFor("Fjord Trading", mark);
			// The result is ignored: this only gives the toolbar time to enable its page actions
			// before tests press them.
			ScreenOutput.Wait(() => Enabled(open, ActionPool.LAST_PAGE), 10);
			return open;
		}

		// Waits until the frame's latest picture shows one text and not another.
		private static void Shows(string text, string notText)
		{
			string last = "";
			// A null notText checks presence alone, as Zoomed uses it; the last picture is kept
			// for the failure message.
			bool ok = ScreenOutput.Wait(() => (last = LastPicture()).Contains(text) && (notText == null || !last.Contains(notText)), 10);
			Assert.True(ok, $"the screen shows no \"{text}\" (or still \"{notText}\"):\n{last}");
		}

		private static string LastPicture()
		{
			string all = ScreenOutput.Since(0);
			// A picture starts at "+-- JFrame" and ends at the next "\n+--\n". If the last picture
			// is not yet complete, "" is returned, so Shows keeps waiting.
			int start = all.LastIndexOf("+-- JFrame");
			int end = start < 0 ? -1 : all.IndexOf("\n+--\n", start);
			return end < 0 ? "" : all.Substring(start, end - start);
		}

		// The zoom factor and the zoom box follow, and the page is laid out and painted at the new size.
		private static void Zoomed(OpenViewer open, JComponent page, int width, float factor, string boxText)
		{
			// Both the factor and the laid-out width must match; the 1 px slack covers rounding of
			// the scaled width.
			bool ok = ScreenOutput.Wait(() => open.View.ZoomFactor == factor && Math.Abs(page.getWidth() - 3 - width * factor) <= 1, 5);
			Assert.True(ok, $"zoom {open.View.ZoomFactor}, page width {page.getWidth()}");
			Shows(boxText, null);
			Shows("Fjord Trading", null);
		}

		private static JScrollPane PageArea(OpenViewer open) => OpenViewer.Find<JScrollPane>(open.Frame, s => s.getName() == "Vpnl_DocumentView");

		// The mouse tools sit in a drop-down group: open its menu, then click the tool's item.
		private static void ChooseTool(OpenViewer open, int action)
		{
			var tools = open.Viewer.GetActionPool();
			// The tool group is found as the ActionButtonGroup holding a button for action 0, 1 or
			// 2. Its drop-down button opens the menu listing every tool.
			var group = OpenViewer.Find<com.solrivik.viewer.widgets.ActionButtonGroup>(open.Frame,
				g => OpenViewer.Find<JButton>(g, b => b.getAction() == tools.GetViewerAction(0) || b.getAction() == tools.GetViewerAction(1) || b.getAction() == tools.GetViewerAction(2)) != null);
			var expand = OpenViewer.Find<com.solrivik.viewer.widgets.DropDownButton>(group, b => true);
			OpenViewer.OnEventThread(() => expand.doClick());
			var menu = OpenViewer.WaitForWindow<Window>(w => OpenViewer.Find<JMenuItem>(w, i => i.getAction() == tools.GetViewerAction(action)) != null);
			OpenViewer.OnEventThread(() => OpenViewer.Find<JMenuItem>(menu, i => i.getAction() == tools.GetViewerAction(action)).doClick());
		}

		/// <summary>
		/// The drag is one press, one drag straight to the end point and one release, all in a
		/// single event-thread call, so nothing runs between them.
		/// </summary>
		private static void Drag(JComponent pane, int x1, int y1, int x2, int y2) => OpenViewer.OnEventThread(() =>
		{
			Mouse(pane, MouseEvent.MOUSE_PRESSED, x1, y1, MouseEvent.BUTTON1, false);
			Mouse(pane, MouseEvent.MOUSE_DRAGGED, x2, y2, MouseEvent.BUTTON1, false);
			Mouse(pane, MouseEvent.MOUSE_RELEASED, x2, y2, MouseEvent.BUTTON1, false);
		});

		/// <summary>
		/// The modifier mask follows the button, BUTTON1 or BUTTON3, and popup marks the event as a
		/// popup trigger for the context menu.
		/// </summary>
		private static void Mouse(JComponent c, int id, int x, int y, int button, bool popup) =>
			c.dispatchEvent(new MouseEvent(c, id, 0L, button == MouseEvent.BUTTON1 ? InputEvent.BUTTON1_DOWN_MASK : InputEvent.BUTTON3_DOWN_MASK, x, y, 1, popup, button));
	}
}
