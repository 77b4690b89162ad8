// Stand-in for IKVM's Java class library (javax.swing.text): documents hold their text in memory and tell their
// DocumentListeners of inserts and removals; elements are the document's lines (or, for HTML, its tags);
// JTextComponent edits the document (setText removes then inserts, as Swing fires it) and types KEY_TYPED keys;
// views and view factories are the plain hierarchy the HTML classes build on.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using javax.swing.@event;

namespace javax.swing.text
{
	public class BadLocationException : java.lang.Exception
	{
		private readonly int offs;

		public BadLocationException(string s, int offs) : base(s)
		{
			this.offs = offs;
		}

	}

	public interface AttributeSet
	{
		int getAttributeCount();
		bool isDefined(object attrName);
		bool isEqual(AttributeSet attr);
		AttributeSet copyAttributes();
		object getAttribute(object key);
		java.util.Enumeration getAttributeNames();
		bool containsAttribute(object name, object value);
		bool containsAttributes(AttributeSet attributes);
		AttributeSet getResolveParent();

		public static readonly object NameAttribute = "name";
		public static readonly object ResolveAttribute = "resolver";
	}

	public interface MutableAttributeSet : AttributeSet
	{
		void addAttribute(object name, object value);
		void addAttributes(AttributeSet attributes);
		void removeAttribute(object name);
		void setResolveParent(AttributeSet parent);
	}

	public class SimpleAttributeSet : java.lang.Object, MutableAttributeSet, java.io.Serializable, java.lang.Cloneable
	{
		private readonly Dictionary<object, object> table = new Dictionary<object, object>();
		private readonly List<object> order = new List<object>();

		public SimpleAttributeSet()
		{
		}

		public SimpleAttributeSet(AttributeSet source)
		{
			addAttributes(source);
		}

		public virtual int getAttributeCount() => table.Count;
		public virtual bool isDefined(object attrName) => attrName != null && table.ContainsKey(attrName);

		public virtual bool isEqual(AttributeSet attr)
		{
			if (attr == null || attr.getAttributeCount() != getAttributeCount()) return false;
			return containsAttributes(attr);
		}

		public virtual AttributeSet copyAttributes() => new SimpleAttributeSet(this);

		public virtual object getAttribute(object name)
		{
			if (name != null && table.TryGetValue(name, out object v)) return v;
			AttributeSet parent = getResolveParent();
			return parent?.getAttribute(name);
		}

		public virtual java.util.Enumeration getAttributeNames()
		{
			java.util.Vector names = new java.util.Vector();
			foreach (object n in order) names.addElement(n);
			return names.elements();
		}

		public virtual bool containsAttribute(object name, object value)
		{
			object v = getAttribute(name);
			return v != null && v.Equals(value);
		}

		public virtual bool containsAttributes(AttributeSet attributes)
		{
			for (java.util.Enumeration e = attributes.getAttributeNames(); e.hasMoreElements();)
			{
				object n = e.nextElement();
				if (!containsAttribute(n, attributes.getAttribute(n))) return false;
			}
			return true;
		}

		public virtual AttributeSet getResolveParent() => table.TryGetValue(AttributeSet.ResolveAttribute, out object p) ? p as AttributeSet : null;

		public virtual void addAttribute(object name, object value)
		{
			if (!table.ContainsKey(name)) order.Add(name);
			table[name] = value;
		}

		public virtual void addAttributes(AttributeSet attributes)
		{
			if (attributes == null) return;
			for (java.util.Enumeration e = attributes.getAttributeNames(); e.hasMoreElements();)
			{
				object n = e.nextElement();
				addAttribute(n, attributes.getAttribute(n));
			}
		}

		public virtual void removeAttribute(object name)
		{
			if (table.Remove(name)) order.Remove(name);
		}

		public virtual void setResolveParent(AttributeSet parent) => addAttribute(AttributeSet.ResolveAttribute, parent);

		public virtual object clone() => new SimpleAttributeSet(this);

