/*
 * Shows progress for background tasks of one report view and one task type in a fixed-size strip
 * with an icon label, a Gauge and a cancel button. Register starts the gauge timer and listens to
 * the viewer's progress pool. Each "LastRunning" event whose task matches this panel's type and
 * view adds the task to runningTasks and attaches the shared RunningTaskListener. That listener
 * drops tasks that finish or reach status 5, pushes progress into the controls when the changed
 * task is the newest tracked one, and queues refreshTask on the Swing event thread once none
 * remain. runningTasks is locked on every add and remove, and Unregister reverses Register.
 */
using System;
using System.Runtime.CompilerServices;
using java.awt;
using java.beans;
using java.lang;
using java.util;
using javax.swing;
using IKVM.Attributes;

namespace com.solrivik.viewer
{
    [Implements(new string[] { "java.beans.PropertyChangeListener" })]
    [SourceFile("SourceFile")]
    [Serializable]
    public class ReportProgressPanel : JPanel, PropertyChangeListener, EventListener
    {
        private JLabel statusLabel;

        private JButton cancelButton;

        private com.solrivik.viewer.widgets.Gauge progressBar;

        private ReportView reportView;

        // A single listener instance serves every tracked task; it tells tasks apart by the event
        // source.
        private ReportProgressPanel.RunningTaskListener taskListener;

        // Tasks in arrival order, guarded by locking the list itself; only the last element drives
        // the display.
        private ArrayList runningTasks;

        // A DisableControlsTask, posted to the event thread by RunRefresh when the last tracked
        // task goes away.
        internal Runnable refreshTask;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ViewerAction cancelAction;

        // Compared with each task's GetType() to decide whether this panel tracks the task; it is
        // also appended to the cancel button's name.
        private int type;

        // These static accessors give the nested RunningTaskListener access to the panel's private
        // fields.
        [LineNumberTable(34)]
        internal static com.solrivik.viewer.widgets.Gauge GetProgressBar(ReportProgressPanel panel)
        {
            return panel.progressBar;
        }

        [LineNumberTable(34)]
        internal static JLabel GetStatusLabel(ReportProgressPanel panel)
        {
            return panel.statusLabel;
        }

        [LineNumberTable(34)]
        internal static JButton GetCancelButton(ReportProgressPanel panel)
        {
            return panel.cancelButton;
        }

        [LineNumberTable(34)]
        internal static ArrayList GetRunningTasks(ReportProgressPanel panel)
        {
            return panel.runningTasks;
        }

        // Preferred, minimum and maximum sizes are all 100x25, so layouts cannot resize the strip.
        // The button is 16x16 with its text cleared, leaving only the action's icon. Label and
        // button start disabled until a task shows up. In the GridBag, the label sits in column 0
        // anchored west (17) with no fill. The gauge takes column 1 with weight 1 and fill BOTH
        // (1), so it absorbs all extra width. The button sits in column 2, anchored east (13) with
        // a 3-pixel left inset.
        [LineNumberTable(new byte[] {
            40, 111, 111, 111, 139, 113, 159, 11, 108, 108,
            112, 116, 116, 116, 144, 107, 108, 140, 127, 14,
            127, 14, 127, 14
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitComponents()
        {
            setPreferredSize(new Dimension(100, 25));
            setMinimumSize(new Dimension(100, 25));
            setMaximumSize(new Dimension(100, 25));
            setBorder(BorderFactory.createEtchedBorder());
            cancelButton.setAction(cancelAction);
            cancelButton.setName("btnCancel" + type);
            cancelButton.setRolloverEnabled(true);
            cancelButton.setFocusable(false);
            cancelButton.setText("");
            cancelButton.setPreferredSize(new Dimension(16, 16));
            cancelButton.setMinimumSize(new Dimension(16, 16));
            cancelButton.setMaximumSize(new Dimension(16, 16));
            cancelButton.setBorder(BorderFactory.createEmptyBorder());
            setLayout(new GridBagLayout());
            statusLabel.setEnabled(false);
            cancelButton.setEnabled(false);
            add(statusLabel, new GridBagConstraints(0, 0, 1, 1, 0, 0, 17, 0, new Insets(0, 0, 0, 5), 0, 0));
            add(progressBar, new GridBagConstraints(1, 0, 1, 1, 1, 1, 10, 1, new Insets(0, 0, 0, 0), 0, 0));
            add(cancelButton, new GridBagConstraints(2, 0, 1, 1, 0, 0, 13, 0, new Insets(0, 3, 0, 0), 0, 0));
        }

        // Posts refreshTask instead of running it, so the components are changed only on the Swing
        // event thread.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            101, 107
        })]
        private void RunRefresh()
        {
            SwingUtilities.invokeLater(refreshTask);
        }

