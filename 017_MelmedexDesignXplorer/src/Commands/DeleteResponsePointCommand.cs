using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Deletes a list of ResponsePoint entities and all
    /// the depending Chart entities.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to delete existing ResponsePoints. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     rp1 = model.GetResponsePoint(Name="Response Point 1")
    ///     rp5 = model.GetResponsePoint(Name="Response Point 5")
    ///     rp6 = model.GetResponsePoint(Name="Response Point 6")
    ///     model.DeleteResponsePoints(ResponsePoints=[rp1, rp5, rp6])
    /// </code>
    /// </example>
    [Command("DeleteResponsePoint", Namespace = "Parameters", Exposure = ExposureLevel.Undocumented)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DeleteResponsePoints")]
    public class DeleteResponsePointCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference Model, object ResponsePoints)
        {
            DeleteResponsePointInvoker.InvokeAndWait(context, Model, ResponsePoints);
        }

        /// <summary>
        /// ResponseSurface model which holds the ResponsePoint entities to delete.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// DataReferences of the entities to delete
        /// </summary>
        [Parameter]
        public IEnumerable<DataReference> ResponsePoints;

        /// <summary>
        /// Execute method is invoked by the Command Framework when this command is inoked.
        /// </summary>
        /// <param name="context">Context for executing command in</param>
        public void Execute(IFullContext context)
        {
            DataReference tableRef = null;
            EvaluationContainer evalContainer = null;
            List<DataObject> removedRps = new List<DataObject>();

            foreach (DataReference rp in ResponsePoints)
            {
                // References that no longer bind to a response point are skipped, so stale or
                // duplicate entries cause no error.
                ResponsePointDataObject rpData = context.Project.TryBind<ResponsePointDataObject>(rp);
                if (rpData != null)
                {
                    // Delete the dependent charts
                    if (rp.Container != null)
                    {
                        List<DataReference> chartsToRemove = new List<DataReference>();
                        using (context.ContainerReadLock(rp.Container))
                        {
                            // The evaluation container is fetched only once, from the first live
                            // point that has a container, and is reused for every later point and
                            // for the final bulk delete.
                            if (evalContainer == null)
                                evalContainer = context.Project.GetContainerObject(rp.Container, "DesignXplorer_MagicKey") as EvaluationContainer;

                            // Charts are gathered under the read lock but deleted only after it is
                            // released, since the chart deletion runs as a separate command.
                            foreach(DataReference chartRef in evalContainer.ChartFeatures)
                            {
                                if(chartRef.IsAlive)
                                {
                                    BaseChartDataObject chart = context.Project.TryBind<BaseChartDataObject>(chartRef);
                                    // Only charts that depend on a response point and point at
                                    // this exact reference are removed; charts tied to other
                                    // points stay.
                                    if (chart != null && chart.IsResponsePointDependent && chart.ResponsePoint == rp)
                                    {
                                        chartsToRemove.Add(chartRef);
                                    }
                                }
                            }
                        }

                        if (chartsToRemove.Count > 0)
                            DeleteChartCommand.InvokeAndWait(context, Model, chartsToRemove);
                    }

                    // Delete the response point data from the model
                    try
                    {
                        // Marking the point removed goes through a COM object; a COMException is
                        // swallowed so the point is still collected and deleted from the container
                        // below.
                        rpData.AdaptedObject.IsRemoved = true;
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                    }
                    removedRps.Add(rpData);

                    if (tableRef == null)
                    {
                        // The results table is looked up once, on the first point that is deleted;
                        // if no point is deleted it stays null and no refresh runs.
                        tableRef = Addin.GetParametricTable(context, Model, "ResponsePoints", evalContainer);
                    }
                }
            }

            // All removed points are deleted from the container in one call after the loop, not
            // one at a time.
            if(evalContainer != null && removedRps.Count > 0)
            {
                evalContainer.DeleteDataObjects(context, removedRps);
            }

            if(tableRef != null)
            {
                Addin.UpdateResults(context, tableRef, null, true);
            }

            // Publish an event to the project that the tree has changed.
            var projectEvent = new DXTreeModelChangedEvent("DeleteResponsePoint");
            // Subscribers are notified only after the deletion and the table refresh have
            // finished.
            context.EventManager.PublishAndWait(projectEvent);
        }
    }
}
