/*
 * Runs the modal Swing dialog in which the user fills in report prompts. The prompts are shown as
 * a tree on the left, with cascading prompts nested under their parent prompt, and an editor for
 * the selected prompt sits on the right. Execute passes the prompts to a load task on the event
 * thread and waits for it. BuildLayout creates the dialog, tree, buttons and key bindings and
 * sizes the panes. Helper action, listener and task classes reach private state through the
 * internal static accessors. Accepting checks every non-skipped prompt before closing, cancelling
 * restores the saved prompt array, and StoreParameters and ReloadPrompts turn prompt values into
 * report properties on the render data.
 */
using com.solrivik.viewer;
using com.solrivik.viewer.customui;
using com.solrivik.viewer.i18n;
using com.solrivik.viewer.widgets;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.lang.reflect;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.border;
using javax.swing.plaf;
using javax.swing.plaf.basic;
using javax.swing.tree;

namespace com.solrivik.viewer
{
    /// <summary>
    /// A JPanel that is placed inside its own JDialog. It owns the prompt array, the tree that
    /// shows it, and the editor for the prompt currently selected.
    /// </summary>
    [System.Serializable]
    public class SwingPromptDialog : JPanel
    {
        private RenderData renderData;
        private Component parentComponent;
        /// <summary>
        /// When this is null, UpdateEditor never looks up custom editors and always builds an
        /// inline prompt panel.
        /// </summary>
        private SwingReportViewer viewer;
        private JButton defaultButton;
        private JDialog dialog;
        internal static Insets DialogMargin;
        internal static Insets InputPanelPadding;
        /// <summary>
        /// Snapshot of the prompts. Cancel swaps it back into prompts and then clears it.
        /// </summary>
        private PromptData[] originalPrompts;
        private PromptData[] prompts;
        /// <summary>
        /// The prompt whose editor is shown. UpdateEditor reads it, and AcceptPrompts writes
        /// custom-editor values into it.
        /// </summary>
        private PromptData currentPrompt;
        private JTree promptTree;
        private JScrollPane listScrollPane;
        private JScrollPane inputScrollPane;
        private JPanel inputPanel;
        private JPanel descriptionPanel;
        private JLabel descriptionLabel;
        private JPanel editorPanel;
        /// <summary>
        /// At most one of inlineEditor and customEditor is non-null after UpdateEditor.
        /// AcceptPrompts picks its validation path by checking inlineEditor.
        /// </summary>
        private IPanelProvider inlineEditor;
        private CustomPromptEditor customEditor;
        private Action enterAction;
        private Action okAction;
        private Action cancelAction;
        private Action nextAction;
        private Action prevAction;
        private Action upAction;
        private Action downAction;
        private JButton okButton;
        private JButton cancelButton;
        private JButton nextButton;
        private JButton prevButton;
        /// <summary>
        /// Set only by Cancel or through SetCanceled, and read by callers through WasCanceled after
        /// the dialog closes.
        /// </summary>
        private bool canceled;
        private TreeSelectionListener selectionListener;
        /// <summary>
        /// Preferred size taken from the first editor in BuildLayout. Every editor that replaces it
        /// later is given this size, so the layout keeps a stable size as the selection changes.
        /// </summary>
        private Dimension editorPreferredSize;
        /// <summary>
        /// Maps each shown prompt's name to its tree node. BuildTreeModel rebuilds it, and
        /// ArrangeCascadingPrompts uses it to find a cascading prompt's parent node.
        /// </summary>
        private Map nodesByName;
        /// <summary>
        /// Maps prompt name to a previously recorded value. ResetChildrenIfChanged compares a
        /// prompt's new value against this value.
        /// </summary>
        private Map valuesByName;
        internal const int VisibleRowCount = 15;
        private const string PromptPrefix = "prompt";
        private const string SprocPrefix = "sproc";
        private const string FormulaPrefix = "formula:";
        private const int TreeVisibleRows = 8;
        private const int MinListWidth = 100;
        private const int MaxListWidth = 250;
        internal const string NextPromptName = "NextPrompt";
        internal const string PrevPromptName = "PrevPrompt";
        private static CallerID callerId;

        public static void InitStaticState()
        {
        }

        [HideFromJava]
        public virtual JButton DefaultButton
        {
            get
            {
                return this.defaultButton;
            }
            // The field changes at once, but the DefaultButtonUpdater is queued with invokeLater,
            // so its work runs afterwards on the Swing event thread.
            set
            {
                SwingUtilities.invokeLater((Runnable)new DefaultButtonUpdater(this, value));
                this.defaultButton = value;
            }
        }

        /// <summary>
        /// The internal static members from here down to GetPrompts give the helper action,
        /// listener and task classes access to this instance's private fields and methods.
        /// </summary>
        internal static void InvokeCancel(SwingPromptDialog owner)
        {
            owner.Cancel();
        }

        internal static JTree GetPromptTree(SwingPromptDialog owner)
        {
            return owner.promptTree;
        }

        internal static TreeSelectionListener GetSelectionListener(SwingPromptDialog owner)
        {
            return owner.selectionListener;
        }

