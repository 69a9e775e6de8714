/*
 * Adds a project-tree entry that builds validation copies of the systems feeding a result
 * container. GuiItemCallBack shows the entry only for a result container whose system Id matches
 * one fixed type string. Invoke walks the result's sources through
 * GetSolutionContainersOfUpstreamSystems to find solution containers owned by other systems. For
 * each one that has a Geometry reference, it duplicates that system, strips the copy's external
 * links, copies geometry preferences, and registers the copy's master component as a source of the
 * result's master component.
 */
using System.Linq;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;

namespace Melmedex.Simulation.GUI
{
    [ContextMenuEntry(Priority = 16f, IsDefault = false)]
    [Visibility(AttributeOptions.ProjectTreeControl | AttributeOptions.ProjectTreeContextMenu)]
    [GuiOperation("Transfer to Design Validation System...", ImageName = "mechanical", AllowNestedOperations = true)]
    public class TransferToDesignValidationSystem : IGuiOperation, IGuiOperationContainer
    {
        public void GuiItemCallBack(GuiInformationContext context)
        {
            var container = Addin.GetResultDataContainer(context.View, context.View.Project);
            // With no result container, the method returns without touching Visible or Enabled.
            if (container == null)
            {
                return;
            }
            // Uses the first system-type entry for the container and reads its Id property for the
            // comparison below.
            var system = Core.Queries.GetSystemType.InvokeAndWait(context.QueryContext, container).TryFirst();
            var systemType = DataModelHelper.GetProperty<string>(context.QueryContext, system, "Id");
            if (ReadOnlyModeHelpers.IsResultContainerSelected(context) && systemType == "Topology Optimization (MELMEDEX)")
            {
                context.Visible = true;
                context.Enabled =  true;
            }
            else
            {
                context.Visible = false;
                context.Enabled =  false;
            }
        }

        /// <summary>
        /// Recursive search. The first source entry that is keyed as solution data and owned by a
        /// different system adds all of that entry's containers and returns at once. If no entry
        /// matches, the method recurses into the first container of every entry and merges what the
        /// recursive calls return. For example, sources {SimulationSolutionDataInternal: [S]} where
        /// S belongs to another system yield [S].
        /// </summary>
        static List<DataContainerReference> GetSolutionContainersOfUpstreamSystems(GuiOperationContext context, DataContainerReference container, string sourceSystemName)
        {
            var result = new List<DataContainerReference>();
            var sourceSchemaDictionary = GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);

            foreach (var sourceContainer in sourceSchemaDictionary)
            {
                // The owning system is looked up for every entry, not only for solution-keyed
                // ones, because the name check below needs it.
                DataReference system = ProjectHierarchyHelper.GetSystemForContainer(context.CommandContext, sourceContainer.Value.TryFirst());
                // A solution source owned by the same system is skipped here. It is still searched
                // in the recursive pass below.
                if (sourceContainer.Key == "SimulationSolutionDataInternal" && system.Name != sourceSystemName)
                {
                    result.AddRange(sourceContainer.Value);
                    return result;
                }
            }

            // An empty source dictionary ends this recursion branch with an empty list.
            if (sourceSchemaDictionary.Any())
            {
                foreach (var kvp in sourceSchemaDictionary)
                {
                    result.AddRange(GetSolutionContainersOfUpstreamSystems(context, kvp.Value.TryFirst(), sourceSystemName));
                }
            }
            return result;
        }

        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference container = Addin.GetResultDataContainer(context.View, context.View.Project);
            DataReference system = ProjectHierarchyHelper.GetSystemForContainer(context.CommandContext, container);
            var solutionContainers = GetSolutionContainersOfUpstreamSystems(context, container, system.Name);
            var created = false;
            foreach (var container2 in solutionContainers)
            {
                var system2 = ProjectHierarchyHelper.GetSystemForContainer(context.CommandContext, container2);

                var commandOutput = new Output<DataReference>();
                var sourceDataModel = ProjectHierarchyHelpers.GetSimulationDataReference("Geometry", context.CommandContext, system2);
                // Upstream systems without a Geometry reference are skipped and leave created
                // false.
                if (sourceDataModel != null)
                {
                    // The null second argument and the Output holder are how the duplicate's
                    // reference is obtained: commandOutput.Get() returns the new system.
                    DuplicateSystemCommand.InvokeAndWait(system2, null, commandOutput);
                    var systemcopy = commandOutput.Get();
                    var targetDataModel = ProjectHierarchyHelpers.GetSimulationDataReference("Geometry", context.CommandContext, systemcopy);
                    // In this code, targetBasicCfd is the master component of the result
                    // container, and SourceBasicCfd is the master component of the copy's geometry
                    // container.
                    var targetBasicCfd = GetMasterComponentForContainerQuery.InvokeAndWait(container);

                    var SourceBasicCfd = GetMasterComponentForContainerQuery.InvokeAndWait(targetDataModel.Container);
                    // The copy's component is reset, and every external transfer connection in the
                    // copy is removed, before anything is linked. This way the copy keeps none of
                    // the original system's outside links.
                    ResetComponentCommand.InvokeAndWait(SourceBasicCfd);
                    foreach (var dataContainer in ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context.CommandContext,
                                                                                                             systemcopy))
                    {
                        DeleteExternalTransferConnectionsCommand.InvokeAndWait(dataContainer);
                    }

                    DeleteExternalTransferConnectionsCommand.InvokeAndWait(targetDataModel.Container);

                    var arguments = new ArgumentDictionary();
                    arguments.Add("SourceContainer" , sourceDataModel.Container);
                    arguments.Add("TargetContainer",
                                  targetDataModel.Container);

                    // Runs the named command asynchronously and then waits on it. Preferences
                    // therefore flow from the upstream geometry to the copy's geometry before the
                    // component link is added.
                    var commandResult = context.CommandContext.InvokeAsync("DesignModeler.CopyGeometryPreferences", arguments);
                    commandResult.Wait();
                    AddSourceToComponentCommand.InvokeAndWait(targetBasicCfd, SourceBasicCfd);
                    created = true;
                }
            }

            // The info message appears only when no upstream solution container led to a copy.
            if (!created)
            {
                ErrorHelper.PublishInfoMessage(Message.Format("In order to create a Validation System, the Topology Optimization system must: have an upstream system with which it shares both a Model and Geometry cell, and have the Solution cell of that upstream system link into the Topology Optimization system's Setup cell."));
            }
        }
    }
}
