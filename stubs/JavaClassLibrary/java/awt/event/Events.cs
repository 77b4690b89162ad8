// Stand-in for IKVM's Java class library (java.awt.event event classes), headless AWT: plain event objects.
namespace java.awt.@event
{
	public class ComponentEvent : java.awt.AWTEvent
	{
		public const int COMPONENT_MOVED = 100;
		public const int COMPONENT_RESIZED = 101;
		public const int COMPONENT_SHOWN = 102;
		public const int COMPONENT_HIDDEN = 103;

		public ComponentEvent(java.awt.Component source, int id) : base(source, id) { }

		public virtual java.awt.Component getComponent() { return getSource() as java.awt.Component; }
	}

	public class ContainerEvent : ComponentEvent
	{
		public const int COMPONENT_ADDED = 300;
		public const int COMPONENT_REMOVED = 301;
		private readonly java.awt.Component child;

		public ContainerEvent(java.awt.Component source, int id, java.awt.Component child) : base(source, id) { this.child = child; }
	}

	public class HierarchyEvent : java.awt.AWTEvent
	{
		public const int HIERARCHY_CHANGED = 1400;
		public const long PARENT_CHANGED = 1;
		private readonly java.awt.Component changed;
		private readonly java.awt.Container changedParent;
		private readonly long flags;

		public HierarchyEvent(java.awt.Component source, int id, java.awt.Component changed, java.awt.Container changedParent, long changeFlags) : base(source, id)
		{
			this.changed = changed; this.changedParent = changedParent; this.flags = changeFlags;
		}
	}

	public class FocusEvent : ComponentEvent
	{
		public const int FOCUS_GAINED = 1004;
		public const int FOCUS_LOST = 1005;
		private readonly bool temporary;
		private readonly java.awt.Component opposite;

		public FocusEvent(java.awt.Component source, int id, bool temporary, java.awt.Component opposite) : base(source, id)
		{
			this.temporary = temporary; this.opposite = opposite;
		}

		public virtual bool isTemporary() { return temporary; }
	}

	public class WindowEvent : ComponentEvent
	{
		public const int WINDOW_OPENED = 200;
		public const int WINDOW_CLOSING = 201;
		public const int WINDOW_CLOSED = 202;
		public const int WINDOW_ICONIFIED = 203;
		public const int WINDOW_DEICONIFIED = 204;
		public const int WINDOW_ACTIVATED = 205;
		public const int WINDOW_DEACTIVATED = 206;
		public const int WINDOW_GAINED_FOCUS = 207;
		public const int WINDOW_LOST_FOCUS = 208;
		public const int WINDOW_STATE_CHANGED = 209;
		private readonly java.awt.Window opposite;
		private readonly int oldState, newState;

		public WindowEvent(java.awt.Window source, int id) : this(source, id, null, 0, 0) { }
		public WindowEvent(java.awt.Window source, int id, java.awt.Window opposite) : this(source, id, opposite, 0, 0) { }
		public WindowEvent(java.awt.Window source, int id, java.awt.Window opposite, int oldState, int newState) : base(source, id)
		{
			this.opposite = opposite; this.oldState = oldState; this.newState = newState;
		}
	}

	public abstract class InputEvent : ComponentEvent
	{
		public const int SHIFT_MASK = 1;
		public const int CTRL_MASK = 2;
		public const int META_MASK = 4;
		public const int ALT_MASK = 8;
		public const int ALT_GRAPH_MASK = 32;
		public const int BUTTON1_MASK = 16;
		public const int BUTTON3_MASK = 4;
		public const int SHIFT_DOWN_MASK = 64;
		public const int CTRL_DOWN_MASK = 128;
		public const int META_DOWN_MASK = 256;
		public const int ALT_DOWN_MASK = 512;
		public const int BUTTON1_DOWN_MASK = 1024;
		public const int BUTTON2_DOWN_MASK = 2048;
		public const int BUTTON3_DOWN_MASK = 4096;
		public const int ALT_GRAPH_DOWN_MASK = 8192;

		private readonly long when;
		private readonly int modifiers;

		protected InputEvent(java.awt.Component source, int id, long when, int modifiers) : base(source, id)
		{
			this.when = when;
			this.modifiers = modifiers;
		}

		public virtual long getWhen() { return when; }
		public virtual int getModifiers() { return ToOld(modifiers); }
		public virtual int getModifiersEx() { return ToEx(modifiers); }