        // Wraps the value in a SetControlsEnabledTask and queues it on the event thread rather
        // than touching the controls from the caller's thread.
        [LineNumberTable(new byte[] {
            70, 98, 236, 71
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScheduleUpdate(int value)
        {
            int num = value;
            SwingUtilities.invokeLater(new SetControlsEnabledTask(this, num));
        }

        // Unlike ScheduleUpdate, this sets the gauge directly on whatever thread the task event
        // arrives on.
        [LineNumberTable(new byte[] {
            85, 108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyProgress(int value)
        {
            progressBar.SetValue(value);
        }

        // Every field InitComponents reads (button, action, label, gauge and type) is assigned
        // before it runs; moving InitComponents earlier would hand it null controls and a zero
        // type. The cancel action is built with this panel.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            29, 232, 22, 171, 171, 235, 70, 140, 139, 236,
            76, 251, 79, 108, 103, 103, 102
        })]
        public ReportProgressPanel(ReportView rv, int i, ImageIcon ii)
        {
            statusLabel = new JLabel();
            cancelButton = new JButton();
            progressBar = new com.solrivik.viewer.widgets.Gauge();
            taskListener = new ReportProgressPanel.RunningTaskListener(this);
            runningTasks = new ArrayList();
            refreshTask = new DisableControlsTask(this);
            cancelAction = new CancelLastActionCommand(this, null, "cancel", "stop.gif", 0, 0, 0, null);
            statusLabel.setIcon(ii);
            reportView = rv;
            type = i;
            InitComponents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            93, 108
        })]
        public virtual void SetProgress(int i)
        {
            progressBar.SetValue(i);
        }

        // Stops the gauge timer and detaches from the progress pool. Listeners already attached to
        // tracked tasks stay until those tasks finish.
        [LineNumberTable(new byte[] {
            108, 107, 118
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void Unregister()
        {
            progressBar.StopTimer();
            reportView.GetReportViewer().GetProgressPool().RemoveStateChangeListener(this);
        }

        // Call this before tasks start; events fired while the panel is unregistered are never
        // seen, so those tasks are never tracked.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            117, 107, 118
        })]
        internal virtual void Register()
        {
            progressBar.StartTimer();
            reportView.GetReportViewer().GetProgressPool().AddStateChangeListener(this);
        }

        // Events with another property name, a null new value, another task type or another report
        // view are ignored. The contains check stops a repeated event from attaching taskListener
        // to the same task twice. A new value that is not a ProgressTask makes the cast throw.
        [LineNumberTable(new byte[] {
            126, 149, 108, 127, 0, 129, 109, 110, 109, 140,
            175
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void propertyChange(PropertyChangeEvent pce)
        {
            if (!java.lang.String.instancehelper_equals(pce.getPropertyName(), "LastRunning"))
            {
                return;
            }
            ProgressTask task = (ProgressTask)pce.getNewValue();
            if (task == null || task.GetType() != type || task.GetReportView() != reportView)
            {
                return;
            }
            lock (runningTasks)
            {
                if (!runningTasks.contains(task))
                {
                    runningTasks.add(task);
                    task.addPropertyChangeListener(taskListener);
                }
            }
        }

        [LineNumberTable(34)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScheduleUpdateFor(ReportProgressPanel panel, int value)
        {
            panel.ScheduleUpdate(value);
        }

        [LineNumberTable(34)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyProgressFor(ReportProgressPanel panel, int value)
        {
            panel.ApplyProgress(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(34)]
        internal static void RunRefreshFor(ReportProgressPanel panel)
        {
            panel.RunRefresh();
        }

        // Reacts to changes on tracked tasks and decides whether the panel shows them or clears
        // itself.
        [SourceFile("SourceFile")]
        [Implements(new string[] { "java.beans.PropertyChangeListener" })]
        internal sealed class RunningTaskListener : java.lang.Object, PropertyChangeListener, EventListener
        {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private ReportProgressPanel panel;

            [LineNumberTable(194)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RunningTaskListener(ReportProgressPanel panel)
            {
                this.panel = panel;
            }

            [LineNumberTable(new byte[] {
                160, 82, 108, 114, 113, 103, 146, 143, 118, 127,
                9, 110, 145, 150, 179, 139
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void propertyChange(PropertyChangeEvent evt)
            {
                // The task that fired the change is the event source.
                ProgressTask task = (ProgressTask)((EventObject)evt).getSource();
                ArrayList tasks = ReportProgressPanel.GetRunningTasks(panel);
                lock (tasks)
                {
                    // Removal and listener detachment happen under the same lock that
                    // propertyChange uses to add, so a task cannot be re-added in between.
                    if (task.IsFinished() || task.Status == 5)
                    {
                        task.removePropertyChangeListener(this);
                        ReportProgressPanel.GetRunningTasks(panel).remove(task);
                    }
                }
                // Only the newest remaining task updates the display. Example: with A and B
                // tracked, progress on A is ignored because B is last; when B finishes, the list
                // becomes [A], but the source is B, so nothing is shown until A fires its next
                // change.
                if (ReportProgressPanel.GetRunningTasks(panel).size() > 0)
                {
                    task = (ProgressTask)ReportProgressPanel.GetRunningTasks(panel).get(ReportProgressPanel.GetRunningTasks(panel).size() - 1);
                    if (task == ((EventObject)evt).getSource())
                    {
                        // TotalProgress goes through the queued update, the indeterminate flag is
                        // copied to the gauge, and Progress becomes the gauge value.
                        ReportProgressPanel.ScheduleUpdateFor(panel, task.TotalProgress);
                        ReportProgressPanel.GetProgressBar(panel).SetIndeterminate(task.Indeterminate);
                        ReportProgressPanel.ApplyProgressFor(panel, task.Progress);
                    }
                    return;
                }
                else
                {
                    // With no task left, refreshTask is queued on the event thread.
                    ReportProgressPanel.RunRefreshFor(panel);
                }
            }
        }
    }
}
