/*
 * Base workflow node that keeps its owning workflow, a caption and a blocking flag. It raises
 * Started, Ended and ProgressUpdated events, which subscribers use to follow a run and to ask for
 * cancellation.
 */
using System;

namespace Melmedex.ACT.Core.Workflow
{
    [Serializable]
    public class Task : GraphNode
    {
        public Task(Workflow workflow, string name)
            : base(name)
        {
            _workflow = workflow;
            Caption = name;
            IsBlockingTask = false;
        }

        public Workflow Workflow { get { return _workflow; }}

        public string Caption { get; set; }
        /// <summary>
        /// False by default. A derived task sets it from its own constructor, as the user input
        /// task does.
        /// </summary>
        public bool IsBlockingTask { get; protected set; }

        protected Workflow _workflow;

        public event TaskEventHandler Started;
        public event TaskEventHandler Ended;
        public event TaskProgressEventHandler ProgressUpdated;

        public void OnTaskStarted()
        {
            if (Started != null) Started(this, new TaskEventArgs());
        }

        public void OnTaskEnded()
        {
            if (Ended != null) Ended(this, new TaskEventArgs());
        }

        /// <summary>
        /// All handlers receive the same args object. The result is therefore true only if Canceled
        /// is still true after the last handler runs. With no subscribers the result is false.
        /// </summary>
        public bool OnTaskProgressUpdated(string message, int pct)
        {
            if (ProgressUpdated != null)
            {
                var args = new ProgressTaskEventArgs()
                {
                    Message = message,
                    Pct = pct,
                    Canceled = false
                };
                ProgressUpdated(this, args);
                return args.Canceled;

            }
            else return false;
        }

    }
}
