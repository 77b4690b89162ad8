using com.solrivik.viewer;
using javax.swing;
using Xunit;

namespace ViewerTests
{
	// Report archives, text search, group tree and hyperlinks, on the report server stand-in.
	[Collection("server")]
	public class ArchiveSearchTreeTests
	{
		private readonly ReportServerFixture server;

		public ArchiveSearchTreeTests(ReportServerFixture server) => this.server = server;

		private OpenViewer OpenReport1(URLRenderData data = null)
		{
			int mark = ScreenOutput.Mark();
			var open = new OpenViewer(data ?? new URLRenderData(server.Url("report1.rpt")));
			ScreenOutput.WaitFor("Fjord Trading", mark);
			return open;
		}

		// Archive load (18) and save (19) sit in the toolbar's output menu: open it and choose the item.
		private static void ChooseOutputMenuItem(OpenViewer open, int id)
		{
			ActionPool pool = open.Viewer.GetActionPool();
			javax.swing.Action action = pool.GetViewerAction(id);
			Assert.True(ScreenOutput.Wait(() => action.isEnabled()), $"action {id} stays disabled");
			var group = OpenViewer.Find<com.solrivik.viewer.widgets.ActionButtonGroup>(open.Frame,
				g => OpenViewer.Find<AbstractButton>(g, b => new[] { 14, 18, 19 }.Any(i => b.getAction() == pool.GetViewerAction(i))) != null);
			var expand = OpenViewer.Find<JButton>(group, b => "Vbtn_Selection".Equals(b.getName()));
			OpenViewer.OnEventThread(() => expand.doClick());
			var menu = OpenViewer.WaitForWindow<JWindow>(w => OpenViewer.Find<JMenuItem>(w, m => m.getAction() == action) != null);
			var item = OpenViewer.Find<JMenuItem>(menu, m => m.getAction() == action);
			OpenViewer.OnEventThread(() => item.doClick());
		}

		// Plays a person's part in the file chooser the action opened: names the file and approves.
		private static void Choose(string path, string filter = null)
		{
			var dialog = OpenViewer.WaitForWindow<JDialog>(d => OpenViewer.Find<JFileChooser>(d, c => true) != null);
			var chooser = OpenViewer.Find<JFileChooser>(dialog, c => true);
			OpenViewer.OnEventThread(() =>
			{
				if (filter != null) chooser.setFileFilter(chooser.getChoosableFileFilters().First(f => f.getDescription().Contains(filter)));
				chooser.setSelectedFile(new java.io.File(path));
				chooser.approveSelection();
			});
		}

		[Fact]
		public void SavedArchiveLoadsBackIntoANewTabWithTheSamePages()
		{
			using var open = OpenReport1();
			string path = Path.Combine(Path.GetTempPath(), $"t11-{Guid.NewGuid():N}.jra");
			ChooseOutputMenuItem(open, 19);
			Choose(path);
			// The zip's directory is written last, so the archive opens only once the save is done.
			Assert.True(ScreenOutput.Wait(() =>
			{
				try { using var zip = System.IO.Compression.ZipFile.OpenRead(path); return true; }
				catch (Exception e) when (e is IOException || e is InvalidDataException) { return false; }
			}), "no archive was written");
			int mark = ScreenOutput.Mark();
			ChooseOutputMenuItem(open, 18);
			Choose(path);
			Assert.True(ScreenOutput.Wait(() => open.Viewer.GetReportViewCount() == 2), "the archive opened no tab");
			RenderData archive = open.Viewer.GetReportView(1).GetReportData();
			var live = new URLRenderData(server.Url("report1.rpt"));
			Assert.Equal(3, archive.GetPageCount());
			for (int page = 1; page <= 3; page++) Assert.Equal(live.GetPageData(page), archive.GetPageData(page));
			ScreenOutput.WaitFor("Fjord Trading", mark);
			File.Delete(path);
		}

