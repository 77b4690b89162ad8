// Stand-in for IKVM's Java class library (javax.swing.SwingUtilities and javax.swing.Timer): the event-thread hand-off
// goes to awt's java.awt.EventQueue; geometry helpers walk the component tree; the Timer fires its
// ActionListeners on the event thread.
using System.Collections.Generic;
using java.awt;
using java.awt.@event;
using static javax.swing.SwingConstants.__Fields;

namespace javax.swing
{
	public class SwingUtilities : java.lang.Object, SwingConstants
	{
		public static void invokeLater(java.lang.Runnable doRun)
		{
			EventQueue.invokeLater(doRun);
		}

		public static void invokeAndWait(java.lang.Runnable doRun)
		{
			EventQueue.invokeAndWait(doRun);
		}

		public static bool isEventDispatchThread() => EventQueue.isDispatchThread();

		public static Window getWindowAncestor(Component c)
		{
			for (Container p = c?.getParent(); p != null; p = p.getParent())
			{
				if (p is Window w) return w;
			}
			return null;
		}

		public static JRootPane getRootPane(Component c)
		{
			if (c is RootPaneContainer rpc) return rpc.getRootPane();
			for (; c != null; c = c.getParent())
			{
				if (c is JRootPane rp) return rp;
			}
			return null;
		}

		public static bool isLeftMouseButton(MouseEvent e) => e.getButton() == MouseEvent.BUTTON1 || (e.getModifiers() & InputEvent.BUTTON1_MASK) != 0;

		// Location of a component's origin relative to its top-most ancestor (a window counts its own location).
		private static Point OriginInRoot(Component c)
		{
			int x = 0;
			int y = 0;
			for (Component p = c; p != null; p = p.getParent())
			{
				x += p.getX();
				y += p.getY();
				if (p is Window) break;
			}
			return new Point(x, y);
		}

		public static Point convertPoint(Component source, int x, int y, Component destination)
		{
			Point s = source == null ? new Point(0, 0) : OriginInRoot(source);
			Point d = destination == null ? new Point(0, 0) : OriginInRoot(destination);
			return new Point(x + s.x - d.x, y + s.y - d.y);
		}

		public static void convertPointToScreen(Point p, Component c)
		{
			Point o = OriginInRoot(c);
			p.x += o.x;
			p.y += o.y;
		}

		public static Component getDeepestComponentAt(Component parent, int x, int y)
		{
			if (parent == null || !parent.contains(x, y)) return null;
			if (parent is Container cont)
			{
				foreach (Component comp in cont.getComponents())
				{
					if (comp != null && comp.isVisible())
					{
						Component deeper = getDeepestComponentAt(comp, x - comp.getX(), y - comp.getY());
						if (deeper != null) return deeper;
					}
				}
			}
			return parent;
		}

		public static void updateComponentTreeUI(Component c)
		{
			if (c is JComponent jc) jc.updateUI();
			if (c is Container cont)
			{
				foreach (Component child in cont.getComponents()) updateComponentTreeUI(child);
			}
			c.invalidate();
			c.validate();
			c.repaint();
		}

		public static bool notifyAction(Action action, KeyStroke ks, KeyEvent e, object sender, int modifiers)
		{
			if (action == null || !action.isEnabled()) return false;
			object commandO = action.getValue(Action.ACTION_COMMAND_KEY);
			string command;
			// The key char is used only for KEY_TYPED events here, while Swing uses any defined
			// key char; this method also consumes the event, which Swing's notifyAction leaves to
			// its caller.
			if (commandO != null) command = commandO.ToString();
			else if (e != null && e.getKeyChar() != '\uffff' && e.getID() == KeyEvent.KEY_TYPED) command = e.getKeyChar().ToString();
			else command = null;
			action.actionPerformed(new ActionEvent(sender, ActionEvent.ACTION_PERFORMED, command, e == null ? java.lang.System.currentTimeMillis() : e.getWhen(), modifiers));
			e?.consume();
			return true;
		}

		/// <summary>Places an icon and a text inside viewR by the given alignments; returns the text as shown.</summary>
		public static string layoutCompoundLabel(JComponent c, FontMetrics fm, string text, Icon icon, int verticalAlignment, int horizontalAlignment, int verticalTextPosition, int horizontalTextPosition, Rectangle viewR, Rectangle iconR, Rectangle textR, int textIconGap)
		{
			bool ltr = c == null || c.getComponentOrientation() == null || c.getComponentOrientation().isLeftToRight();
			horizontalAlignment = ToAbsolute(horizontalAlignment, ltr);
			horizontalTextPosition = ToAbsolute(horizontalTextPosition, ltr);
			return layoutCompoundLabel(fm, text, icon, verticalAlignment, horizontalAlignment, verticalTextPosition, horizontalTextPosition, viewR, iconR, textR, textIconGap);
		}

		private static int ToAbsolute(int position, bool ltr)
		{
			if (position == LEADING) return ltr ? LEFT : RIGHT;
			if (position == TRAILING) return ltr ? RIGHT : LEFT;
			return position;
		}

