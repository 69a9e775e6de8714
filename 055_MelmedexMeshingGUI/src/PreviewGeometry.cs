/*
 * Previews the assembled geometry of the model data container tied to the current view, as a
 * context-menu operation. Invoke works inside a status bar message and an editor lock: it starts
 * the meshing editor, runs the preview command, then calls EditModel. If the preview fails, it
 * exits the editor and raises a message asking the user to update upstream components. It then
 * finds the schematic System that owns the selected simulation-model component, runs an analysis
 * filter for that system and refreshes cell id properties. GuiItemCallBack hides or disables the
 * menu item from container metadata, imported-mesh status, design point updates, cell state and
 * sharing.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Meshing.Core;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.View;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.Meshing.GUI
{
    [GuiOperation("Preview Assembled Geometry", ImageName = "geometry", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.5f, IsDefault = false)]
    [Visibility(AttributeOptions.Static | AttributeOptions.VisibleOnMouseOver | AttributeOptions.VisibleOnSelection)]
    public class PreviewGeometry : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // Without a model data container there is nothing to preview, so the operation returns
            // without any message.
            DataContainerReference container = Addin.GetModelDataContainer(context.View, context.Project);
            if (container == null)
            {
                return;
            }

            string title = null;
            title = Message.Format("Starting Meshing for Geometry Preview...");
            // The status bar helper is disposed when this block ends, so its message covers the
            // whole sequence, including the selection and system lookup after the lock is
            // released.
            using (var preSimwarningIndicator = new StatusBarMessageHelper(context, this, title))
            {
                using (new Core.EditorLocker(context.CommandContext, container))
                {
                    // The editor start, the exit on failure and EditModel each run with recording
                    // disabled; only the PreviewGeometry command itself runs outside that scope.
                    using (context.CommandContext.DisableRecording())
                    {
                        Melmedex.Meshing.Core.Commands.StartMeshingEditor.InvokeAndWait(context.CommandContext, container, false, true);
                    }

                    // Only CommandFailedException is handled: the editor started above is exited
                    // before the user-readable exception is thrown. Any other exception type
                    // propagates without that exit call.
                    try
                    {
                        Meshing.Core.Commands.PreviewGeometry.InvokeAndWait(context.CommandContext, container);
                    }
                    catch (CommandFailedException)
                    {
                        using (context.CommandContext.DisableRecording())
                        {
                            Meshing.Core.Commands.ExitMeshingEditor.InvokeAndWait(context.CommandContext, container, false);
                        }
                        throw new UserReadableFailureException(Message.Format("Please Update Upstream Components before performing Preview Geometry"));
                    }
                    using (context.CommandContext.DisableRecording())
                    {
                        Melmedex.Meshing.Core.Commands.EditModel.InvokeAndWait(context.CommandContext, container, true);
                    }
                }

                // dc is overwritten for each Component examined. Only the first Component whose
                // container type is SimulationModel is kept; if none matches, meshComponentRef
                // stays null.
                var items = context.View.GetSelection<DataReference>();
                DataContainerReference dc = null;
                DataReference meshComponentRef = null;
                foreach (var item in items)
                {
                    if (item.Type == "Component")
                    {
                        dc = DataModelHelper.GetProperty<DataContainerReference>((IQueryContext)context.CommandContext, item, "DataContainer");
                        if (context.Project.GetContainerType(dc) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                        {
                            meshComponentRef = item;
                            break;
                        }

                    }
                }

                // The inner break leaves the component loop and the outer null check then leaves
                // the system loop. If no System lists the mesh component, system is still null
                // when it reaches FilterAnalysisEvent.
                DataReference system = null;
                DataContainerReference pSchematic = context.CommandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
                var systems = ProjectSchematicHelper.GetDataReferencesByType((IQueryContext)context.CommandContext, pSchematic, "System");
                foreach (var sys in systems)
                {
                    var components = DataModelHelper.GetProperty<IEnumerable<DataReference>>((IQueryContext)context.CommandContext, sys, "Components");
                    foreach (var c in components)
                    {
                        if (c.Equals(meshComponentRef))
                        {
                            system = sys;
                            break;
                        }
                    }
                    if (system != null)
                    {
                        break;
                    }
                }
                var filterAnalysis = new Meshing.Core.FilterAnalysisEvent(context.CommandContext, system);
                filterAnalysis.FilterAnalysis();
                Addin.UpdateCellIdProperties(context.CommandContext, context.View as ProjectSchematicView, container);
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var queryContext = guiInformation.QueryContext;
            DataContainerReference container = Addin.GetModelDataContainer(guiInformation.View, queryContext.Project);
            if (container == null)
            {
                guiInformation.Visible = false;
                return;
            }

            //Hide Preview Geometry action if meta data does not exist
            var data = ProjectSchematicHelper.GetDataReferencesByType(queryContext, container, "GeneralMeshAssemblyProperties").TryFirst();
            if (data == null)
            {
                guiInformation.Visible = false;
                return;
            }

            //hide meshing if in gtm
            if (Core.Addin.IsItAnImportedMesh(container, queryContext))
            {
                guiInformation.Visible = false;
                return;
            }

            // The checks run in order and the first that applies returns. The hide checks come
            // before the image is set; the disable checks come after it.
            guiInformation.Image = "mechanical";

            if (Core.Addin.IsRunningDesignPointUpdate(queryContext, container))
            {
                guiInformation.Enabled = false;
                return;
            }

            // Cell state is read through CurrentContext.AsQueryContext, not the callback's
            // queryContext. The item is disabled for UpToDate, Warning or ChangedSinceStart.
            ProjectSchematic.State cellState = StateHelper.GetCellState(CurrentContext.AsQueryContext, container);
            if (cellState == State.UpToDate || cellState == State.Warning || cellState == State.ChangedSinceStart)
            {
                guiInformation.Enabled = false;
                return;
            }

            // Visible is set to true only here, so the earlier disable branches return without
            // touching Visible. A shared selected component still shows the item, but disabled.
            guiInformation.Visible = true;
            DataReference run = guiInformation.View.GetSingleUISelection<DataReference>();
            // With no single UI selection, the shared-component check is skipped and Enabled is
            // not changed.
            if (run != null)
            {
                if (IsComponentSharedQuery.InvokeAndWait((IQueryContext)queryContext, run))
                {
                    guiInformation.Enabled = false;
                    return;
                }
            }

        }
    }
}
