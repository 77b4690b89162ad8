// Stand-in for IKVM's Java class library (javax.swing.JEditorPane and javax.swing.text.html): the editor pane holds the
// loaded text of a page (setPage reads it through url.openStream()), its HTML document keeps the page text and one
// element per tag, the kit's view factory makes a view per element (images, form fields as components), and
// hyperlink listeners are told of links on demand (fireHyperlinkUpdate).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using java.awt;
using javax.swing.@event;
using javax.swing.text;

namespace javax.swing.text.html
{
	/// <summary>
	/// Page text lives in an HTMLDocument whose default root is rebuilt lazily after each insert or
	/// removal. Unlike the nested element tree Swing's HTML parser builds, that root is a flat
	/// "html" element with one leaf per start tag, found by regex. The pane asks the kit's factory
	/// for one view per leaf and adds form-field components as its children. It draws the other
	/// views stacked down its left edge. The load priority, unknown-tag and token-threshold
	/// settings are stored but never read.
	/// </summary>
	public class HTMLDocument : DefaultStyledDocument
	{

		private int asyncPriority = -1;
		private bool preservesUnknownTags = true;
		private int tokenThreshold = int.MaxValue;
		private java.net.URL @base;
		private PlainElement root;

		public HTMLDocument()
		{
		}

		public virtual java.net.URL getBase() => @base;
		public virtual void setBase(java.net.URL u) => @base = u;
		public virtual void setAsynchronousLoadPriority(int p) => asyncPriority = p;
		public virtual void setPreservesUnknownTags(bool preservesTags) => preservesUnknownTags = preservesTags;
		public virtual void setTokenThreshold(int n) => tokenThreshold = n;

		public override Element getDefaultRootElement()
		{
			PlainElement r = root;
			if (r == null)
			{
				r = BuildElements();
				root = r;
			}
			return r;
		}

		protected internal override void insertUpdate(int offset, int length, AttributeSet attr)
		{
			root = null;
			Match title = Regex.Match(AllText(), "<title[^>]*>(.*?)</title\\s*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			if (title.Success) putProperty(Document.TitleProperty, System.Net.WebUtility.HtmlDecode(title.Groups[1].Value.Trim()));
		}

		protected internal override void removeUpdate(int offset, int length)
		{
			root = null;
		}

		private static readonly Regex TagPattern = new Regex("<\\s*([a-zA-Z][a-zA-Z0-9]*)([^>]*)>", RegexOptions.Compiled);
		private static readonly Regex AttributePattern = new Regex("([a-zA-Z_:][-a-zA-Z0-9_:.]*)\\s*(?:=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s\"'>]+)))?", RegexOptions.Compiled);

		/// <summary>An "html" root with one leaf element per start tag, in document order, holding the tag's attributes.</summary>
		private PlainElement BuildElements()
		{
			string text = AllText();
			PlainElement r = new PlainElement(this, null, "html", null, 0, text.Length + 1);
			foreach (Match m in TagPattern.Matches(text))
			{
				SimpleAttributeSet attrs = new SimpleAttributeSet();
				string name = m.Groups[1].Value.ToLowerInvariant();
				attrs.addAttribute(StyleConstants.NameAttribute, name);
				foreach (Match a in AttributePattern.Matches(m.Groups[2].Value.TrimEnd('/')))
				{
					string value = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Success ? a.Groups[4].Value : "";
					attrs.addAttribute(a.Groups[1].Value.ToLowerInvariant(), System.Net.WebUtility.HtmlDecode(value));
				}
				r.children.Add(new PlainElement(this, r, name, attrs, m.Index, m.Index + m.Length));
			}
			return r;
		}

		/// <summary>The page's visible text: tags dropped, line breaks for block tags, entities decoded.</summary>
		internal string VisibleText()
		{
			string text = AllText();
			text = Regex.Replace(text, "<(script|style|head|title)[^>]*>.*?</\\1\\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<!--.*?-->", "", RegexOptions.Singleline);
			text = Regex.Replace(text, "\\s+", " ");
			text = Regex.Replace(text, "<(br|p|div|tr|li|h[1-6]|table|ul|ol|pre|blockquote)\\b[^>]*>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "</(p|div|tr|li|h[1-6]|table|ul|ol|pre|blockquote)\\s*>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]*>", "");
			text = System.Net.WebUtility.HtmlDecode(text).Replace('\u00a0', ' ');
			List<string> lines = new List<string>();
			foreach (string line in text.Split('\n'))
			{
				string t = line.Trim();
				if (t.Length > 0) lines.Add(t);
			}
			return string.Join("\n", lines);
		}

		public virtual void processHTMLFrameHyperlinkEvent(HTMLFrameHyperlinkEvent e)
		{
			// Without frames in the stand-in, a frame link loads its target into the pane showing this document.
			object source = e.getSource();
			if (source is JEditorPane pane && e.getURL() != null)
			{
				pane.setPage(e.getURL());
			}
		}
	}

