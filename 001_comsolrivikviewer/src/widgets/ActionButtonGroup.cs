/*
 * A toolbar widget pairs a main button showing one selected action with an arrow button that opens
 * a popup menu of the actions not marked hidden. SetActions copies the actions, rebuilds the menu,
 * sizes the main button to fit its largest action and then selects a starting action. One shared
 * listener routes clicks: the arrow opens the popup, a menu item becomes the main button's action,
 * and clicks on the main button or a menu item reach registered listeners only while the
 * fire-events flag is set. Two small listeners at the end refresh a memory bar and resync a
 * navigator panel's page when focus is lost.
 */
using System.Runtime.Serialization;
using com.solrivik.viewer.widgets;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
namespace com.solrivik.viewer.widgets
{
	[System.Serializable]
	public class ActionButtonGroup : JToolBar
	{
		/// <summary>
		/// ActionListeners that FireActionPerformed notifies with events re-sourced to this group.
		/// </summary>
		private Vector listeners;

		private Action[] actions;

		private JPopupMenu popupMenu;

		private JButton actionButton;

		private global::com.solrivik.viewer.widgets.DropDownButton expandButton;

		private ToolBarListener toolBarListener;

		/// <summary>
		/// When true the popup opens at y = getHeight(), just below the group; otherwise it opens
		/// at the group's top edge.
		/// </summary>
		private bool popupBelow;

		/// <summary>
		/// When true, button sizing uses only each action's SmallIcon, and the main button drops
		/// its text.
		/// </summary>
		private bool useSmallIcons;

		private string actionCommand;

		private bool fireEvents;

		/// <summary>
		/// Action value key for an Icon that SetButtonAction puts on the main button, replacing the
		/// icon that setAction installed.
		/// </summary>
		public const string InvocationIconKey = "icon.invocation";

		/// <summary>
		/// Action value key for a Boolean; a true value keeps that action out of the popup menu.
		/// </summary>
		public const string HideActionKey = "HIDE";

		public virtual void SetUseSmallIcons(bool b)
		{
			if (useSmallIcons != b)
			{
				useSmallIcons = b;
				// Reapplying the same actions re-measures the button and re-runs setText under the
				// new flag, keeping the selected action.
				SetActions(actions, actionButton.getAction());
			}
		}

		public virtual void SetButtonAction(Action action)
		{
			Action current = actionButton.getAction();
			bool changed = false;
			// A change is an action that is not Equals to the current one, or a first non-null
			// action; repeating the current action does nothing, so its invocation icon is not
			// applied again.
			if (current != null && !current.Equals(action))
			{
				changed = true;
			}
			else if (current == null && action != null)
			{
				changed = true;
			}
			if (changed)
			{
				actionButton.setAction(action);
				if (action == null)
				{
					// Clearing the action leaves the button's name and icon as they were.
					return;
				}
				actionButton.setName((string)action.getValue("ActionCommandKey"));
				// This must follow setAction, which installs the action's own icon; applying the
				// invocation icon earlier would be overwritten.
				object value = action.getValue("icon.invocation");
				if (value is Icon)
				{
					actionButton.setIcon((Icon)value);
				}
			}
		}

		public virtual void RebuildPopupMenu()
		{
			// Listeners come off the old items before they are discarded and go back on only after
			// the new items exist, so each item holds the shared listener once.
			SetMenuListenersAttached(false);
			popupMenu.removeAll();
			for (int index = 0; index < actions.Length; index++)
			{
				// A missing value counts as visible; a value that is not a Boolean makes this cast
				// throw.
				Boolean hidden = (Boolean)actions[index].getValue("HIDE");
				if (hidden == null || !hidden.booleanValue())
				{
					JMenuItem menuItem = popupMenu.add(actions[index]);
					menuItem.setToolTipText(null);
					menuItem.setName((string)actions[index].getValue("ActionCommandKey"));
				}
			}
			SetMenuListenersAttached(true);
		}

		public ActionButtonGroup(java.util.List list, Action action)
			: this()
		{
			// Every element of the list must be an Action, or toArray throws.
			Action[] array = new Action[list.size()];
			list.toArray(array);
			SetActions(array, action);
		}

		public ActionButtonGroup()
		{
			popupMenu = new JPopupMenu();
			setLayout(new BorderLayout(0, 0));
			// InitFields must run first because InitComponents attaches the toolBarListener it
			// creates.
			InitFields();
			InitComponents();
		}

		public virtual string GetActionCommand()
		{
			return actionCommand;
		}

		internal static bool GetSmallIconsFlag(ActionButtonGroup group)
		{
			return group.useSmallIcons;
		}

		internal static global::com.solrivik.viewer.widgets.DropDownButton GetExpandButton(ActionButtonGroup group)
		{
			return group.expandButton;
		}

		internal static void OpenPopup(ActionButtonGroup group)
		{
			group.ShowPopup();
		}

		internal static JButton GetDropDownButton(ActionButtonGroup group)
		{
			return group.actionButton;
		}