		[Fact]
		public void ArchiveMainShowsTheArchiveFileInItsOwnFrame()
		{
			string path = Path.Combine(Path.GetTempPath(), $"t11-{Guid.NewGuid():N}.jra");
			var output = new java.io.FileOutputStream(path);
			com.solrivik.viewer.archive.ArchiveFactory.Store(output, new URLRenderData(server.Url("report1.rpt")));
			output.close();
			int mark = ScreenOutput.Mark();
			try
			{
				ArchiveMain.Main(new[] { path });
				string screen = ScreenOutput.WaitFor("Fjord Trading", mark);
				Assert.Contains(" Report Viewer\" (", screen);
			}
			finally
			{
				OpenViewer.OnEventThread(() => { foreach (java.awt.Window w in java.awt.Window.getWindows()) w.dispose(); });
				File.Delete(path);
			}
		}

		// Opens the search tab (toolbar 15), types the phrase, sets the options and clicks Search;
		// returns the result list, unless told not to, once the status bar says the search finished.
		private static JList Search(OpenViewer open, string phrase, int options = 0, bool finish = true)
		{
			if (OpenViewer.Find<SwingSearchView>(open.Frame, v => v.isShowing()) == null) open.Click(15);
			SwingSearchView view = null;
			Assert.True(ScreenOutput.Wait(() => (view = OpenViewer.Find<SwingSearchView>(open.Frame, v => v.isShowing())) != null), "no search tab");
			var input = OpenViewer.Find<JComboBox>(view, c => "Vtf_SearchInput".Equals(c.getName()));
			var boxes = new[] { "Vcb_WholeWord", "Vcb_CaseSensitive", "Vcb_RegEx" }.Select(n => OpenViewer.Find<JCheckBox>(view, b => n.Equals(b.getName()))).ToArray();
			var button = OpenViewer.Find<JButton>(view, b => "Search".Equals(b.getText()));
			int mark = ScreenOutput.Mark();
			OpenViewer.OnEventThread(() =>
			{
				((javax.swing.text.JTextComponent)input.getEditor().getEditorComponent()).setText(phrase);
				for (int i = 0; i < 3; i++) if (boxes[i].isSelected() != ((options & (1 << i)) != 0)) boxes[i].doClick();
				button.doClick();
			});
			if (phrase.Length > 0 && finish) ScreenOutput.WaitFor("Search finished for", mark);
			return OpenViewer.Find<JList>(view, l => "Vli_resultList".Equals(l.getName()));
		}

		// What a person sees of each hit: the page the row's tooltip names, and the bold match.
		private static string[] Hits(JList list) => Enumerable.Range(0, list.getModel().getSize()).Select(i =>
		{
			string page = null;
			OpenViewer.OnEventThread(() =>
			{
				var cell = list.getCellBounds(i, i);
				list.dispatchEvent(new java.awt.@event.MouseEvent(list, java.awt.@event.MouseEvent.MOUSE_MOVED, 0, 0, cell.x + 5, cell.y + cell.height / 2, 0, false));
				page = list.getToolTipText();
			});
			return page + ": " + System.Text.RegularExpressions.Regex.Match(list.getModel().getElementAt(i).ToString(), "<b>.*?</b>").Value;
		}).ToArray();

		// A person's click on a row: press, release, click at the row's middle.
		private static void ClickRow(JList list, int index)
		{
			OpenViewer.OnEventThread(() =>
			{
				var cell = list.getCellBounds(index, index);
				foreach (int id in new[] { java.awt.@event.MouseEvent.MOUSE_PRESSED, java.awt.@event.MouseEvent.MOUSE_RELEASED, java.awt.@event.MouseEvent.MOUSE_CLICKED })
					list.dispatchEvent(new java.awt.@event.MouseEvent(list, id, 0, java.awt.@event.InputEvent.BUTTON1_MASK, cell.x + 5, cell.y + cell.height / 2, 1, false, 1));
			});
		}

		[Fact]
		public void SearchFindsAPhraseOnSeveralPagesAndMovesToTheClickedHit()
		{
			using var open = OpenReport1();
			JList results = Search(open, "total");
			Assert.Equal(new[] { "Page 1: <b>Total</b>", "Page 2: <b>Total</b>", "Page 3: <b>total</b>" }, Hits(results));
			int mark = ScreenOutput.Mark();
			ClickRow(results, 2);
			Assert.True(ScreenOutput.Wait(() => open.View.GetCurrentPage() == 3), "the view stayed on page " + open.View.GetCurrentPage());
			ScreenOutput.WaitFor("Grand total", mark);
		}