	// A link event from inside a frameset; the headless editor shows no framesets, so it makes none of these.
	public class HTMLFrameHyperlinkEvent : HyperlinkEvent
	{
		public HTMLFrameHyperlinkEvent(object source, EventType type, java.net.URL targetURL) : base(source, type, targetURL) { }
	}

	public class HTMLEditorKit : StyledEditorKit
	{
		private static readonly ViewFactory defaultFactory = new HTMLFactory();

		public HTMLEditorKit()
		{
		}

		protected HTMLEditorKit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public override string getContentType() => "text/html";

		public override ViewFactory getViewFactory() => defaultFactory;

		public override Document createDefaultDocument()
		{
			HTMLDocument doc = new HTMLDocument();
			doc.setAsynchronousLoadPriority(4);
			doc.setTokenThreshold(100);
			return doc;
		}

		public class HTMLFactory : java.lang.Object, ViewFactory
		{
			/// <summary>
			/// Only img and the three form tags get views of their own. Every other tag gets a
			/// TagView that takes no space, unlike Swing, whose factory makes paragraph, block,
			/// table, list and other views.
			/// </summary>
			public virtual View create(Element elem)
			{
				switch (elem.getName())
				{
					case "img":
						return new ImageView(elem);
					case "input":
					case "select":
					case "textarea":
						return new FormView(elem);
					default:
						return new TagView(elem);
				}
			}
		}
	}

	/// <summary>The view of a tag that shows nothing of its own (the page text is drawn by the pane).</summary>
	internal sealed class TagView : View
	{
		internal TagView(Element elem) : base(elem)
		{
		}

		public override float getPreferredSpan(int axis) => 0;

		public override void paint(Graphics g, Shape allocation)
		{
		}
	}

	public class ImageView : View
	{
		private Image image;
		private bool loaded;

		public ImageView(Element elem) : base(elem)
		{
		}

		public virtual java.net.URL getImageURL()
		{
			string src = getElement().getAttributes().getAttribute("src") as string;
			if (src == null) return null;
			java.net.URL reference = (getDocument() as HTMLDocument)?.getBase();
			try
			{
				return reference != null ? new java.net.URL(reference, src) : new java.net.URL(src);
			}
			catch (java.net.MalformedURLException)
			{
				return null;
			}
		}

		public virtual Image getImage()
		{
			if (!loaded)
			{
				loaded = true;
				java.net.URL url = getImageURL();
				if (url != null) image = new ImageIcon(url).getImage();
			}
			return image;
		}

		public virtual string getAltText() => getElement().getAttributes().getAttribute("alt") as string;

		private int Attribute(string name, int fallback)
		{
			string v = getElement().getAttributes().getAttribute(name) as string;
			return v != null && int.TryParse(v, out int n) ? n : fallback;
		}

		public override float getPreferredSpan(int axis)
		{
			Image img = getImage();
			if (axis == X_AXIS) return Attribute("width", img?.getWidth(null) ?? 38);
			return Attribute("height", img?.getHeight(null) ?? 38);
		}

		public override void paint(Graphics g, Shape a)
		{
			Image img = getImage();
			Rectangle r = a?.getBounds() ?? new Rectangle(0, 0, 0, 0);
			if (img != null)
			{
				g.drawImage(img, r.x, r.y, r.width, r.height, null);
			}
			else if (getAltText() != null)
			{
				g.drawString(getAltText(), r.x, r.y + 12);
			}
		}
	}

	public class FormView : ComponentView
	{
		public const string SUBMIT = "Submit Query";
		public const string RESET = "Reset";

		public FormView(Element elem) : base(elem)
		{
		}

		private string Attr(string name) => getElement().getAttributes().getAttribute(name) as string;