        /// <summary>
        /// Runs when the user confirms. It validates the current editor, clears dependent prompts
        /// if the selected prompt's value changed, then checks every non-skipped prompt and closes
        /// the dialog only if all of them are in range.
        /// </summary>
        internal virtual void AcceptPrompts()
        {
            if (this.inlineEditor != null)
            {
                // A non-null string returned here is shown as the error text, and the dialog stays
                // open.
                string invalidMessage = this.inlineEditor.GetTitle();
                if (invalidMessage != null)
                {
                    JOptionPane.showMessageDialog((Component)this, (object)invalidMessage, Localizer.GetString("prompt.invalid_value"), 0);
                    return;
                }
            }
            else
            {
                try
                {
                    // A custom editor's value is copied into the current prompt here. If that
                    // fails, the error is shown and the prompt's chosen values are set to null,
                    // but the checks below still run.
                    object choices = this.customEditor.Value;
                    this.currentPrompt.SetChosenValues(choices);
                }
                catch (System.Exception ex)
                {
                    System.Exception exp = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    JErrorDialog.ShowError((Component)this, exp);
                    this.currentPrompt.SetChosenValues((object)null);
                }
            }
            // Uses the tree's lead selection, so a node must be selected when this runs.
            DefaultMutableTreeNode selectedNode = (DefaultMutableTreeNode)this.promptTree.getLeadSelectionPath().getLastPathComponent();
            PromptData prompt = (PromptData)selectedNode.getUserObject();
            PromptValue discreteVal = prompt.GetSetValues();
            this.ResetChildrenIfChanged(prompt, discreteVal, selectedNode);
            // i walks the full prompt array while j counts the skipped prompts so far, so i - j is
            // the matching tree row. Example: with prompts [skipped, valid, invalid], the failure
            // comes at i = 2 with j = 1, and row 1 is selected.
            int i = 0;
            int j = 0;
            if (this.prompts != null)
            {
                for (; i < this.prompts.Length; ++i)
                {
                    if (!this.prompts[i].skipThisPrompt)
                    {
                        if (!this.prompts[i].IsValueValid(this.prompts[i].setValues))
                        {
                            string thisPromptNeedsCorrect = Localizer.GetString("prompt.isnt_within_limits") + this.prompts[i].GetMinMaxText();
                            JOptionPane.showMessageDialog((Component)this, (object)thisPromptNeedsCorrect, Localizer.GetString("prompt.invalid_value"), 0);
                            this.promptTree.setSelectionRow(i - j);
                            return;
                        }
                    }
                    else
                        ++j;
                }
            }
            // Component listeners are removed before dispose, so none of them fire while the
            // window is torn down.
            this.RemoveComponentListeners();
            ((Window)this.dialog).dispose();
        }

        internal static void MoveSelectionDown(SwingPromptDialog owner)
        {
            owner.SelectNext();
        }

        internal static void MoveSelectionUp(SwingPromptDialog owner)
        {
            owner.SelectPrevious();
        }

        internal static PromptData SetCurrentPrompt(SwingPromptDialog owner, PromptData prompt)
        {
            owner.currentPrompt = prompt;
            return prompt;
        }

        internal static void UpdateNodeValue(SwingPromptDialog owner, PromptData prompt, PromptValue value, DefaultMutableTreeNode node)
        {
            owner.ResetChildrenIfChanged(prompt, value, node);
        }

        internal static void SyncTreeModels(SwingPromptDialog owner, object reportNode, object newNode, TreeModel reportModel, TreeModel newModel)
        {
            owner.CopyUserObjects(reportNode, newNode, reportModel, newModel);
        }

        internal static int IndexOfPrompt(SwingPromptDialog owner, PromptData prompt)
        {
            return owner.FindPromptIndex(prompt);
        }

        internal static void ResetPromptValue(SwingPromptDialog owner, PromptData prompt)
        {
            owner.ReloadPrompts(prompt);
        }

        internal static IPanelProvider GetInlineEditor(SwingPromptDialog owner)
        {
            return owner.inlineEditor;
        }

        internal static CustomPromptEditor GetCustomEditor(SwingPromptDialog owner)
        {
            return owner.customEditor;
        }

        internal static PromptData GetCurrentPrompt(SwingPromptDialog owner)
        {
            return owner.currentPrompt;
        }

        internal static JButton GetPrevButton(SwingPromptDialog owner)
        {
            return owner.prevButton;
        }

        internal static JButton GetNextButton(SwingPromptDialog owner)
        {
            return owner.nextButton;
        }

        internal static JButton GetOkButton(SwingPromptDialog owner)
        {
            return owner.okButton;
        }

        internal static Map GetNodesByName(SwingPromptDialog owner)
        {
            return owner.nodesByName;
        }

        internal static Map GetValuesByName(SwingPromptDialog owner)
        {
            return owner.valuesByName;
        }

        internal static DefaultTreeModel CreateTreeModel(SwingPromptDialog owner)
        {
            return owner.BuildTreeModel();
        }

        internal static void RefreshLayout(SwingPromptDialog owner)
        {
            owner.UpdateEditor();
        }

        internal static Component SetParentComponent(SwingPromptDialog owner, Component parent)
        {
            owner.parentComponent = parent;
            return parent;
        }

        internal static bool SetCanceled(SwingPromptDialog owner, bool value)
        {
            owner.canceled = value;
            return value;
        }

