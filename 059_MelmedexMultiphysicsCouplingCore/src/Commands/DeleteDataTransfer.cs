/*
 * Deletes one data transfer and cleans up what depends on it. The command returns silently when
 * the reference is no longer listed in its container or has no data object there. When the
 * transfer targets a static data participant, that participant's external data link is cleared
 * first. The transfer's variables are then removed from every convergence chart that holds them,
 * and each chart is revalidated. If a coupling solution component exists, the result files are
 * backed up and the transfer's chartable data is deleted from the main result file and all other
 * result files. The transfer's data object is deleted last, under a write lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Wrappers;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Command to delete a <see cref="DataTransferEntity"/>
    /// </summary>
    [Command("DeleteDataTransfer", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Isolated)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "DataTransfer", "Delete")]
    public class DeleteDataTransfer : CommandHelper
    {
        /// <summary>
        /// Command to delete a <see cref="DataTransferEntity"/>
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            IEnumerable<DataReference> dataTransfers;
            using (var readLock = context.ContainerReadLock(DataTransfer.Container))
            {
                // The list is read under a read lock, and the membership test that follows runs
                // after the lock is released.
                dataTransfers = context.Project.GetDataReferencesByType(DataTransfer.Container, "DataTransfer");
            }
            if (!dataTransfers.Contains(DataTransfer))
            {
                // A transfer that is not listed makes the command return without error, so
                // deleting the same transfer a second time does nothing.
                return;
            }
            DataObjectContainer dataObjContainer = context.Project.GetContainerObject(DataTransfer.Container, SCConstants.MagicKey) as DataObjectContainer;
            // The "as" cast yields null for any other container type, and that case also returns
            // without deleting anything.
            if (dataObjContainer == null || ! dataObjContainer.HasDataObject(DataTransfer))
            {
                return;
            }
            // Get the target participant and variable
            DataTransferEntity d = (CurrentContext.AsQueryContext as Melmedex.Core.IExecutionContext).Project.TryBind<Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.DataTransferEntity>(DataTransfer);
            SystemCouplingParticipant par;
            // The link cleanup is attempted only when both a target participant and a target
            // region are set.
            if (d.TargetParticipant != null && d.TargetRegion != null)
            {
                par = (CurrentContext.AsQueryContext as Melmedex.Core.IExecutionContext).Project.TryBind<SystemCouplingParticipant>(d.TargetParticipant);
                // For any other participant type the "as" cast yields null, so only static data
                // participants have their link removed.
                if (par as SystemCouplingStaticDataParticipant != null)
                {
                    // Remove the External data <-> SystemCoupling link
                    ManageStaticTargetVariablesInvoker.InvokeAndWait(context, dataObjContainer.ContainerReference, d.TargetParticipant, d.TargetRegion, null);
                }
            }

            // This resolves the "Solution" container paired with the transfer's container. The
            // solution component used below is looked up from it.
            var solutionContainer = CommandUtilities.GetOtherCouplingContainer(DataTransfer.Container, "Solution");
            // First remove it's chart variables stuff, to some extent a cleanup of those variables etc.
            var variablesReferences = Utilities.GetDataTransferChartVariables(context, DataTransfer);
            ChartVariableEntity variable;
            ConvergenceChartEntity cChart;
            // Each chart variable is bound to find its owning chart. Validation runs after every
            // removal, so a chart that holds two of this transfer's variables is validated twice.
            foreach (DataReference var in variablesReferences)
            {
                variable = context.Project.TryBind<ChartVariableEntity>(var);
                cChart = variable.ContainingChartEntity;
                cChart.RemoveVariable(context, var);
                // Revalidate chart
                SCRulesManager.GetInstance().Validate(cChart.GetDataReference());
            }
            // Delete the chartable variables in the Solution View
            SCResultFile resFile;
            // The chartable data names are collected once and reused for the main result file and
            // every other result file.
            var chartableVariables = Utilities.GetDataTransferChartableData(context, DataTransfer);

            var solComp = CouplingComponentsFactory.Instance.GetComponent(solutionContainer) as CouplingSolutionComponent;
            if (solComp != null)
            {
                // Backup results files
                solComp.FilesHandler.BackupAllResultsFiles();
                // The main result file is edited only when its path is set and the file exists on
                // disk. In any other case its data is left untouched here.
                if (solComp.FilesHandler.ResultFile.Path != null && File.Exists(solComp.FilesHandler.ResultFile.Path))
                {
                    foreach (string chart in chartableVariables)
                    {
                        // Each name is deleted in its own try block, so an exception for one name
                        // is discarded and the remaining names are still processed.
                        try
                        {
                            solComp.FilesHandler.ResultFile.DeleteChartableData(chart);
                        }
                        catch
                        {
                        }
                    }
                }
                // Get all result files, upto now the data is deleted only from main result file
                foreach (string resultFile in solComp.FilesHandler.GetAllResultFiles())
                {
                    // Check for main result file already deleted from above block
                    if (solComp.FilesHandler.ResultFile.Path == resultFile)
                        continue;
                    // A result file that throws while being opened or edited is skipped as a
                    // whole, and the loop continues with the next file.
                    try
                    {
                        // The using block disposes resFile on exit, including when an exception
                        // escapes before CloseResultFile is reached.
                        using (resFile = new SCResultFile())
                        {
                            resFile.OpenResultFile(resultFile);
                            foreach (string chart in chartableVariables)
                            {
                                try
                                {
                                    resFile.DeleteChartableData(chart);
                                }
                                catch
                                {
                                }
                            }
                            resFile.CloseResultFile();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Now do some project tree clean up
            using (var writeLock = context.ContainerWriteLock(dataObjContainer.ContainerReference))
            {
                // The data object is fetched again from the container inside the write lock rather
                // than reusing the bound entity d.
                dataObjContainer.DeleteDataObject(dataObjContainer.GetDataObject(DataTransfer));
            }
        }

        /// <summary>
        /// Validates the arguments for the command.
        /// </summary>
        /// <param name="context"></param>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            if (DataTransfer == null)
            {
                throw new ArgumentException("DataTransfer reference can not be null");
            }

            // Only the exact, case-sensitive type name "DataTransfer" passes this check.
            if (DataTransfer.Type != "DataTransfer")
            {
                throw new ArgumentException("The supplied DataTansfer reference is for the correct type");
            }
        }

        /// <summary>
        /// Data Reference to the DataTransfer to be deleted.
        /// </summary>
        [Parameter]
        public DataReference DataTransfer;
    }
}