		protected internal override Component createComponent()
		{
			string name = getElement().getName();
			// The text area starts from a value attribute, while Swing's fills from the text
			// enclosed by the element.
			if (name == "textarea") return new JScrollPane(new JTextArea(Attr("value") ?? "", 4, 20));
			// The combo box stays empty because option elements are never read into a model,
			// unlike Swing's FormView.
			if (name == "select") return new JComboBox();
			string type = (Attr("type") ?? "text").ToLowerInvariant();
			string value = Attr("value");
			switch (type)
			{
				case "submit":
				case "reset":
				case "button":
					return new JButton(value ?? (type == "reset" ? RESET : SUBMIT));
				case "image":
					{
						JButton b = new JButton();
						string src = Attr("src");
						if (src != null)
						{
							try
							{
								java.net.URL reference = (getDocument() as HTMLDocument)?.getBase();
								b.setIcon(new ImageIcon(reference != null ? new java.net.URL(reference, src) : new java.net.URL(src)));
							}
							catch (java.net.MalformedURLException)
							{
							}
						}
						return b;
					}
				case "checkbox":
					{
						JCheckBox c = new JCheckBox();
						c.setSelected(Attr("checked") != null);
						c.setBorder(new javax.swing.border.CompoundBorder(new javax.swing.border.EmptyBorder(0, 0, 0, 0), new javax.swing.border.EmptyBorder(2, 2, 2, 2)));
						return c;
					}
				case "radio":
					{
						JRadioButton r = new JRadioButton();
						r.setSelected(Attr("checked") != null);
						return r;
					}
				case "password":
					return new JPasswordField(value ?? "", Size(20));
				case "hidden":
					return null;
				default:
					return new JTextField(value ?? "", Size(20));
			}
		}

		private int Size(int fallback)
		{
			string s = Attr("size");
			return s != null && int.TryParse(s, out int n) && n > 0 ? n : fallback;
		}
	}
}

namespace javax.swing
{
	using javax.swing.text.html;

	public class JEditorPane : JTextComponent
	{
		private EditorKit kit;
		private string contentType = "text/plain";
		private java.net.URL page;
		private readonly List<HyperlinkListener> hyperlinkListeners = new List<HyperlinkListener>();
		private readonly List<View> views = new List<View>();
		private readonly List<Component> viewComponents = new List<Component>();
		private readonly RootView rootView;

		public JEditorPane()
		{
			rootView = new RootView(this);
			setLayout(new FlowLayout(FlowLayout.LEFT));
			setEditorKit(createDefaultEditorKit());
		}

		protected JEditorPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "EditorPaneUI";

		protected internal virtual EditorKit createDefaultEditorKit() => new DefaultEditorKit();

		public static EditorKit createEditorKitForContentType(string type)
		{
			if (type != null && type.StartsWith("text/html", System.StringComparison.OrdinalIgnoreCase)) return new HTMLEditorKit();
			return new DefaultEditorKit();
		}

		public virtual void setEditorKit(EditorKit kit)
		{
			EditorKit old = this.kit;
			old?.deinstall(this);
			this.kit = kit;
			if (kit != null)
			{
				kit.install(this);
				contentType = kit.getContentType();
				setDocument(kit.createDefaultDocument());
			}
			firePropertyChange("editorKit", old, kit);
		}

		private static string BaseType(string type)
		{
			int semi = type.IndexOf(';');
			return (semi >= 0 ? type.Substring(0, semi) : type).Trim().ToLowerInvariant();
		}

		public virtual string getContentType() => contentType;

		public virtual void setContentType(string type)
		{
			if (type == null) return;
			string baseType = BaseType(type);
			if (kit == null || kit.getContentType() != baseType)
			{
				setEditorKit(createEditorKitForContentType(baseType));
			}
			contentType = baseType;
		}

		public override void setDocument(Document doc)
		{
			base.setDocument(doc);
			RebuildViews();
		}

		public override void setText(string t)
		{
			Document doc = getDocument();
			if (doc is AbstractDocument ad) ad.replace(0, doc.getLength(), t ?? "", null);
			else base.setText(t);
			RebuildViews();
		}

		public virtual void setPage(string url)
		{
			setPage(new java.net.URL(url));
		}

