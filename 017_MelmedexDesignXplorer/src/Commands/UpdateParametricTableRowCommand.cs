using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melviren.ComponentSystem;
using Melviren.ComponentSystem.Interop;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Updates the design points held in rows from a ParametricTable entity and the results which depend on it.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to update the design points from the VerificationPoints Table. 
    /// </para>
    /// <code>
    ///     responseSurface1 = system1.GetContainer(ComponentName="Response Surface")
    ///     responseSurfaceModel1 = responseSurface1.GetModel()
    ///     parametricTable1 = responseSurfaceModel1.GetParametricTable(Name="VerificationPoints")
    ///     parametricTable1.UpdateRows(Indices=[0,1])
    /// </code>
    /// </example>
    [Command("UpdateParametricTableRow", Namespace = "Parameters", Exposure = ExposureLevel.Integrated)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "UpdateRows")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ParametricTable", "UpdateRows")]
    public class UpdateParametricTableRowCommand : ICommand
    {
        /// <summary>Runs the command under the progress monitor, as its generated invoker does.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference ParametricTable, IEnumerable<int> Indices)
        {
            return context.InvokeAsync(progressMonitor, new UpdateParametricTableRowCommand { ParametricTable = ParametricTable, Indices = Indices });
        }

        /// <summary>
        /// Table on which to update rows.
        /// </summary>
        [Parameter]
        public DataReference ParametricTable;

        /// <summary>
        /// Indices of the rows to update.
        /// </summary>
        [Parameter]
        public IEnumerable<int> Indices;

        public void Execute(IFullContext context)
        {
            if (ParametricTable == null || Indices == null)
                throw new ArgumentNullException();

            ParametricTableDataObject pt_do = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            if (pt_do == null)
                throw new ArgumentNullException();

            // Read-only tables, empty tables and tables without a component list return quietly
            // rather than failing.
            if (pt_do.IsReadOnly) //nothing to update
                return;

            int rows = pt_do.RowCount;
            if (rows < 1) //nothing to update
                return;

            IListCpp complist = pt_do.InitialObject as IListCpp;
            if (complist == null)
                return;

            List<int> idxes = new List<int>();
            ListCpp<IDesignSet> desingSets = new ListCpp<IDesignSet>();
            foreach (int idx in Indices)
            {
                // Any out-of-range index aborts the whole command before anything is solved, even
                // if earlier indices were valid.
                if (idx < 0 || idx >= rows)
                    throw new ArgumentException(Message.Format("Cannot find specified row {0} for ParametricTable {1}.", idx.ToString(), ParametricTable.ToString()));

                // Duplicate indices are ignored, so [0,0,1] solves two design sets; idxes and
                // desingSets stay in the same order and length.
                if (!idxes.Contains(idx))
                {
                    idxes.Add(idx);
                    desingSets.Add((IDesignSet)complist[idx]);
                }
            }
            // count design sets currently solved before the update is launched
            int count_SolvedBefore = desingSets.Count(designSet => { return designSet.IsSolved; });

            var model = pt_do.Provider;
            // The register stays alive across the finally block, so the refresh below still
            // happens within it.
            using (UpdateRegister register = new UpdateRegister(context, model.Container))
            {
                // FIX DRDMVP-798 Design sets and Optimization solution not getting cleared if to a failure
                IEvent evt = null;
                try
                {
                    try
                    {
                        ModelDataObject model_do = context.Project.Bind<ModelDataObject>(model);

                        var proxy = Singleton<UpdateDesignPointsProxy>.Instance.GetHelper(model_do);
                        proxy.Setup(context);

                        using (ProgressHelper progressHelper = new ProgressHelper(context.ProgressMonitor,
                            Message.Format("Updating results"))) //progressHelper is disposed on exit
                        {
                            // Users may abort the run but not interrupt it.
                            context.ProgressMonitor.CanAbort = true;
                            context.ProgressMonitor.CanInterrupt = false;

                            proxy.ProgressHelper = progressHelper;

                            // The single sub-progress opened below takes all 100 units of this
                            // task.
                            progressHelper.BeginTask("UpdateParametricTableRow", Message.Format("Updating..."), 100.0);
                            try
                            {
                                proxy.ProgressHelper.OpenSubProgress("CalculateDesignSets", null, 100);
                                proxy.CalculateDesignSets(desingSets.Component);
                            }
                            catch (Exception e)
                            {
                                TraceWriter.WriteLine("Pb in UpdateParametricTableRowCommand : " + e.ToString());
                                // Wraps the failure in a readable message naming the table; the
                                // original exception is kept as the inner one.
                                throw new UserReadableFailureException(Message.Format("An error has occurred when updating rows from {0}.", pt_do.DisplayText), e);
                            }
                            finally // closing sub progress
                            {
                                progressHelper.CloseSubProgress();
                                // Collect failures and release the helper here so both happen
                                // whether CalculateDesignSets succeeds or throws; otherwise the
                                // helper would stay registered for this model.
                                evt = proxy.ProcessFailuresAsMessage();

                                Singleton<UpdateDesignPointsProxy>.Instance.RemoveHelper(model_do);
                            }
                            progressHelper.EndTask("Updating");
                        }
                    }
                    catch (Exception e)
                    {
                        TraceWriter.WriteLine("UpdateParametricTableRowCommand thrown exception: " + e.ToString());
                        throw;
                    }
                }
                finally
                {
                    // Runs even when the solve throws, so partial progress still refreshes
                    // dependents; the recount compares against the count taken before launch.
                    int count_SolvedAfter = desingSets.Count(designSet => { return designSet.IsSolved; });

                    // Refresh only when the number of solved rows changed; a run that left it as it
                    // was leaves the model state and results untouched.
                    if (count_SolvedAfter != count_SolvedBefore)
                    {
                        // DRDMVP-1454: Reset any Updated climc modifications
                        ParametricTableCommandsHelper.RefreshModelState(context, ParametricTable.Container);

                        Addin.UpdateResultsAndStatus(context, ParametricTable);
                    }

                    // Failure messages are published after the refresh, and also when an exception
                    // is propagating, because evt is set in the inner finally.
                    if(evt != null)
                        context.EventManager.PublishAndWait(evt);
                }
            }

            // Runs only when the solve did not throw, since an exception leaves Execute before
            // this point.
            if(pt_do.Name == "VerificationPoints")
                UpdateAllGoodnessOfFitCommand.InvokeAndWait(context, model);
        }
    }
}