		internal static bool GetFireEvents(ActionButtonGroup group)
		{
			return group.fireEvents;
		}

		private void SetMenuListenersAttached(bool attach)
		{
			for (int index = 0; index < popupMenu.getComponentCount(); index++)
			{
				if (popupMenu.getComponent(index) is JMenuItem)
				{
					JMenuItem menuItem = (JMenuItem)popupMenu.getComponent(index);
					if (attach)
					{
						menuItem.addActionListener(toolBarListener);
					}
					else
					{
						menuItem.removeActionListener(toolBarListener);
					}
				}
			}
		}

		private void ShowPopup()
		{
			Dimension preferredSize = popupMenu.getPreferredSize();
			// The popup is widened to at least the group's width but never narrowed; for example,
			// a 80-wide menu under a 120-wide group gets width 120 and keeps its own height.
			if (preferredSize.width < getSize().width)
			{
				popupMenu.setMinimumSize(new Dimension(getSize().width, preferredSize.height));
				popupMenu.setPreferredSize(new Dimension(getSize().width, preferredSize.height));
			}
			popupMenu.show(this, 0, popupBelow ? getHeight() : 0);
		}

		public virtual void SetActions(Action[] newActions, Action action)
		{
			// The array is copied, so later changes to the caller's array do not reach the menu.
			actions = new Action[newActions.Length];
			System.Array.Copy(newActions, actions, newActions.Length);
			RebuildPopupMenu();
			// Sizing installs each action in turn and leaves the last one on the button, so a
			// selection must follow; with actions A, B, C and a null action, the button shows C
			// after sizing and then A.
			UpdateButtonSize();
			if (action == null && newActions.Length > 0)
			{
				action = newActions[0];
			}
			SetButtonAction(action);
		}

		private void UpdateButtonSize()
		{
			int minWidth = 0;
			int minHeight = 0;
			int prefWidth = 0;
			int prefHeight = 0;
			int width = 0;
			int height = 0;
			// Clearing the fixed sizes lets the getters below report each action's natural size
			// instead of the previous result.
			actionButton.setMinimumSize(null);
			actionButton.setPreferredSize(null);
			actionButton.setSize(new Dimension(0, 0));
			// Each dimension keeps the maximum seen over all actions; for example, widths 40 and
			// 60 with left and right insets of 2 give 64.
			for (int index = 0; index < actions.Length; index++)
			{
				SetButtonAction(actions[index]);
				if (useSmallIcons)
				{
					// Actions without a SmallIcon add nothing in this mode; a value that is not an
					// Icon makes the cast throw.
					Icon icon = (Icon)actions[index].getValue("SmallIcon");
					if (icon != null)
					{
						minWidth = java.lang.Math.max(minWidth, icon.getIconWidth());
						minHeight = java.lang.Math.max(minHeight, icon.getIconHeight());
						prefWidth = java.lang.Math.max(prefWidth, icon.getIconWidth());
						prefHeight = java.lang.Math.max(prefHeight, icon.getIconHeight());
						width = java.lang.Math.max(width, icon.getIconWidth());
						height = java.lang.Math.max(height, icon.getIconHeight());
					}
				}
				else
				{
					Dimension minimumSize = actionButton.getMinimumSize();
					Dimension preferredSize = actionButton.getPreferredSize();
					Dimension size = actionButton.getSize();
					minWidth = java.lang.Math.max(minWidth, minimumSize.width);
					minHeight = java.lang.Math.max(minHeight, minimumSize.height);
					prefWidth = java.lang.Math.max(prefWidth, preferredSize.width);
					prefHeight = java.lang.Math.max(prefHeight, preferredSize.height);
					width = java.lang.Math.max(width, size.width);
					height = java.lang.Math.max(height, size.height);
				}
			}
			// Insets are added once, after the maxima, in both modes.
			Insets insets = actionButton.getInsets();
			if (insets != null)
			{
				minWidth += insets.left + insets.right;
				minHeight += insets.top + insets.bottom;
				prefWidth += insets.left + insets.right;
				prefHeight += insets.top + insets.bottom;
				width += insets.left + insets.right;
				height += insets.top + insets.bottom;
			}
			actionButton.setMinimumSize(new Dimension(minWidth, minHeight));
			actionButton.setPreferredSize(new Dimension(prefWidth, prefHeight));
			actionButton.setSize(new Dimension(width, height));
		}

		private void InitFields()
		{
			// An empty array lets the menu and sizing code run before any actions are set.
			actions = new Action[0];
			toolBarListener = new ToolBarListener(this);
			listeners = new Vector();
			popupBelow = true;
			useSmallIcons = false;
			fireEvents = false;
			actionCommand = null;
		}

