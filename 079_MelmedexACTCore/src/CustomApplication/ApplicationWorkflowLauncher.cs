/*
 * Runs a workflow's tasks on a background thread in dependency order. Execute queues the tasks
 * that have no inputs and starts ExecutionLoop, which dequeues tasks and hands them to
 * ExecuteTask. ExecuteTask dispatches on the task's kind and queues the task's successors once it
 * finishes. User input tasks run through a cached executor and stay in the running set. For a
 * blocking task, BlockingTaskCompleted removes it from that set and queues its successors. Stop
 * sets a flag the loop checks, empties the queue and cleans up the executors of running tasks.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Workflow;
using Melmedex.ACT.Core.Workflow.Executors;

namespace Melmedex.ACT.Core.CustomApplication
{
    /// <summary>
    /// Represents a workflow launcher.
    /// This class executes a workflow sequence based on each task dependancies.
    /// </summary>
    public class ApplicationWorkflowLauncher
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationWorkflowLauncher"/> class.
        /// </summary>
        /// <param name="application">Working application.</param>
        /// <param name="workflow">Current workflow definition running in application.</param>
        public ApplicationWorkflowLauncher(Application application, Workflow.Workflow workflow)
        {
            _application = application;
            _workflow = workflow;
        }

        /// <summary>
        /// Starts workflow execution.
        /// </summary>
        public void Execute()
        {
            _stopped = false;
            // If no task lacks inputs, both collections stay empty and the loop exits on its first
            // check.
            var firstTask = _workflow.Tasks.Where(t => !t.GetInputs().Any());
            foreach (var task in firstTask)
                _pendingTasks.Enqueue(task);
            // The loop gets its own thread, so Execute returns at once.
            var executionThread = new System.Threading.Thread(ExecutionLoop);
            executionThread.Start();
        }

        /// <summary>
        /// Workflow execution.
        /// </summary>
        public void ExecutionLoop()
        {
            // The loop only ends when stopped, or when the queue and the running set are both
            // empty. A user input task left in the running set keeps it alive while idle.
            while (!_stopped && (_pendingTasks.Any() || _runningTasks.Any()))
            {
                Task nextTask;
                if (_pendingTasks.TryDequeue(out nextTask))
                {
                    // Only one blocking task runs at a time. Another blocking task goes back to
                    // the end of the queue until BlockingTaskCompleted clears
                    // _blockingTaskRunning.
                    if (nextTask.IsBlockingTask && _blockingTaskRunning != null)
                        _pendingTasks.Enqueue(nextTask);
                    else
                        ExecuteTask(nextTask);
                }

                // The 50 ms pause keeps the loop from spinning while only running tasks remain.
                if (!_pendingTasks.Any())
                    System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Stops workflow execution.
        /// </summary>
        public void Stop()
        {
            // The flag is set before draining, so the loop and the ProductTask branch stop queuing
            // new work.
            _stopped = true;
            while (_pendingTasks.Any())
            {
                Task task;
                _pendingTasks.TryDequeue(out task);
            }
            // Only running tasks with a cached executor get CleanUp; the rest are just cleared.
            foreach (var task in _runningTasks.Values)
            {
                UserInputTaskExecutor executor;
                bool found;
                // Taken because ExecuteTask adds executors from the loop thread.
                lock (_taskExecutors)
                    found = _taskExecutors.TryGetValue(task, out executor);
                if (found)
                {
                    executor.CleanUp();
                }
            }
            _runningTasks.Clear();
        }

        /// <summary>
        /// Executes a workflow task.
        /// </summary>
        /// <param name="task">Task to execute.</param>
        public void ExecuteTask(Workflow.Task task)
        {
            Melmedex.ACT.Core.Messages.Log.WriteMessage(string.Format("Workflow: Execute task {0}", task.Name), Melmedex.ACT.Core.Messages.LogMessageVisibility.Debug);
            // Keyed by name, so TryAdd leaves a second task with the same name out of the running
            // set.
            _runningTasks.TryAdd(task.Name, task);
            if (task.IsBlockingTask)
                _blockingTaskRunning = task;
            if (task is UserInputTask)
            {
                UserInputTaskExecutor ctx = null;
                lock (_taskExecutors)
                {
                    // One executor is kept per task and reused when that task is queued again.
                    if (!_taskExecutors.TryGetValue(task, out ctx))
                    {
                        ctx = new UserInputTaskExecutor(task, _application);
                        _taskExecutors.Add(task, ctx);
                    }
                }

                // Kept so a failed product task can queue this task again.
                _lastUITask = task;
                ctx.Execute();
            }
            else if (task is UserDefinedTask)
            {
                Task taskRemoved;
                // A user defined task finishes at once: it leaves the running set and its
                // successors are queued.
                _runningTasks.TryRemove(task.Name, out taskRemoved);
                foreach (var nextTask in task.GetOutputs().Select(obj => obj.Node).Where(obj => obj is Task))
                    _pendingTasks.Enqueue(nextTask as Task);
            }
            else if (task is ProductTask)
            {
                var productTask = new ProductTaskExecutor(task, _application);
                productTask.Execute();

                Task taskRemoved;
                _runningTasks.TryRemove(task.Name, out taskRemoved);
                // The product task runs synchronously. On Completed its successors are queued.
                // Otherwise, unless stopped, the last user input task is queued again.
                if (task.State == GraphNodeState.Completed && !_stopped)
                {
                    foreach (var nextTask in task.GetOutputs().Select(obj => obj.Node).Where(obj => obj is Task))
                        _pendingTasks.Enqueue(nextTask as Task);
                }
                else
                {
                    if (_lastUITask != null && !_stopped)
                    {
                        _pendingTasks.Enqueue(_lastUITask);
                    }
                }
            }
            else
            {
                // Any other task kind only leaves the running set.
                Task taskRemoved;
                _runningTasks.TryRemove(task.Name, out taskRemoved);
            }
        }

        /// <summary>
        /// Called when the blocking task has completed.
        /// </summary>
        public void BlockingTaskCompleted()
        {
            // Does nothing when no blocking task is recorded.
            if (_blockingTaskRunning != null)
            {
                Task task;
                _runningTasks.TryRemove(_blockingTaskRunning.Name, out task);

                foreach (var nextTask in _blockingTaskRunning.GetOutputs().Select(obj => obj.Node).Where(obj => obj is Task))
                    _pendingTasks.Enqueue(nextTask as Task);
                _blockingTaskRunning = null;
            }
        }

        /// <summary>
        /// Executes next tasks.
        /// </summary>
        /// <param name="task">Task for which we execute the following ones.</param>
        public void ExecuteNextTasks(Workflow.Task task)
        {
            // Runs successors directly on the caller's thread, bypassing the queue and the
            // blocking check.
            foreach (var nextTask in task.GetOutputs().Select(obj => obj.Node).Where(obj => obj is Task))
                ExecuteTask(nextTask as Task);
        }

        ConcurrentDictionary<string, Task> _runningTasks = new ConcurrentDictionary<string, Task>();

        ConcurrentQueue<Task> _pendingTasks = new ConcurrentQueue<Task>();

        /// <summary>
        /// A plain dictionary, so every access goes through lock.
        /// </summary>
        Dictionary<Task, UserInputTaskExecutor> _taskExecutors = new Dictionary<Task, UserInputTaskExecutor>();

        private Application _application;
        private Workflow.Workflow _workflow;

        Task _blockingTaskRunning = null;
        Task _lastUITask = null;
        /// <summary>
        /// Marked volatile so the loop thread sees a write made by Stop.
        /// </summary>
        volatile bool _stopped = false;
    }
}
