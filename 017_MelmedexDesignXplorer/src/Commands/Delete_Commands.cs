using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Deletes a list of ParameterRelationship entities.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to delete existing ParameterRelationships. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     pr1 = model.GetParameterRelationship(Name="ParameterRelationShip 1")
    ///     pr2 = model.GetParameterRelationship(Name="ParameterRelationShip 2")
    ///     pr3 = model.GetParameterRelationship(Name="ParameterRelationShip 3")
    ///     model.DeleteParameterRelationships(ParameterRelationships=[pr1, pr2, pr3])
    /// </code>
    /// </example>
    [Command("DeleteParameterRelationships", Namespace = "Parameters", Exposure = ExposureLevel.APIUsers)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "DeleteParameterRelationships")]
    public class DeleteParameterRelationshipCommand : ICommand
    {
        /// <summary>
        /// Model which holds the ParameterRelationship entities to delete.
        /// </summary>
        [Parameter]
        public DataReference Model;
        /// <summary>
        /// DataReferences of the entities to delete
        /// </summary>
        [Parameter]
        public IEnumerable<DataReference> ParameterRelationships;

        /// <summary>
        /// Executes this command.
        /// </summary>
        /// <param name="context">The command context.</param>
        public void Execute(IFullContext context)
        {
            // Objects are gathered first and removed in one call under a single write lock.
            List<DataObject> deleteList = new List<DataObject>();

            // Evaluate if the command should do something more
            // than deleting the pr, like deleting derived items,
            // or marking the model as Edited.
            bool isEnabled = false;

            foreach (DataReference prRef in ParameterRelationships)
            {
                ParameterRelationshipDataObject pr = context.Project.TryBind<ParameterRelationshipDataObject>(prRef);
                
                // Relationships that fail to bind or that sit in a different container from Model
                // are skipped silently, so a mixed list deletes only the entries belonging to this
                // model.
                if (pr != null && prRef.Container == Model.Container)
                {
                    // If an enabled pr is found, next operations must be done.
                    if (pr.Enabled)
                        isEnabled = true;

                    // Mark the pr for deletion.
                    deleteList.Add(pr);

                    // Remove the associated chart.
                    if (pr.Chart != null && pr.Chart.IsAlive)
                    {
                        // The chart is deleted right away, one relationship at a time, while the
                        // relationship itself is only queued; its chart is removed even if the
                        // later batch deletion never runs.
                        DeleteChartCommand.InvokeAndWait(context, Model, new DataReference[] { pr.Chart });
                    }
                }
            }

            // With nothing bound, the container is never looked up or locked, so an empty or
            // foreign list leaves the project untouched.
            if (deleteList.Count > 0)
            {
                DataObjectContainer container = context.Project.GetContainerObject(Model.Container,
                                                 "DesignXplorer_MagicKey") as DataObjectContainer;

                OptimizationModelDataObject omdo = context.Project.TryBind<OptimizationModelDataObject>(Model);

                // Lock the container for writes.
                using (container.LockForWrites(context))
                {
                    // Delete the data objects in the deletion list.
                    container.DeleteDataObjects(deleteList);
                    
                    // Specify that the parent Optimization Model has beeen modified.
                    if (isEnabled && omdo != null)
                    {
                        // The flag, the state bit and both change signals are set together so the
                        // Edited property and the model state stay consistent. Disabled
                        // relationships never mark the model as edited.
                        omdo.Edited = true;
                        omdo.State.Set(ModelStateDetails.IsEdited);
                        omdo.SignalPropertyChanges("Edited");
                        // The _nolock variant is called here because the write lock is already
                        // held by the enclosing using block.
                        omdo.SignalPropertyChangesForState_nolock();
                    }
                }
            }
        }
    }



    /// <summary>
    /// Delete several ParameterStatistics.
    /// </summary>
    [Command("DeleteParameterStatistics", Namespace = "Parameters", Exposure = ExposureLevel.Hidden)]
    public class DeleteParameterStatisticsCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object ParameterStatistics)
        {
            DeleteParameterStatisticsInvoker.InvokeAndWait(context, Model, ParameterStatistics);
        }

        /// <summary>
        /// Data Reference of the ParameterStatistics to delete
        /// </summary>
        [Parameter]
        public IEnumerable<DataReference> ParameterStatistics;

        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Executes this command.
        /// </summary>
        /// <param name="context">The command context.</param>
        public void Execute(IFullContext context)
        {
            List<DataObject> deleteList = new List<DataObject>();

            EvaluationContainer container = Addin.GetEvaluationContainerObject(context, Model);

            foreach (DataReference paramStatisticsRef in ParameterStatistics)
            {
                // Dead references are skipped before binding, and references that do not bind to
                // statistics are skipped too.
                if (paramStatisticsRef.IsAlive)
                {
                    ParameterStatisticsDataObject parameterStatistics = context.Project.TryBind<ParameterStatisticsDataObject>(paramStatisticsRef);

                    if (parameterStatistics != null)
                    {
                        // Each object's own Delete runs before it is queued for removal from the
                        // container.
                        parameterStatistics.Delete(context);
                        deleteList.Add(parameterStatistics);
                    }
                }
            }

            // Unlike the relationship command, this lock is taken and DeleteDataObjects is called
            // even when the list is empty.
            using (container.LockForWrites(context))
            {
                container.DeleteDataObjects(deleteList);
            }
        }
    }
}