		// Options: whole word 1, case sensitive 2, regular expression 4 (RenderData).
		[Theory]
		[InlineData("Order", 1, 0)]
		[InlineData("Total", 2, 2)]
		[InlineData("T.tal", 4, 3)]
		[InlineData("T.tal", 0, 0)]
		public void SearchHonoursItsOptions(string phrase, int options, int found)
		{
			using var open = OpenReport1();
			Assert.Equal(found, Search(open, phrase, options).getModel().getSize());
		}

		[Fact]
		public void AnEmptyPhraseStartsNoSearch()
		{
			using var open = OpenReport1();
			JList results = Search(open, "total");
			int mark = ScreenOutput.Mark();
			Search(open, "");
			var view = OpenViewer.Find<SwingSearchView>(open.Frame, v => v.isShowing());
			Assert.False(OpenViewer.Find<JButton>(view, b => "Search".Equals(b.getText())).isEnabled());
			var editor = (java.awt.Component)OpenViewer.Find<JComboBox>(view, c => "Vtf_SearchInput".Equals(c.getName())).getEditor().getEditorComponent();
			OpenViewer.OnEventThread(() => editor.dispatchEvent(new java.awt.@event.KeyEvent(editor, java.awt.@event.KeyEvent.KEY_PRESSED, 0, 0, 10, '\n')));
			Thread.Sleep(300);
			Assert.Equal(3, results.getModel().getSize());
			Assert.DoesNotContain("Searching", ScreenOutput.Since(mark));
		}

		// report1.rpt, whose first search waits on the server until the search is interrupted.
		private sealed class SlowFirstSearch : URLRenderData
		{
			private int searches;
			public SlowFirstSearch(string location) : base(location) { }
			public override byte[] Search(string phrase, int page, int flags)
			{
				if (Interlocked.Increment(ref searches) == 1) java.lang.Thread.sleep(60000);
				return base.Search(phrase, page, flags);
			}
		}

		private sealed class SearchTaskCatcher : java.lang.Object, java.beans.PropertyChangeListener
		{
			public volatile SearchTask First;
			public void propertyChange(java.beans.PropertyChangeEvent e)
			{
				if (First == null && e.getSource() is SearchTask task) First = task;
			}
		}

		// A new search cancels the one still waiting on the server: the old one ends canceled, not failed.
		[Fact]
		public void ASearchReplacedByANewOneEndsCanceled()
		{
			using var open = OpenReport1(new SlowFirstSearch(server.Url("report1.rpt")));
			var catcher = new SearchTaskCatcher();
			open.Viewer.GetProgressPool().AddStateChangeListener(catcher);
			Search(open, "total", finish: false);
			Assert.True(ScreenOutput.Wait(() => catcher.First != null), "no search started");
			Assert.Equal(3, Search(open, "total").getModel().getSize());
			Assert.True(ScreenOutput.Wait(() => catcher.First.IsFinished()), "the first search never ended");
			Assert.True(catcher.First.IsCanceled(), $"the first search ended with status {catcher.First.Status}");
		}

		// report1.rpt stored as an archive in memory and opened from it, once its first page shows.
		private OpenViewer OpenArchiveOfReport1()
		{
			var bytes = new java.io.ByteArrayOutputStream();
			com.solrivik.viewer.archive.ArchiveFactory.Store(bytes, new URLRenderData(server.Url("report1.rpt")));
			int mark = ScreenOutput.Mark();
			var archive = new OpenViewer(com.solrivik.viewer.archive.ArchiveFactory.Load(new java.io.ByteArrayInputStream(bytes.toByteArray())));
			ScreenOutput.WaitFor("Fjord Trading", mark);
			return archive;
		}

		[Fact]
		public void SearchInALoadedArchiveFindsTheSameHits()
		{
			string[] live;
			using (var open = OpenReport1()) live = Hits(Search(open, "total"));
			using var archive = OpenArchiveOfReport1();
			Assert.Equal(3, live.Length);
			Assert.Equal(live, Hits(Search(archive, "total")));
		}

