using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.ACT.WorkBench.Schematic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    [Query("GetBackgroundTaskStatus", Namespace = "PendingStateExample")]
    public partial class GetBackgroundTaskStatusQuery : IQuery
    {
        #region Parameters

        #region AddinTaskInfoKey Parameter
        /// <summary>
        /// This key identifies this task
        /// </summary>
        [Parameter()]
        public string AddinTaskInfoKey;
        #endregion

        #region Task Parameter
        /// <summary>
        /// DataReference to the Component to which the
        /// task belongs.
        /// </summary>
        [Parameter()]
        public DataReference Task;
        #endregion

        #region IsComplete Parameter
        /// <summary>
        /// Output parameter used to indicate whether
        /// this task is complete.
        /// </summary>
        [Parameter()]
        public Output<bool> IsComplete;
        #endregion
        #endregion

        /// <summary>
        /// Query that is called by WB/ProjectSchematic to check if the background task has completed.
        /// Polled at intervals by WB.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            // Per-task information stored under AddinTaskInfoKey; the output file list handed to
            // the callback is taken from it.
            Dictionary<string, string> Data = Melmedex.ProjectSchematic.Queries.GetAddinTaskInformationQuery.InvokeAndWait(context, AddinTaskInfoKey);

            // The component's container leads to its master component, whose container holds the
            // ACT task; polling the component's own container directly would miss a task owned by
            // a master.
            DataContainerReference containerRef = Melmedex.ProjectSchematic.Queries.GetContainerForComponentQuery.InvokeAndWait(Task);
            DataReference masterComponentRef = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(containerRef);
            DataContainerReference masterContainerRef = Melmedex.ProjectSchematic.Queries.GetContainerForComponentQuery.InvokeAndWait(masterComponentRef);

            // The cast assumes the master container's task is a UserTask; any other task type
            // throws here, outside the try block.
            Task task = ((UserTask)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskForContainerQuery.InvokeAndWait(masterContainerRef)).Entity;

            // Only the first RSM job is consulted; an empty job list throws before any status
            // check.
            RsmJob job = task.RsmJobs[0];

            // Stays false when no valid OnJobStatus callback is set, so the task keeps reporting
            // incomplete.
            bool complete = false;
            try
            {
                List<string> outputFiles = BackgroundTaskEntity.GetOutputFiles(Data);
                //Should return false until it is complete. After it returns true, it will not be called again.
                if (job.OnJobStatus != null && job.OnJobStatus.IsValid)
                {
                    // The callback runs with UseUIThread turned off; the previous value is saved
                    // so it can be put back afterwards.
                    bool tempUseUiThread = ProjectApplicationAPI.UseUIThread;
                    ProjectApplicationAPI.UseUIThread = false;
                    try
                    {
                        complete = job.OnJobStatus.Invoke(task.UserEntity, outputFiles);
                    }
                    finally
                    {
                        // Restored in finally so an exception from the callback cannot leave
                        // UseUIThread switched off for later project calls.
                        ProjectApplicationAPI.UseUIThread = tempUseUiThread;
                    }
                }
            }
            catch (Exception e)
            {
                //Generally if your code failsm returning a UserReadableFailureException will close the background task.
                throw new UserReadableFailureException(string.Format("User On Job Status Callback Error:{0}", e.Message));
            }

            // Once true is reported, the callback is not called again for this task.
            IsComplete.Set(complete);
        }
    }
}
