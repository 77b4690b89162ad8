/*
 * Small Swing listeners, actions and Runnables that each hold a SwingPromptDialog and act on it
 * through its static accessors. PromptLoadTask installs the prompts and shows the dialog.
 * ExpandTreeTask expands the prompt tree and selects its first row with the selection listener
 * detached. PromptTreeSelectionHandler runs on each tree selection change: it saves or validates
 * the value being left, updates the navigation and default buttons, and rebuilds the tree when the
 * new prompt's cascading parent has a changed value. The remaining classes forward a key action,
 * window closing or a button press to the dialog.
 */
using System.Runtime.Serialization;
using com.solrivik.viewer.i18n;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.tree;

namespace com.solrivik.viewer
{
	[System.Serializable]
	internal sealed class DefaultButtonClickAction : AbstractAction
	{
		public override void actionPerformed(ActionEvent e)
		{
			// Clicks whichever button the dialog reports as default at the time, so this follows
			// the switches between OK and Next made in PromptTreeSelectionHandler.
			this.owner.DefaultButton.doClick();
		}

		internal DefaultButtonClickAction(SwingPromptDialog dialog)
		{
			this.owner = dialog;
		}

		protected DefaultButtonClickAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private SwingPromptDialog owner;
	}

	internal sealed class WindowCloseListener : WindowAdapter
	{
		public override void windowClosing(WindowEvent e)
		{
			SwingPromptDialog.InvokeCancel(this.owner);
		}

		internal WindowCloseListener(SwingPromptDialog dialog)
		{
			this.owner = dialog;
		}

		private SwingPromptDialog owner;
	}

	internal sealed class ExpandTreeTask : Object, Runnable
	{
		public void run()
		{
			// With the listener detached, the selection set below does not reach
			// PromptTreeSelectionHandler, so no prompt value is saved or validated for it.
			SwingPromptDialog.GetPromptTree(this.owner).removeTreeSelectionListener(SwingPromptDialog.GetSelectionListener(this.owner));
			// getRowCount is read again on each pass, and expanding a row adds its children as
			// rows, so nested nodes are reached and expanded as well.
			for (int i = 0; i < SwingPromptDialog.GetPromptTree(this.owner).getRowCount(); i++)
			{
				SwingPromptDialog.GetPromptTree(this.owner).expandRow(i);
			}
			SwingPromptDialog.GetPromptTree(this.owner).setSelectionRow(0);
			SwingPromptDialog.GetPromptTree(this.owner).addTreeSelectionListener(SwingPromptDialog.GetSelectionListener(this.owner));
		}

		internal ExpandTreeTask(SwingPromptDialog dialog)
		{
			this.owner = dialog;
		}

		private SwingPromptDialog owner;
	}

	internal sealed class DefaultButtonUpdater : Object, Runnable
	{
		public void run()
		{
			// The same button is stored under both root pane client properties and also set as the
			// default button before it takes focus.
			this.owner.getRootPane().putClientProperty("initialDefaultButton", this.button);
			this.owner.getRootPane().putClientProperty("temporaryDefaultButton", this.button);
			this.owner.getRootPane().setDefaultButton(this.button);
			this.button.requestFocusInWindow();
		}

		internal DefaultButtonUpdater(SwingPromptDialog dialog, JButton button)
		{
			this.owner = dialog;
			this.button = button;
		}

		private JButton button;

		private SwingPromptDialog owner;
	}

	[System.Serializable]
	internal sealed class RefreshPromptAction : AbstractAction
	{
		public override void actionPerformed(ActionEvent e)
		{
			this.owner.AcceptPrompts();
		}

		internal RefreshPromptAction(SwingPromptDialog dialog)
		{
			this.owner = dialog;
		}

		protected RefreshPromptAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private SwingPromptDialog owner;
	}

	[System.Serializable]
	internal sealed class ResetPromptAction : AbstractAction
	{
		public override void actionPerformed(ActionEvent e)
		{
			SwingPromptDialog.MoveSelectionDown(this.owner);
		}

		internal ResetPromptAction(SwingPromptDialog dialog, string name, Icon icon) : base(name, icon)
		{
			this.owner = dialog;
		}

		protected ResetPromptAction(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private SwingPromptDialog owner;
	}

