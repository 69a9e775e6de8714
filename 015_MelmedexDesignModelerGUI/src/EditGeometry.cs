/*
 * Provides the default Edit... operation, which opens the selected geometry container in the
 * primary editor of the add-in's preferred-editor pair. GuiItemCallBack works out visibility,
 * enabled state, label and icon from the connection state, the running state, the upstream sources
 * and the access rights. It records the chosen editor in the static eEditor field. Invoke reads
 * that field to choose the status text and the project lock. It then weighs upstream changes and
 * stale parameters to decide whether to refresh geometry before editing, ask the user, or refresh
 * after editing. It runs the core EditGeometry command inside a status-bar scope and finally sets
 * the system ID.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;

namespace Melmedex.DesignModeler.GUI
{
    /// <summary>
    /// Edit Geometry Action
    /// </summary>
    [GuiOperation("Edit...", ImageName = @"designmodeler", ShortcutKeys = Keys.Control | Keys.E, AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.2f, IsDefault = true)]
    [Visibility(AttributeOptions.FileMenu | AttributeOptions.Toolbar)]
    public class EditGeometry : IGuiOperation, IGuiOperationContainer
    {
        #region Interface - IGuiOperation

        /// <summary>
        /// All instances share this field, and only GuiItemCallBack writes it, so Invoke acts on
        /// the editor chosen by the most recent callback. When editors.primary is none of the three
        /// handled values, the field keeps its previous value.
        /// </summary>
        private static Melmedex.DesignModeler.Core.DataModel.enumModeler eEditor;
        public void Invoke(GuiOperationContext context)
        {
            // The defaults are the DesignModeler start message and no project lock. Any other
            // eEditor value, auto included, goes through the modeler-mode check and sets
            // lockProject to true.
            string status = Message.Format("StartingDM");
            bool lockProject = false;

            if (EditGeometry.eEditor != Melmedex.DesignModeler.Core.DataModel.enumModeler.DesignModeler)
            {
                // bDirectEditMode only chooses between the StartingSC and StartingModeler
                // messages; it has no effect on which command runs later.
                bool bDirectEditMode = Melmedex.DesignModeler.Core.Addin.IsModelerModeEnabled(context.CommandContext, Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context));
                status = (!bDirectEditMode) ? Message.Format("StartingSC") : Message.Format("StartingModeler");
                lockProject = true;
            }

            ProjectSchematicView projectSchematicView = context.View as ProjectSchematicView;
            // Any view other than a ProjectSchematicView ends the operation without action or
            // message.
            if (projectSchematicView == null)
                return;

            // A sharing-slave selection is not edited. GuiItemCallBack also disables the item in
            // that case.
            if (context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
                return;

            // Leaving this using block disposes the helper on every exit path, early returns and
            // the error return included.
            using (var statusBarHelper = new StatusBarHelper(projectSchematicView, ToString(), status))
            {
                DataContainerReference container = Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context);
                if (container == null)
                    return;

                // Both properties read in this method come from this Geometry reference:
                // GeometryFilePath and AreParametersOutOfDate.
                DataReference property = Melmedex.DesignModeler.Core.Addin.GetDataReferenceFromContainer(context.CommandContext, container, "Geometry");
                string filePath = DataModelHelper.GetProperty<string>(context.CommandContext, property, "GeometryFilePath");

                // Stores the operation context on the add-in before any of the refresh or edit
                // commands below run.
                Melmedex.DesignModeler.Core.Addin.SetGuiOperationContext(context);

                // Refresh geometry if (1) no target file exist, or (2) application linked to geometry is no longer running.
                // In case of the later, the geometry file might still exist even though the geometry data has not been generated yet.
                string upstreamContainerToReset = null;
                // True for a null or empty path. It suppresses the refresh prompt. For the four
                // named suppliers it either aborts with an error or leads to a refresh before
                // editing.
                bool launchEditorWithoutUpdatingGeometryData = string.IsNullOrEmpty(filePath);
                bool generateGeometryData = true;
                bool onlyUpdateComponentParameters = false;
                // The query fills this with the modified upstream suppliers. Each key is a
                // supplier name that maps to the container references enumerated below.
                Output<SourceContainerDictionary> upstreamContainers = new Output<SourceContainerDictionary>();
                GetModifiedUpstreamContainersQuery.InvokeAndWait(context.CommandContext, Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context), upstreamContainers);
                bool geometryOutOfDate = DataModelHelper.GetProperty<bool>(context.CommandContext, property, "AreParametersOutOfDate");
                // With no modified supplier and current parameters this block is skipped.
                // generateGeometryData then stays true, but the post-edit refresh also needs
                // geometryOutOfDate or onlyUpdateComponentParameters, so no refresh happens.
                if (((SourceContainerDictionary)upstreamContainers.Get()).Count != 0 || geometryOutOfDate)
                {
                    // Stale parameters take precedence. upstreamContainerToReset stays null, so
                    // none of the supplier-name tests below can match.
                    if (geometryOutOfDate)
                    {
                        onlyUpdateComponentParameters = true;
                    }
                    else
                    {
                        // Check if only DM parameters or properties have been updated but filepath to geometry has changed
                        foreach (var supplier in upstreamContainers.Get())
                        {
                            // Only the first supplier the dictionary yields is examined, because
                            // the outer loop breaks after one pass. Its key drives every supplier
                            // test that follows.
                            upstreamContainerToReset = supplier.Key;
                            foreach (var containerRef in supplier.Value)
                            {
                                // Check the last updated time for all parameter updated outputs on the upstream component
                                long lastUpdatedTime = context.Project.GetOutputsLastGeneratedTime(containerRef);
                                // A generated time above 0 on any container of that supplier marks
                                // the change as parameter-only. If every time is 0 or less, the
                                // supplier-name branch decides instead.
                                if (lastUpdatedTime > 0)
                                {
                                    onlyUpdateComponentParameters = true;
                                    break;
                                }
                            }
                            break;
                        }
                    }

                    // This branch is reached when the first supplier has no generated output. The
                    // four named suppliers can proceed without regeneration only if an AGDB or
                    // SCDOC file exists. TurboGeometry also turns regeneration off, and any other
                    // key leaves it on.
                    if(!onlyUpdateComponentParameters)
                    {
                        bool supplierIsFromFEMSetup = upstreamContainerToReset == "FEMSetup";
                        bool supplierIsFromPrirezaRMxprt = upstreamContainerToReset == "PrirezaCADObject";
                        bool supplierIsifromRomModelPmdb = upstreamContainerToReset == "SimulationModelGeneratedPMDB";
                        bool supplierIsFromMechanicalResults = upstreamContainerToReset == "MechanicalResults";
                        if ( supplierIsFromFEMSetup
                            || supplierIsFromPrirezaRMxprt
                            || supplierIsifromRomModelPmdb
                            || supplierIsFromMechanicalResults)
                        {
                            // Example: supplier FEMSetup with an empty path, or with a path the
                            // add-in recognises as neither AGDB nor SCDOC, publishes the
                            // NoUpstreamData error and returns without opening the editor.
                            if (launchEditorWithoutUpdatingGeometryData || (!Addin.IsGeometryFileAGDB(filePath) && !Addin.IsGeometryFileSCDOC(filePath)))
                            {
                                StandardMessageEvent message = new StandardMessageEvent(MessageType.Error, "UpstreamCellHasNotGeneratedData.",
                                    "DMAddin", Message.Format("Edit the upstream cell before proceeding."),
                                    Message.Format("NoUpstreamData"));
                                EventManager.FrameworkInstance.PublishAndWait(message);
                                return;
                            }
                            else
                            {
                                generateGeometryData = false;
                            }
                        }
                        else if (upstreamContainerToReset == "TurboGeometry")
                        {
                            generateGeometryData = false;
                        }
                    }
                    else if (!launchEditorWithoutUpdatingGeometryData)
                    {
                        // Using correct visibility options triggers an exception in PS
                        DialogResult performRefresh = MessageBox.Show(((Melmedex.UI.FrameWindow)UIManager.Instance.MainWindow).Window, Message.Format("UpstreamDataModified"), "MELMEDEX Workbench", MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
                        // No skips the refresh, Cancel stops the edit and Yes leaves the refresh on.
                        if (performRefresh == DialogResult.No)
                            generateGeometryData = false;
                        else if (performRefresh == DialogResult.Cancel)
                            return;
                    }
                }

                // Only the pre-edit refresh below sets this flag, and it stops the post-edit
                // refresh from running a second time.
                bool geometryDataWasUpdated = false;

                // The supplier key is tested again because the pre-edit refresh depends on it.
                // When geometryOutOfDate was true, the key is null and all four flags are false.
                bool supplierIsFromFEMSetup1 = upstreamContainerToReset == "FEMSetup";
                bool supplierIsFromPrirezaRMxprt1 = upstreamContainerToReset == "PrirezaCADObject";
                bool supplierIsifromRomModelPmdb1 = upstreamContainerToReset == "SimulationModelGeneratedPMDB";
                bool supplierIsFromMechanicalResults1 = upstreamContainerToReset == "MechanicalResults";
                // Trace: with an empty path, the earlier block returns an error for these four
                // suppliers unless a generated output was found. So this refresh runs only when
                // the path is empty, the first supplier is one of the four, and one of its
                // containers had a generated time above 0.
                if (launchEditorWithoutUpdatingGeometryData)
                {
                    if ( supplierIsFromFEMSetup1
                        || supplierIsFromPrirezaRMxprt1
                        || supplierIsifromRomModelPmdb1
                        || supplierIsFromMechanicalResults1)
                    {
                        RefreshGeometryInvoker.InvokeAndWait(context.CommandContext, container, null);
                        geometryDataWasUpdated = true;
                    }
                }

                filePath = DataModelHelper.GetProperty<string>(context.CommandContext, property, "GeometryFilePath");

                // At this point geometry file may have been included in the redefined upstream refresh...
                Melmedex.DesignModeler.Core.Commands.EditGeometry.InvokeAndWait(context.CommandContext, container, true, lockProject, "");

                // The refresh after editing needs all three conditions: no earlier refresh, not
                // declined or suppressed, and stale parameters or a confirmed refresh prompt.
                if (!geometryDataWasUpdated)
                    if (generateGeometryData)
                        if (geometryOutOfDate || (onlyUpdateComponentParameters && !launchEditorWithoutUpdatingGeometryData))
                            RefreshGeometryInvoker.InvokeAndWait(context.CommandContext, container, null);

                // set systemid parameter of geometry after editing it
                Melmedex.DesignModeler.Core.Addin.SetSystemID(context.CommandContext, container);

            }
        }

        /// <summary>
        /// Computes the item's Visible, Enabled, Text and Image values from the current selection.
        /// It stores the chosen primary editor in eEditor for Invoke.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Set the visibility to true, if the selection is a single container.
            context.Visible = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);

            if (context.Visible == true)
            {
                // IsGeometryFileDefined fills this container. The sources found for it decide
                // whether an unconnected, non-running container keeps the item.
                DataContainerReference connectedToContainer = null;
                bool bRunning = Addin.IsGeometryEditorRunning(context);
                bool bConnected = Addin.IsGeometryFileDefined(context, out connectedToContainer);


                SourceContainerDictionary suppliedFromTypes = GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, connectedToContainer);

                bool geometryUpdatedBySCDRefresh = false;
                if (suppliedFromTypes.Count > 0)
                {
                    // A supplier keyed ICEData counts the same as having no supplier for the
                    // hiding rule below.
                    geometryUpdatedBySCDRefresh = suppliedFromTypes.ContainsKey("ICEData");
                }

                // Example: neither connected nor running, with sources {ICEData}, the item is
                // hidden. With sources {FEMSetup}, the item stays visible.
                if (!bConnected && !bRunning)
                {
                    if (suppliedFromTypes.Count == 0 || geometryUpdatedBySCDRefresh == true)
                    {
                        context.Visible = false;
                        return;
                    }
                }

                if (bConnected == true && context.Visible == true)
                {
                    // A connected container with access to neither editor stays visible but is
                    // disabled.
                    if (Addin.AllowAccessToDM(context) == false &&
                        Addin.AllowAccessToSC(context) == false)
                    {
                        context.Enabled = false;
                    }
                }

                if (context.Visible == true && context.Enabled == true)
                {
                    // Tested only while the item is still enabled. It matches the early return in
                    // Invoke for sharing-slave selections.
                    IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();

                    if (componentSelection.IsSharingSlave())
                    {
                        context.Enabled = false;
                    }
                }

                if (context.Visible == true)
                {
                    // editors.primary chooses the branch, the icon and eEditor. editors.secondary
                    // only decides whether the label names the editor.
                    Melmedex.DesignModeler.Core.DataModel.PreferredEditor editors =
                        Addin.GetDefaultModeler(context);

                    if (editors.primary == enumModeler.DesignModeler)
                    {
                        // Rule:  If the container is connected to SC, you can't edit using the DM button.
                        if (Addin.IsSelectedGeometryContainerConnectedToSC(context) ||
                        Addin.AllowAccessToDM(context) == false)
                        {
                            context.Enabled = false;
                        }
                        // eEditor is written whether or not the rule above disabled the item.
                        EditGeometry.eEditor = enumModeler.DesignModeler;

                        // With secondary auto the generic label is used; any other secondary makes
                        // the label name DesignModeler.
                        if (editors.secondary == enumModeler.auto)
                        {
                            context.Text = Message.Format("Edit Geometry...");
                        }
                        else
                        {
                            context.Text = Message.Format("Edit Geometry in DesignModeler...");
                        }
                        context.Image = "designmodeler";
                    }
                    else if (editors.primary == enumModeler.SpaceClaim)
                    {
                        // Rule:  If the container is connected to DM, you can't edit using the SC button.
                        if (Addin.IsSelectedGeometryContainerConnectedToDM(context) ||
                        Addin.AllowAccessToSC(context) == false)
                        {
                            context.Enabled = false;
                        }
                        EditGeometry.eEditor = enumModeler.SpaceClaim;

                        // The same labelling rule as the DesignModeler branch, here naming
                        // SpaceClaim.
                        if (editors.secondary == enumModeler.auto)
                        {
                            context.Text = Message.Format("Edit Geometry...");
                        }
                        else
                        {
                            context.Text = Message.Format("Edit Geometry in SpaceClaim...");
                        }
                        context.Image = "cad_spaceclaim";
                    }
                    else if (editors.primary == enumModeler.auto)
                    {
                        // eEditor is still recorded as auto, so a later Invoke would take the
                        // modeler-mode path with the project locked.
                        EditGeometry.eEditor = enumModeler.auto;
                        // Rule:  If default geo editor is required, and it was not found (unexpected)
                        // then hide the Edit menu item, so that user can not edit geometry.
                        context.Visible = false;
                    }

                    // Check operation is permitted
                    if (context.Enabled)
                    {
                        // This is the final gate: ValidEditor can disable an item that every
                        // earlier rule left enabled. It also runs for the hidden auto case
                        // whenever Enabled is still true.
                        context.Enabled = Melmedex.DesignModeler.Core.Addin.ValidEditor(context.QueryContext, connectedToContainer, editors.primary);
                    }
                }
            }
        }
        #endregion

        #region Data Members
        #endregion

        #region Properties
        #endregion

        #region Methods

        #endregion
    }
}