		// An archive is searched by the viewer itself, where "*" stands for any run of letters: "*s"
		// finds the words that end in s, and only those.
		[Fact]
		public void AWildcardSearchInAnArchiveFindsWordsByTheirEnd()
		{
			using var archive = OpenArchiveOfReport1();
			string[] hits = Hits(Search(archive, "*s"));
			Assert.Contains("Page 1: <b>Sales</b>", hits);
			Assert.All(hits, hit => Assert.EndsWith("s</b>", hit, StringComparison.OrdinalIgnoreCase));
		}

		// The group tree, once it has loaded, with every node expanded.
		private static JTree GroupTree(OpenViewer open)
		{
			JTree tree = null;
			Assert.True(ScreenOutput.Wait(() => (tree = OpenViewer.Find<JTree>(open.Frame, t => t.isShowing() && t.getRowCount() > 1)) != null), "no group tree");
			OpenViewer.OnEventThread(() => { for (int row = 0; row < tree.getRowCount(); row++) tree.expandRow(row); });
			return tree;
		}

		private static string[] Rows(JTree tree) => Enumerable.Range(0, tree.getRowCount()).Select(r => tree.getPathForRow(r).getLastPathComponent().ToString()).ToArray();

		// A person's click on a tree row with the given mouse button: press, release, click.
		private static void ClickNode(JTree tree, string title, int button)
		{
			OpenViewer.OnEventThread(() =>
			{
				var row = tree.getRowBounds(Array.IndexOf(Rows(tree), title));
				int mask = button == 1 ? java.awt.@event.InputEvent.BUTTON1_MASK : java.awt.@event.InputEvent.BUTTON3_MASK;
				foreach (int id in new[] { java.awt.@event.MouseEvent.MOUSE_PRESSED, java.awt.@event.MouseEvent.MOUSE_RELEASED, java.awt.@event.MouseEvent.MOUSE_CLICKED })
					tree.dispatchEvent(new java.awt.@event.MouseEvent(tree, id, 0, mask, row.x + 2, row.y + row.height / 2, 1, button == 3, button));
			});
		}

		[Fact]
		public void GroupTreeListsTheGroupsAndASelectedNodeMovesTheViewToIt()
		{
			using var open = OpenReport1();
			JTree tree = GroupTree(open);
			Assert.Equal(new[] { "Sales by Region", "North", "Oslo", "Bergen", "South", "Madrid", "Lisbon", "Summary" }, Rows(tree));
			int mark = ScreenOutput.Mark();
			ClickNode(tree, "Lisbon", 1);
			Assert.True(ScreenOutput.Wait(() => open.View.GetCurrentPage() == 2), "the view stayed on page " + open.View.GetCurrentPage());
			ScreenOutput.WaitFor("Tejo Imports", mark);
		}

		[Fact]
		public void DrillDownOnAGroupOpensATabWithThatGroupsPages()
		{
			using var open = OpenReport1();
			JTree tree = GroupTree(open);
			int mark = ScreenOutput.Mark();
			ClickNode(tree, "South", 3);
			var menu = OpenViewer.WaitForWindow<JWindow>(w => OpenViewer.Find<JMenuItem>(w, m => "Drill Down".Equals(m.getText())) != null);
			OpenViewer.OnEventThread(() => OpenViewer.Find<JMenuItem>(menu, m => "Drill Down".Equals(m.getText())).doClick());
			Assert.True(ScreenOutput.Wait(() => open.Viewer.GetReportViewCount() == 2), "drill-down opened no tab");
			Assert.Equal(1, open.Viewer.GetReportView(1).GetReportData().GetPageCount());
			string screen = ScreenOutput.WaitFor("Sol y Sombra", mark);
			Assert.Contains("<South>", screen);
		}

