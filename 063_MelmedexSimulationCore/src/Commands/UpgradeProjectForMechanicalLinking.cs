using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("UpgradeProjectForMechanicalLinking", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ExportedDocumentedAndSupported)]
    public partial class UpgradeProjectForMechanicalLinking : CommandHelper
    {
        /// <summary>
        /// Order matters: eligibility is read before any state signalling, sources are retyped
        /// before new data objects are created, and downstream refresh is signalled last per
        /// container.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            List<DataContainerReference> simulationContainersReadyForUpgrade = new List<DataContainerReference>();

            IEnumerable<DataContainerReference> solutionRefs = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution");
            foreach (DataContainerReference solutionRef in solutionRefs)
            {
                // Determine if the cell is in Update Required state or Up-to-Date AND it has data to be migrated (backwards compatibility)
                State cellState = StateHelper.GetCellState(context, solutionRef);
                // A container qualifies only when it is pending refresh, or up to date with a
                // recorded output generation time; an up-to-date container whose time is still the
                // default zero has nothing to keep current and is left out.
                if (cellState == State.PendingRefresh ||
                    (cellState == State.UpToDate && context.Project.GetOutputsLastGeneratedTime(solutionRef) != default(long))) // edge case: cell is in up-to-date state but doesn't have data
                {
                    simulationContainersReadyForUpgrade.Add(solutionRef);
                }
            }

            IEnumerable<DataReference> templateComponentRefs = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context,
                                                                                                                            context.Project.GetStaticContainer(CreateSchematicCommand.StaticID),
                                                                                                                            "Component");
            foreach (DataReference templateComponentRef in templateComponentRefs)
            {
                // In the ProjectSchematic, each instance of a template (cell) is represented by its own instance/copy of the COMPONENT object
                DataReference templateRef = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, templateComponentRef, "Template");
                // Components without a template reference are left alone.
                if (templateRef != null)
                {
                    string templateName = StaticHelpers.DataModelHelper.GetProperty<string>(context, templateRef, "Name");
                    // Prefix match, so every template whose name starts with
                    // SimulationSetupCellTemplate is upgraded; a null or empty name is skipped
                    // rather than throwing.
                    if (!string.IsNullOrEmpty(templateName) && templateName.StartsWith("SimulationSetupCellTemplate"))
                    {
                        Dictionary<string, Set<DataReference>> compSourceInDataTypeToObjectMap = new Dictionary<string, Set<DataReference>>();
                        ComponentSourceCollection allSources = StaticHelpers.DataModelHelper.GetProperty<ComponentSourceCollection>(context, templateComponentRef, "Sources");
                        if (allSources != null)
                        {
                            ReadOnlyDictionary<string, Set<DataReference>> readOnlyComponentSource = allSources.ByDataType();
                            foreach (string dataType in readOnlyComponentSource.Keys)
                            {
                                // Only the MechanicalSolution key is collected, so at most one
                                // entry reaches the map and the retyping loop below runs once per
                                // matching component.
                                if (dataType.Equals("MechanicalSolution"))
                                {
                                    compSourceInDataTypeToObjectMap.Add(dataType, readOnlyComponentSource[dataType]);
                                }
                            }

                            if (compSourceInDataTypeToObjectMap.Count > 0)
                            {
                                foreach (string dataTypeToChange in compSourceInDataTypeToObjectMap.Keys)
                                {
                                    foreach (List<ComponentSource> sources in allSources.Sources)
                                    {
                                        // Retyping happens inside the Where enumeration; this is
                                        // fine because only DataType on the items changes, not the
                                        // list being filtered.
                                        foreach (ComponentSource componentSource in sources.Where(componentSource => componentSource.DataType.Equals(dataTypeToChange)))
                                        {
                                            // The ComponentSource objects are copied on a template instantiation.  Change the data type so that
                                            // DesignModel Mechanical transfers stop happening.  There is a process to transform the data in the old data type
                                            // into the new one
                                            componentSource.DataType = "SimulationSolutionDataInternal";
                                        }
                                    }
                                }

                                // The collection is written back only when at least one
                                // MechanicalSolution source was found, so untouched components are
                                // never reassigned.
                                StaticHelpers.DataModelHelper.SetProperty<ComponentSourceCollection>(context, templateComponentRef, "Sources", allSources);
                            }
                        }
                    }
                }
            }

            // The same solutionRefs sequence is enumerated a second time here, so it is
            // re-evaluated if it is lazy; the first pass only recorded which containers were
            // eligible, before any sources were retyped or data objects created.
            foreach (DataContainerReference solutionRef in solutionRefs)
            {
                // Containers without any SimulationSolution object are skipped entirely: no data
                // object is created and no state is signalled for them.
                if (!ListOperations.IsEmpty(StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, solutionRef, "SimulationSolution")))
                {
                    DataObjectContainer projectDataObjectContainer = context.Project.GetContainerObject(solutionRef, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                    if (projectDataObjectContainer != null)
                    {
                        SimDataModelHelper.CreateDataObject<DynamicSolutionDataInternal>(context,
                                                                                         "SimulationSolutionDataInternal",
                                                                                         "SolutionDataInternal",
                                                                                         projectDataObjectContainer);
                        // Only containers recorded in the first pass are signalled as having
                        // outputs, so pending or data-bearing cells stay current after the upgrade
                        // while the rest keep their existing state.
                        if (simulationContainersReadyForUpgrade.Contains(solutionRef))
                        {
                            // for these containers, the user needs to update to have their data, but they can if they want to when this command is done running
                            StateSignaling.SignalOutputsGenerated(context, solutionRef);
                        }

                        // generated the new style data
                        StateHelper.SignalOutputsGeneratedOnInternalTypes(context, solutionRef);

                        // for any internal containers linked to this one, set them to refresh required, so that when the user upgrades the project, there is no question they need to
                        // re-run those containers
                        StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, solutionRef);
                    }
                    else
                    {
                        // A solution container that holds a SimulationSolution object but yields
                        // no DataObjectContainer stops the whole command; containers already
                        // handled in earlier iterations keep their changes.
                        throw new InvalidOperationException(Message.Format("Unable to upgrade project for new style Mechanical linking."));
                    }
                }
            }

            // The warning is published on every run, even when no container or component needed
            // changes.
            StaticHelpers.ErrorHelper.PublishWarningMessage(Message.Format("This project has been automatically upgraded to use new style Mechanical data transfer."));
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