		// Accepts both the old (xxx_MASK) and the extended (xxx_DOWN_MASK) modifier styles.
		internal static int ToEx(int m)
		{
			int ex = m & ~0x3F;
			if ((m & SHIFT_MASK) != 0) ex |= SHIFT_DOWN_MASK;
			if ((m & CTRL_MASK) != 0) ex |= CTRL_DOWN_MASK;
			if ((m & META_MASK) != 0) ex |= META_DOWN_MASK;
			if ((m & ALT_MASK) != 0) ex |= ALT_DOWN_MASK;
			if ((m & ALT_GRAPH_MASK) != 0) ex |= ALT_GRAPH_DOWN_MASK;
			if ((m & BUTTON1_MASK) != 0) ex |= BUTTON1_DOWN_MASK;
			return ex;
		}

		internal static int ToOld(int m)
		{
			int old = m & 0x3F;
			if ((m & SHIFT_DOWN_MASK) != 0) old |= SHIFT_MASK;
			if ((m & CTRL_DOWN_MASK) != 0) old |= CTRL_MASK;
			if ((m & META_DOWN_MASK) != 0) old |= META_MASK;
			if ((m & ALT_DOWN_MASK) != 0) old |= ALT_MASK;
			if ((m & ALT_GRAPH_DOWN_MASK) != 0) old |= ALT_GRAPH_MASK;
			if ((m & BUTTON1_DOWN_MASK) != 0) old |= BUTTON1_MASK;
			return old;
		}
	}

	public class KeyEvent : InputEvent
	{
		public const int KEY_TYPED = 400;
		public const int KEY_PRESSED = 401;
		public const int KEY_RELEASED = 402;
		public const char CHAR_UNDEFINED = '\uffff';
		public const int KEY_LOCATION_UNKNOWN = 0;

		public const int VK_ENTER = 10, VK_BACK_SPACE = 8, VK_TAB = 9, VK_CANCEL = 3, VK_CLEAR = 12, VK_SHIFT = 16,
			VK_CONTROL = 17, VK_ALT = 18, VK_PAUSE = 19, VK_CAPS_LOCK = 20, VK_ESCAPE = 27, VK_SPACE = 32,
			VK_PAGE_UP = 33, VK_PAGE_DOWN = 34, VK_END = 35, VK_HOME = 36, VK_LEFT = 37, VK_UP = 38, VK_RIGHT = 39,
			VK_DOWN = 40, VK_COMMA = 44, VK_MINUS = 45, VK_PERIOD = 46, VK_SLASH = 47, VK_0 = 48, VK_9 = 57, VK_SEMICOLON = 59,
			VK_EQUALS = 61, VK_A = 65, VK_C = 67, VK_Z = 90,
			VK_OPEN_BRACKET = 91, VK_BACK_SLASH = 92, VK_CLOSE_BRACKET = 93, VK_NUMPAD0 = 96, VK_MULTIPLY = 106,
			VK_ADD = 107, VK_SUBTRACT = 109, VK_DECIMAL = 110, VK_DIVIDE = 111, VK_DELETE = 127, VK_F1 = 112,
			VK_F12 = 123, VK_INSERT = 155, VK_HELP = 156, VK_META = 157,
			VK_KP_UP = 224, VK_KP_DOWN = 225, VK_KP_LEFT = 226, VK_KP_RIGHT = 227, VK_PLUS = 521;

		private int keyCode;
		private char keyChar;
		private readonly int keyLocation;

		public KeyEvent(java.awt.Component source, int id, long when, int modifiers, int keyCode, char keyChar)
			: this(source, id, when, modifiers, keyCode, keyChar, KEY_LOCATION_UNKNOWN) { }

		public KeyEvent(java.awt.Component source, int id, long when, int modifiers, int keyCode, char keyChar, int keyLocation)
			: base(source, id, when, modifiers)
		{
			this.keyCode = keyCode; this.keyChar = keyChar; this.keyLocation = keyLocation;
		}

		public virtual int getKeyCode() { return keyCode; }
		public virtual char getKeyChar() { return keyChar; }

		/// <summary>
		/// Only these keys and F1 to F12 count as action keys here, unlike Java, which also counts
		/// keys such as F13 to F24, Num Lock, Scroll Lock and Print Screen.
		/// </summary>
		public virtual bool isActionKey()
		{
			switch (keyCode)
			{
				case VK_HOME: case VK_END: case VK_PAGE_UP: case VK_PAGE_DOWN: case VK_UP: case VK_DOWN:
				case VK_LEFT: case VK_RIGHT: case VK_INSERT: case VK_HELP: case VK_CAPS_LOCK: case VK_PAUSE:
				case VK_KP_UP: case VK_KP_DOWN: case VK_KP_LEFT: case VK_KP_RIGHT:
					return true;
			}
			return keyCode >= VK_F1 && keyCode <= VK_F12;
		}

