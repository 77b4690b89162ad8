/*
 * Builds a Swing search tab with an editable query combo box, option check boxes, a result list
 * and next/close buttons, and runs searches against the navigation view's report view. StartSearch
 * packs the query text, offset and option flags into a SearchTask. Results arrive through
 * AddSearchResult into pendingResults, and EndSearch appends them to results and posts a status
 * update to the event thread. The query history model and default font are static, so every
 * instance shares them. Static get/set helpers expose private state so the nested handler classes
 * can read and change it, and a timestamp listener on the report view clears results once they go
 * out of date.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.solrivik.viewer;
using com.solrivik.viewer.i18n;
using com.solrivik.viewer.widgets;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace com.solrivik.viewer
{
	[Implements(new string[] {"com.solrivik.viewer.SearchView"})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class SwingSearchView : JPanel, ViewerComponent, NavigationTab, SearchView
	{
		internal const int Margin = 10;

		internal const int DefaultWidth = 400;

		internal const string TooltipPropsKey = "TOOLTIP_PROPS_KEY";

		// Set only by Init(RenderData) and returned by GetReportData; it stays null until that
		// overload is called.
		private RenderData renderData;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private javax.swing.Action closeAction;

		// Static, so the search input combo boxes of all views show the same entries.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static DefaultComboBoxModel sharedComboModel;

		// Items shown as the current results: EndSearch adds pending items here, and Reload or a
		// newer report timestamp clears it.
		private Vector results;

		// Buffers items from AddSearchResult until EndSearch copies them into results.
		private Vector pendingResults;

		private SwingNavigationView navigationView;

		private JPanel searchPanel;

		private JComboBox searchInput;

		private JPanel optionsPanel;

		private JCheckBox wholeWordBox;

		private JCheckBox regExBox;

		private JCheckBox caseSensitiveBox;

		private JButton searchButton;

		private JScrollPane resultScrollPane;

		private JList resultList;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private KeyListener keyListener;

		private JPanel buttonPanel;

		private JButton nextButton;

		private JButton closeButton;

		// Holds the value passed to the last EndSearch, or the newer value adopted by
		// SearchTimestampListener; report timestamps are compared against it to decide whether
		// results are stale.
		private long timestamp;

		// True only while EndSearch checks the timestamp, so a Reload in that window skips its
		// reset and just clears the flag.
		private bool endingSearch;

		private SearchResultItem selectedResult;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private javax.swing.Action searchAction;

		private string searchText;

		private bool wholeWord;

		private bool regEx;

		private bool caseSensitive;

		private int searchOffset;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private javax.swing.Action continueAction;

		// Holds the task from the latest StartSearch; each new search replaces it.
		private SearchTask searchTask;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ListSelectionListener selectionListener;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MouseListener resultMouseListener;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Font defaultFont;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ListCellRenderer cellRenderer;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MouseMotionListener mouseMotionListener;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}

		// Returns the hits of the selected result item, or null when nothing is selected; the list
		// uses single selection, so at most one item is involved.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 162, 130, 113 })]
		internal virtual SearchHit[] GetSelectedResults()
		{
			SearchResultItem resultItem = (SearchResultItem)resultList.getSelectedValue();
			return resultItem != null ? resultItem.hits : null;
		}

		// Explicit interface implementation that forwards to the component name set with setName.
		[HideFromJava]
		string NavigationTab.getName()
		{
			return getName();
		}

		[LineNumberTable(new byte[]
		{
			160, 242, 232, 159, 66, 246, 101, 171, 103, 103,
			231, 76, 246, 76, 236, 81, 236, 79, 236, 84,
			236, 88, 246, 85, 236, 92, 167, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SwingSearchView(SwingNavigationView snv)
		{
			// Actions and listeners are created before Init because Init attaches them to buttons,
			// the list and the input map. navigationView must also be set before Init, since
			// Init's last step registers a listener on the report view.
			searchAction = new SearchAction(this, Localizer.GetString("search.search"));
			searchText = "";
			wholeWord = false;
			regEx = false;
			caseSensitive = false;
			continueAction = new StartSearchAction(this, Localizer.GetString("search.continue"));
			keyListener = new NavigationKeyFilter(this);
			selectionListener = new SelectionChangedHandler(this);
			resultMouseListener = new ResultClickHandler(this);
			mouseMotionListener = new ResultHoverHandler(this);
			closeAction = new CloseTabAction(this, Localizer.GetString("search.close"));
			cellRenderer = new ResultCellRenderer(this);
			navigationView = snv;
			Init();
		}

		// Stores the render data that GetReportData returns; this is separate from the private
		// Init() that builds the UI.
		public virtual void Init(RenderData rd)
		{
			renderData = rd;
		}

		[LineNumberTable(new byte[] { 159, 117, 165, 234, 160, 220 })]
		static SwingSearchView()
		{
			sharedComboModel = new DefaultComboBoxModel();
			// Plain style, 12 point, shared by all instances through GetDefaultFont.
			defaultFont = new Font("Dialog", 0, 12);
		}

		[HideFromJava]
		protected SwingSearchView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// These static accessors let the nested handler classes read and write this view's private
		// fields; each setter returns the value it stored.
		[LineNumberTable(95)]
		internal static JComboBox GetSearchInput(SwingSearchView view)
		{
			JComboBox result = view.searchInput;
			return result;
		}

		[LineNumberTable(95)]
		internal static int SetSearchOffset(SwingSearchView view, int value)
		{
			view.searchOffset = value;
			return value;
		}

		[LineNumberTable(95)]
		internal static string SetSearchText(SwingSearchView view, string value)
		{
			view.searchText = value;
			return value;
		}

		[LineNumberTable(95)]
		internal static bool SetWholeWordFlag(SwingSearchView view, bool value)
		{
			view.wholeWord = value;
			return value;
		}

		[LineNumberTable(95)]
		internal static JCheckBox GetWholeWordBox(SwingSearchView view)
		{
			JCheckBox result = view.wholeWordBox;
			return result;
		}

		[LineNumberTable(95)]
		internal static bool SetRegExFlag(SwingSearchView view, bool value)
		{
			view.regEx = value;
			return value;
		}

		[LineNumberTable(95)]
		internal static Vector GetResults(SwingSearchView view)
		{
			Vector result = view.results;
			return result;
		}

		[LineNumberTable(95)]
		internal static bool SetCaseSensitiveFlag(SwingSearchView view, bool value)
		{
			view.caseSensitive = value;
			return value;
		}

		internal static DefaultComboBoxModel GetSharedComboModel()
		{
			return sharedComboModel;
		}

		[LineNumberTable(95)]
		internal static Vector GetPendingResults(SwingSearchView view)
		{
			Vector result = view.pendingResults;
			return result;
		}

		[LineNumberTable(95)]
		internal static SearchTask GetSearchTask(SwingSearchView view)
		{
			SearchTask result = view.searchTask;
			return result;
		}

		[LineNumberTable(95)]
		internal static JCheckBox GetCaseSensitiveBox(SwingSearchView view)
		{
			JCheckBox result = view.caseSensitiveBox;
			return result;
		}

		[LineNumberTable(95)]
		internal static JCheckBox GetRegExBox(SwingSearchView view)
		{
			JCheckBox result = view.regExBox;
			return result;
		}

		[LineNumberTable(95)]
		internal static SwingNavigationView GetNavigationView(SwingSearchView view)
		{
			SwingNavigationView result = view.navigationView;
			return result;
		}

		[LineNumberTable(95)]
		internal static JList GetResultList(SwingSearchView view)
		{
			JList result = view.resultList;
			return result;
		}

		// Lets nested action classes start a new search using the text, offset and flags currently
		// stored.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(95)]
		internal static void InvokeStartSearch(SwingSearchView view)
		{
			view.StartSearch();
		}

		[LineNumberTable(95)]
		internal static JButton GetSearchButton(SwingSearchView view)
		{
			JButton result = view.searchButton;
			return result;
		}

		[LineNumberTable(95)]
		internal static JButton GetNextButton(SwingSearchView view)
		{
			JButton result = view.nextButton;
			return result;
		}

		[LineNumberTable(95)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvokeResetResultView(SwingSearchView view)
		{
			view.ResetResultView();
		}

		[LineNumberTable(95)]
		internal static string GetSearchText(SwingSearchView view)
		{
			string result = view.searchText;
			return result;
		}

		[LineNumberTable(95)]
		internal static int GetSearchOffset(SwingSearchView view)
		{
			int result = view.searchOffset;
			return result;
		}

		[LineNumberTable(95)]
		internal static SearchResultItem SetSelectedResult(SwingSearchView view, SearchResultItem value)
		{
			view.selectedResult = value;
			return value;
		}

		[LineNumberTable(95)]
		internal static SearchResultItem GetSelectedResult(SwingSearchView view)
		{
			SearchResultItem result = view.selectedResult;
			return result;
		}

		internal static Font GetDefaultFont()
		{
			return defaultFont;
		}

		[LineNumberTable(95)]
		internal static javax.swing.Action GetSearchAction(SwingSearchView view)
		{
			javax.swing.Action result = view.searchAction;
			return result;
		}

		[LineNumberTable(new byte[]
		{
			161, 13, 103, 103, 134, 107, 235, 69, 107, 108,
			140, 144, 191, 4, 102, 109, 117, 104, 140, 109,
			117, 108, 112, 108, 108, 118, 236, 73, 242, 81,
			235, 72, 138, 105, 110, 150, 103, 146, 107, 151,
			107, 112, 109, 117, 107, 144, 109, 117, 107, 112,
			109, 181, 107, 108, 113, 117, 159, 6, 103, 111,
			110, 141, 103, 111, 110, 141, 103, 111, 110, 141,
			103, 111, 109, 142, 110, 110, 110, 120, 110, 121,
			177, 103, 242, 69, 236, 92, 124, 112, 108, 113,
			113, 113, 113, 113, 176, 118, 237, 69, 139, 107,
			108, 113, 117, 172, 139, 113, 149, 118, 182, 139,
			103, 146, 109, 110, 108, 103, 113, 109, 110, 108,
			103, 114, 141, 150
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Init()
		{
			// Builds the layout in three stacked rows: searchPanel (label, input and options), the
			// scrollable result list, and the next/close button panel.
			base.setRequestFocusEnabled(true);
			base.setFocusable(true);
			repaint();
			results = new Vector();
			pendingResults = new Vector();
			searchPanel = new JPanel();
			searchPanel.setRequestFocusEnabled(true);
			searchPanel.setFocusable(true);
			searchPanel.setLayout(new GridBagLayout());
			// One constraints object is reused for every add: column 0, horizontal weight 1,
			// anchor 13 (east), fill 2 (horizontal) and 10 pixels below. Later steps change gridy,
			// fill, weighty and insets just before each add, so the order of those changes
			// matters.
			GridBagConstraints gridBagConstraints = new GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 13, 2, new Insets(0, 0, 10, 0), 0, 0);
			JPanel jPanel = new JPanel();
			// Axis 2 lays children out left to right, and the glue pushes the label to the left
			// edge.
			jPanel.setLayout(new BoxLayout(jPanel, 2));
			JLabel jLabel = new JLabel(Localizer.GetString("search.word_or_phrase"));
			jPanel.add(jLabel);
			jPanel.add(Box.createHorizontalGlue());
			searchPanel.add(jPanel, gridBagConstraints);
			// Editable, and backed by the shared static model.
			searchInput = new JComboBox(sharedComboModel);
			searchInput.setEditable(true);
			searchInput.setName("Vtf_SearchInput");
			searchInput.setRequestFocusEnabled(true);
			searchInput.setFocusable(true);
			// The listeners go on the combo box's editor text field, because typed text lives
			// there and not in the combo model.
			JTextComponent jTextComponent = (JTextComponent)searchInput.getEditor().getEditorComponent();
			jTextComponent.addKeyListener(new EnterKeyHandler2(this));
			jTextComponent.getDocument().addDocumentListener(new SearchTextListener(this, jTextComponent));
			// Queued on the event thread, so it runs after construction has finished.
			SwingUtilities.invokeLater(new SearchViewShower(this));
			// Key code 10 is Enter. Input map 1 is the when-ancestor-of-focused-component map, so
			// Enter runs searchAction while focus is anywhere inside this panel.
			KeyStroke keyStroke = KeyStroke.getKeyStroke(10, 0);
			InputMap inputMap = getInputMap(1);
			inputMap.put(keyStroke, "enter");
			getActionMap().put("enter", searchAction);
			gridBagConstraints.gridy = 1;
			searchPanel.add(searchInput, gridBagConstraints);
			optionsPanel = new JPanel();
			// Axis 3 stacks the option rows vertically.
			optionsPanel.setLayout(new BoxLayout(optionsPanel, 3));
			wholeWordBox = new JCheckBox();
			wholeWordBox.setName("Vcb_WholeWord");
			wholeWordBox.setIconTextGap(10);
			wholeWordBox.setText(Localizer.GetString("search.whole_word"));
			regExBox = new JCheckBox();
			regExBox.setName("Vcb_RegEx");
			regExBox.setIconTextGap(10);
			regExBox.setText(Localizer.GetString("search.regular_expression"));
			caseSensitiveBox = new JCheckBox();
			caseSensitiveBox.setName("Vcb_CaseSensitive");
			caseSensitiveBox.setIconTextGap(10);
			caseSensitiveBox.setText(Localizer.GetString("search.case_sensitive"));
			searchButton = new JButton();
			// Position 2 puts the button text to the left of its icon.
			searchButton.setHorizontalTextPosition(2);
			searchButton.setAction(searchAction);
			searchButton.setIcon(ViewerUtils.GetImageIcon("search.gif"));
			// Enabled only if the editor already holds text; for example, an empty editor starts
			// with the button disabled.
			searchButton.setEnabled(jTextComponent.getText() != null && jTextComponent.getText().Length > 0);
			JPanel jPanel2 = new JPanel();
			jPanel2.setLayout(new BoxLayout(jPanel2, 2));
			jPanel2.add(wholeWordBox);
			jPanel2.add(Box.createHorizontalGlue());
			JPanel jPanel3 = new JPanel();
			jPanel3.setLayout(new BoxLayout(jPanel3, 2));
			jPanel3.add(regExBox);
			jPanel3.add(Box.createHorizontalGlue());
			JPanel jPanel4 = new JPanel();
			jPanel4.setLayout(new BoxLayout(jPanel4, 2));
			jPanel4.add(caseSensitiveBox);
			jPanel4.add(Box.createHorizontalGlue());
			JPanel jPanel5 = new JPanel();
			jPanel5.setLayout(new BoxLayout(jPanel5, 2));
			jPanel5.add(Box.createHorizontalGlue());
			jPanel5.add(searchButton);
			optionsPanel.add(jPanel2);
			optionsPanel.add(jPanel3);
			optionsPanel.add(jPanel4);
			optionsPanel.add(Box.createRigidArea(new Dimension(1, 5)));
			optionsPanel.add(jPanel5);
			optionsPanel.add(Box.createRigidArea(new Dimension(1, 10)));
			optionsPanel.add(new TitledSeparator());
			gridBagConstraints.gridy = 2;
			searchPanel.add(optionsPanel, gridBagConstraints);
			resultList = new SearchResultList(this);
			resultList.setFont(resultList.getFont().deriveFont(0));
			resultList.setName("Vli_resultList");
			// Mode 0 is single selection, so getSelectedValue yields at most one item for
			// GetSelectedResults.
			resultList.setSelectionMode(0);
			resultList.addListSelectionListener(selectionListener);
			resultList.addKeyListener(keyListener);
			resultList.addMouseListener(resultMouseListener);
			resultList.addMouseMotionListener(mouseMotionListener);
			resultList.setCellRenderer(cellRenderer);
			// A prototype value makes the list size every cell from this one string instead of
			// measuring each item.
			resultList.setPrototypeCellValue("123-45-6789");
			resultScrollPane = new JScrollPane(resultList);
			// Policy 30 shows the horizontal scroll bar only when it is needed.
			resultScrollPane.setHorizontalScrollBarPolicy(30);
			buttonPanel = new JPanel();
			nextButton = new JButton();
			nextButton.setHorizontalTextPosition(2);
			nextButton.setAction(continueAction);
			nextButton.setIcon(ViewerUtils.GetImageIcon("next.gif"));
			// Starts disabled; Reload also disables it.
			nextButton.setEnabled(false);
			closeButton = new JButton();
			closeButton.setAction(closeAction);
			closeButton.setIcon(ViewerUtils.GetImageIcon("delete.gif"));
			buttonPanel.add(nextButton, "West");
			buttonPanel.add(closeButton, "East");
			// The panel itself uses GridBagLayout too, reusing the same constraints object
			// starting again from gridy 0.
			setLayout(new GridBagLayout());
			gridBagConstraints.gridy = 0;
			// 10-pixel margins on the top and sides of the search block.
			gridBagConstraints.insets = new Insets(10, 10, 0, 10);
			add(searchPanel, gridBagConstraints);
			gridBagConstraints.gridy++;
			// Only the result pane gets vertical weight and fill 1 (both directions), so it takes
			// all extra height. The button row then goes back to weight 0 and horizontal fill.
			gridBagConstraints.weighty = 1.0;
			gridBagConstraints.fill = 1;
			gridBagConstraints.insets = new Insets(0, 10, 0, 10);
			add(resultScrollPane, gridBagConstraints);
			gridBagConstraints.gridy++;
			gridBagConstraints.weighty = 0.0;
			gridBagConstraints.fill = 2;
			gridBagConstraints.insets = new Insets(0, 10, 10, 10);
			add(buttonPanel, gridBagConstraints);
			// Needs navigationView to be set. The listener clears stale results when the report
			// view's Timestamp property increases.
			navigationView.GetReportView().addPropertyChangeListener(new SearchTimestampListener(this));
		}

		[LineNumberTable(new byte[]
		{
			160, 255, 255, 44, 69, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartSearch()
		{
			// Option flags are bit-packed as RenderData defines them: whole word = 1, case
			// sensitive = 2, regular expression = 4. For example, whole word plus case sensitive
			// gives 1 | 2 = 3. The search begins one past the last offset.
			searchTask = new SearchTask(navigationView.GetReportView(), this, searchText, searchOffset + 1, (wholeWord ? 1 : 0) | (caseSensitive ? 2 : 0) | (regEx ? 4 : 0));
			// searchTask is assigned before StartProgress, so GetSearchTask already returns the
			// new task once progress begins.
			searchTask.StartProgress();
		}

		[LineNumberTable(new byte[]
		{
			162, 51, 235, 79
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetResultView()
		{
			// Posts the refresh to the event dispatch thread, so this can be called from any
			// thread; the refresh runs after the current event finishes.
			SwingUtilities.invokeLater(new ResultListRefresher(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 254, 118
		})]
		public virtual void AddSearchResult(string str1, string str2, string str3, SearchHit[] arr)
		{
			// Only buffers the item; nothing reaches results until EndSearch copies the pending
			// items over.
			pendingResults.add(new SearchResultItem(str1, str2, str3, arr));
		}

		[LineNumberTable(new byte[]
		{
			162, 6, 194, 135, 103, 119, 99, 239, 69, 74,
			98, 98, 114, 236, 86
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndSearch(int i, long l)
		{
			// i is passed to SearchStatusUpdater on the event thread, and l becomes the stored
			// timestamp.
			int num = i;
			// The flag is raised only around the timestamp check. If Reload runs in that window,
			// it clears the flag and leaves results and pending items alone.
			endingSearch = true;
			try
			{
				timestamp = l;
				// When the core reports the content as older than this search, earlier results are
				// dropped before the pending ones are appended.
				if (navigationView.GetReportView().GetCore().IsOlderThanSearch(l))
					results.clear();
			}
			finally
			{
				// The finally block lowers the flag even if the check throws, so a later Reload
				// still resets state.
				endingSearch = false;
			}

			// If the check cleared results and 3 items are pending, results ends up holding
			// exactly those 3; otherwise they are appended after the existing items.
			results.addAll(pendingResults);
			SwingUtilities.invokeLater(new SearchStatusUpdater(this, num));
		}

		[LineNumberTable(new byte[]
		{
			162, 72, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ShowError(System.Exception t)
		{
			navigationView.ShowError(t);
		}

		public virtual RenderData GetReportData()
		{
			return renderData;
		}

		[LineNumberTable(new byte[]
		{
			162, 93, 104, 107, 107, 102, 108, 107, 103, 103,
			137, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Reload()
		{
			// A Reload that arrives while EndSearch is checking the timestamp only consumes the
			// flag.
			if (endingSearch)
			{
				endingSearch = false;
			}
			else
			{
				// Otherwise Reload discards all results, pending items and query settings,
				// refreshes the list later on the event thread and disables the next button.
				results.clear();
				pendingResults.clear();
				ResetResultView();
				nextButton.setEnabled(false);
				searchText = "";
				regEx = false;
				caseSensitive = false;
				wholeWord = false;
			}
		}

		[LineNumberTable(new byte[]
		{
			162, 111, 107, 103, 103, 103, 117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CancelSearch()
		{
			// Unlike Reload, this keeps both result lists and only clears the query settings and
			// the status bar's info message.
			searchText = "";
			regEx = false;
			caseSensitive = false;
			wholeWord = false;
			navigationView.GetReportView().GetStatusBar().ClearInfoMessage();
		}

		public virtual Component GetComponent()
		{
			return this;
		}

		[LineNumberTable(95)]
		internal static long GetTimestamp(SwingSearchView view)
		{
			long result = view.timestamp;
			return result;
		}

		[LineNumberTable(95)]
		internal static long SetTimestamp(SwingSearchView view, long value)
		{
			view.timestamp = value;
			return value;
		}

		// Listens to the report view's property changes and invalidates the shown results when its
		// Timestamp moves past the one this view stored.
		[Implements(new string[] {"java.beans.PropertyChangeListener"})]
		[SourceFile("SourceFile")]
		internal sealed class SearchTimestampListener : java.lang.Object, PropertyChangeListener, EventListener
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private SwingSearchView view;

			[LineNumberTable(600)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal SearchTimestampListener(SwingSearchView view)
			{
				this.view = view;
			}

			[LineNumberTable(new byte[]
			{
				161, 236, 117, 113, 110, 115, 112, 107, 113, 109,
				223, 5
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void propertyChange(PropertyChangeEvent evt)
			{
				// Changes to any other property are ignored.
				if (java.lang.String.instancehelper_equals(evt.getPropertyName(), "Timestamp"))
				{
					// The new value must be a Long; the cast fails for any other type.
					long value = ((Long)evt.getNewValue()).longValue();
					// Example: with a stored timestamp of 100, a new value of 150 and 3 results,
					// the results are cleared. A value of 150 with no results, or 90 with results,
					// changes nothing, so the stored timestamp advances only when results are
					// cleared.
					if (value > SwingSearchView.GetTimestamp(view) && SwingSearchView.GetResults(view).size() > 0)
					{
						SwingSearchView.GetResults(view).clear();
						SwingSearchView.InvokeResetResultView(view);
						SwingSearchView.SetSearchText(view, "");
						// Storing the new value means a repeated event with the same timestamp
						// does nothing.
						SwingSearchView.SetTimestamp(view, value);
						SwingSearchView.GetNavigationView(view).GetReportView().GetStatusBar().InfoMessage =
							Localizer.GetString("search.search_results_out_of_date");
					}
				}
			}
		}
	}
}