        internal static PromptData[] SetPrompts(SwingPromptDialog owner, PromptData[] value)
        {
            owner.prompts = value;
            return value;
        }

        internal static PromptData[] SetOriginalPrompts(SwingPromptDialog owner, PromptData[] value)
        {
            owner.originalPrompts = value;
            return value;
        }

        internal static PromptData[] ClonePrompts(PromptData[] source)
        {
            return SwingPromptDialog.CopyPrompts(source);
        }

        internal static void BuildDialogLayout(SwingPromptDialog owner)
        {
            owner.BuildLayout();
        }

        internal static JDialog GetDialog(SwingPromptDialog owner)
        {
            return owner.dialog;
        }

        internal static PromptData[] GetPrompts(SwingPromptDialog owner)
        {
            return owner.prompts;
        }

        /// <summary>
        /// Returns the pixel height needed to show the longest non-skipped description, wrapped to
        /// the given width. It returns 0 when no prompt has a non-empty description.
        /// </summary>
        private int CalculateDescriptionHeight(int width)
        {
            string longest = "";
            int i = 0;
            while (i < this.prompts.Length)
            {
                if (!this.prompts[i].skipThisPrompt && this.prompts[i].GetDescription() != null && String.instancehelper_length(longest) < String.instancehelper_length(this.prompts[i].GetDescription()))
                    longest = this.prompts[i].GetDescription();
                checked { ++i; }
            }
            JLabel lab = new JLabel();
            // The description is wrapped in an HTML div of the given width, so the label's UI
            // measures the wrapped height rather than one long line. For example, a width of 300
            // gives a div 300 wide.
            lab.setText("<html><div style='width=" + width + "' width='" + width + "'>" + longest + "</div></html>");
            Dimension dim = ((ComponentUI)lab.getUI()).getPreferredSize((JComponent)lab);
            // The size is measured first, but the empty-string case returns 0, so the caller can
            // hide the label entirely.
            if (String.instancehelper_length(longest) <= 0)
                return 0;
            lab.setText("");
            return dim.height;
        }

        /// <summary>
        /// Discards the user's edits by putting the snapshot back as the live prompts, sets the
        /// canceled flag, and closes the dialog.
        /// </summary>
        private void Cancel()
        {
            this.canceled = true;
            this.prompts = this.originalPrompts;
            this.originalPrompts = (PromptData[])null;
            this.RemoveComponentListeners();
            ((Window)this.dialog).dispose();
        }

        /// <summary>
        /// Stores the viewer and render data, then runs the PromptLoadTask on the event thread
        /// through ViewerUtils.InvokeAndWait and waits for it to finish. An interruption or an
        /// exception thrown inside the task is printed, not rethrown, so the caller returns
        /// normally either way.
        /// </summary>
        public virtual void Execute(SwingReportViewer srv, Component c, PromptData[] pdarr, RenderData rd)
        {
            this.viewer = srv;
            PromptData[] promptArray = pdarr;
            Component parent = c;
            this.renderData = rd;
            try
            {
                ViewerUtils.InvokeAndWait((Runnable)new PromptLoadTask(this, promptArray, parent));
            }
            catch (InterruptedException ex)
            {
                InterruptedException interruptedException = ByteCodeHelper.MapException<InterruptedException>((System.Exception)ex, ByteCodeHelper.MapFlags.NoRemapping);
                ViewerUtils.PrintStackTrace((Throwable)interruptedException);
            }
            catch (InvocationTargetException ex)
            {
                InvocationTargetException invocationTargetException = ByteCodeHelper.MapException<InvocationTargetException>((System.Exception)ex, ByteCodeHelper.MapFlags.NoRemapping);
                ViewerUtils.PrintStackTrace((Throwable)invocationTargetException);
            }
        }

        /// <summary>
        /// Gives the report property key for a prompt, using the same naming as StoreParameters.
        /// Prompts marked informix are numbered in order of appearance, and the others use their
        /// name. Example: with [A informix, B, C informix], prompt C gives "sproc1" and prompt B
        /// gives "promptB". A prompt not in the array gives "".
        /// </summary>
        private string GetPropertyName(PromptData prompt)
        {
            int num1 = 0;
            int num2 = 0;
            while (num2 < this.prompts.Length)
            {
                if (this.prompts[num2].informix)
                {
                    if (prompt == this.prompts[num2])
                        return "sproc" + Integer.toString(num1);
                    checked { ++num1; }
                }
                else if (prompt == this.prompts[num2])
                    return "prompt" + this.prompts[num2].GetName();
                checked { ++num2; }
            }
            return "";
        }

        /// <summary>
        /// Clears every descendant's value when the new value differs from the one recorded under
        /// the prompt's name. A null against a non-null counts as a change, while two nulls do not.
        /// </summary>
        private void ResetChildrenIfChanged(PromptData prompt, PromptValue value, DefaultMutableTreeNode node)
        {
            object obj = this.valuesByName.@get((object)prompt.GetName());
            if ((object)value != null && !java.lang.Object.instancehelper_equals((object)value, obj) || (object)value == null && obj != null)
                this.ResetChildValues(node);
        }

