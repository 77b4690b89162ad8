using com.solrivik.viewer;
using java.awt;
using java.awt.@event;
using javax.swing;
using Xunit;

namespace ViewerTests
{
	// The viewer's own frame parts (toolbar, version dialog, error dialog, report tabs).
	[Collection("server")]
	public class FrameTests
	{
		private readonly ReportServerFixture server;

		public FrameTests(ReportServerFixture server) => this.server = server;

		// Every action the toolbar offers, with the text a person sees for it: a button's text or else its tooltip, and
		// the items of the drop-down groups' menus.
		private static Dictionary<javax.swing.Action, string> ToolbarActions(OpenViewer open)
		{
			var found = new Dictionary<javax.swing.Action, string>();
			void Collect(Container root) => OpenViewer.Find<AbstractButton>(root, b =>
			{
				if (b.getAction() != null) found[b.getAction()] = string.IsNullOrEmpty(b.getText()) ? b.getToolTipText() : b.getText();
				return false;
			});
			var toolbar = OpenViewer.Find<SwingToolBar>(open.Frame, t => true);
			Collect(toolbar);
			var expanders = new List<AbstractButton>();
			OpenViewer.Find<AbstractButton>(toolbar, b => { if (b.getName() == "Vbtn_Selection") expanders.Add(b); return false; });
			foreach (var expander in expanders)
			{
				OpenViewer.OnEventThread(() => expander.doClick());
				var popup = OpenViewer.WaitForWindow<JWindow>(w => OpenViewer.Find<JPopupMenu>(w, p => true) != null);
				Collect(popup);
				OpenViewer.OnEventThread(() => OpenViewer.Find<JPopupMenu>(popup, p => true).setVisible(false));
			}
			return found;
		}

		[Fact]
		public void ToolbarHoldsAll20ActionsWithTheirTexts()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			var actions = ToolbarActions(open);
			// Buttons show their tooltip (name and shortcut); the drop-down groups' menu items (0-2, 14, 18, 19) their name.
			var expected = new[] { "Hand Tool", "Select Text", "Select Image", "First Page", "Previous Page", "Next Page", "Last Page",
				"Zoom In (Ctrl+Plus)", "Zoom Out (Ctrl+Minus)", "Single Page", "Single Page Continuous", "Facing Pages",
				"Facing Pages Continuous", "Print (Ctrl+P)", "Export", "Search (Ctrl+F)", "Refresh (F5)", "About (Ctrl+F1)",
				"Open Report Archive", "Save Report Archive" };
			for (int i = 0; i < 20; i++)
			{
				javax.swing.Action a = open.Viewer.GetActionPool().GetViewerAction(i);
				Assert.True(actions.ContainsKey(a), $"action {i} ({a.getValue("Name")}) is not on the toolbar");
				Assert.Equal(expected[i], actions[a]);
			}
		}