		public static string getKeyText(int keyCode)
		{
			if (keyCode >= VK_0 && keyCode <= VK_9 || keyCode >= VK_A && keyCode <= VK_Z) return ((char)keyCode).ToString();
			if (keyCode >= VK_F1 && keyCode <= VK_F12) return "F" + (keyCode - VK_F1 + 1);
			if (keyCode >= VK_NUMPAD0 && keyCode <= VK_NUMPAD0 + 9) return "NumPad-" + (keyCode - VK_NUMPAD0);
			switch (keyCode)
			{
				case VK_ENTER: return "Enter";
				case VK_BACK_SPACE: return "Backspace";
				case VK_TAB: return "Tab";
				case VK_CANCEL: return "Cancel";
				case VK_CLEAR: return "Clear";
				case VK_SHIFT: return "Shift";
				case VK_CONTROL: return "Ctrl";
				case VK_ALT: return "Alt";
				case VK_META: return "Meta";
				case VK_PAUSE: return "Pause";
				case VK_CAPS_LOCK: return "Caps Lock";
				case VK_ESCAPE: return "Escape";
				case VK_SPACE: return "Space";
				case VK_PAGE_UP: return "Page Up";
				case VK_PAGE_DOWN: return "Page Down";
				case VK_END: return "End";
				case VK_HOME: return "Home";
				case VK_LEFT: return "Left";
				case VK_UP: return "Up";
				case VK_RIGHT: return "Right";
				case VK_DOWN: return "Down";
				case VK_COMMA: return "Comma";
				case VK_MINUS: return "Minus";
				case VK_PLUS: return "Plus";
				case VK_PERIOD: return "Period";
				case VK_SLASH: return "Slash";
				case VK_SEMICOLON: return "Semicolon";
				case VK_EQUALS: return "Equals";
				case VK_OPEN_BRACKET: return "Open Bracket";
				case VK_BACK_SLASH: return "Back Slash";
				case VK_CLOSE_BRACKET: return "Close Bracket";
				case VK_MULTIPLY: return "NumPad *";
				case VK_ADD: return "NumPad +";
				case VK_SUBTRACT: return "NumPad -";
				case VK_DECIMAL: return "NumPad .";
				case VK_DIVIDE: return "NumPad /";
				case VK_DELETE: return "Delete";
				case VK_INSERT: return "Insert";
				case VK_HELP: return "Help";
			}
			// An unknown code gives "key 0x" plus its hex digits here, unlike Java, which gives
			// "Unknown keyCode: 0x" plus them.
			return "key 0x" + keyCode.ToString("x");
		}

		public static string getKeyModifiersText(int modifiers)
		{
			var parts = new System.Collections.Generic.List<string>();
			if ((modifiers & META_MASK) != 0) parts.Add("Meta");
			if ((modifiers & CTRL_MASK) != 0) parts.Add("Ctrl");
			if ((modifiers & ALT_MASK) != 0) parts.Add("Alt");
			if ((modifiers & SHIFT_MASK) != 0) parts.Add("Shift");
			if ((modifiers & ALT_GRAPH_MASK) != 0) parts.Add("Alt Graph");
			return string.Join("+", parts);
		}
	}

	public class MouseEvent : InputEvent
	{
		public const int MOUSE_CLICKED = 500;
		public const int MOUSE_PRESSED = 501;
		public const int MOUSE_RELEASED = 502;
		public const int MOUSE_MOVED = 503;
		public const int MOUSE_ENTERED = 504;
		public const int MOUSE_EXITED = 505;
		public const int MOUSE_DRAGGED = 506;
		public const int NOBUTTON = 0, BUTTON1 = 1, BUTTON2 = 2, BUTTON3 = 3;

		private int x, y;
		private readonly int xAbs, yAbs, clickCount, button;
		private readonly bool popupTrigger;

		public MouseEvent(java.awt.Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger)
			: this(source, id, when, modifiers, x, y, clickCount, popupTrigger, NOBUTTON) { }