	internal sealed class PromptTreeSelectionHandler : Object, EventListener, TreeSelectionListener
	{
		internal PromptTreeSelectionHandler(SwingPromptDialog dialog)
		{
			this.owner = dialog;
			this.ignoreNextSelection = false;
		}

		public void valueChanged(TreeSelectionEvent e)
		{
			// Set just before the selection is reverted below, so the event caused by that revert
			// is swallowed once instead of being validated again.
			if (this.ignoreNextSelection)
			{
				this.ignoreNextSelection = false;
				return;
			}
			TreePath oldLeadSelectionPath = e.getOldLeadSelectionPath();
			int rowForPath = SwingPromptDialog.GetPromptTree(this.owner).getRowForPath(oldLeadSelectionPath);
			if (SwingPromptDialog.GetInlineEditor(this.owner) != null)
			{
				// A non-null result from GetTitle is treated as a validation error: it is shown
				// and the tree selection is moved back to the previous row.
				string errorMessage = SwingPromptDialog.GetInlineEditor(this.owner).GetTitle();
				if (errorMessage != null)
				{
					JOptionPane.showMessageDialog(this.owner, errorMessage, Localizer.GetString("prompt.invalid_value"), JOptionPane.ERROR_MESSAGE);
					this.ignoreNextSelection = true;
					SwingPromptDialog.GetPromptTree(this.owner).setSelectionRow(rowForPath);
					return;
				}
			}
			else
			{
				// Without an inline editor, the custom editor's value is copied into the prompt
				// being left.
				SwingPromptDialog.GetCurrentPrompt(this.owner).SetChosenValues(SwingPromptDialog.GetCustomEditor(this.owner).Value);
			}
			this.ignoreNextSelection = false;
			int[] selectionRows = SwingPromptDialog.GetPromptTree(this.owner).getSelectionRows();
			// First selected row, or -1 if nothing is selected. With 4 rows: row 3 enables Prev,
			// disables Next and makes OK the default; row 0 disables Prev and makes Next the
			// default; -1 also makes Next the default.
			int num = (selectionRows != null && selectionRows.Length > 0) ? selectionRows[0] : -1;
			SwingPromptDialog.GetPrevButton(this.owner).setEnabled(num > 0);
			SwingPromptDialog.GetNextButton(this.owner).setEnabled(num < SwingPromptDialog.GetPromptTree(this.owner).getRowCount() - 1);
			if (num >= SwingPromptDialog.GetPromptTree(this.owner).getRowCount() - 1)
			{
				this.owner.DefaultButton = SwingPromptDialog.GetOkButton(this.owner);
			}
			else
			{
				this.owner.DefaultButton = SwingPromptDialog.GetNextButton(this.owner);
			}
			// The rest only runs when the selection actually moved to a row.
			if (num != rowForPath && num >= 0)
			{
				PromptData promptData = null;
				DefaultMutableTreeNode defaultMutableTreeNode = null;
				if (oldLeadSelectionPath != null)
				{
					defaultMutableTreeNode = (DefaultMutableTreeNode)oldLeadSelectionPath.getLastPathComponent();
					promptData = (PromptData)defaultMutableTreeNode.getUserObject();
					PromptValue promptValue = promptData.GetSetValues();
					// Refreshes the node of the prompt being left so it shows that prompt's set
					// values.
					SwingPromptDialog.UpdateNodeValue(this.owner, promptData, promptValue, defaultMutableTreeNode);
				}
				DefaultMutableTreeNode lastPathComponent = (DefaultMutableTreeNode)SwingPromptDialog.GetPromptTree(this.owner).getSelectionPath().getLastPathComponent();
				SwingPromptDialog.SetCurrentPrompt(this.owner, (PromptData)lastPathComponent.getUserObject());
				// Node of the new prompt's cascading parent; null when no node is mapped under
				// that name, which skips the rebuild.
				DefaultMutableTreeNode defaultMutableTreeNode2 = (DefaultMutableTreeNode)SwingPromptDialog.GetNodesByName(this.owner).get(SwingPromptDialog.GetCurrentPrompt(this.owner).CascadingParent);
				if (defaultMutableTreeNode2 != null)
				{
					PromptData promptData2 = (PromptData)defaultMutableTreeNode2.getUserObject();
					PromptValue promptValue2 = promptData2.GetSetValues();
					object obj = SwingPromptDialog.GetValuesByName(this.owner).get(promptData2.GetName());
					// Rebuild when the parent's set value differs from the snapshot stored for it,
					// or when no snapshot exists yet, including when both are null but the key is
					// missing.
					if ((promptValue2 != null && !promptValue2.equals(obj)) || (promptValue2 == null && obj != null) || !SwingPromptDialog.GetValuesByName(this.owner).containsKey(promptData2.GetName()))
					{
						int num2 = SwingPromptDialog.IndexOfPrompt(this.owner, SwingPromptDialog.GetCurrentPrompt(this.owner));
						if (num2 < 0)
						{
							ViewerUtils.Error("Prompt not found: " + SwingPromptDialog.GetCurrentPrompt(this.owner).GetName());
							return;
						}
						// The child prompt is reset, a fresh model is built, and the live model is
						// synced against it. The current prompt is then re-read from the selected
						// node instead of being kept from before the sync.
						SwingPromptDialog.ResetPromptValue(this.owner, SwingPromptDialog.GetCurrentPrompt(this.owner));
						TreeModel model = SwingPromptDialog.GetPromptTree(this.owner).getModel();
						DefaultTreeModel defaultTreeModel = SwingPromptDialog.CreateTreeModel(this.owner);
						SwingPromptDialog.SyncTreeModels(this.owner, model.getRoot(), defaultTreeModel.getRoot(), model, defaultTreeModel);
						lastPathComponent = (DefaultMutableTreeNode)SwingPromptDialog.GetPromptTree(this.owner).getSelectionPath().getLastPathComponent();
						SwingPromptDialog.SetCurrentPrompt(this.owner, (PromptData)lastPathComponent.getUserObject());
						// Records the parent's value, so later selection changes do not rebuild
						// again unless that value changes.
						SwingPromptDialog.GetValuesByName(this.owner).put(promptData2.GetName(), promptValue2);
						SwingPromptDialog.RefreshLayout(this.owner);
					}
				}
				if (promptData != null)
				{
					// Maps the previous prompt's name to its node so later cascading lookups can
					// find it.
					SwingPromptDialog.GetNodesByName(this.owner).put(promptData.GetName(), defaultMutableTreeNode);
				}
				SwingPromptDialog.RefreshLayout(this.owner);
			}
		}

