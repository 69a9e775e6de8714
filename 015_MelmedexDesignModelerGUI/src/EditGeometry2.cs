/*
 * Provides a second Edit... context-menu operation, not marked as the default entry, which opens
 * the selected geometry container in the secondary editor of the add-in's preferred-editor pair.
 * Invoke follows the same refresh, prompt and edit sequence as EditGeometry.Invoke, with an extra
 * null check on the selection. Invoke reads this class's own static eEditor field. GuiItemCallBack
 * hides the item only when an unconnected, non-running container has no sources at all. It then
 * labels the item for whichever of enumModeler.SpaceClaim or enumModeler.DesignModeler is the
 * secondary editor and validates that editor. Because each class keeps its own eEditor, each
 * item's Invoke uses the editor its own callback chose.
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
    [ContextMenuEntry(Priority = 4.21f, IsDefault = false)]
    [Visibility(AttributeOptions.FileMenu | AttributeOptions.Toolbar)]
    [GuiOperation("Edit...", ImageName = @"designmodeler", ShortcutKeys = Keys.Control | Keys.E, AllowNestedOperations = true)]
    public class EditGeometry2 : IGuiOperation, IGuiOperationContainer
    {
        #region Interface - IGuiOperation

        /// <summary>
        /// Separate from EditGeometry's field. Only this class's GuiItemCallBack writes it, from
        /// editors.secondary. When the secondary is none of the three handled values, the field
        /// keeps its previous value.
        /// </summary>
        private static Melmedex.DesignModeler.Core.DataModel.enumModeler eEditor;
        public void Invoke(GuiOperationContext context)
        {
            // The defaults are the DesignModeler start message and no project lock. Any other
            // eEditor value, auto included, switches to the modeler-mode check and locks the
            // project.
            string status = Message.Format("StartingDM");
            bool lockProject = false;

            if (EditGeometry2.eEditor != Melmedex.DesignModeler.Core.DataModel.enumModeler.DesignModeler)
            {
                // This flag only chooses between the StartingSC and StartingModeler status
                // messages.
                bool bDirectEditMode = Melmedex.DesignModeler.Core.Addin.IsModelerModeEnabled(context.CommandContext, Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context));
                status = (!bDirectEditMode) ? Message.Format("StartingSC") : Message.Format("StartingModeler");
                lockProject = true;
            }

            ProjectSchematicView projectSchematicView = context.View as ProjectSchematicView;
            if (projectSchematicView == null)
                return;

            IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();
            // A null selection ends the operation before the sharing-slave test, as does a sharing
            // slave.
            if (componentSelection == null || componentSelection.IsSharingSlave())
                return;

            // Disposing the helper covers every exit below, including the error return and the
            // Cancel answer.
            using (var statusBarHelper = new StatusBarHelper(projectSchematicView, ToString(), status))
            {
                DataContainerReference container = Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context);
                if (container == null)
                    return;

                // Get file path for current container
                DataReference property = Melmedex.DesignModeler.Core.Addin.GetDataReferenceFromContainer(context.CommandContext, container, "Geometry");
                string filePath = DataModelHelper.GetProperty<string>(context.CommandContext, property, "GeometryFilePath");

                Melmedex.DesignModeler.Core.Addin.SetGuiOperationContext(context);

                // Refresh geometry if (1) no target file exist, or (2) application linked to geometry is no longer running.
                // In case of the later, the geometry file might still exist even though the geometry data has not been generated yet.
                string upstreamContainerToReset = null;
                // True for a null or empty path. It suppresses the refresh prompt and, together
                // with the supplier name, decides between the error return and the pre-edit
                // refresh.
                bool launchEditorWithoutUpdatingGeometryData = string.IsNullOrEmpty(filePath);
                bool generateGeometryData = true;
                bool onlyUpdateComponentParameters = false;
                Output<SourceContainerDictionary> upstreamContainers = new Output<SourceContainerDictionary>();
                // The query fills this with the modified upstream suppliers, keyed by supplier
                // name. Each key maps to container references that are checked for generated
                // output.
                GetModifiedUpstreamContainersQuery.InvokeAndWait(context.CommandContext, Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context), upstreamContainers);
                bool geometryOutOfDate = DataModelHelper.GetProperty<bool>(context.CommandContext, property, "AreParametersOutOfDate");
                // When nothing upstream changed and the parameters are current, none of the flags
                // change, and the post-edit refresh condition is false.
                if (((SourceContainerDictionary)upstreamContainers.Get()).Count != 0 || geometryOutOfDate)
                {
                    // Stale parameters win. The supplier key stays null, so the four
                    // named-supplier tests and TurboGeometry cannot match later.
                    if (geometryOutOfDate)
                    {
                        onlyUpdateComponentParameters = true;
                    }
                    else
                    {
                        // Check if only DM parameters or properties have been updated but filepath to geometry has changed
                        foreach (var supplier in upstreamContainers.Get())
                        {
                            // The break after the inner loop limits the check to the first
                            // supplier yielded, and its key is the one tested below.
                            upstreamContainerToReset = supplier.Key;
                            foreach (var containerRef in supplier.Value)
                            {
                                // Check the last updated time for all parameter updated outputs on the upstream component
                                long lastUpdatedTime = context.Project.GetOutputsLastGeneratedTime(containerRef);
                                // Any container of that supplier with a generated time above 0
                                // makes the change parameter-only and ends the inner scan.
                                if (lastUpdatedTime > 0)
                                {
                                    onlyUpdateComponentParameters = true;
                                    break;
                                }
                            }
                            break;
                        }
                    }

                    // This branch runs only when no generated output was found. The four named
                    // suppliers need an existing AGDB or SCDOC file, and without one the edit is
                    // refused. TurboGeometry turns regeneration off.
                    if(!onlyUpdateComponentParameters)
                    {
                        bool supplierIsFromFEMSetup = upstreamContainerToReset == "FEMSetup";
                        bool supplierIsFromPrirezaRMxprt = upstreamContainerToReset == "PrirezaCADObject";
                        bool supplierIsifromRomModelPmdb = upstreamContainerToReset == "SimulationModelGeneratedPMDB";
                        bool supplierIsFromMechanicalResults = upstreamContainerToReset == "MechanicalResults";
                        if (supplierIsFromFEMSetup
                            || supplierIsFromPrirezaRMxprt
                            || supplierIsifromRomModelPmdb
                            || supplierIsFromMechanicalResults)
                        {
                            // Example: supplier MechanicalResults with an empty path publishes
                            // NoUpstreamData and returns. If the path is recognised as AGDB or
                            // SCDOC, the edit continues with regeneration off.
                            if (launchEditorWithoutUpdatingGeometryData || (!Addin.IsGeometryFileAGDB(filePath) && !Addin.IsGeometryFileSCDOC(filePath)))
                            {
                                StandardMessageEvent message = new StandardMessageEvent(MessageType.Error, "UpstreamCellHasNotGeneratedData.",
                                    "DMAddin", Message.Format("Edit the upstream cell before proceeding."),
                                    Message.Format("NoUpstreamData"));
                                // Waits for the error event to be published; the early return that
                                // follows still disposes the status bar helper.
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
                        // No turns the refresh off. Cancel stops the edit.
                        if (performRefresh == DialogResult.Cancel)
                            return;
                        // Reached only after a Cancel answer has already returned. Yes leaves
                        // generateGeometryData true, and because onlyUpdateComponentParameters is
                        // set, the refresh then runs after editing.
                        if (performRefresh == DialogResult.No)
                            generateGeometryData = false;
                    }
                }

                // The pre-edit refresh sets this flag so that the post-edit refresh is skipped.
                bool geometryDataWasUpdated = false;

                // These flags are recomputed from the same key. After a stale-parameter case the
                // key is null and all four are false.
                bool supplierIsFromFEMSetup1 = upstreamContainerToReset == "FEMSetup";
                bool supplierIsFromPrirezaRMxprt1 = upstreamContainerToReset == "PrirezaCADObject";
                bool supplierIsifromRomModelPmdb1 = upstreamContainerToReset == "SimulationModelGeneratedPMDB";
                bool supplierIsFromMechanicalResults1 = upstreamContainerToReset == "MechanicalResults";
                // Trace: this runs only with an empty path, one of the four named suppliers first,
                // and a generated time above 0 found on it. Every other empty-path case with these
                // suppliers returned earlier with an error.
                if (launchEditorWithoutUpdatingGeometryData)
                {
                    if (supplierIsFromFEMSetup1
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

                // Refreshes only if not yet refreshed, not declined, and parameters are stale or the refresh prompt was confirmed.
                if (!geometryDataWasUpdated)
                    if (generateGeometryData)
                        if (geometryOutOfDate || (onlyUpdateComponentParameters && !launchEditorWithoutUpdatingGeometryData))
                            RefreshGeometryInvoker.InvokeAndWait(context.CommandContext, container, null);

                // set systemid parameter of geometry after editing it
                Melmedex.DesignModeler.Core.Addin.SetSystemID(context.CommandContext, container);
            }
        }

        /// <summary>
        /// Computes the item's state from the current selection and records the secondary editor in
        /// this class's eEditor.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Set the visibility to true, if the selection is a single container.
            context.Visible = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);

            if (context.Visible == true)
            {
                // IsGeometryFileDefined fills this container, and the source query below uses it.
                DataContainerReference connectedToContainer = null;
                bool bRunning = Addin.IsGeometryEditorRunning(context);
                bool bConnected = Addin.IsGeometryFileDefined(context, out connectedToContainer);

                SourceContainerDictionary suppliedFromTypes = GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, connectedToContainer);

                // Unlike EditGeometry, an ICEData supplier does not hide the item here. Only an
                // empty source set hides it, and only when the container is neither connected nor
                // running.
                if (!bConnected && !bRunning)
                {
                    if (suppliedFromTypes.Count == 0)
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
                    // Tested only while the item is still enabled, and it matches the
                    // sharing-slave return in Invoke.
                    IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();

                    if (componentSelection.IsSharingSlave())
                    {
                        context.Enabled = false;
                    }
                }
   
                if (context.Visible == true)
                {
                    Melmedex.DesignModeler.Core.DataModel.PreferredEditor editors =
                        Addin.GetDefaultModeler(context);

                    // The branches test editors.secondary, not primary, with SpaceClaim first. The
                    // labels always name the editor, and the secondary decides which one.
                    if (editors.secondary == enumModeler.SpaceClaim)
                    {
                        // Rule:  If the container is connected to DM, you can't edit using the SC button.
                        if (Addin.IsSelectedGeometryContainerConnectedToDM(context) ||
                        Addin.AllowAccessToSC(context) == false)
                        {
                            context.Enabled = false;
                        }
                        // eEditor is written even when the rule above disabled the item.
                        EditGeometry2.eEditor = enumModeler.SpaceClaim;
                        context.Text = Message.Format("Edit Geometry in SpaceClaim...");
                        context.Image = "cad_spaceclaim";
                    }
                    else if (editors.secondary == enumModeler.DesignModeler)
                    {
                        // Rule:  If the container is connected to SC, you can't edit using the DM button.
                        if (Addin.IsSelectedGeometryContainerConnectedToSC(context) ||
                        Addin.AllowAccessToDM(context) == false)
                        {
                            context.Enabled = false;
                        }
                        EditGeometry2.eEditor = enumModeler.DesignModeler;
                        context.Text = Message.Format("Edit Geometry in DesignModeler...");
                        context.Image = "designmodeler";
                    }
                    else if (editors.secondary == enumModeler.auto)
                    {
                        // A secondary of auto hides this item. eEditor is still set to auto.
                        EditGeometry2.eEditor = enumModeler.auto;
                        // Rule:  If default geo editor is required, and it was not found (unexpected)
                        // then hide the Edit menu item, so that user can not edit geometry.
                        context.Visible = false;
                    }

                    // Check operation is permitted
                    if (context.Enabled)
                    {
                        // Validates the secondary editor, matching the branch taken above. It also
                        // runs after the auto branch has hidden the item, if Enabled is still
                        // true.
                        context.Enabled = Melmedex.DesignModeler.Core.Addin.ValidEditor(context.QueryContext, connectedToContainer, editors.secondary);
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
