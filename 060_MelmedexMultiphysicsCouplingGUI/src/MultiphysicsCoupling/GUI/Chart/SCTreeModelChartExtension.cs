/*
 * Builds the child nodes of a schematic tree whose tags are SCTagInfo. A chart-monitors node gets
 * one child per convergence chart in the coupling's "Solution" container, and a single chart node
 * gets one child per chart variable. Children are produced lazily with yield, so the lookups and
 * the read lock run only while the caller enumerates. ContainerReference must be set before either
 * branch can work.
 */
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Views;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Models;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;

namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Chart
{
    internal class SCTreeModelChartExtension
    {
        /// <summary>
        /// Source from which the "Solution" coupling container is found for the chart-monitors
        /// branch.
        /// </summary>
        internal DataContainerReference ContainerReference { get; set; }

        internal string LastProject = string.Empty;
        // to keep ConvergenceChart Tree Nodes
        internal List<TreeNodeInfo> ChartNodes = new List<TreeNodeInfo>();

        public IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // The cast throws if parent is not a TableCellInfo; a tag that is not SCTagInfo yields
            // no children.
            TableCellInfo cell = (TableCellInfo)parent;
            SCTagInfo scTag = cell.Tag as SCTagInfo;

            if (scTag != null)
            {

                switch (scTag.NodeType)
                {
                    case SCTreeNodeType.ChartMonitors:
                        // Get the entire list of existing Charts
                        var solutionContainer = CommandUtilities.GetOtherCouplingContainer(ContainerReference, "Solution");
                        // The chart references are gathered before the read lock is taken; only
                        // binding and node building run under it.
                        var allCharts = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, solutionContainer, "ConvergenceChart");
                        // Because of yield, the lock stays held while the caller handles each
                        // node, and is released only when enumeration ends or the enumerator is
                        // disposed.
                        using (((IReadLockContainer)CurrentContext.AsQueryContext)
                                    .ContainerReadLock(solutionContainer))
                        {
                            // A new list replaces the old one, so code holding the previous list
                            // keeps its contents; the new list fills only as far as the caller
                            // enumerates.
                            this.ChartNodes = new List<TreeNodeInfo>();
                            foreach (var chart in allCharts)
                            {
                                ConvergenceChartEntity chartObject = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(chart);
                                TreeNodeInfo chartNode;
                                if (chartObject.ObjectState == State.Error)
                                {
                                    // Each error message is followed by a newline, so errors "A"
                                    // and "B" give "A\nB\n".
                                    string errorTooltip = chartObject.Errors.Keys.Aggregate(string.Empty, (current, key) => current + chartObject.Errors[key] + "\n");
                                    chartNode = SCTreeModelUtils.AddNode(scTag, SCTreeNodeType.ChartMonitor, chart, chartObject.DisplayText,
                                        "ConvergenceChart24X16", false, "AttentionRequired24x16", errorTooltip, chartObject.ObjectState, errorTooltip);
                                }
                                else
                                {
                                    chartNode = SCTreeModelUtils.AddNode(scTag, SCTreeNodeType.ChartMonitor, chart, chartObject.DisplayText, "ConvergenceChart24X16", false);
                                }
                                ((TableCellInfo)chartNode).CanEditDuringBusy = true;
                                ChartNodes.Add(chartNode);
                                yield return chartNode;
                            }
                        }
                        break;
                    case SCTreeNodeType.ChartMonitor:
                        // Variable nodes follow the order of the chart entity's Variables
                        // collection.
                        ConvergenceChartEntity chartEntity = QueryHelper.GetDataObjectFromReference<ConvergenceChartEntity>(CurrentContext.AsQueryContext, scTag.DataReference);
                        foreach (var chartVar in chartEntity.Variables)
                        {
                            var variable = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(chartVar);
                            TreeNodeInfo resultNode = SCTreeModelUtils.AddNode(scTag, SCTreeNodeType.ChartVariable, chartVar, variable.DisplayText, "ConvergenceChartVariable", false);
                            ((TableCellInfo)resultNode).CanEditDuringBusy = true;
                            yield return resultNode;
                        }
                        break;
                }
            }
        }
    }
}
