/*
 * Cancels and removes every solution task found in an analysis container, then cleans up SEC files
 * in its directory. It gathers the SolutionRSMTask references under Entity.Container, cancels each
 * task's job through the JobManager singleton, then deletes the same tasks from the container
 * under a write lock, and last runs a StandaloneSecCleanupHandler on the active addin directory.
 * Each of the three stages catches and ignores its own exceptions, so a failure in one stage does
 * not keep the next stage from running.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.JobManager;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Pseudo command to abort solution files.
    /// </summary>
    [Command("AbandonSolution", Exposure = ExposureLevel.Hidden, Namespace = "Mechanical")]
    public class AbandonSolution : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbandonSolution"/> class.
        /// </summary>
        public AbandonSolution()
        {
        }

        /// <summary>
        /// The container/analysis.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Execute the Command
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // With no container the command does nothing at all.
            if (Entity.Container != null)
            {
                DataObjectContainer analysis = (DataObjectContainer)context.Project.GetContainerObject(Entity.Container, SimulationStringConstants.szMagicKey);
                // Both passes below walk this same reference list, binding each entry afresh.
                var solutionTasks = ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "SolutionRSMTask");

                // Jobs are cancelled before deletion because the JobId is read from the task
                // object, which is gone once deleted; an exception ends this pass for the
                // remaining tasks.
                try
                {
                    foreach (var solutionReference in solutionTasks)
                    {
                        var solutionTask = context.Project.Bind<SolutionRSMTask>(solutionReference);
                        // A reference that no longer binds to a task is skipped in both passes.
                        if (solutionTask != null)
                        {
                            Melmedex.JobManager.JobManager.Instance.CancelJob(JobToken.Parse(solutionTask.JobId), true);
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                                              
                try
                {
                    foreach (var solutionReference in solutionTasks)
                    {
                        var solutionTask = context.Project.Bind<SolutionRSMTask>(solutionReference);
                        if (solutionTask != null)
                        {                            
                            // The write lock is taken per deletion and released before the next
                            // task.
                            using (context.ContainerWriteLock(Entity.Container))
                            {
                                analysis.DeleteDataObject(solutionTask);                               
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                
                
                // Sec Clean Up Process
                {                                                        
                    {
                        string analysisDirPath;
                        StandaloneSecCleanupHandler secHandler;
                        try
                        {
                            // The directory is resolved from the system ID of the container under
                            // "MECH"; any failure here or in Clean is ignored and the command
                            // still completes.
                            analysisDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(ProjectHierarchyHelpers.GetSystemIDForContainer(context, Entity.Container), "MECH");
                            secHandler = new StandaloneSecCleanupHandler(Entity.Container, analysisDirPath);
                            secHandler.Clean();
                        }
                        catch { } // Avoid breaking anything in the event of an SEC cleanup error
                    }                    
                }
            }
        }

        /// <summary>
        /// Validates the Arguments
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        { 
        }
    }

}
