/*
 * Keeps registered progress tasks in five lists, chosen by the int each task's GetType returns (0
 * to 3 each get a list, and every other value shares one), and passes their property changes on to
 * pool-level listeners. RegisterProgress adds a task to its list while holding that list's lock.
 * It then attaches an internal ProgressStateListener and every listener already held by the pool.
 * AddStateChangeListener attaches a new listener to every task currently held, so a listener sees
 * both existing and later tasks. On "ProgressStatus" changes the internal listener drops finished
 * tasks from their list and fires "LastRunning" events through the pool's PropertyChangeSupport.
 */
using java.beans;
using java.lang;
using java.util;

namespace com.solrivik.viewer
{
    public class ProgressPool : Object
    {
        /// <summary>
        /// The five lists are chosen by GetTaskList, and each is locked with Monitor on itself
        /// while tasks are added, removed or searched.
        /// </summary>
        private ArrayList tasksOfType2;
        private ArrayList otherTasks;
        private ArrayList tasksOfType3;
        private ArrayList tasksOfType1;
        private ArrayList tasksOfType0;
        /// <summary>
        /// Holds the pool-level listeners; RegisterProgress copies them onto each new task, and
        /// ProgressStateListener fires LastRunning events through it.
        /// </summary>
        protected internal PropertyChangeSupport propertySupporter;
        internal const string LastRunningPropertyName = "LastRunning";

        internal virtual void RegisterProgress(ProgressTask task)
        {
            // The task's GetType value picks the list: 2 gives tasksOfType2, while 7 or -1 give
            // otherTasks.
            ArrayList taskList = GetTaskList(task.GetType());
            System.Threading.Monitor.Enter(taskList);
            try
            {
                taskList.add(task);
            }
            finally
            {
                System.Threading.Monitor.Exit(taskList);
            }
            // Each task gets its own ProgressStateListener, which detaches itself once the task
            // reports finished.
            task.addPropertyChangeListener(new ProgressStateListener(this));
            // Copying the pool's current listeners lets listeners added before this task still
            // hear its changes.
            PropertyChangeListener[] listeners = propertySupporter.getPropertyChangeListeners();
            for (int i = 0; i < listeners.Length; i++)
            {
                task.addPropertyChangeListener(listeners[i]);
            }
        }

        public virtual void AddStateChangeListener(PropertyChangeListener pcl)
        {
            if (pcl == null)
            {
                throw new IllegalArgumentException();
            }
            // The identity check stops the same listener from being attached a second time to the
            // pool and to every task.
            PropertyChangeListener[] listeners = propertySupporter.getPropertyChangeListeners();
            for (int i = 0; i < listeners.Length; i++)
            {
                PropertyChangeListener listener = listeners[i];
                if (pcl == listener)
                {
                    return;
                }
            }
            propertySupporter.addPropertyChangeListener(pcl);
            // Existing tasks get the listener here; tasks registered later pick it up in
            // RegisterProgress.
            ArrayList tasks = GetAllTasks();
            Iterator iterator = tasks.iterator();
            while (iterator.hasNext())
            {
                ProgressTask task = (ProgressTask)iterator.next();
                task.addPropertyChangeListener(pcl);
            }
        }

        public virtual void RemoveStateChangeListener(PropertyChangeListener pcl)
        {
            if (pcl == null)
            {
                throw new IllegalArgumentException();
            }
            // Unlike adding, no duplicate check is made: the listener is removed from the pool and
            // from every task currently in the lists.
            propertySupporter.removePropertyChangeListener(pcl);
            ArrayList tasks = GetAllTasks();
            Iterator iterator = tasks.iterator();
            while (iterator.hasNext())
            {
                ProgressTask task = (ProgressTask)iterator.next();
                task.removePropertyChangeListener(pcl);
            }
        }

        private ArrayList GetAllTasks()
        {
            // Builds a new list in the order 0, 1, 2, 3 and then other, so callers iterate a copy
            // rather than the lists themselves.
            ArrayList tasks = new ArrayList();
            tasks.addAll(tasksOfType0);
            tasks.addAll(tasksOfType1);
            tasks.addAll(tasksOfType2);
            tasks.addAll(tasksOfType3);
            tasks.addAll(otherTasks);
            return tasks;
        }

