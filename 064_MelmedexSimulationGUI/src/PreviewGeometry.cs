/*
 * Previews assembled geometry for the model container behind the current selection, then reopens
 * that container's model editor and refreshes analysis states. Invoke resolves the container and
 * hands it to InvokeEditModelOperation, which takes the calling operation as a parameter so its
 * status bar message belongs to the caller. That method starts the simulation editor when no
 * connection API exists, runs the preview, exits the editor on failure, and then reopens the
 * editor for the container. GuiItemCallBack hides the item when there is no model container or no
 * GeneralModelAssemblyProperties entity. It disables the item during a design point update, while
 * the cell is updating, refreshing or unfiltered, or when the selected component is shared.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

using Trace = System.Diagnostics.Trace;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.View;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.GUI
{

[GuiOperation("Preview Assembled Geometry", ImageName = "geometry", AllowNestedOperations = true)]
[Visibility(AttributeOptions.DisableAddinMechanical | AttributeOptions.DisableAddinTurbo)]
[Melmedex.UI.Attributes.ContextMenuEntry(Priority = 4.5f, IsDefault = true)]
public class PreviewGeometry : IGuiOperation, IGuiOperationContainer
{
    #region Internal Members

    internal static void InvokeEditModelOperation(GuiOperationContext context, IGuiOperation guiOperation, DataContainerReference dcr)
    {
        // Stays null when no selected Component has a container of the same type as dcr; it is
        // used only afterwards to find the owning system for the analysis refresh.
        DataReference componentRef = null;
        // Check if the wanted container's component is selected
        foreach (DataReference dr in context.View.GetSelection<DataReference>())
        {
            if (dr.Type == "Component")
            {
                DataContainerReference dcrSelection = DataModelHelper.GetProperty<DataContainerReference>(context.CommandContext, dr, "DataContainer");
                // Matching compares container types, not references, so with two selected
                // components of the same model type the first in selection order is taken.
                if (context.Project.GetContainerType(dcrSelection) == dcr.Type)
                {
                    componentRef = dr;
                    break;
                }
            }
        }

        // Essentials
        using (StatusBarMessageHelper message = new StatusBarMessageHelper(context, guiOperation, Message.Format("Starting Mechanical for Geometry Preview...")))
        {
            // systemRef is needed only to find the sibling SimulationModel container when dcr is
            // an enhanced model.
            DataReference systemRef = ProjectHierarchyHelpers.GetSystemForContainer(context.CommandContext, dcr);

            DataContainerReference modelContainerRef = dcr;
            // An enhanced model uses its system's plain SimulationModel container for the
            // connection, editor start and preview, while the later edit step still targets dcr.
            if (dcr.Type == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
            {
                modelContainerRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel",
                    context.CommandContext, systemRef);
            }

            // The lock covers the editor start and the preview and is released before the edit
            // step runs.
            using (EditorLocker editorLocker = new EditorLocker(context.CommandContext, modelContainerRef))
            {
                DataSourceHelper dataSource = new DataSourceHelper(context.CommandContext);
                DataReference simulationConnectionRef =
                    dataSource.GetEntity(modelContainerRef, "SimulationConnection");

                SimulationConnection simulationConnection = Core.Addin.GetSimulationConnectionObject(context.CommandContext, simulationConnectionRef);

                // Start Mechanical if it is not already started.
                using (context.CommandContext.DisableRecording())
                {
                    // A null MechanicalApplicationApi is treated as the editor not running, so the
                    // editor is started only then, with command recording disabled.
                    if (simulationConnection.MechanicalApplicationApi == null)
                    {
                        StartSimulationEditorInvoker.InvokeAndWait(context.CommandContext, modelContainerRef, false, true, false);
                    }
                }

                try
                {
                    Melmedex.Simulation.Core.Commands.PreviewGeometryInvoker.InvokeAndWait(context.CommandContext, modelContainerRef);
                }
                catch (CommandFailedException ex)
                {
                    // The command failure is traced and the editor for dcr is exited; the user
                    // then sees a readable message instead of the original exception, which is not
                    // rethrown.
                    Trace.WriteLine(ex.ToString());
                    using (context.CommandContext.DisableRecording())
                    {
                        ExitSimulationEditor.InvokeAndWait(context.CommandContext, dcr, false);
                    }
                    throw new UserReadableFailureException(Message.Format("Please Update Upstream Components before performing Preview Geometry"));
                }
            }

            using (context.CommandContext.DisableRecording())
            {
                // Only the two model container types reopen an editor here; any other container
                // type skips this step.
                if (dcr.Type == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    EditModelInvoker.InvokeAndWait(context.CommandContext, dcr, true, false, false);
                }
                else if (dcr.Type == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
                {
                    EditEnhancedModelInvoker.InvokeAndWait(context.CommandContext, dcr, true, false, false);
                }
            }
        }
        DataContainerReference projectContainerRef =
            context.CommandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

        // Looks through every project schematic system for one whose Components list contains
        // componentRef, stopping at the first match.
        IEnumerable<DataReference> systems =
            ProjectSchematicHelper.GetDataReferencesByType(
                context.CommandContext, projectContainerRef, "System");

        DataReference system = null;
        foreach (var dr in systems)
        {
            IEnumerable<DataReference> components =
                DataModelHelper.GetProperty<IEnumerable<DataReference>>(context.CommandContext, dr, "Components");
            foreach (var dr2 in components)
            {
                if (dr2.Equals(componentRef))
                {
                    system = dr;
                    break;
                }
            }

            // Ends the outer loop once the inner loop has found the owning system; system stays
            // null if componentRef is null or was not found.
            if (system != null)
            {
                break;
            }
        }
        // Refresh Analyses to resume states.
        FilterAnalysisEvent filterAnalysisEvent = new FilterAnalysisEvent(context.CommandContext, system);
        // The refresh runs even when system is null.
        filterAnalysisEvent.FilterAnalysis();

        // The as-cast gives null when the operation was invoked from a view that is not a
        // ProjectSchematicView.
        Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematicView, dcr);
    }
    #endregion

    public void Invoke(GuiOperationContext context)
    {
        DataContainerReference dcr = Addin.GetModelDataContainer(context.View, context.Project);
        if (dcr == null)
        {
            return;
        }

        InvokeEditModelOperation(context, this, dcr);
    }

    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
        // The image is set before any early return, so it applies whether or not the item ends up
        // visible.
        guiInformation.Image = "mechanical";
        IQueryContext queryContext = guiInformation.QueryContext;

        DataContainerReference dcr = Addin.GetModelDataContainer(guiInformation.View, guiInformation.QueryContext.Project);
        if (dcr == null)
        {
            guiInformation.Visible = false;
            return;
        }

        DataReference gmaRef = ListOperations.TryFirst(
            ProjectSchematicHelper.GetDataReferencesByType(
                queryContext, dcr, "GeneralModelAssemblyProperties"));
        if (gmaRef == null)
        {
            guiInformation.Visible = false;
            return;
        }

        // These checks only disable the item; they return before Visible is set below, so
        // visibility keeps whatever value the context had on entry.
        if (Core.Addin.IsRunningDesignPointUpdate(queryContext, dcr))
        {
            guiInformation.Enabled = false;
            return;
        }

        // The cell state is read through CurrentContext.AsQueryContext rather than the callback's
        // query context.
        State state = StateHelper.GetCellState(CurrentContext.AsQueryContext, dcr);
        if (state == State.Updating || state == State.Refreshing || state == State.Unfiltered)
        {
            guiInformation.Enabled = false;
            return;
        }

        guiInformation.Visible = true;

        // Disable if shared
        DataReference selectedComponentRef = guiInformation.View.GetSingleUISelection<DataReference>();
        // The shared-component check runs only when the view returns a single selected data
        // reference; with no such selection the item stays enabled.
        if (selectedComponentRef != null)
        {
            bool isSharedComponent = IsComponentSharedQuery.InvokeAndWait(queryContext, selectedComponentRef);
            if (isSharedComponent)
            {
                guiInformation.Enabled = false;
            }
        }
    }
}

}