        /// <summary>
        /// Writes each prompt's value into the render data as a report property. An informix prompt
        /// is stored under its positional "sproc" key, and its "prompt" plus name key is set to
        /// null.
        /// </summary>
        internal static void StoreParameters(RenderData data, PromptData[] promptArray)
        {
            int num1 = 0;
            for (int index = 0; index < promptArray.Length; ++index)
            {
                string str1;
                if (promptArray[index].informix)
                {
                    str1 = "sproc" + Integer.toString(num1);
                    data.SetReportProperty("prompt" + promptArray[index].GetName(), (string)null);
                    checked { ++num1; }
                }
                else
                    str1 = "prompt" + promptArray[index].GetName();
                PromptValue pv = promptArray[index].GetSetValues();
                // A value set by the user is stored as "formula:" plus its string form. With no
                // value, a single-value prompt stores "formula:null" and a multiple-value prompt
                // stores "[]".
                if ((object)pv != null)
                    data.SetReportProperty(str1, "formula:" + pv.GetStringRepresentation());
                else
                    data.SetReportProperty(str1, (!promptArray[index].multipleAllowed ? "formula:null" : "[]"));
            }
        }

        /// <summary>
        /// Walks two trees in parallel, depth first. Each node in the report tree gets the user
        /// object of the node at the same position in the new tree, with children handled before
        /// their own node.
        /// </summary>
        private void CopyUserObjects(object reportNode, object newNode, TreeModel reportModel, TreeModel newModel)
        {
            int childCount1 = reportModel.getChildCount(reportNode);
            // The two trees must match in shape at every level. A different child count at any
            // level throws a ViewerException.
            if (childCount1 != newModel.getChildCount(newNode))
            {
                string shouldntHappen = "prompts came back different than expected!";
                throw new ViewerException(shouldntHappen);
            }
            int index = 0;
            while (index < childCount1)
            {
                DefaultMutableTreeNode objRepChild = (DefaultMutableTreeNode)reportModel.getChild(reportNode, index);
                DefaultMutableTreeNode objNewChild = (DefaultMutableTreeNode)newModel.getChild(newNode, index);
                if (reportModel.getChildCount((object)objRepChild) > 0)
                    this.CopyUserObjects((object)objRepChild, (object)objNewChild, reportModel, newModel);
                objRepChild.setUserObject(objNewChild.getUserObject());
                checked { ++index; }
            }
        }

        /// <summary>
        /// Moves each top-level node whose prompt names a cascading parent under that parent's
        /// node. If none moved, the tree's child indents are set to zero so the prompts read as a
        /// flat list.
        /// </summary>
        private void ArrangeCascadingPrompts(DefaultTreeModel model)
        {
            int num = 0;
            object root = model.getRoot();
            int childCount = model.getChildCount(root);
            // The root's children are copied into a list first, because removing nodes from the
            // root while indexing it would shift the remaining children.
            ArrayList list = new ArrayList();
            for (int index = 0; index < childCount; ++index)
                list.add(model.getChild(root, index));
            for (int index = 0; index < list.size(); ++index)
            {
                DefaultMutableTreeNode objNode = (DefaultMutableTreeNode)list.@get(index);
                PromptData promptData = (PromptData)objNode.getUserObject();
                string parentName = promptData.CascadingParent;
                if (parentName != null)
                {
                    DefaultMutableTreeNode objParent = (DefaultMutableTreeNode)this.nodesByName.@get((object)parentName);
                    model.removeNodeFromParent((MutableTreeNode)objNode);
                    objParent.add((MutableTreeNode)objNode);
                    num = 1;
                }
            }
            if (num != 0)
                return;
            ((BasicTreeUI)this.promptTree.getUI()).setLeftChildIndent(0);
            ((BasicTreeUI)this.promptTree.getUI()).setRightChildIndent(0);
        }