        private ArrayList GetTaskList(int type)
        {
            switch (type)
            {
                case 0:
                    return tasksOfType0;
                case 1:
                    return tasksOfType1;
                case 2:
                    return tasksOfType2;
                case 3:
                    return tasksOfType3;
                default:
                    return otherTasks;
            }
        }

        private ProgressTask FindActiveTask(int type)
        {
            ArrayList tasks = GetTaskList(type);
            System.Threading.Monitor.Enter(tasks);
            try
            {
                // Walks from newest to oldest, since offset 1 reads index size-1. With
                // TotalProgress values 5, 0 and 0, indices 2 and 1 are skipped and index 0 is
                // returned. An empty list, or one with no positive total, gives null.
                for (int offset = 1; offset < tasks.size() + 1; offset++)
                {
                    ProgressTask task = (ProgressTask)tasks.get(tasks.size() - offset);
                    if (task.TotalProgress > 0)
                    {
                        return task;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(tasks);
            }
            return null;
        }

        public ProgressPool()
        {
            tasksOfType3 = new ArrayList();
            tasksOfType1 = new ArrayList();
            tasksOfType0 = new ArrayList();
            tasksOfType2 = new ArrayList();
            otherTasks = new ArrayList();
            propertySupporter = new PropertyChangeSupport(this);
        }

        /// <summary>
        /// Static accessors that the nested listener uses to reach the pool's private lists and
        /// search.
        /// </summary>
        internal static ArrayList GetProgressListIn(ProgressPool pool, int type)
        {
            return pool.GetTaskList(type);
        }

        internal static ProgressTask FindActiveProgressIn(ProgressPool pool, int type)
        {
            return pool.FindActiveTask(type);
        }

        internal sealed class ProgressStateListener : Object, PropertyChangeListener, EventListener
        {
            private readonly ProgressPool pool;

            internal ProgressStateListener(ProgressPool pool)
            {
                this.pool = pool;
            }

            public void propertyChange(PropertyChangeEvent evt)
            {
                // Changes to any other property are ignored.
                if (String.instancehelper_equals(evt.getPropertyName(), "ProgressStatus"))
                {
                    ProgressTask task = (ProgressTask)evt.getSource();
                    if (task.IsFinished())
                    {
                        ArrayList tasks = ProgressPool.GetProgressListIn(pool, task.GetType());
                        System.Threading.Monitor.Enter(tasks);
                        try
                        {
                            tasks.remove(task);
                            task.removePropertyChangeListener(this);
                            // An old value of the task and a new value of null signal that this
                            // task has left the pool.
                            PropertyChangeEvent finishedEvent = new PropertyChangeEvent(task, LastRunningPropertyName, task, null);
                            pool.propertySupporter.firePropertyChange(finishedEvent);
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(tasks);
                        }
                    }
                    // These checks run after the finished branch as well, so one status change can
                    // fire more than one LastRunning event.
                    if (task.Status == 1)
                    {
                        PropertyChangeEvent startedEvent = new PropertyChangeEvent(task, LastRunningPropertyName, null, task);
                        pool.propertySupporter.firePropertyChange(startedEvent);
                    }
                    if (task.Status == 5)
                    {
                        // The search runs after any removal above, so a task removed there cannot
                        // be picked as its own successor.
                        ProgressTask activeTask = ProgressPool.FindActiveProgressIn(pool, task.GetType());
                        if (activeTask != null)
                        {
                            // The old value is the changed task and the new value is the newest
                            // task in the same list with progress; no event fires when none
                            // qualifies.
                            PropertyChangeEvent handOverEvent = new PropertyChangeEvent(task, LastRunningPropertyName, task, activeTask);
                            pool.propertySupporter.firePropertyChange(handOverEvent);
                        }
                    }
                }
            }
        }
    }
}
