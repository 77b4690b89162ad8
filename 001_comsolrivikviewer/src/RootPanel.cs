/*
 * Lets a plain AWT panel host a Swing JRootPane, so content, layered and glass panes can be used
 * inside an AWT container. The constructor places a root pane in the center of a BorderLayout
 * while rootPaneCheckingEnabled is still false, then switches checking on. From then on, direct
 * add and setLayout calls throw an Error that points to the content pane. A remove call is
 * forwarded to the content pane unless it names the root pane itself. The pane getters and setters
 * all delegate to the current root pane.
 */
using java.lang;
using java.awt;
using javax.accessibility;
using javax.swing;
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.solrivik.viewer {
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] {
		"javax.accessibility.Accessible",
		"javax.swing.RootPaneContainer"
	})]
	public class RootPanel : java.awt.Panel, javax.accessibility.Accessible, javax.swing.RootPaneContainer {
		// Created lazily by getAccessibleContext and then reused.
		protected internal javax.accessibility.AccessibleContext accessibleContext;
		protected internal javax.swing.JRootPane rootPane;
		// While true, addImpl and setLayout throw. SetRootPane and the constructor keep it false
		// around their own changes to the panel.
		protected internal bool rootPaneCheckingEnabled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(130)]
		protected internal virtual JRootPane CreateRootPane() {
			return new JRootPane();
		}

		protected internal virtual bool IsRootPaneCheckingEnabled() {
			return rootPaneCheckingEnabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 146, 104, 140, 103, 104, 135, 103, 149, 74, 98, 130 })]
		protected internal virtual void SetRootPane(JRootPane jrp) {
			if (rootPane != null) {
				@remove(rootPane);
			}
			rootPane = jrp;
			if (rootPane != null) {
				int num = ((!IsRootPaneCheckingEnabled()) ? 0 : 1);
				try {
					SetRootPaneCheckingEnabled(false);
					@add(rootPane, "Center");
				} finally {
					SetRootPaneCheckingEnabled(num != 0);
				}
			}
		}

		protected internal virtual void SetRootPaneCheckingEnabled(bool b) {
			int num = ((!b) ? 0 : 1);
			rootPaneCheckingEnabled = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(282)]
		public virtual Container getContentPane() {
			return getRootPane().getContentPane();
		}

		public virtual JRootPane getRootPane() {
			return rootPane;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 121, 108 })]
		private Error CreateMisuseError(string method) {
			string className = getClass().getName();
			return new Error("Do not use " + className + "." + method + "() use " + className + ".getContentPane()." + method + "() instead");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 93, 105, 201, 140 })]
		public override void remove(Component c) {
			// Only the root pane itself is removed from this panel; any other component is taken
			// out of the content pane.
			if (c == rootPane) {
				base.remove(c);
			} else {
				getContentPane().remove(c);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 118, 104, 145, 135 })]
		public override void setLayout(LayoutManager lm) {
			if (IsRootPaneCheckingEnabled()) {
				throw CreateMisuseError("setLayout");
			}
			base.setLayout(lm);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 47, 232, 50, 231, 161, 41, 231, 158, 232, 230, 73, 107, 139, 107, 107, 108, 231, 69, 103, 208, 104 })]
		[Throws(new string[] { "java.awt.HeadlessException" })]
		public RootPanel() {
			// Checking must be off here, or setLayout and the add inside SetRootPane would throw.
			// It is switched on only after the root pane is in place.
			rootPaneCheckingEnabled = false;
			accessibleContext = null;
			setForeground(Color.black);
			setBackground(Color.white);
			setLocale(JComponent.getDefaultLocale());
			setLayout(new BorderLayout());
			SetRootPane(CreateRootPane());
			SetRootPaneCheckingEnabled(true);
			setFocusCycleRoot(true);
			setFocusTraversalPolicy(KeyboardFocusManager.getCurrentKeyboardFocusManager().getDefaultFocusTraversalPolicy());
			// Mask 8 is AWTEvent.KEY_EVENT_MASK, so key events reach this panel even when no key
			// listener is registered.
			enableEvents(8L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 88, 103 })]
		public override void update(Graphics g) {
			// Paints directly instead of letting the default AWT update clear the background
			// first.
			paint(g);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 78, 104, 145, 137 })]
		protected internal override void addImpl(Component c, object obj, int i) {
			if (IsRootPaneCheckingEnabled()) {
				throw CreateMisuseError("add");
			}
			base.addImpl(c, obj, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 187, 108 })]
		public virtual void setContentPane(Container c) {
			getRootPane().setContentPane(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(314)]
		public virtual JLayeredPane getLayeredPane() {
			return getRootPane().getLayeredPane();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 216, 108 })]
		public virtual void setLayeredPane(JLayeredPane jlp) {
			getRootPane().setLayeredPane(jlp);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(340)]
		public virtual Component getGlassPane() {
			return getRootPane().getGlassPane();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 242, 108 })]
		public virtual void setGlassPane(Component c) {
			getRootPane().setGlassPane(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 254, 123, 181 })]
		protected internal override string paramString() {
			// An empty string is shown for rootPane when none is set.
			string text = ((rootPane == null) ? "" : rootPane.toString());
			string text2 = ((!rootPaneCheckingEnabled) ? "false" : "true");
			return base.paramString() + ",rootPane=" + text + ",rootPaneCheckingEnabled=" + text2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 161, 21, 104, 140 })]
		public override AccessibleContext getAccessibleContext() {
			if (accessibleContext == null) {
				accessibleContext = new AccessibleRootPanel(this);
			}
			return accessibleContext;
		}

		[Serializable]
		[InnerClass(null, Modifiers.Protected)]
		[SourceFile("SourceFile")]
		public class AccessibleRootPanel : java.awt.Panel.AccessibleAWTPanel {
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private RootPanel owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(401)]
			protected internal AccessibleRootPanel(RootPanel panel)
				: base(panel)
			{
				owner = panel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(410)]
			public override AccessibleRole getAccessibleRole() {
				return AccessibleRole.FRAME;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 161, 51, 103, 108 })]
			public override AccessibleStateSet getAccessibleStateSet() {
				AccessibleStateSet states = base.getAccessibleStateSet();
				states.@add(AccessibleState.ACTIVE);
				return states;
			}
		}
	}
}