		// Choosing an item of a drop-down group's menu runs its action and puts it on the group's button.
		[Fact]
		public void DropDownMenuChoiceRunsAndShowsTheAction()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			javax.swing.Action textSelect = open.Viewer.GetActionPool().GetViewerAction(ActionPool.TEXT_SELECT);
			Assert.True(ScreenOutput.Wait(() => textSelect.isEnabled()), "text select stayed disabled");
			javax.swing.Action hand = open.Viewer.GetActionPool().GetViewerAction(ActionPool.HAND_TOOL);
			var group = OpenViewer.Find<com.solrivik.viewer.widgets.ActionButtonGroup>(open.Frame, g => OpenViewer.Find<AbstractButton>(g, b => b.getAction() == hand) != null);
			var expander = OpenViewer.Find<AbstractButton>(group, b => b.getName() == "Vbtn_Selection");
			OpenViewer.OnEventThread(() => expander.doClick());
			var popup = OpenViewer.WaitForWindow<JWindow>(w => OpenViewer.Find<JPopupMenu>(w, p => true) != null);
			var item = OpenViewer.Find<JMenuItem>(popup, m => m.getAction() == textSelect);
			OpenViewer.OnEventThread(() => item.doClick());
			Assert.Equal(2, open.View.MouseActionMode);
			Assert.NotNull(OpenViewer.Find<AbstractButton>(group, b => b != expander && b.getAction() == textSelect));
			Assert.False(popup.isShowing());
		}

		[Fact]
		public void InfoShowsTheVersionDialog()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			open.Click(ActionPool.INFO);
			var dialog = OpenViewer.WaitForWindow<VersionDialog>();
			Assert.NotNull(OpenViewer.Find<JLabel>(dialog, l => l.getText() == SwingReportViewer.GetVersion()));
			var ok = OpenViewer.Find<JButton>(dialog, b => b.getText() == "OK");
			OpenViewer.OnEventThread(() => ok.doClick());
			Assert.True(ScreenOutput.Wait(() => !dialog.isShowing()), "the version dialog stayed open");
		}

		[Fact]
		public void ServerErrorShowsTheErrorDialogWithTheServersMessage()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("missing.rpt")));
			var dialog = OpenViewer.WaitForWindow<JErrorDialog>();
			Assert.NotNull(OpenViewer.Find<javax.swing.text.JTextComponent>(dialog, t => t.getText().Contains("missing.rpt' was not found on the server")));
		}

		// Escape closes the version dialog and the error dialog (pressed while their OK button has the focus).
		[Theory]
		[InlineData("report1.rpt", typeof(VersionDialog))]
		[InlineData("missing.rpt", typeof(JErrorDialog))]
		public void EscapeClosesTheDialog(string report, System.Type dialogType)
		{
			using var open = new OpenViewer(new URLRenderData(server.Url(report)));
			if (dialogType == typeof(VersionDialog)) open.Click(ActionPool.INFO);
			var dialog = OpenViewer.WaitForWindow<JDialog>(d => dialogType.IsInstanceOfType(d));
			var ok = OpenViewer.Find<JButton>(dialog, b => b.getText() == "OK");
			OpenViewer.OnEventThread(() => ok.dispatchEvent(new KeyEvent(ok, KeyEvent.KEY_PRESSED, 0, 0, KeyEvent.VK_ESCAPE, KeyEvent.CHAR_UNDEFINED)));
			Assert.True(ScreenOutput.Wait(() => !dialog.isShowing(), 5), "Escape left the dialog open");
		}

		// A second tab: report1.rpt again with another property, so the viewer doesn't reuse the first tab.
		private (ReportView first, ReportView added, ReportTabbedPane tabs) OpenSecondTab(OpenViewer open)
		{
			var second = new URLRenderData(server.Url("report1.rpt"));
			second.SetReportProperty("tab", "2");
			ReportView first = open.View, added = null;
			OpenViewer.OnEventThread(() => added = open.Viewer.AddNewReportView(second));
			var tabs = OpenViewer.Find<ReportTabbedPane>(open.Frame, t => true);
			// The tabs take their final width once both reports have told their titles.
			Assert.True(ScreenOutput.Wait(() => tabs.getTabCount() == 2 && tabs.getTitleAt(0) != "" && tabs.getTitleAt(1) != ""), "the tabs got no titles");
			return (first, added, tabs);
		}

		// Presses a mouse button at one point of a tab and releases it dx pixels to the left.
		private static void PressAndRelease(ReportTabbedPane tabs, int x, int y, int dx, int button)
		{
			OpenViewer.OnEventThread(() => tabs.dispatchEvent(new MouseEvent(tabs, MouseEvent.MOUSE_PRESSED, 0, 0, x, y, 1, false, button)));
			OpenViewer.OnEventThread(() => tabs.dispatchEvent(new MouseEvent(tabs, MouseEvent.MOUSE_RELEASED, 0, 0, x - dx, y, 1, false, button)));
		}

		[Fact]
		public void ReportsOpenAsTabsThatSwitchAndClose()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			var (first, added, tabs) = OpenSecondTab(open);
			Assert.Equal(2, tabs.getTabCount());
			Assert.Same(added, open.View);
			// Clicked on their titles, the tabs switch the viewer's report.
			Rectangle tab = tabs.getBoundsAt(0);
			PressAndRelease(tabs, tab.x + 10, tab.y + tab.height / 2, 0, MouseEvent.BUTTON1);
			Assert.Same(first, open.View);
			tab = tabs.getBoundsAt(1);
			PressAndRelease(tabs, tab.x + 10, tab.y + tab.height / 2, 0, MouseEvent.BUTTON1);
			Assert.Same(added, open.View);
			// The second tab's close glyph follows its title, at the tab's right end.
			PressAndRelease(tabs, tab.x + tab.width - 12, tab.y + tab.height / 2, 0, MouseEvent.BUTTON1);
			Assert.Equal(1, tabs.getTabCount());
			Assert.Same(first, open.View);
			Assert.Null(added.GetComponent().getParent());
		}

		// Reports opened again after every report was closed still switch when their tabs are clicked.
		[Fact]
		public void TabsOpenedAfterClosingAllReportsSwitchTheReport()
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			OpenViewer.OnEventThread(() =>
			{
				open.Viewer.CloseAllReportViews();
				open.Viewer.AddNewReportView(new URLRenderData(server.Url("report1.rpt")));
			});
			var (first, added, tabs) = OpenSecondTab(open);
			Rectangle tab = tabs.getBoundsAt(0);
			PressAndRelease(tabs, tab.x + 10, tab.y + tab.height / 2, 0, MouseEvent.BUTTON1);
			Assert.Same(first, open.View);
		}

		// A drag off the glyph doesn't close; a middle click closes a tab that has a glyph, anywhere on it; the first tab has none.
		[Theory]
		[InlineData(1, 12, 8, 1, 2)]
		[InlineData(1, 30, 0, 2, 1)]
		[InlineData(0, 12, 0, 2, 2)]
		public void TabCloseRules(int index, int fromRight, int dx, int button, int tabsLeft)
		{
			using var open = new OpenViewer(new URLRenderData(server.Url("report1.rpt")));
			var (_, _, tabs) = OpenSecondTab(open);
			Rectangle tab = tabs.getBoundsAt(index);
			PressAndRelease(tabs, tab.x + tab.width - fromRight, tab.y + tab.height / 2, dx, button);
			Assert.Equal(tabsLeft, tabs.getTabCount());
		}
	}
}