		private void InitComponents()
		{
			setFloatable(false);
			setRollover(true);
			setBorderPainted(false);
			setOpaque(false);
			// The main button is the nested DropDownButton, so its text follows the small-icons
			// flag; the arrow is the namespace's own DropDownButton type.
			actionButton = new DropDownButton(this);
			expandButton = new global::com.solrivik.viewer.widgets.DropDownButton(3);
			expandButton.setName("Vbtn_Selection");
			expandButton.setFocusable(true);
			actionButton.addActionListener(toolBarListener);
			expandButton.addActionListener(toolBarListener);
			// The arrow also gets mouse events, so the popup opens on a press as well as on its
			// action event.
			expandButton.addMouseListener(toolBarListener);
			expandButton.SetArrowSize(4);
			actionButton.setRolloverEnabled(false);
			expandButton.setRolloverEnabled(true);
			// The main button fills the centre of the BorderLayout and the arrow sits to its east.
			add(actionButton, "Center");
			add(expandButton, "East");
		}

		protected internal virtual void FireActionPerformed(ActionEvent ae)
		{
			if (!listeners.isEmpty())
			{
				// Listeners are copied to an array first, so changes to the Vector during dispatch
				// do not disturb the loop.
				ActionListener[] array = new ActionListener[listeners.size()];
				listeners.toArray(array);
				string command = ae.getActionCommand();
				if (command == null)
				{
					command = GetActionCommand();
				}
				// The event's source becomes this group. It keeps the original time and modifiers,
				// and falls back to the group's action command when the original command is null.
				ActionEvent actionEvent = new ActionEvent(this, ActionEvent.ACTION_PERFORMED, command, ae.getWhen(), ae.getModifiers());
				for (int index = 0; index < array.Length; index++)
				{
					array[index].actionPerformed(actionEvent);
				}
			}
		}

		public override void setEnabled(bool b)
		{
			// Both child buttons follow the group's enabled state.
			base.setEnabled(b);
			actionButton.setEnabled(b);
			expandButton.setEnabled(b);
		}

		protected ActionButtonGroup(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal sealed class ToolBarListener : Object, EventListener, ActionListener, MouseListener
		{
			private readonly ActionButtonGroup owner;

			internal ToolBarListener(ActionButtonGroup owner)
			{
				this.owner = owner;
			}

			public void actionPerformed(ActionEvent e)
			{
				object source = e.getSource();
				if (source == ActionButtonGroup.GetExpandButton(owner))
				{
					ActionButtonGroup.OpenPopup(owner);
				}
				else if (source == ActionButtonGroup.GetDropDownButton(owner))
				{
					if (ActionButtonGroup.GetFireEvents(owner))
					{
						owner.FireActionPerformed(e);
					}
				}
				else
				{
					// Any source other than the two buttons is taken to be a popup menu item;
					// selecting it also makes its action the main button's action.
					JMenuItem menuItem = (JMenuItem)source;
					owner.SetButtonAction(menuItem.getAction());
					if (ActionButtonGroup.GetFireEvents(owner))
					{
						owner.FireActionPerformed(e);
					}
				}
			}

			public void mouseClicked(MouseEvent e)
			{
			}

			public void mouseEntered(MouseEvent e)
			{
			}

			public void mouseExited(MouseEvent e)
			{
			}

			public void mousePressed(MouseEvent e)
			{
				if (e.getSource() == ActionButtonGroup.GetExpandButton(owner))
				{
					ActionButtonGroup.OpenPopup(owner);
				}
			}

			public void mouseReleased(MouseEvent e)
			{
			}
		}

		[System.Serializable]
		internal sealed class DropDownButton : JButton
		{
			private readonly ActionButtonGroup owner;

			internal DropDownButton(ActionButtonGroup owner)
			{
				this.owner = owner;
			}

			public override void setText(string text)
			{
				// With small icons on, every text, including text set through setAction, is
				// replaced by null so only the icon shows.
				base.setText((!ActionButtonGroup.GetSmallIconsFlag(owner)) ? text : null);
			}

			private DropDownButton(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
	}

	internal sealed class ActionRelay : Object, EventListener, ActionListener
	{
		private readonly MemoryBar memoryBar;

		internal ActionRelay(MemoryBar memoryBar)
		{
			this.memoryBar = memoryBar;
		}

		public void actionPerformed(ActionEvent e)
		{
			// Each action event it receives refreshes the memory bar it was built with.
			MemoryBar.RefreshBar(memoryBar);
		}
	}

	internal sealed class FocusReporter : Object, EventListener, FocusListener
	{
		private readonly PageNavigatorPanel panel;

		internal FocusReporter(PageNavigatorPanel panel)
		{
			this.panel = panel;
		}

		public void focusGained(FocusEvent e)
		{
		}

		public void focusLost(FocusEvent e)
		{
			// Losing focus resyncs the panel's page with the viewer's current report view; with no
			// view, nothing changes.
			ReportView currentReportView = PageNavigatorPanel.GetReportViewer(panel).CurrentReportView;
			if (currentReportView != null)
			{
				panel.SetCurrentPage(currentReportView.GetCurrentPage());
			}
		}
	}
}
