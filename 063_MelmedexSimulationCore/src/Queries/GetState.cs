/*
 * Works out which schematic state a simulation container should show and returns it with a quick
 * help id. Execute starts from the caller's default state. It raises that to RefreshRequired if
 * the container's cell reports modifications, or else to AttentionRequired. A setup container
 * whose model-input flag is set is then forced to ModelChanged. The helper methods read boolean
 * properties from the container's cell reference and give false when there is no cell.
 */
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("GetState", Namespace = "Mechanical", Exposure = ExposureLevel.Public)]
    public class GetState : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;
        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        public void Execute(IQueryContext context)
        {
            // DefaultState must hold a "State" entry of the schematic State type. That value is
            // the result whenever none of the checks below overrides it.
            Melmedex.ProjectSchematic.State componentState = (Melmedex.ProjectSchematic.State)DefaultState["State"];

            // RefreshRequired is tested first, so it wins when both the refresh and attention
            // conditions hold.
            if (GetRefreshRequired(context, Container))
            {
                componentState = Melmedex.ProjectSchematic.State.RefreshRequired;
            }
            else if (GetAttentionRequired(context, Container))
            {
                componentState = Melmedex.ProjectSchematic.State.AttentionRequired;
            }

            // Special case - when querying the SimulationSetup container, conditionally give ModelChanged indication.
            if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationSetup" &&
                IsModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerModified(context, Container))
            {
                // This runs after the refresh and attention checks, so ModelChanged replaces
                // either of them for a setup container.
                componentState = Melmedex.ProjectSchematic.State.ModelChanged;
            }

            // Special case - a solution that is coupled to a server keeps the default quick help.
            if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationSolution" &&
            Melmedex.ProjectSchematic.Queries.GetCoupledServerContainerQuery.InvokeAndWait(context, Container) != null)
            {
                // Only this branch reads "ComponentQuickHelpId", so DefaultState needs that key
                // only for a solution that has a coupled server container.
                string componentQuickHelpId = (string)DefaultState["ComponentQuickHelpId"];
                State.Set(new ComponentState(componentState, componentQuickHelpId));
            }
            else
            {
                // The quick help id is looked up from the container name and the final state, so
                // it follows whichever override applied.
                State.Set(new ComponentState(componentState, Addin.SystemHandler.GetQuickHelpId(Container.Name, componentState)));
            }

            // Only writes a trace line; the returned state has already been set.
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, $"{Container.Name} state query --> {componentState.ToString()}");
        }

        private bool GetAttentionRequired(IQueryContext context, DataContainerReference container)
        {
            DataReference dataReference = ProjectHierarchyHelpers.GetCellReference(context, container);

            // A container without a cell reference never needs attention.
            return (dataReference != null && DataModelHelper.GetProperty<bool>(context, dataReference, "AttentionRequired") == true);
        }

        private bool GetRefreshRequired(IQueryContext context, DataContainerReference container)
        {
            DataReference dataReference = null;

            string containerType = context.Project.GetContainerType(container);

            // Only model, setup and results containers read the modification flags. Every other
            // type, including SimulationSolution, leaves dataReference null and gets false.
            if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel" ||
                containerType == "Melmedex.Simulation.Core.Addin:SimulationSetup" ||
                containerType == "Melmedex.Simulation.Core.Addin:SimulationResults")
            {
                dataReference = ProjectHierarchyHelpers.GetCellReference(context, container);
            }

            if (dataReference != null)
            {
                // Setup and results containers decide on this flag alone. The two flags below
                // affect only the model branch.
                bool parameterValueModified =
                    DataModelHelper.GetProperty<bool>(context, dataReference, "ParameterValueModified");

                bool modelFileModified =
                    DataModelHelper.GetProperty<bool>(context, dataReference, "IsModifiedDueToModelAssemblyPropertyChange");

                bool isModifiedDueToExternalModelPropertyChange =
                    DataModelHelper.GetProperty<bool>(context, dataReference, "IsModifiedDueToExternalModelPropertyChange");

                if (containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    // Special case - if the Model's GeneralModelAssemblyProperties referencedEntity container has LastAssemblyWasPreview == true, show RefreshRequired.
                    DataReference generalModelProperties = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralModelAssemblyProperties"));
                    if (generalModelProperties != null)
                    {
                        bool lastAssemblyWasPreview = DataModelHelper.GetProperty<bool>(context, generalModelProperties, "LastAssemblyWasPreview");
                        // A preview assembly means RefreshRequired regardless of any modification
                        // flags.
                        if (lastAssemblyWasPreview)
                        {
                            return true;
                        }
                    }

                    // For a model container, either of the parameter or assembly flags gives true.
                    // When both are false, the external-property flag decides: false, false, true
                    // gives true, and three false flags give false.
                    if ((!parameterValueModified) && (!modelFileModified))
                        return isModifiedDueToExternalModelPropertyChange;
                    else
                        return true;
                }
                else
                    return parameterValueModified;
            }

            // Reached for any other container type, or when no cell reference is found.
            return false;
        }

        private bool IsModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerModified(IQueryContext context, DataContainerReference container)
        {
            DataReference dataReference = ProjectHierarchyHelpers.GetCellReference(context, container);

            // With no cell reference, this returns false, so ModelChanged is never shown.
            return (dataReference != null && DataModelHelper.GetProperty<bool>(context, dataReference, "ModelContainerInputParameterValueWhichReallyAffectsTheSetupContainerHasBeenModified"));
        }

    }
}