        /// <summary>
        /// Asks the report for fresh prompt definitions after the given prompt changes. It writes
        /// every current value, clears that prompt's own property, and requests page 1. A
        /// ViewerException that needs prompts carries the new definitions.
        /// </summary>
        private void ReloadPrompts(PromptData prompt)
        {
            SwingPromptDialog.StoreParameters(this.renderData, this.prompts);
            this.renderData.SetReportProperty(this.GetPropertyName(prompt), (string)null);
            try
            {
                this.renderData.GetPageData(1);
            }
            catch (ViewerException ex)
            {
                ViewerException exception = ByteCodeHelper.MapException<ViewerException>((System.Exception)ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (!exception.NeedPrompts)
                    return;
                PromptData[] @params = exception.Prompts;
                int index = 0;
                while (index < @params.Length)
                {
                    PromptData promptData = @params[index];
                    // Entries are matched by position. Each new definition keeps the old entry's
                    // value, except the reset prompt, which stays with whatever the report
                    // returned.
                    if ((object)this.prompts[index] != (object)prompt)
                        promptData.AssignSetValues(this.prompts[index].GetSetValues());
                    this.prompts[index] = promptData;
                    checked { ++index; }
                }
            }
        }

        /// <summary>
        /// Recursively sets the value of every descendant to null, deepest nodes first. The node
        /// passed in keeps its own value.
        /// </summary>
        private void ResetChildValues(DefaultMutableTreeNode node)
        {
            int childCount = node.getChildCount();
            int index = 0;
            while (index < childCount)
            {
                DefaultMutableTreeNode childNode = (DefaultMutableTreeNode)node.getChildAt(index);
                if (childNode.getChildCount() > 0)
                    this.ResetChildValues(childNode);
                PromptData childPrompt = (PromptData)childNode.getUserObject();
                childPrompt.AssignSetValues((PromptValue)null);
                checked { ++index; }
            }
        }

        /// <summary>
        /// Makes a new array of PromptData, one per entry, each built with the copy constructor, so
        /// edits to the copy stay separate from the source entries.
        /// </summary>
        private static PromptData[] CopyPrompts(PromptData[] source)
        {
            PromptData[] copy = new PromptData[source.Length];
            for (int index = 0; index < source.Length; ++index)
            {
                PromptData promptData = source[index];
                copy[index] = new PromptData(promptData);
            }
            return copy;
        }

        /// <summary>
        /// Builds a fresh tree model with one node per non-skipped prompt under an invisible root.
        /// It refills nodesByName keyed by each prompt's name, then nests cascading prompts.
        /// </summary>
        private DefaultTreeModel BuildTreeModel()
        {
            this.nodesByName.clear();
            DefaultMutableTreeNode root = new DefaultMutableTreeNode();
            DefaultTreeModel model = new DefaultTreeModel((TreeNode)root);
            for (int index = 0; index < this.prompts.Length; ++index)
            {
                if (!this.prompts[index].skipThisPrompt)
                {
                    DefaultMutableTreeNode newNode = new DefaultMutableTreeNode((object)this.prompts[index]);
                    this.nodesByName.put((object)this.prompts[index].name, (object)newNode);
                    root.add((MutableTreeNode)newNode);
                }
            }
            this.ArrangeCascadingPrompts(model);
            return model;
        }

        /// <summary>
        /// Creates the dialog and lays out the tree, editor, description and buttons. It then sizes
        /// the scroll panes, binds the keys and packs the dialog. It assumes at least one
        /// non-skipped prompt, because the first tree node becomes the current prompt.
        /// </summary>
        private void BuildLayout()
        {
            // removeAll clears any components left from an earlier build, since this panel is
            // added again to a new dialog.
            this.removeAll();
            this.dialog = ViewerWidgets.CreateModalDialog(this.parentComponent, Localizer.GetString("prompt.enter_prompts"));
            this.dialog.addWindowListener((WindowListener)new WindowCloseListener(this));
            ((Dialog)this.dialog).setResizable(true);
            this.dialog.getContentPane().add((Component)this);

            this.setLayout((LayoutManager)new GridBagLayout());
            this.promptTree = new JTree();
            DefaultTreeModel model = this.BuildTreeModel();
            this.currentPrompt = (PromptData)((DefaultMutableTreeNode)model.getChild(model.getRoot(), 0)).getUserObject();
            this.promptTree.setModel((TreeModel)model);
            this.promptTree.setRootVisible(false);
            this.promptTree.setShowsRootHandles(true);
            ClassLoader classLoader = base.getClass().getClassLoader(SwingPromptDialog.GetCallerId());
            // The tree's existing renderer is passed to Adapt together with the new
            // PromptCellRenderer, and the adapted result replaces it. The class loader comes from
            // getClassLoader, called with the CallerID returned by GetCallerId.
            TreeCellRenderer cellRenderer = (TreeCellRenderer)new PrivilegedLoaderHost(classLoader).Adapt(new PromptCellRenderer(), this.promptTree.getCellRenderer());
            this.promptTree.setCellRenderer(cellRenderer);
            this.promptTree.addTreeSelectionListener(this.selectionListener);
            this.promptTree.setVisibleRowCount(8);
            // Queued with invokeLater, so the ExpandTreeTask runs on the event thread after this
            // method returns.
            SwingUtilities.invokeLater((Runnable)new ExpandTreeTask(this));
            this.CreateInitialEditor();
            // CreateInitialEditor fills inlineEditor, and its preferred size becomes the fixed
            // editor size used from here on.
            this.editorPreferredSize = ((JComponent)(JPanel)this.inlineEditor).getPreferredSize();
            this.listScrollPane = new JScrollPane((Component)this.promptTree);
            // The list pane's width is kept between 100 and 250 pixels, and 10 is added. For
            // example, a preferred width of 80 gives a 110-pixel pane, and 400 gives 260.
            int preWidth = ((JComponent)this.listScrollPane).getPreferredSize().width;
            if (preWidth < 100)
                preWidth = 100;
            else if (preWidth > 250)
                preWidth = 250;
            ((Component)this.listScrollPane).setName("PromptDialog.listScrollPane");
            ((JComponent)this.listScrollPane).setPreferredSize(new Dimension(preWidth + 10, 150));
            JPanel topPanel = new JPanel((LayoutManager)new GridBagLayout());
            ((Component)this.nextButton).setName("NextPrompt");
            ((Component)this.prevButton).setName("PrevPrompt");
            ((AbstractButton)this.okButton).setText(Localizer.GetString("ok"));
            ((Component)this.okButton).setName("promptDialog.OK");
            ((AbstractButton)this.cancelButton).setText(Localizer.GetString("cancel"));
            JButton[] buttons = new JButton[4]
            {
              this.nextButton,
              this.prevButton,
              this.okButton,
              this.cancelButton
            };
            // SortButtons may reorder the four buttons, so they are placed by their sorted
            // position, not by role. The first column is the only one with horizontal weight, so
            // it takes the spare width.
            ViewerWidgets.SortButtons(buttons);
            topPanel.add((Component)new TitledSeparator(), (object)new GridBagConstraints(0, 0, 4, 1, 1.0, 1.0, 10, 2, new Insets(10, 0, 0, 0), 0, 0));
            topPanel.add((Component)buttons[0], (object)new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
            topPanel.add((Component)buttons[1], (object)new GridBagConstraints(1, 1, 1, 1, 0.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
            topPanel.add((Component)buttons[2], (object)new GridBagConstraints(2, 1, 1, 1, 0.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
            topPanel.add((Component)buttons[3], (object)new GridBagConstraints(3, 1, 1, 1, 0.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
            // With only one visible row there is nothing to go to, so Enter's default button is
            // OK. Otherwise it is Next, and Previous starts disabled.
            if (this.promptTree.getRowCount() <= 1)
                this.DefaultButton = this.okButton;
            else
                this.DefaultButton = this.nextButton;
            ((AbstractButton)this.nextButton).setEnabled(this.promptTree.getRowCount() > 1);
            ((AbstractButton)this.prevButton).setEnabled(false);
            this.descriptionPanel.setLayout((LayoutManager)new GridBagLayout());
            JPanel jpanel1 = this.descriptionPanel;
            TitledSeparator.InitializeClass();
            GridBagConstraints gridBagConstraints1 = new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 10, 2, new Insets(0, 0, 0, 0), 0, 0);
            TitledSeparator separator = new TitledSeparator(Localizer.GetString("description"));
            ((Container)jpanel1).add((Component)separator, (object)gridBagConstraints1);
            ((Container)this.descriptionPanel).add((Component)this.descriptionLabel, (object)new GridBagConstraints(0, 2, 1, 1, 1.0, 1.0, 10, 2, new Insets(0, 0, 0, 0), 0, 0));
            EmptyBorder padding = new EmptyBorder(SwingPromptDialog.InputPanelPadding);
            this.inputPanel.setLayout((LayoutManager)new GridBagLayout());
            ((Component)this.inputPanel).setName("PromptDialog.inputPanel");
            ((Container)this.inputPanel).add((Component)this.editorPanel, (object)new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 11, 1, new Insets(0, 10, 0, 0), 0, 0));
            ((Container)this.inputPanel).add((Component)this.descriptionPanel, (object)new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, 11, 2, new Insets(10, 10, 0, 0), 0, 0));
            this.inputScrollPane.setViewportView((Component)this.inputPanel);
            ((JComponent)this.promptTree).setBorder((Border)new CompoundBorder((Border)padding, ((JComponent)this.promptTree).getBorder()));
            this.setBorder((Border)new CompoundBorder((Border)new EmptyBorder(SwingPromptDialog.DialogMargin), ((JComponent)this.promptTree).getBorder()));
            JPanel jpanel2 = new JPanel();
            ((Container)jpanel2).setLayout((LayoutManager)new BorderLayout());
            JScrollPane scroll1 = this.listScrollPane;
            ((JComponent)this.inputScrollPane).setBorder((Border)null);
            JScrollPane scroll2 = this.inputScrollPane;
            ((Container)jpanel2).add((Component)scroll1, (object)"West");
            ((Container)jpanel2).add((Component)scroll2, (object)"Center");

            ((Container)jpanel2).add((Component)topPanel, (object)"South");
            this.add((Component)jpanel2, (object)new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0, 11, 1, new Insets(0, 0, 0, 0), 0, 0));
            // A height of 0 means no description, so the label is hidden. Otherwise the label is
            // fixed to the editor width and the measured height.
            int newHeight = this.CalculateDescriptionHeight(this.editorPreferredSize.width);
            if (newHeight <= 0)
            {
                ((JComponent)this.descriptionLabel).setVisible(false);
            }
            else
            {
                ((JComponent)this.descriptionLabel).setPreferredSize(new Dimension(this.editorPreferredSize.width, newHeight));
            }
            // The input pane fits the description panel and the editor with 20 pixels of slack.
            // Example: a 200x40 description panel and a 300x250 editor give a 320x310 pane.
            Dimension gridSize = ((JComponent)this.descriptionPanel).getPreferredSize();
            ((JComponent)this.inputScrollPane).setPreferredSize(new Dimension(Math.max(gridSize.width, this.editorPreferredSize.width + 20), gridSize.height + this.editorPreferredSize.height + 20));

            // The key codes are the AWT virtual keys for Enter, Escape, Up and Down. Ctrl-Enter
            // uses the platform's menu shortcut modifier.
            KeyStroke KS_ENTER = KeyStroke.getKeyStroke(10, 0);
            KeyStroke KS_CTRLENTER = KeyStroke.getKeyStroke(10, ViewerUtils.GetMenuShortcutMask());
            KeyStroke KS_ESC = KeyStroke.getKeyStroke(27, 0);
            KeyStroke KS_UP = KeyStroke.getKeyStroke(38, 0);
            KeyStroke KS_DOWN = KeyStroke.getKeyStroke(40, 0);
            // The bindings use the ancestor-of-focused-component map, so they work while focus is
            // anywhere inside this panel, including inside the editor.
            InputMap inputMap = this.getInputMap(1);
            inputMap.put(KS_ENTER, (object)"enter");
            inputMap.put(KS_CTRLENTER, (object)"ctrlEnter");
            inputMap.put(KS_ESC, (object)"escape");
            inputMap.put(KS_UP, (object)"up");
            inputMap.put(KS_DOWN, (object)"down");
            this.getActionMap().put((object)"enter", this.enterAction);
            // The shortcut runs the same action as the OK button, and Escape runs the same action
            // as Cancel.
            this.getActionMap().put((object)"ctrlEnter", this.okAction);
            this.getActionMap().put((object)"escape", this.cancelAction);
            this.getActionMap().put((object)"up", this.upAction);
            this.getActionMap().put((object)"down", this.downAction);
            // UpdateEditor replaces the initial editor with the one for the current prompt before
            // pack, so the packed size includes it.
            this.UpdateEditor();
            this.dialog.pack();
            this.dialog.setLocationRelativeTo(this.parentComponent);
        }

        /// <summary>
        /// Replaces the editor with one for currentPrompt. A custom editor from the viewer is used
        /// when one exists for the prompt's name and type. Otherwise an inline prompt panel is
        /// built. The description is then shown or hidden and the layout is refreshed.
        /// </summary>
        private void UpdateEditor()
        {
            this.editorPanel.removeAll();
            if (this.viewer != null && this.viewer.GetCustomPromptEditor(this.currentPrompt.GetName(), this.currentPrompt.type) != null)
            {
                this.inlineEditor = (IPanelProvider)null;
                this.customEditor = this.viewer.GetCustomPromptEditor(this.currentPrompt.GetName(), this.currentPrompt.type);
                Component component = this.customEditor.GetComponent();
                if (component is JComponent)
                    ((JComponent)component).setPreferredSize(this.editorPreferredSize);
                ((Container)this.editorPanel).add(component, (object)"North");
            }
            else
            {
                this.customEditor = (CustomPromptEditor)null;
                this.inlineEditor = ViewerWidgets.CreatePromptPanel(this.dialog, this.currentPrompt);
                ((JComponent)(JPanel)this.inlineEditor).setPreferredSize(this.editorPreferredSize);
                // A PromptPanel is anchored North so it keeps its height. Other inline panels go
                // in Center and stretch to fill the editor area.
                string str = !((object)this.inlineEditor is PromptPanel) ? "Center" : "North";
                ((Container)this.editorPanel).add((Component)(JPanel)this.inlineEditor, (object)str);
            }
            ((JComponent)this.descriptionPanel).setVisible(this.currentPrompt.GetDescription() != null && String.instancehelper_length(this.currentPrompt.GetDescription()) > 0);
            if (this.currentPrompt.GetDescription() != null && String.instancehelper_length(this.currentPrompt.GetDescription()) > 0)
            {
                string description = this.currentPrompt.GetDescription();
                // Text that already starts with an html tag, after trimming and ignoring case, is
                // used as is. Otherwise it is wrapped so the label can wrap lines.
                if (!String.instancehelper_startsWith(String.instancehelper_toLowerCase(String.instancehelper_trim(description)), "<html>"))
                    description = "<html>" + description + "</html>";
                this.descriptionLabel.setText(description);
                // Only inline editors are resized. The editor gives up the description's height,
                // but the pair is kept at least as tall as the list pane. Example: with an editor
                // of 100, a description of 40 and a list of 150, the editor first becomes 60;
                // since 100 is below 150, it becomes 150 - 40 - 10 = 100.
                if (this.inlineEditor != null)
                {
                    Dimension editorSize = (Dimension)((java.awt.geom.Dimension2D)this.editorPreferredSize).clone();
                    int descHeight = ((JComponent)this.descriptionPanel).getPreferredSize().height;
                    editorSize.height -= descHeight;
                    int listHeight = ((JComponent)this.listScrollPane).getPreferredSize().height;
                    if (editorSize.height + descHeight < listHeight)
                        editorSize.height = listHeight - descHeight - 10;
                    ((JComponent)(JPanel)this.inlineEditor).setPreferredSize(editorSize);
                }
            }
            ((JComponent)this.editorPanel).revalidate();
            this.repaint();
        }

        /// <summary>
        /// Picks the prompt whose inline panel is likely the largest, so its size can be used as
        /// the fixed editor size. The score is a bitmask in which higher bits win. Example: a
        /// multiple discrete prompt (8|2 = 10) beats a range of type 15 without type bonus (4|1 =
        /// 5), but a range of type 15 or 9 gets 16 and wins. Ties keep the earlier prompt, and when
        /// every score is 0, index 0 is used.
        /// </summary>
        private void CreateInitialEditor()
        {
            int score = 0;
            int candidate = 0;
            int i = 0;
            while (i < this.prompts.Length)
            {
                if (!this.prompts[i].skipThisPrompt)
                {
                    int candidateScore = 0;
                    if (this.prompts[i].IsRange() && (this.prompts[i].GetType() == 15 || this.prompts[i].GetType() == 9))
                        candidateScore |= 16;
                    if (this.prompts[i].IsMultipleAllowed())
                        candidateScore |= 8;
                    if (this.prompts[i].IsRange())
                        candidateScore |= 4;
                    if (this.prompts[i].IsDiscrete())
                        candidateScore |= 2;
                    if (this.prompts[i].GetType() == 15)
                        candidateScore |= 1;
                    if (score < candidateScore)
                    {
                        score = candidateScore;
                        candidate = i;
                    }
                }
                checked { ++i; }
            }
            this.inlineEditor = ViewerWidgets.CreatePromptPanel(this.dialog, this.prompts[candidate]);
            ((Container)this.editorPanel).add((Component)this.inlineEditor.GetPanel());
        }

        private void RemoveComponentListeners()
        {
            ComponentListener[] componentListeners = ((Component)this.dialog).getComponentListeners();
            int i = 0;
            while (i < componentListeners.Length)
            {
                ((Component)this.dialog).removeComponentListener(componentListeners[i]);
                checked { ++i; }
            }
        }

        /// <summary>
        /// Moves the selection up one row, starting from the first selected row. It does nothing
        /// when nothing is selected or the top row is selected.
        /// </summary>
        private void SelectPrevious()
        {
            int[] selectedRows = this.promptTree.getSelectionRows();
            if (selectedRows.Length <= 0)
                return;
            int selectedRow = selectedRows[0];
            if (selectedRow <= 0)
                return;
            int selectedRow2 = checked(selectedRow - 1);
            this.promptTree.setSelectionRow(selectedRow2);
            this.promptTree.scrollRowToVisible(selectedRow2);
        }

        /// <summary>
        /// Moves the selection down one row, starting from the first selected row. It does nothing
        /// when nothing is selected or the last visible row is selected.
        /// </summary>
        private void SelectNext()
        {
            int[] selectedRows = this.promptTree.getSelectionRows();
            if (selectedRows.Length <= 0)
                return;
            int selectedRow = selectedRows[0];
            if (selectedRow >= this.promptTree.getRowCount() - 1)
                return;
            int selectedRow2 = checked(selectedRow + 1);
            this.promptTree.setSelectionRow(selectedRow2);
            this.promptTree.scrollRowToVisible(selectedRow2);
        }

        /// <summary>
        /// Finds a prompt by reference in the array and returns -1 when it is absent.
        /// </summary>
        private int FindPromptIndex(PromptData prompt)
        {
            for (int index = 0; index < this.prompts.Length; ++index)
            {
                if (this.prompts[index] == prompt)
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// Creates the panels and builds each action with a reference back to this dialog. The
        /// buttons are built from those actions, so clicking a button runs its action. The dialog
        /// window and the tree are created later, in BuildLayout.
        /// </summary>
        public SwingPromptDialog()
        {
            this.listScrollPane = new JScrollPane();
            this.inputScrollPane = new JScrollPane();
            this.inputPanel = new JPanel();
            this.descriptionPanel = new JPanel();
            this.descriptionLabel = new JLabel();
            this.editorPanel = new JPanel((LayoutManager)new BorderLayout());
            this.enterAction = (Action)new DefaultButtonClickAction(this);
            this.okAction = (Action)new RefreshPromptAction(this);
            this.cancelAction = (Action)new PromptAction(this);
            this.nextAction = (Action)new ResetPromptAction(this, (string)null, ViewerUtils.GetImageIcon("arrow_right_16.png"));
            this.prevAction = (Action)new NamedPromptAction(this, (string)null, ViewerUtils.GetImageIcon("arrow_left_16.png"));
            this.upAction = (Action)new CommandPromptAction(this);
            this.downAction = (Action)new AlternatePromptAction(this);
            this.okButton = new JButton(this.okAction);
            this.cancelButton = new JButton(this.cancelAction);
            this.nextButton = new JButton(this.nextAction);
            this.prevButton = new JButton(this.prevAction);
            this.defaultButton = this.okButton;
            this.selectionListener = (TreeSelectionListener)new PromptTreeSelectionHandler(this);
            this.nodesByName = (Map)new HashMap();
            this.valuesByName = (Map)new HashMap();
        }

        /// <summary>
        /// Runs the dialog without a viewer, so only inline editors are used.
        /// </summary>
        public virtual void Execute(Component c, PromptData[] pdarr, RenderData rd)
        {
            this.Execute((SwingReportViewer)null, c, pdarr, rd);
        }

        public virtual bool WasCanceled()
        {
            return this.canceled;
        }

        /// <summary>
        /// Returns true only after BuildLayout has created the dialog and while the dialog is
        /// visible.
        /// </summary>
        public virtual bool IsOpen()
        {
            return (object)this.dialog != null && ((Component)this.dialog).isVisible();
        }

        static SwingPromptDialog()
        {
            DialogMargin = new Insets(10, 10, 10, 10);
            InputPanelPadding = new Insets(2, 2, 2, 2);
        }

        /// <summary>
        /// Creates the single CallerIdImpl the first time it is needed and returns the same
        /// instance afterwards. BuildLayout passes it to getClassLoader.
        /// </summary>
        private static CallerID GetCallerId()
        {
            if (SwingPromptDialog.callerId == null)
                SwingPromptDialog.callerId = (CallerID)new SwingPromptDialog.CallerIdImpl();
            return SwingPromptDialog.callerId;
        }

        [HideFromJava]
        protected SwingPromptDialog(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }

        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