		public override string toString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (object k in order) sb.Append(k).Append('=').Append(table[k]).Append(' ');
			return sb.ToString();
		}
	}

	public class StyleConstants : java.lang.Object
	{
		public static readonly object NameAttribute = AttributeSet.NameAttribute;
		public static readonly object ResolveAttribute = AttributeSet.ResolveAttribute;
		public static readonly object Bold = "bold";
		public static readonly object Italic = "italic";
		public static readonly object Underline = "underline";
		public static readonly object Foreground = "foreground";
		public static readonly object Background = "background";

		public static bool isBold(AttributeSet a) => a.getAttribute(Bold) is java.lang.Boolean b && b.booleanValue();
		public static bool isItalic(AttributeSet a) => a.getAttribute(Italic) is java.lang.Boolean b && b.booleanValue();
		public static Color getForeground(AttributeSet a) => a.getAttribute(Foreground) as Color ?? Color.black;
		public static void setForeground(MutableAttributeSet a, Color fg) => a.addAttribute(Foreground, fg);
	}

	public interface Element
	{
		Document getDocument();
		Element getParentElement();
		string getName();
		AttributeSet getAttributes();
		int getStartOffset();
		int getEndOffset();
		int getElementIndex(int offset);
		int getElementCount();
		Element getElement(int index);
		bool isLeaf();
	}

	public interface Position
	{
		int getOffset();
	}

	public interface Document
	{
		int getLength();
		void addDocumentListener(DocumentListener listener);
		void removeDocumentListener(DocumentListener listener);
		object getProperty(object key);
		void putProperty(object key, object value);
		void remove(int offs, int len);
		void insertString(int offset, string str, AttributeSet a);
		string getText(int offset, int length);
		Element getDefaultRootElement();
		Element[] getRootElements();
		Position getStartPosition();
		Position getEndPosition();
		Position createPosition(int offs);
		void render(java.lang.Runnable r);

		public const string StreamDescriptionProperty = "stream";
		public const string TitleProperty = "title";
	}

	/// <summary>The element kinds AbstractDocument builds: a branch holding leaves, each leaf a span of text.</summary>
	public class PlainElement : java.lang.Object, Element
	{
		private readonly Document document;
		private readonly Element parent;
		private readonly string name;
		private readonly AttributeSet attributes;
		internal int start;
		internal int end;
		internal readonly List<Element> children = new List<Element>();

		internal PlainElement(Document document, Element parent, string name, AttributeSet attributes, int start, int end)
		{
			this.document = document;
			this.parent = parent;
			this.name = name;
			this.attributes = attributes ?? new SimpleAttributeSet();
			this.start = start;
			this.end = end;
		}

		public virtual Document getDocument() => document;
		public virtual Element getParentElement() => parent;
		public virtual string getName() => name;
		public virtual AttributeSet getAttributes() => attributes;
		public virtual int getStartOffset() => children.Count > 0 ? children[0].getStartOffset() : start;
		public virtual int getEndOffset() => children.Count > 0 ? children[children.Count - 1].getEndOffset() : end;
		public virtual int getElementCount() => children.Count;
		public virtual Element getElement(int index) => index >= 0 && index < children.Count ? children[index] : null;
		public virtual bool isLeaf() => children.Count == 0 && name != AbstractDocument.ParagraphElementName && name != AbstractDocument.SectionElementName && name != "html";

		public virtual int getElementIndex(int offset)
		{
			for (int i = 0; i < children.Count; i++)
			{
				if (offset < children[i].getEndOffset()) return i;
			}
			return System.Math.Max(0, children.Count - 1);
		}

		public override string toString() => name + "[" + getStartOffset() + "," + getEndOffset() + "]";
	}

	public abstract class AbstractDocument : java.lang.Object, Document, java.io.Serializable
	{
		public const string ParagraphElementName = "paragraph";
		public const string SectionElementName = "section";

		private readonly System.Text.StringBuilder content = new System.Text.StringBuilder();
		private readonly List<DocumentListener> listeners = new List<DocumentListener>();
		private readonly Dictionary<object, object> properties = new Dictionary<object, object>();
		private readonly object sync = new object();

		protected AbstractDocument()
		{
		}

		protected AbstractDocument(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		public virtual int getLength()
		{
			lock (sync) return content.Length;
		}

		public virtual string getText(int offset, int length)
		{
			lock (sync)
			{
				if (offset < 0 || length < 0 || offset + length > content.Length) throw new BadLocationException("outside the text", offset);
				return content.ToString(offset, length);
			}
		}

		internal string AllText()
		{
			lock (sync) return content.ToString();
		}

		/// <summary>
		/// A listener may edit the document from inside its own insertUpdate or removeUpdate in
		/// this stub, since no write lock is held while listeners run; Swing's AbstractDocument
		/// throws IllegalStateException for a mutation attempted during notification.
		/// </summary>
		public virtual void insertString(int offs, string str, AttributeSet a)
		{
			InsertDirect(offs, str, a);
		}

		private void InsertDirect(int offs, string str, AttributeSet a)
		{
			if (str == null || str.Length == 0) return;
			lock (sync)
			{
				if (offs < 0 || offs > content.Length) throw new BadLocationException("outside the text", offs);
				content.Insert(offs, str);
			}
			insertUpdate(offs, str.Length, a);
			fireInsertUpdate(new DefaultDocumentEvent(this, offs, str.Length, DocumentEvent.EventType.INSERT));
		}

		public virtual void remove(int offs, int len)
		{
			RemoveDirect(offs, len);
		}

		private void RemoveDirect(int offs, int len)
		{
			if (len <= 0) return;
			lock (sync)
			{
				if (offs < 0 || offs + len > content.Length) throw new BadLocationException("outside the text", offs);
				content.Remove(offs, len);
			}
			removeUpdate(offs, len);
			fireRemoveUpdate(new DefaultDocumentEvent(this, offs, len, DocumentEvent.EventType.REMOVE));
		}

		public virtual void replace(int offset, int length, string text, AttributeSet attrs)
		{
			RemoveDirect(offset, length);
			InsertDirect(offset, text, attrs);
		}

		// Hooks for subclasses that keep element structures in step with the text.
		protected internal virtual void insertUpdate(int offset, int length, AttributeSet attr)
		{
		}

		protected internal virtual void removeUpdate(int offset, int length)
		{
		}

		public virtual void addDocumentListener(DocumentListener listener)
		{
			if (listener == null) return;
			lock (listeners) listeners.Add(listener);
		}

		public virtual void removeDocumentListener(DocumentListener listener)
		{
			lock (listeners) listeners.Remove(listener);
		}

		public virtual DocumentListener[] getDocumentListeners()
		{
			lock (listeners) return listeners.ToArray();
		}

		protected internal virtual void fireInsertUpdate(DocumentEvent e)
		{
			DocumentListener[] copy = getDocumentListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].insertUpdate(e);
		}

		protected internal virtual void fireRemoveUpdate(DocumentEvent e)
		{
			DocumentListener[] copy = getDocumentListeners();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].removeUpdate(e);
		}

		public virtual object getProperty(object key)
		{
			lock (properties) return key != null && properties.TryGetValue(key, out object v) ? v : null;
		}

		public virtual void putProperty(object key, object value)
		{
			lock (properties)
			{
				if (value == null) properties.Remove(key);
				else properties[key] = value;
			}
		}

		public abstract Element getDefaultRootElement();

		public virtual Element[] getRootElements() => new Element[] { getDefaultRootElement() };

		public virtual Position getStartPosition() => new FixedPosition(0);

		public virtual Position getEndPosition() => new FixedPosition(getLength() + 1);

		/// <summary>
		/// The offset stays as given even after text is inserted or removed before it. This differs
		/// from Swing, whose positions move with each edit so they keep marking the same character.
		/// </summary>
		public virtual Position createPosition(int offs) => new FixedPosition(offs);

		public virtual void render(java.lang.Runnable r)
		{
			lock (sync) r.run();
		}

		private sealed class FixedPosition : java.lang.Object, Position
		{
			private readonly int offset;
			internal FixedPosition(int offset) { this.offset = offset; }
			public int getOffset() => offset;
		}

		public class DefaultDocumentEvent : java.lang.Object, DocumentEvent
		{
			private readonly AbstractDocument document;
			private readonly int offset;
			private readonly int length;
			private readonly DocumentEvent.EventType type;

			public DefaultDocumentEvent(AbstractDocument document, int offs, int len, DocumentEvent.EventType type)
			{
				this.document = document;
				offset = offs;
				length = len;
				this.type = type;
			}

			public virtual int getOffset() => offset;
			public virtual int getLength() => length;
			public virtual Document getDocument() => document;
			public virtual DocumentEvent.EventType getType() => type;
			public override string toString() => type + " [" + offset + "," + length + "]";
		}
	}

	/// <summary>A document of plain text whose root element holds one element per line.</summary>
	public class PlainDocument : AbstractDocument
	{
		public const string tabSizeAttribute = "tabSize";

		public PlainDocument()
		{
			putProperty(tabSizeAttribute, java.lang.Integer.valueOf(8));
		}

		/// <summary>
		/// The root and its line elements are built anew from the current text on each call, so two
		/// calls around an edit give different objects. Swing keeps one root for the document and
		/// updates its lines in place as the text changes.
		/// </summary>
		public override Element getDefaultRootElement()
		{
			PlainElement root = new PlainElement(this, null, SectionElementName, null, 0, getLength() + 1);
			string text = AllText() + "\n";
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n')
				{
					root.children.Add(new PlainElement(this, root, ParagraphElementName, null, start, i + 1));
					start = i + 1;
				}
			}
			return root;
		}
	}

	public interface ViewFactory
	{
		View create(Element elem);
	}

	public abstract class View : java.lang.Object, SwingConstants
	{
		public const int X_AXIS = 0;
		public const int Y_AXIS = 1;

		private readonly Element elem;
		private View parent;
		internal Container host;

		public View(Element elem)
		{
			this.elem = elem;
		}

		public virtual View getParent() => parent;
		public virtual void setParent(View parent) => this.parent = parent;
		public virtual Element getElement() => elem;
		public virtual Document getDocument() => elem?.getDocument();
		public virtual int getStartOffset() => elem?.getStartOffset() ?? 0;
		public virtual int getEndOffset() => elem?.getEndOffset() ?? 0;
		public virtual AttributeSet getAttributes() => elem?.getAttributes();
		public virtual bool isVisible() => true;
		public virtual void setSize(float width, float height) { }

		public virtual Container getContainer() => host ?? parent?.getContainer();

		public virtual ViewFactory getViewFactory() => parent?.getViewFactory();

		public abstract float getPreferredSpan(int axis);

		public abstract void paint(Graphics g, Shape allocation);
	}

	/// <summary>A view that shows a component (made by createComponent) inside the text component.</summary>
	public class ComponentView : View
	{
		private Component component;

		public ComponentView(Element elem) : base(elem)
		{
		}

		/// <summary>
		/// This stub always gives null, so getComponent stays null and the preferred span is 0.
		/// Swing's ComponentView instead takes the component stored under StyleConstants' component
		/// attribute of the element.
		/// </summary>
		protected internal virtual Component createComponent() => null;

		public Component getComponent()
		{
			if (component == null) component = createComponent();
			return component;
		}

		public override float getPreferredSpan(int axis)
		{
			Component c = getComponent();
			if (c == null) return 0;
			Dimension d = c.getPreferredSize();
			return axis == X_AXIS ? d.width : d.height;
		}

		public override void paint(Graphics g, Shape a)
		{
		}
	}

	public abstract class EditorKit : java.lang.Object, java.lang.Cloneable, java.io.Serializable
	{
		protected EditorKit()
		{
		}

		protected EditorKit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		public abstract string getContentType();

		public virtual ViewFactory getViewFactory() => null;

		public abstract Document createDefaultDocument();

		public virtual void install(JEditorPane c) { }

		public virtual void deinstall(JEditorPane c) { }

		/// <summary>
		/// All bytes are decoded as UTF-8 and inserted unchanged, with "\r\n" and "\r" kept as they
		/// are. Swing's DefaultEditorKit reads with the default charset, turns each line ending
		/// into "\n", and records the original ending in the document.
		/// </summary>
		public virtual void read(java.io.InputStream @in, Document doc, int pos)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			byte[] buffer = new byte[8192];
			int n;
			while ((n = @in.read(buffer, 0, buffer.Length)) > 0) ms.Write(buffer, 0, n);
			doc.insertString(pos, System.Text.Encoding.UTF8.GetString(ms.ToArray()), null);
		}

	}

	public class DefaultEditorKit : EditorKit
	{

		public DefaultEditorKit()
		{
		}

		protected DefaultEditorKit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public override string getContentType() => "text/plain";

		public override Document createDefaultDocument() => new PlainDocument();
	}

	/// <summary>
	/// Only the document kind differs from DefaultEditorKit here, so getViewFactory still gives
	/// null. Swing's StyledEditorKit returns a factory that builds views for paragraph, content,
	/// component and icon elements.
	/// </summary>
	public class StyledEditorKit : DefaultEditorKit
	{
		public StyledEditorKit()
		{
		}

		protected StyledEditorKit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public override Document createDefaultDocument() => new DefaultStyledDocument();
	}

	public class DefaultStyledDocument : AbstractDocument
	{
		public DefaultStyledDocument()
		{
		}

		/// <summary>
		/// The whole text forms one paragraph element with no leaves, whatever the newlines. For
		/// "ab\ncd" that is paragraph [0,6]. Swing's DefaultStyledDocument gives one paragraph per
		/// line, each holding content leaves.
		/// </summary>
		public override Element getDefaultRootElement()
		{
			PlainElement root = new PlainElement(this, null, SectionElementName, null, 0, getLength() + 1);
			root.children.Add(new PlainElement(this, root, ParagraphElementName, null, 0, getLength() + 1));
			return root;
		}
	}

	public interface Keymap
	{
		string getName();
		Action getAction(KeyStroke key);
		void addActionForKeyStroke(KeyStroke key, Action a);
		void removeKeyStrokeBinding(KeyStroke keys);
		bool isLocallyDefined(KeyStroke key);
		KeyStroke[] getBoundKeyStrokes();
		Action getDefaultAction();
		void setDefaultAction(Action a);
		Keymap getResolveParent();
		void setResolveParent(Keymap parent);
	}

	internal sealed class PlainKeymap : java.lang.Object, Keymap
	{
		private readonly string name;
		private readonly Dictionary<KeyStroke, Action> bindings = new Dictionary<KeyStroke, Action>();
		private Keymap parent;
		private Action defaultAction;

		internal PlainKeymap(string name, Keymap parent)
		{
			this.name = name;
			this.parent = parent;
		}

		public string getName() => name;

		public Action getAction(KeyStroke key)
		{
			if (key != null && bindings.TryGetValue(key, out Action a)) return a;
			return parent?.getAction(key);
		}

		public void addActionForKeyStroke(KeyStroke key, Action a) => bindings[key] = a;
		public void removeKeyStrokeBinding(KeyStroke key) => bindings.Remove(key);
		public bool isLocallyDefined(KeyStroke key) => bindings.ContainsKey(key);
		public KeyStroke[] getBoundKeyStrokes() => new List<KeyStroke>(bindings.Keys).ToArray();
		public Action getDefaultAction() => defaultAction ?? parent?.getDefaultAction();
		public void setDefaultAction(Action a) => defaultAction = a;
		public Keymap getResolveParent() => parent;
		public void setResolveParent(Keymap parent) => this.parent = parent;
	}

	public abstract class JTextComponent : JComponent, Scrollable
	{
		public const string DEFAULT_KEYMAP = "default";

		private static readonly Keymap defaultKeymap = new PlainKeymap(DEFAULT_KEYMAP, null);

		private Document model;
		private bool editable = true;
		private int caretPosition;
		private int markPosition;
		private Insets margin = new Insets(2, 2, 2, 2);
		private Keymap keymap;
		private readonly DocumentTracker tracker;

		public JTextComponent()
		{
			tracker = new DocumentTracker(this);
			keymap = new PlainKeymap(null, defaultKeymap);
			setFocusable(true);
			setOpaque(true);
		}

		protected JTextComponent(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this() { }

		public override string getUIClassID() => "TextUI";

		public virtual Document getDocument() => model;

		public virtual void setDocument(Document doc)
		{
			Document old = model;
			old?.removeDocumentListener(tracker);
			model = doc;
			doc?.addDocumentListener(tracker);
			caretPosition = markPosition = 0;
			firePropertyChange("document", old, doc);
			revalidate();
			repaint();
		}

		public virtual string getText()
		{
			Document doc = getDocument();
			if (doc == null) return "";
			return doc.getText(0, doc.getLength());
		}

		public virtual string getText(int offs, int len) => getDocument().getText(offs, len);

		public virtual void setText(string t)
		{
			Document doc = getDocument();
			if (doc == null) return;
			if (doc is AbstractDocument ad)
			{
				ad.replace(0, doc.getLength(), t, null);
			}
			else
			{
				doc.remove(0, doc.getLength());
				doc.insertString(0, t, null);
			}
		}

		public virtual bool isEditable() => editable;

		public virtual void setEditable(bool b)
		{
			if (b == editable) return;
			bool old = editable;
			editable = b;
			firePropertyChange("editable", java.lang.Boolean.valueOf(old), java.lang.Boolean.valueOf(editable));
			repaint();
		}

		public virtual void setMargin(Insets m)
		{
			Insets old = margin;
			margin = m;
			firePropertyChange("margin", old, m);
			revalidate();
		}

		public override Insets getInsets()
		{
			Insets b = base.getInsets();
			Insets m = margin ?? new Insets(0, 0, 0, 0);
			return new Insets(b.top + m.top, b.left + m.left, b.bottom + m.bottom, b.right + m.right);
		}

		public virtual Keymap getKeymap() => keymap;

		// ---- caret and selection ----

		public virtual void setCaretPosition(int position)
		{
			// Any value is stored as given, including one below 0 or past the document length.
			// Swing throws IllegalArgumentException for such a position here and in
			// moveCaretPosition.
			caretPosition = markPosition = position;
		}

		public virtual void moveCaretPosition(int pos)
		{
			caretPosition = pos;
		}

		public virtual int getSelectionStart() => System.Math.Min(caretPosition, markPosition);
		public virtual int getSelectionEnd() => System.Math.Max(caretPosition, markPosition);

		public virtual void select(int selectionStart, int selectionEnd)
		{
			int docLength = getDocument()?.getLength() ?? 0;
			if (selectionStart < 0) selectionStart = 0;
			if (selectionStart > docLength) selectionStart = docLength;
			if (selectionEnd > docLength) selectionEnd = docLength;
			if (selectionEnd < selectionStart) selectionEnd = selectionStart;
			markPosition = selectionStart;
			caretPosition = selectionEnd;
		}

		public virtual void selectAll()
		{
			Document doc = getDocument();
			if (doc != null)
			{
				markPosition = 0;
				caretPosition = doc.getLength();
			}
		}

		public virtual void replaceSelection(string content)
		{
			Document doc = getDocument();
			if (doc == null) return;
			int start = getSelectionStart();
			int end = getSelectionEnd();
			if (doc is AbstractDocument ad)
			{
				ad.replace(start, end - start, content, null);
			}
			else
			{
				if (end != start) doc.remove(start, end - start);
				if (!string.IsNullOrEmpty(content)) doc.insertString(start, content, null);
			}
			int caret = System.Math.Min(start + (content?.Length ?? 0), doc.getLength());
			caretPosition = markPosition = caret;
		}

		// Keeps the caret in range as the document changes (as Swing's caret does on update).
		private sealed class DocumentTracker : java.lang.Object, DocumentListener
		{
			private readonly JTextComponent owner;

			internal DocumentTracker(JTextComponent owner)
			{
				this.owner = owner;
			}

			public void insertUpdate(DocumentEvent e)
			{
				int offset = e.getOffset();
				int len = e.getLength();
				if (owner.caretPosition >= offset) owner.caretPosition += len;
				if (owner.markPosition >= offset) owner.markPosition += len;
				owner.revalidate();
				owner.repaint();
			}

			public void removeUpdate(DocumentEvent e)
			{
				int offset = e.getOffset();
				int len = e.getLength();
				if (owner.caretPosition > offset) owner.caretPosition = System.Math.Max(offset, owner.caretPosition - len);
				if (owner.markPosition > offset) owner.markPosition = System.Math.Max(offset, owner.markPosition - len);
				owner.repaint();
			}

			public void changedUpdate(DocumentEvent e)
			{
				owner.repaint();
			}
		}

		// ---- keys: keymap bindings first, then typing ----

		protected internal override bool processKeyBinding(KeyStroke ks, KeyEvent e, int condition, bool pressed)
		{
			if (condition == WHEN_FOCUSED && keymap != null)
			{
				Action a = keymap.getAction(ks);
				if (a != null && SwingUtilities.notifyAction(a, ks, e, this, e.getModifiers())) return true;
			}
			return base.processKeyBinding(ks, e, condition, pressed);
		}

		protected internal override void processKeyEvent(KeyEvent e)
		{
			base.processKeyEvent(e);
			// A component that is not editable also ignores the arrow, Home and End keys below. In
			// Swing, the caret can still be moved through text that is not editable.
			if (e.isConsumed() || !isEditable() || !isEnabled()) return;
			int mods = e.getModifiers();
			bool command = (mods & (InputEvent.CTRL_MASK | InputEvent.META_MASK | InputEvent.ALT_MASK)) != 0;
			if (e.getID() == KeyEvent.KEY_TYPED)
			{
				char c = e.getKeyChar();
				if (!command && c >= ' ' && c != (char)127 && c != KeyEvent.CHAR_UNDEFINED)
				{
					replaceSelection(c.ToString());
					e.consume();
				}
			}
			else if (e.getID() == KeyEvent.KEY_PRESSED)
			{
				Document doc = getDocument();
				int start = getSelectionStart();
				int end = getSelectionEnd();
				switch (e.getKeyCode())
				{
					case KeyEvent.VK_BACK_SPACE:
						if (start != end) replaceSelection("");
						else if (start > 0) doc.remove(start - 1, 1);
						e.consume();
						break;
					case KeyEvent.VK_DELETE:
						if (start != end) replaceSelection("");
						else if (start < doc.getLength()) doc.remove(start, 1);
						e.consume();
						break;
					case KeyEvent.VK_LEFT:
						setCaretPosition(System.Math.Max(0, start == end ? start - 1 : start));
						e.consume();
						break;
					case KeyEvent.VK_RIGHT:
						setCaretPosition(System.Math.Min(doc.getLength(), start == end ? end + 1 : end));
						e.consume();
						break;
					// Home and End jump to the start and end of the whole document. In Swing's
					// text areas they go to the start and end of the current line, and Ctrl+Home
					// and Ctrl+End move to the document's ends.
					case KeyEvent.VK_HOME:
						setCaretPosition(0);
						e.consume();
						break;
					case KeyEvent.VK_END:
						setCaretPosition(doc.getLength());
						e.consume();
						break;
				}
			}
		}

		// ---- Scrollable ----

		public virtual Dimension getPreferredScrollableViewportSize() => getPreferredSize();

		public virtual int getScrollableUnitIncrement(Rectangle visibleRect, int orientation, int direction)
		{
			int h = javax.swing.plaf.basic.TextMeasure.Height(javax.swing.plaf.basic.TextMeasure.Metrics(this));
			return orientation == SwingConstants.VERTICAL ? h : System.Math.Max(1, visibleRect.width / 10);
		}

		public virtual int getScrollableBlockIncrement(Rectangle visibleRect, int orientation, int direction) => orientation == SwingConstants.VERTICAL ? visibleRect.height : visibleRect.width;

		public virtual bool getScrollableTracksViewportWidth()
		{
			Container p = getParent();
			return p is JViewport vp && vp.getWidth() > getPreferredSize().width;
		}

		public virtual bool getScrollableTracksViewportHeight()
		{
			Container p = getParent();
			return p is JViewport vp && vp.getHeight() > getPreferredSize().height;
		}

		// ---- size and screen ----

		internal Dimension TextExtent(string text)
		{
			FontMetrics fm = javax.swing.plaf.basic.TextMeasure.Metrics(this);
			int lineHeight = javax.swing.plaf.basic.TextMeasure.Height(fm);
			string[] lines = (text ?? "").Split('\n');
			int w = 0;
			foreach (string line in lines) w = System.Math.Max(w, javax.swing.plaf.basic.TextMeasure.Width(fm, line));
			return new Dimension(w + 2, lines.Length * lineHeight);
		}

		internal int ColumnWidth() => System.Math.Max(1, javax.swing.plaf.basic.TextMeasure.Width(javax.swing.plaf.basic.TextMeasure.Metrics(this), "m"));

		internal int RowHeight() => javax.swing.plaf.basic.TextMeasure.Height(javax.swing.plaf.basic.TextMeasure.Metrics(this));

		public override Dimension getPreferredSize()
		{
			if (isPreferredSizeSet()) return base.getPreferredSize();
			Dimension d = TextExtent(getText());
			Insets i = getInsets();
			return new Dimension(d.width + i.left + i.right, d.height + i.top + i.bottom);
		}

		public override Dimension getMinimumSize() => isMinimumSizeSet() ? base.getMinimumSize() : new Dimension(4, RowHeight());

		internal override string PictureText() => getText();
	}
}