		public static string layoutCompoundLabel(FontMetrics fm, string text, Icon icon, int verticalAlignment, int horizontalAlignment, int verticalTextPosition, int horizontalTextPosition, Rectangle viewR, Rectangle iconR, Rectangle textR, int textIconGap)
		{
			horizontalAlignment = ToAbsolute(horizontalAlignment, true);
			horizontalTextPosition = ToAbsolute(horizontalTextPosition, true);
			if (icon != null)
			{
				iconR.width = icon.getIconWidth();
				iconR.height = icon.getIconHeight();
			}
			else
			{
				iconR.width = iconR.height = 0;
			}
			bool hasText = !string.IsNullOrEmpty(text);
			if (hasText)
			{
				textR.width = fm != null ? fm.stringWidth(text) : text.Length * 7;
				textR.height = fm != null ? fm.getHeight() : 16;
			}
			else
			{
				textR.width = textR.height = 0;
			}
			int gap = (icon == null || !hasText) ? 0 : textIconGap;

			if (verticalTextPosition == TOP) textR.y = icon != null ? -(textR.height + gap) : 0;
			else if (verticalTextPosition == BOTTOM) textR.y = icon != null ? iconR.height + gap : 0;
			else textR.y = iconR.height / 2 - textR.height / 2;

			if (horizontalTextPosition == LEFT) textR.x = -(textR.width + gap);
			else if (horizontalTextPosition == RIGHT) textR.x = iconR.width + gap;
			else textR.x = iconR.width / 2 - textR.width / 2;

			iconR.x = 0;
			iconR.y = 0;
			int labelLeft = System.Math.Min(iconR.x, textR.x);
			int labelRight = System.Math.Max(iconR.x + iconR.width, textR.x + textR.width);
			int labelTop = System.Math.Min(iconR.y, textR.y);
			int labelBottom = System.Math.Max(iconR.y + iconR.height, textR.y + textR.height);

			int dy;
			if (verticalAlignment == TOP) dy = viewR.y - labelTop;
			else if (verticalAlignment == BOTTOM) dy = viewR.y + viewR.height - labelBottom;
			else dy = viewR.y + viewR.height / 2 - (labelTop + labelBottom) / 2;

			int dx;
			if (horizontalAlignment == LEFT) dx = viewR.x - labelLeft;
			else if (horizontalAlignment == RIGHT) dx = viewR.x + viewR.width - labelRight;
			else dx = viewR.x + viewR.width / 2 - (labelLeft + labelRight) / 2;

			textR.x += dx;
			textR.y += dy;
			iconR.x += dx;
			iconR.y += dy;
			// Text that does not fit viewR is returned whole here, where Swing clips it and ends
			// it with an ellipsis.
			return text ?? "";
		}
	}

	public class Timer : java.lang.Object, java.io.Serializable
	{
		private readonly List<ActionListener> listeners = new List<ActionListener>();
		private readonly object sync = new object();
		private int delay;
		private int initialDelay;
		private bool repeats = true;
		private bool coalesce = true;
		private string actionCommand;
		private System.Threading.Timer clock;
		private int generation;
		private bool pending;

		public Timer(int delay, ActionListener listener)
		{
			this.delay = delay;
			initialDelay = delay;
			if (listener != null) addActionListener(listener);
		}

		public virtual void addActionListener(ActionListener listener)
		{
			// A null listener is kept here and fails when fired, while Swing's Timer ignores it.
			lock (listeners) listeners.Add(listener);
		}

		public virtual void removeActionListener(ActionListener listener)
		{
			lock (listeners) listeners.Remove(listener);
		}

		public virtual ActionListener[] getActionListeners()
		{
			lock (listeners) return listeners.ToArray();
		}

		public virtual void setDelay(int delay)
		{
			// Swing throws IllegalArgumentException for a negative delay; here it is stored, and a
			// repeat waits at least 1 ms.
			this.delay = delay;
		}

		public virtual int getDelay() => delay;

		public virtual void setInitialDelay(int initialDelay)
		{
			// Swing rejects a negative value with IllegalArgumentException; here start treats it
			// as 0.
			this.initialDelay = initialDelay;
		}

		public virtual void setActionCommand(string command) => actionCommand = command;
		public virtual string getActionCommand() => actionCommand;

		public virtual void start()
		{
			lock (sync)
			{
				if (clock != null) return;
				int gen = ++generation;
				pending = false;
				clock = new System.Threading.Timer(_ => Tick(gen), null, System.Math.Max(0, initialDelay), System.Threading.Timeout.Infinite);
			}
		}

		public virtual bool isRunning()
		{
			lock (sync) return clock != null;
		}

		public virtual void stop()
		{
			lock (sync)
			{
				generation++;
				clock?.Dispose();
				clock = null;
				pending = false;
			}
		}

		public virtual void restart()
		{
			stop();
			start();
		}

		private void Tick(int gen)
		{
			lock (sync)
			{
				if (gen != generation || clock == null) return;
				if (repeats)
				{
					clock.Change(System.Math.Max(1, delay), System.Threading.Timeout.Infinite);
				}
				if (coalesce && pending) return;
				pending = true;
			}
			EventQueue.invokeLater(new RunnableAction(() => Fire(gen)));
		}

		private void Fire(int gen)
		{
			lock (sync)
			{
				pending = false;
				if (gen != generation) return;
				if (!repeats)
				{
					clock?.Dispose();
					clock = null;
					generation++;
				}
			}
			fireActionPerformed(new ActionEvent(this, ActionEvent.ACTION_PERFORMED, actionCommand, java.lang.System.currentTimeMillis(), 0));
		}

		protected internal virtual void fireActionPerformed(ActionEvent e)
		{
			ActionListener[] copy;
			lock (listeners) copy = listeners.ToArray();
			for (int i = copy.Length - 1; i >= 0; i--) copy[i].actionPerformed(e);
		}
	}
}