		public MouseEvent(java.awt.Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger, int button)
			: base(source, id, when, modifiers)
		{
			this.x = x; this.y = y; this.clickCount = clickCount; this.popupTrigger = popupTrigger;
			if (button == NOBUTTON && (id == MOUSE_PRESSED || id == MOUSE_RELEASED || id == MOUSE_CLICKED))
			{
				int ex = ToEx(modifiers);
				button = (ex & BUTTON3_DOWN_MASK) != 0 || (modifiers & BUTTON3_MASK) != 0 && (modifiers & META_MASK) == 0 ? BUTTON3
					: (ex & BUTTON2_DOWN_MASK) != 0 ? BUTTON2 : BUTTON1;
			}
			this.button = button;
			java.awt.Point p = null;
			try { if (source != null && source.isShowing()) p = source.getLocationOnScreen(); } catch (System.Exception) { }
			xAbs = x + (p == null ? 0 : p.x);
			yAbs = y + (p == null ? 0 : p.y);
		}

		public virtual int getX() { return x; }
		public virtual int getY() { return y; }
		public virtual java.awt.Point getPoint() { return new java.awt.Point(x, y); }
		public virtual int getClickCount() { return clickCount; }
		public virtual int getButton() { return button; }
		public virtual bool isPopupTrigger() { return popupTrigger; }
	}

	public class MouseWheelEvent : MouseEvent
	{
		private readonly int scrollType, scrollAmount, wheelRotation;

		public MouseWheelEvent(java.awt.Component source, int id, long when, int modifiers, int x, int y, int clickCount, bool popupTrigger,
			int scrollType, int scrollAmount, int wheelRotation)
			: base(source, id, when, modifiers, x, y, clickCount, popupTrigger, NOBUTTON)
		{
			this.scrollType = scrollType; this.scrollAmount = scrollAmount; this.wheelRotation = wheelRotation;
		}

		public virtual int getScrollType() { return scrollType; }
		public virtual int getScrollAmount() { return scrollAmount; }
		public virtual int getWheelRotation() { return wheelRotation; }
		public virtual int getUnitsToScroll() { return scrollAmount * wheelRotation; }
	}

	public class ActionEvent : java.awt.AWTEvent
	{
		public const int ACTION_PERFORMED = 1001;
		private readonly string command;
		private readonly long when;
		private readonly int modifiers;

		public ActionEvent(object source, int id, string command) : this(source, id, command, 0L, 0) { }
		public ActionEvent(object source, int id, string command, long when, int modifiers) : base(source, id)
		{
			this.command = command; this.when = when; this.modifiers = modifiers;
		}

		public virtual string getActionCommand() { return command; }
		public virtual long getWhen() { return when; }
		public virtual int getModifiers() { return modifiers; }
	}

	public class ItemEvent : java.awt.AWTEvent
	{
		public const int ITEM_STATE_CHANGED = 701;
		public const int SELECTED = 1;
		public const int DESELECTED = 2;
		private readonly object item;
		private readonly int stateChange;

		public ItemEvent(java.awt.ItemSelectable source, int id, object item, int stateChange) : base(source, id)
		{
			this.item = item; this.stateChange = stateChange;
		}

		public virtual object getItem() { return item; }
		public virtual int getStateChange() { return stateChange; }
	}

	public class AdjustmentEvent : java.awt.AWTEvent
	{
		public const int ADJUSTMENT_VALUE_CHANGED = 601;
		public const int TRACK = 5;
		private readonly int type, value;
		private readonly bool adjusting;

		public AdjustmentEvent(java.awt.Adjustable source, int id, int type, int value, bool isAdjusting) : base(source, id)
		{
			this.type = type; this.value = value; this.adjusting = isAdjusting;
		}
	}

	public class InvocationEvent : java.awt.AWTEvent, java.awt.ActiveEvent
	{
		public const int INVOCATION_DEFAULT = 1200;
		private readonly java.lang.Runnable runnable;
		private readonly object notifier;
		private readonly bool catchExceptions;
		private System.Exception exception;
		private volatile bool dispatched;

		public InvocationEvent(object source, java.lang.Runnable runnable) : this(source, runnable, null, false) { }
		public InvocationEvent(object source, java.lang.Runnable runnable, object notifier, bool catchThrowables) : base(source, INVOCATION_DEFAULT)
		{
			this.runnable = runnable; this.notifier = notifier; this.catchExceptions = catchThrowables;
		}

		public virtual void dispatch()
		{
			try
			{
				if (catchExceptions)
				{
					try { runnable?.run(); } catch (System.Exception e) { exception = e; }
				}
				else
				{
					runnable?.run();
				}
			}
			finally
			{
				dispatched = true;
				if (notifier != null)
				{
					lock (notifier) { System.Threading.Monitor.PulseAll(notifier); }
				}
			}
		}

		public virtual bool isDispatched() { return dispatched; }
		internal System.Exception CaughtException => exception;
	}
}
