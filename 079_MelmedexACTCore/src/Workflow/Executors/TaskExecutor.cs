/*
 * Runs a workflow task for an application and reports its lifecycle: Execute marks the task
 * started at 0% progress, then hands off to the subclass's InternalExecute, whose code must call
 * OnTaskEnded to report 100%, end the task and raise ExecutionEnded with the task as sender.
 */
using Melmedex.ACT.Core.CustomApplication;

namespace Melmedex.ACT.Core.Workflow.Executors
{
    public abstract class TaskExecutor
    {
        /// <summary>
        /// Raised by the executor when the task has ended execution.
        /// </summary>
        public event System.EventHandler ExecutionEnded;

        /// <summary>
        /// The task associated with this executor.
        /// </summary>
        protected Task _task;
        protected CustomApplication.Application _application;

        public TaskExecutor(Task task, CustomApplication.Application application)
        {
            _task = task;
            _application = application;
        }

        public void Execute()
        {
            _task.OnTaskStarted();
            _task.OnTaskProgressUpdated(null, 0);

            InternalExecute();
        }

        protected abstract void InternalExecute();

        protected virtual void OnTaskEnded()
        {
            _task.OnTaskProgressUpdated(null, 100);

            _task.OnTaskEnded();
            // When no handler has subscribed, the event is null and raising is skipped.
            if (ExecutionEnded != null)
            {
                ExecutionEnded(_task, new System.EventArgs());
            }
        }

    }
}