		private bool ignoreNextSelection;

		private SwingPromptDialog owner;
	}

	internal sealed class PromptLoadTask : Object, Runnable
	{
		private bool HasVisiblePrompt()
		{
			// True as soon as one prompt lacks skipThisPrompt; an empty array yields false.
			int num = 0;
			while (num < SwingPromptDialog.GetPrompts(this.owner).Length)
			{
				if (!SwingPromptDialog.GetPrompts(this.owner)[num].skipThisPrompt)
				{
					return true;
				}
				num++;
			}
			return false;
		}

		public void run()
		{
			try
			{
				SwingPromptDialog.SetPrompts(this.owner, this.prompts);
				// A cloned copy is kept as the original prompts, separate from the array the
				// dialog works on.
				SwingPromptDialog.SetOriginalPrompts(this.owner, SwingPromptDialog.ClonePrompts(this.prompts));
				SwingPromptDialog.SetParentComponent(this.owner, this.parentComponent);
				// When every prompt is skipped, the layout is not built, the canceled flag is left
				// as it was, and nothing is shown.
				if (!this.HasVisiblePrompt())
				{
					return;
				}
				SwingPromptDialog.BuildDialogLayout(this.owner);
				SwingPromptDialog.SetCanceled(this.owner, false);
				Dimension size = SwingPromptDialog.GetDialog(this.owner).getSize();
				// The dialog's height is grown by one before it is made visible.
				size.height++;
				SwingPromptDialog.GetDialog(this.owner).setSize(size);
				SwingPromptDialog.GetDialog(this.owner).setVisible(true);
			}
			catch (ViewerException ex)
			{
				ViewerUtils.PrintStackTrace(ex);
			}
		}

		internal PromptLoadTask(SwingPromptDialog dialog, PromptData[] prompts, Component parentComponent)
		{
			this.owner = dialog;
			this.prompts = prompts;
			this.parentComponent = parentComponent;
		}

		private Component parentComponent;

		private PromptData[] prompts;

		private SwingPromptDialog owner;
	}
}
