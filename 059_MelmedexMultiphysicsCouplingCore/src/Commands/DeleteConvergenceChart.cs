/*
 * Deletes one convergence chart in three stages: under a container write lock it binds the chart
 * entity and removes each of its variables, then the chart generator deletes the chart itself, and
 * finally a second write lock removes the chart's data object from its container.
 * ValidateArguments accepts only a non-null Chart reference whose Type is exactly
 * "ConvergenceChart".
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Chart;
namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Deletes a specified convergence chart.
    /// </summary>
    [Command("DeleteConvergenceChart", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Isolated)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "ConvergenceChart", "Delete")]
    public class DeleteConvergenceChart : CommandHelper
    {
        /// <summary>
        /// Command to delete a <see cref="ConvergenceChartEntity"/>.
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            DataObjectContainer dataObjContainer = (DataObjectContainer)context.Project.GetContainerObject(Chart.Container, SCConstants.MagicKey);
            ConvergenceChartEntity chartEntity;
            // Remove the variables
            using (var writeLock = context.ContainerWriteLock(dataObjContainer.ContainerReference))
            {
                // The entity is bound inside the write lock but held in a variable declared
                // outside it, so the later steps can still use it after this lock is released.
                chartEntity = (ConvergenceChartEntity)dataObjContainer.GetDataObject(Chart);
                foreach (var variableRef in chartEntity.Variables)
                {
                    // The outer write lock is suspended by this using block for the duration of
                    // each RemoveVariable call.
                    using (var readLock = context.SuspendContainerLock(dataObjContainer.ContainerReference))
                    {
                        chartEntity.RemoveVariable(context, variableRef);
                    }
                }
            }
            // Now remove the chart object
            ChartGenerator.DeleteChart(context, chartEntity.GetDataReference());
            // DeleteChart runs while this command holds no container lock. The data object is
            // removed only after it, so chartEntity and its reference are still valid when passed
            // in here.
            using (var writeLock = context.ContainerWriteLock(dataObjContainer.ContainerReference))
            {
                dataObjContainer.DeleteDataObject(chartEntity);
            }
        }
        /// <summary>
        /// Validates the arguments for the command.
        /// </summary>
        /// <param name="context"></param>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            if (Chart == null)
            {
                throw new ArgumentException("Convergence chart reference can not be null");
            }

            // String equality in C# is ordinal and case-sensitive, so only the exact text
            // "ConvergenceChart" passes.
            if (Chart.Type != "ConvergenceChart")
            {
                throw new ArgumentException("The supplied Convergence Chart reference is for the correct type");
            }
        }
        /// <summary>
        /// Reference to <see cref="ConvergenceChartEntity"/> to delete.
        /// </summary>
        [Parameter]
        public DataReference Chart;
    }
}
