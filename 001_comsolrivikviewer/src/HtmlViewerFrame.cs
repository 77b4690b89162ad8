/*
 * Builds a simple Swing HTML browser window with back and forward buttons, an address field and a
 * read-only JEditorPane that loads pages from URLs. Navigate, GoBack and Next keep two Vector
 * stacks of URLs, history and forwardHistory, and all three load pages through SetPage. One
 * ViewerEventHandler handles hyperlink clicks, button presses, Enter in the address field and
 * window closing. ViewerEditorKit supplies ViewerViewFactory, which gives img and input elements
 * custom views. The constructor must build state before components, so the listeners are attached
 * to an existing handler.
 */
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.lang;
using java.net;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.text.html;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Object = java.lang.Object;
namespace com.solrivik.viewer
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class HtmlViewerFrame : JFrame
	{
		private ViewerEventHandler eventHandler;

		private JEditorPane editorPane;

		private URL currentUrl;

		private HTMLDocument document;

		private JButton backButton;

		private JButton forwardButton;

		private JTextField addressField;

		/// <summary>
		/// Pages visited, oldest first; the last element is the page on screen, so back is possible
		/// only with two or more entries.
		/// </summary>
		private Vector history;

		/// <summary>
		/// Pages left by GoBack; the last element is the one Next reopens.
		/// </summary>
		private Vector forwardHistory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeTypeInfo()
		{
		}

		[LineNumberTable(new byte[] { 160, 110, 134, 108, 113, 255, 8, 69, 226, 60, 97, 176, 2, 97, 167 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPage(URL url)
		{
			// A null URL is ignored, so the pane and address field keep their current content.
			if (url != null)
			{
				try
				{
					editorPane.setPage(url);
					// The address text changes only after setPage returns without throwing, so a
					// failed load leaves the previous address in the field.
					addressField.setText(url.toExternalForm());
					addressField.setForeground(Color.black);
				}
				catch (UnknownHostException)
				{
					// An unknown host only turns the address text red and keeps the old page; any
					// other load failure replaces the pane content with an error page.
					addressField.setForeground(Color.red);
				}
				catch (System.Exception ex)
				{
					ShowError(ex);
				}
			}
		}

		[SourceFile("SourceFile")]
		[InnerClass((string)null, Modifiers.Static)]
		internal sealed class ConstructorMarker : Object
		{
			internal ConstructorMarker()
			{
				throw null;
			}
		}

		[LineNumberTable(new byte[] { 160, 134, 102, 108, 108, 108, 108, 127, 7, 108, 108, 108, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowError(System.Exception error)
		{
			// Builds a small HTML page whose h3 heading is "ERROR: " plus the exception's
			// localized message, and shows it in place of the current page.
			StringBuffer html = new StringBuffer();
			html.append("<html>");
			html.append("<head><title>ERROR</title></head>");
			html.append("<body>");
			html.append("<h3>");
			html.append(new StringBuffer().append("ERROR: ").append(Throwable.instancehelper_getLocalizedMessage(error))
				.toString());
			html.append("</h3>");
			html.append("</body>");
			html.append("</html>");
			editorPane.setText(html.ToString());
		}

		[SourceFile("SourceFile")]
		[InnerClass((string)null, Modifiers.Private)]
		internal sealed class FormFieldView : FormView
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private HtmlViewerFrame frame;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeTypeInfo()
			{
			}

			[LineNumberTable(419)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private JEditorPane GetEditorPane()
			{
				// The view's container is the editor pane it is displayed in, and its background
				// colour is copied onto form controls below.
				return (JEditorPane)getContainer();
			}

			[LineNumberTable(new byte[] { 161, 18, 41, 135 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public FormFieldView(HtmlViewerFrame frame, Element element)
				: base(element)
			{
				this.frame = frame;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 161, 25, 103, 136, 103, 103, 115, 168, 103, 108, 108, 103, 145 })]
			protected internal override Component createComponent()
			{
				Component result = base.createComponent();
				// Radio buttons and checkboxes are made opaque with the pane's background, so they
				// blend with the page instead of showing their default colour.
				if (result is JRadioButton)
				{
					JRadioButton jRadioButton = (JRadioButton)result;
					jRadioButton.setOpaque(true);
					jRadioButton.setBackground(GetEditorPane().getBackground());
				}
				else if (result is JCheckBox)
				{
					JCheckBox jCheckBox = (JCheckBox)result;
					// Relies on the checkbox border being a CompoundBorder; only its inner border
					// is kept and the outer part is dropped.
					CompoundBorder compoundBorder = (CompoundBorder)jCheckBox.getBorder();
					jCheckBox.setBorder(compoundBorder.getInsideBorder());
					jCheckBox.setOpaque(true);
					jCheckBox.setBackground(GetEditorPane().getBackground());
				}
				return result;
			}
		}

		[LineNumberTable(new byte[] { 29, 104, 102, 102 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HtmlViewerFrame()
		{
			// State must exist first: InitializeComponents registers eventHandler as a listener,
			// and that field is set only by InitializeState.
			InitializeState();
			InitializeComponents();
		}

		[System.Serializable]
		[SourceFile("SourceFile")]
		[InnerClass((string)null, Modifiers.Private)]
		internal sealed class ViewerEditorKit : HTMLEditorKit
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private HtmlViewerFrame frame;

			[SpecialName]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void InitializeTypeInfo()
			{
			}

			[LineNumberTable(341)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ViewerEditorKit(HtmlViewerFrame frame, ConstructorMarker marker)
				: this(frame)
			{
			}

			[LineNumberTable(341)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ViewerEditorKit(HtmlViewerFrame frame)
			{
				this.frame = frame;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(347)]
			public override ViewFactory getViewFactory()
			{
				// Every call returns a new factory bound to this frame, so the custom img and
				// input views are used for all documents this kit renders.
				return new ViewerViewFactory(frame, null);
			}

			[HideFromJava]
			private ViewerEditorKit(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			73, 107, 112, 112, 139, 108, 140, 108, 209, 112,
			178, 118, 108, 108, 144, 144, 116, 109, 141, 114,
			108, 113, 143, 113, 143, 113, 177, 135, 176, 113,
			113, 113, 113, 140
		})]
		private void InitializeComponents()
		{
			// Both navigation buttons start disabled because both history stacks are empty until
			// the first Navigate.
			editorPane = new JEditorPane();
			backButton = new JButton("<<");
			forwardButton = new JButton(">>");
			addressField = new JTextField();
			backButton.setEnabled(false);
			forwardButton.setEnabled(false);
			editorPane.setEditable(false);
			editorPane.setBorder(BorderFactory.createBevelBorder(1));
			editorPane.setContentType("text/html");
			// The custom kit must be installed before getDocument, so the document comes from this
			// kit and can be cast to HTMLDocument.
			editorPane.setEditorKit(new ViewerEditorKit(this, null));
			document = (HTMLDocument)editorPane.getDocument();
			// A non-negative priority makes the document load asynchronously. The token threshold
			// sets how many parsed tokens are buffered before they are added to the document, and
			// unknown tags are dropped rather than kept.
			document.setAsynchronousLoadPriority(5);
			document.setPreservesUnknownTags(false);
			document.setTokenThreshold(1000);
			getContentPane().setLayout(new BorderLayout());
			JPanel jPanel = new JPanel(new GridLayout(1, 2, 4, 4));
			jPanel.add(backButton);
			jPanel.add(forwardButton);
			JPanel jPanel2 = new JPanel(new BorderLayout(4, 0));
			jPanel2.add(jPanel, "West");
			jPanel2.add(addressField, "Center");
			jPanel2.setBorder(BorderFactory.createEmptyBorder(4, 4, 4, 4));
			JScrollPane jScrollPane = new JScrollPane(editorPane);
			jScrollPane.setBorder(BorderFactory.createEmptyBorder(4, 4, 4, 4));
			getContentPane().add(jPanel2, "North");
			getContentPane().add(jScrollPane, "Center");
			// Zero is DO_NOTHING_ON_CLOSE, so the close box does not dispose the frame;
			// windowClosing in the handler only hides it, and Navigate can show it again.
			setDefaultCloseOperation(0);
			setSize(640, 480);
			editorPane.addHyperlinkListener(eventHandler);
			addressField.addKeyListener(eventHandler);
			backButton.addActionListener(eventHandler);
			forwardButton.addActionListener(eventHandler);
			addWindowListener(eventHandler);
		}

		[SourceFile("SourceFile")]
		[InnerClass((string)null, Modifiers.Private)]
		internal sealed class GuardedImageView : ImageView
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private HtmlViewerFrame frame;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeTypeInfo()
			{
			}

			[LineNumberTable(new byte[] { 161, 67, 41, 135 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public GuardedImageView(HtmlViewerFrame frame, Element element)
				: base(element)
			{
				this.frame = frame;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 161, 74, 136, 136 })]
			public override void paint(Graphics graphics, Shape allocation)
			{
				// An img whose source yields no URL is not painted, so the view draws nothing for
				// it instead of calling the base paint.
				if (getImageURL() != null)
				{
					base.paint(graphics, allocation);
				}
			}
		}

		[SourceFile("SourceFile")]
		[InnerClass((string)null, Modifiers.Private)]
		internal sealed class ViewerViewFactory : HTMLEditorKit.HTMLFactory
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private HtmlViewerFrame frame;

			[LineNumberTable(new byte[] { 160, 248, 98, 114, 116, 114, 148, 136 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override View create(Element element)
			{
				// Only img and input elements get custom views; every other element type goes to
				// the standard HTML factory.
				if (element.getName() == "img")
				{
					GuardedImageView.InitializeTypeInfo();
					return new GuardedImageView(frame, element);
				}
				if (element.getName() == "input")
				{
					FormFieldView.InitializeTypeInfo();
					return new FormFieldView(frame, element);
				}
				return base.create(element);
			}

			[LineNumberTable(356)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ViewerViewFactory(HtmlViewerFrame frame, ConstructorMarker marker)
				: this(frame)
			{
			}

			[LineNumberTable(356)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ViewerViewFactory(HtmlViewerFrame frame)
			{
				this.frame = frame;
			}
		}

		[LineNumberTable(new byte[] { 61, 109, 107, 107, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeState()
		{
			eventHandler = new ViewerEventHandler(this, null);
			history = new Vector();
			forwardHistory = new Vector();
			document = null;
		}

		[SourceFile("SourceFile")]
		[InnerClass((string)null, Modifiers.Private)]
		[Implements(new string[]
		{
			"java.awt.event.ActionListener", "java.awt.event.KeyListener", "javax.swing.event.HyperlinkListener"
		})]
		internal sealed class ViewerEventHandler : WindowAdapter, ActionListener, KeyListener, HyperlinkListener
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private HtmlViewerFrame frame;

			[LineNumberTable(new byte[] { 160, 158, 108 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void windowClosing(WindowEvent windowEvent)
			{
				// Hides rather than disposes, which keeps the frame and its history for later
				// Navigate calls.
				frame.setVisible(false);
			}

			[LineNumberTable(264)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ViewerEventHandler(HtmlViewerFrame frame, ConstructorMarker marker)
				: this(frame)
			{
			}

			[LineNumberTable(264)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ViewerEventHandler(HtmlViewerFrame frame)
			{
				this.frame = frame;
			}

			[LineNumberTable(new byte[] { 160, 165, 109, 104, 216, 177 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void hyperlinkUpdate(HyperlinkEvent hyperlinkEvent)
			{
				// Only clicks (ACTIVATED) are handled; hover enter and exit events are ignored.
				if (hyperlinkEvent.getEventType() == HyperlinkEvent.EventType.ACTIVATED)
				{
					// Links that target a frame within a frameset are passed to the document to
					// update that frame in place, so they add no history entry.
					if (hyperlinkEvent is HTMLFrameHyperlinkEvent)
					{
						((HTMLDocument)((JEditorPane)hyperlinkEvent.getSource()).getDocument()).processHTMLFrameHyperlinkEvent((HTMLFrameHyperlinkEvent)hyperlinkEvent);
					}
					else
					{
						frame.Navigate(hyperlinkEvent.getURL());
					}
				}
			}

			[LineNumberTable(new byte[] { 160, 180, 103, 110, 109, 110, 139 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void actionPerformed(ActionEvent actionEvent)
			{
				object source = actionEvent.getSource();
				// The sender is identified by comparing references with the frame's own buttons,
				// reached through the static accessors.
				if (source == HtmlViewerFrame.GetForwardButton(frame))
				{
					frame.Next();
				}
				else if (source == HtmlViewerFrame.GetBackButton(frame))
				{
					frame.GoBack();
				}
			}

			public void keyPressed(KeyEvent keyEvent)
			{
			}

			public void keyReleased(KeyEvent keyEvent)
			{
			}

			[LineNumberTable(new byte[] { 160, 204, 141, 113, 139, 155, 103, 117, 183, 2, 97, 181 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void keyTyped(KeyEvent keyEvent)
			{
				// Only Enter submits the address; every other typed key is ignored here.
				if (keyEvent.getKeyChar() != '\n')
				{
					return;
				}
				try
				{
					string text = HtmlViewerFrame.GetAddressField(frame).getText();
					if (text.IndexOf(':') == -1)
					{
						text = new StringBuffer().append("http://").append(text).toString();
					}
					URL url = new URL(text);
					HtmlViewerFrame.GetAddressField(frame).setForeground(Color.black);
					frame.Navigate(url);
				}
				catch (MalformedURLException)
				{
					// Text the URL constructor rejects is marked red and not loaded.
					HtmlViewerFrame.GetAddressField(frame).setForeground(Color.red);
				}
			}
		}

		[LineNumberTable(new byte[] { 160, 78, 110, 126, 109, 109, 121, 108, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Next()
		{
			// Example: with history [A] and forwardHistory [B], Next moves B onto history, giving
			// [A, B], empties forwardHistory, disables forward and loads B.
			if (forwardHistory.size() <= 0)
			{
				return;
			}
			URL url = (URL)forwardHistory.elementAt(forwardHistory.size() - 1);
			history.add(url);
			forwardHistory.removeElementAt(forwardHistory.size() - 1);
			forwardButton.setEnabled(forwardHistory.size() > 0);
			backButton.setEnabled(true);
			SetPage(url);
		}

		[LineNumberTable(new byte[] { 160, 93, 113, 126, 127, 5, 120, 121, 108, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void GoBack()
		{
			// One entry is the current page, so at least two are needed to go back. Example: with
			// history [A, B], the current page B moves to forwardHistory, history becomes [A],
			// back is disabled, forward is enabled and A loads.
			if (history.size() <= 1)
			{
				return;
			}
			URL url = (URL)history.elementAt(history.size() - 2);
			forwardHistory.add(history.elementAt(history.size() - 1));
			history.removeElementAt(history.size() - 1);
			backButton.setEnabled(history.size() > 1);
			forwardButton.setEnabled(true);
			SetPage(url);
		}

		[LineNumberTable(new byte[] { 42, 103, 104, 109, 107, 103, 124, 140, 104, 135, 102 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Navigate(URL url)
		{
			// currentUrl is updated even when url is null, but the stacks and page change only for
			// a non-null URL.
			currentUrl = url;
			if (currentUrl != null)
			{
				history.add(url);
				// A new page clears forwardHistory, the same way browsers drop forward entries
				// when a new link is followed.
				forwardHistory.clear();
				SetPage(url);
				// Example: starting from empty, Navigate(A) gives [A] with back off, and
				// Navigate(B) gives [A, B] with back on.
				backButton.setEnabled(history.size() >= 2);
				forwardButton.setEnabled(false);
			}
			// Every call, even one with a null URL, shows the frame if it is hidden and raises it
			// to the front.
			if (!isVisible())
			{
				setVisible(true);
			}
			toFront();
		}

		/// <summary>
		/// These static accessors let the nested handler classes read the frame's private fields.
		/// </summary>
		[LineNumberTable(61)]
		internal static HTMLDocument GetDocument(HtmlViewerFrame frame)
		{
			return frame.document;
		}

		[LineNumberTable(61)]
		internal static JButton GetForwardButton(HtmlViewerFrame frame)
		{
			return frame.forwardButton;
		}

		[LineNumberTable(61)]
		internal static JButton GetBackButton(HtmlViewerFrame frame)
		{
			return frame.backButton;
		}

		[LineNumberTable(61)]
		internal static JTextField GetAddressField(HtmlViewerFrame frame)
		{
			return frame.addressField;
		}

		[HideFromJava]
		protected HtmlViewerFrame(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