		// Shows page 3, moves the pointer down the page until it is over the link that isOver looks for,
		// then clicks there. The page may still be rendering again (its links come back with it), so
		// the pointer tries again.
		private static void ClickLinkOnPage3(OpenViewer open, Func<PageLayer, bool> isOver)
		{
			int mark = ScreenOutput.Mark();
			open.Click(6);
			ScreenOutput.WaitFor("More about this report", mark);
			PageLayer page = null;
			Assert.True(ScreenOutput.Wait(() => (page = OpenViewer.Find<PageLayer>(open.Frame, p => p.isShowing())) != null));
			java.awt.Point over = null;
			Assert.True(ScreenOutput.Wait(() =>
			{
				OpenViewer.OnEventThread(() =>
				{
					int x = page.getWidth() / 2;
					for (int y = 0; y < page.getHeight() && over == null; y += 2)
					{
						page.dispatchEvent(new java.awt.@event.MouseEvent(page, java.awt.@event.MouseEvent.MOUSE_MOVED, 0, 0, x, y, 0, false));
						if (isOver(page)) over = new java.awt.Point(x, y);
					}
				});
				return over != null;
			}, 10), "no such link on page 3");
			OpenViewer.OnEventThread(() =>
			{
				foreach (int id in new[] { java.awt.@event.MouseEvent.MOUSE_PRESSED, java.awt.@event.MouseEvent.MOUSE_RELEASED, java.awt.@event.MouseEvent.MOUSE_CLICKED })
					page.dispatchEvent(new java.awt.@event.MouseEvent(page, id, 0, java.awt.@event.InputEvent.BUTTON1_MASK, over.x, over.y, 1, false, 1));
			});
		}

		// The link's tooltip shows under the pointer; the click opens its page.
		[Fact]
		public void AHyperlinkOnAPageOpensItsPage()
		{
			using var open = OpenReport1();
			int mark = ScreenOutput.Mark();
			ClickLinkOnPage3(open, page => page.getToolTipText() != null);
			OpenViewer.WaitForWindow<HtmlViewerFrame>();
			ScreenOutput.WaitFor("This page is a plain file", mark);
		}

		// The status bar shows an on-demand subreport link's tooltip under the pointer; the
		// click opens a tab titled with the link's text that shows the subreport's first page.
		[Fact]
		public void AnOnDemandSubreportLinkOpensItInANewTab()
		{
			using var open = OpenReport1();
			int mark = ScreenOutput.Mark();
			ClickLinkOnPage3(open, page => "Orders in detail".Equals(open.View.GetStatusBar().GetStatusMessage()));
			Assert.True(ScreenOutput.Wait(() => open.Viewer.GetReportViewCount() == 2), "the link opened no tab");
			var tabs = OpenViewer.Find<JTabbedPane>(open.Frame, t => true);
			Assert.True(ScreenOutput.Wait(() => tabs.getTitleAt(1) == "Orders in detail"), $"the tab is titled \"{tabs.getTitleAt(1)}\"");
			ScreenOutput.WaitFor("1003    Tejo Imports", mark);
		}

		[Fact]
		public void TheAppletExampleShowsReport1AndClosesItsViewsOnStop()
		{
			int mark = ScreenOutput.Mark();
			JFrame frame = ViewerAppletHost.Program.Show(new[] { server.Url("report1.rpt") });
			try
			{
				Assert.Contains("JFrame \"ViewerApplet\"", ScreenOutput.WaitFor("Fjord Trading", mark));
				var viewer = OpenViewer.Find<SwingReportViewer>(frame, v => true);
				OpenViewer.OnEventThread(() => frame.dispatchEvent(new java.awt.@event.WindowEvent(frame, java.awt.@event.WindowEvent.WINDOW_CLOSING)));
				Assert.Equal(0, viewer.GetReportViewCount());
				Assert.False(frame.isDisplayable());
			}
			finally
			{
				OpenViewer.OnEventThread(() => frame.dispose());
			}
		}

		// The .jar form copies the viewer's own jar, which a .NET build has not: the save ends in the code's own error.
		[Fact]
		public void SavingWithTheViewerEndsInTheCodesOwnError()
		{
			using var open = OpenReport1();
			string path = Path.Combine(Path.GetTempPath(), $"t11-{Guid.NewGuid():N}.jar");
			int mark = ScreenOutput.Mark();
			ChooseOutputMenuItem(open, 19);
			Choose(path, "with viewer");
			ScreenOutput.WaitFor(".jar library in classpath", mark);
			Assert.False(File.Exists(path));
		}
	}
}