		/// <summary>Reads the page through url.openStream() into a fresh document of the kit for its content type.</summary>
		public virtual void setPage(java.net.URL page)
		{
			if (page == null) throw new java.io.IOException("no page given");
			java.net.URL old = this.page;
			string oldRef = old?.toExternalForm();
			string newRef = page.toExternalForm();
			string oldNoRef = oldRef?.Split('#')[0];
			string newNoRef = newRef.Split('#')[0];
			// Loading is always synchronous, whatever the document's load priority. A change in
			// the fragment alone does not scroll. Swing loads asynchronously when the priority is
			// not negative and scrolls to the reference.
			if (old == null || oldNoRef != newNoRef)
			{
				java.io.InputStream input = page.openStream();
				try
				{
					byte[] data = ImageBytes.ReadAll(input);
					string path = newNoRef.ToLowerInvariant();
					// The type is guessed from the extension or the first bytes, and the text is
					// always decoded as UTF-8. Swing takes both the type and the charset from the
					// connection.
					if (path.EndsWith(".txt") || path.EndsWith(".text")) setContentType("text/plain");
					else if (kit == null || !(kit is HTMLEditorKit)) setContentType(path.EndsWith(".html") || path.EndsWith(".htm") || LooksLikeHtml(data) ? "text/html" : contentType);
					Document doc = kit.createDefaultDocument();
					if (doc is HTMLDocument hd) hd.setBase(page);
					object ignore = getDocument()?.getProperty("IgnoreCharsetDirective");
					if (ignore != null) doc.putProperty("IgnoreCharsetDirective", ignore);
					doc.putProperty(Document.StreamDescriptionProperty, page);
					doc.insertString(0, System.Text.Encoding.UTF8.GetString(data), null);
					setDocument(doc);
				}
				finally
				{
					input.close();
				}
			}
			this.page = page;
			firePropertyChange("page", old, page);
		}

		private static bool LooksLikeHtml(byte[] data)
		{
			string head = System.Text.Encoding.UTF8.GetString(data, 0, System.Math.Min(data.Length, 512)).TrimStart().ToLowerInvariant();
			return head.StartsWith("<!doctype html") || head.StartsWith("<html");
		}

		public virtual void addHyperlinkListener(HyperlinkListener listener) { if (listener != null) lock (hyperlinkListeners) hyperlinkListeners.Add(listener); }
		public virtual HyperlinkListener[] getHyperlinkListeners() { lock (hyperlinkListeners) return hyperlinkListeners.ToArray(); }

		public virtual void fireHyperlinkUpdate(HyperlinkEvent e)
		{
			HyperlinkListener[] copy = getHyperlinkListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].hyperlinkUpdate(e);
		}

		// ---- views: the kit's factory makes one per element; component views add their component ----

		private void RebuildViews()
		{
			if (rootView == null) return;
			foreach (Component c in viewComponents) base.remove(c);
			viewComponents.Clear();
			views.Clear();
			Document doc = getDocument();
			ViewFactory factory = kit?.getViewFactory();
			if (!(doc is HTMLDocument) || factory == null) return;
			Element root = doc.getDefaultRootElement();
			for (int i = 0; i < root.getElementCount(); i++)
			{
				View v = factory.create(root.getElement(i));
				if (v == null) continue;
				v.setParent(rootView);
				views.Add(v);
				if (v is ComponentView cv)
				{
					Component c = cv.getComponent();
					if (c != null)
					{
						viewComponents.Add(c);
						base.addImpl(c, null, -1);
					}
				}
			}
			revalidate();
			repaint();
		}

		private sealed class RootView : View
		{
			private readonly JEditorPane pane;

			internal RootView(JEditorPane pane) : base(null)
			{
				this.pane = pane;
				host = pane;
			}

			public override Document getDocument() => pane.getDocument();
			public override ViewFactory getViewFactory() => pane.kit?.getViewFactory();
			public override float getPreferredSpan(int axis) => 0;
			public override void paint(Graphics g, Shape allocation) { }
		}

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			int x = getInsets().left;
			int y = getInsets().top;
			foreach (View v in views)
			{
				if (v is ComponentView) continue;
				int w = (int)v.getPreferredSpan(View.X_AXIS);
				int h = (int)v.getPreferredSpan(View.Y_AXIS);
				if (w <= 0 || h <= 0) continue;
				v.paint(g, new Rectangle(x, y, w, h));
				y += h;
			}
		}

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			Dimension d = TextExtent(PictureText());
			Insets i = getInsets();
			int w = d.width;
			int h = d.height;
			foreach (Component c in viewComponents)
			{
				Dimension p = c.getPreferredSize();
				w = System.Math.Max(w, p.width);
				h += p.height;
			}
			return new Dimension(w + i.left + i.right, h + i.top + i.bottom);
		}

		public override bool getScrollableTracksViewportWidth() => true;

		internal override string PictureText()
		{
			Document doc = getDocument();
			if (doc is HTMLDocument hd) return hd.VisibleText();
			return getText();
		}
	}
}
