/*
 * Provides the default New Geometry... operation, which starts the preferred editor on a selected
 * geometry container that has no geometry file defined and no upstream supplier other than
 * ICEData. GuiItemCallBack decides visibility and enabled state, sets the label and icon from the
 * primary editor, and stores that editor in the static eEditor field. Invoke reads the field to
 * choose the status text and the project lock. It then runs the core EditGeometry command and sets
 * the system ID, without the upstream refresh logic used by the edit operations.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.DesignModeler.GUI
{

    /// <summary>
    /// New Geometry Action
    /// </summary>
    [Visibility(AttributeOptions.FileMenu | AttributeOptions.Toolbar)]
    [ValidationAttribute(Melmedex.ProjectSchematic.ValidationErrors.CannotOpenGeometry)]
    [ValidationAttribute(Melmedex.ProjectSchematic.ValidationErrors.EditNonCurrentlyEditableGeometry)]
    [ContextMenuEntry(Priority = 4.1f, IsDefault = true)]
    [GuiOperation("New Geometry...", ImageName = @"designmodeler", ShortcutKeys = Keys.Control | Keys.N, AllowNestedOperations = true)]
    public class NewGeometry : IGuiOperation, IGuiOperationContainer
    {
        #region Interface - IGuiOperation

        /// <summary>
        /// Only GuiItemCallBack writes this field, from editors.primary, and all instances of this
        /// class share it.
        /// </summary>
        private static Melmedex.DesignModeler.Core.DataModel.enumModeler eEditor;
        public void Invoke(GuiOperationContext context)
        {
            // Any editor other than DesignModeler, auto included, locks the project. The
            // modeler-mode flag only chooses the status message.
            string status = Message.Format("StartingDM");
            bool lockProject = false;

            if (NewGeometry.eEditor != Melmedex.DesignModeler.Core.DataModel.enumModeler.DesignModeler)
            {
                bool bDirectEditMode = Melmedex.DesignModeler.Core.Addin.IsModelerModeEnabled(context.CommandContext, Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context));
                status = (!bDirectEditMode) ? Message.Format("StartingSC") : Message.Format("StartingModeler");
                lockProject = true;
            }

            ProjectSchematicView projectSchematicView = context.View as ProjectSchematicView;
            if (projectSchematicView == null)
                return;

            IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();
            // A null selection or a sharing slave ends the operation before any status text is
            // shown.
            if (componentSelection == null || componentSelection.IsSharingSlave())
                return;

            // Update message shown
            using (var statusBarHelper = new StatusBarHelper(projectSchematicView, ToString(), status))
            {
                DataContainerReference container = Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context);
                if (container == null)
                    return;
                // Stores the context on the add-in before the core edit command runs.
                Melmedex.DesignModeler.Core.Addin.SetGuiOperationContext(context);

                // Passes the same arguments as the edit operations; only lockProject varies with
                // the editor.
                Melmedex.DesignModeler.Core.Commands.EditGeometry.InvokeAndWait(context.CommandContext, container, true, lockProject, "");

                Melmedex.DesignModeler.Core.Addin.SetSystemID(context.CommandContext, container);
            }

        }

        /// <summary>
        /// Hides the item for a running editor, a defined geometry file, or upstream sources other
        /// than ICEData, then labels the item from the primary editor.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Set the visibility to true, if the selection is a single container.
            context.Visible = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);

            if (context.Visible == true)
            {
                // Calls IsEditorRunning, not the IsGeometryEditorRunning used by the edit
                // operations. A running editor hides the item and skips the other checks.
                bool bEditorRunning = Addin.IsEditorRunning(context);
                if (bEditorRunning)
                {
                    context.Visible = false;
                }
                else
                {
                    DataContainerReference connectedToContainer = null;
                    bool bConnected = Addin.IsGeometryFileDefined(context, out connectedToContainer);

                    SourceContainerDictionary suppliedFromTypes = GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, connectedToContainer);

                    // Parsed as (sources not empty and no ICEData key) or connected. Example:
                    // unconnected with sources {ICEData} stays visible, while {FEMSetup} or any
                    // connected container is hidden.
                    if (suppliedFromTypes.Count > 0 && !suppliedFromTypes.ContainsKey("ICEData") || bConnected)
                    {
                        context.Visible = false;
                        return;
                    }

                    IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();
                    if (componentSelection.IsSharingSlave())
                    {
                        context.Enabled = false;
                    }

                    // Verify that the component is unshareable.
                    DataReference component = context.View.GetSingleUISelection<Melmedex.Core.DataModel.DataReference>();
                    // With no component in the selection, the shareability check is skipped, and
                    // the item keeps its current enabled state.
                    if (component != null)
                    {
                        // A component that is not unshareable stays visible but is disabled.
                        bool isComponentUnshareable = ProjectSchematic.Queries.IsComponentUnshareableQuery.InvokeAndWait(context.QueryContext, component);
                        if (!isComponentUnshareable)
                        {
                            context.Enabled = false;
                        }
                    }
                }
            }
   
            // Reached only if the item is still visible. Unlike the edit operations, there is no
            // access-right check and no ValidEditor gate here.
            if (context.Visible == true)
            {
                Melmedex.DesignModeler.Core.DataModel.PreferredEditor editors = Addin.GetDefaultModeler(context);

                if (editors.primary == enumModeler.DesignModeler)
                {
                    NewGeometry.eEditor = enumModeler.DesignModeler;

                    // With secondary auto the generic New Geometry... label is used; otherwise the
                    // label names the editor.
                    if (editors.secondary == enumModeler.auto)
                    {
                        context.Text = Message.Format("New Geometry...");
                    }
                    else
                    {
                        context.Text = Message.Format("New DesignModeler Geometry...");
                    }
                    context.Image = "designmodeler";
                }
                else if (editors.primary == enumModeler.SpaceClaim)
                {
                    NewGeometry.eEditor = enumModeler.SpaceClaim;

                    if (editors.secondary == enumModeler.auto)
                    {
                        context.Text = Message.Format("New Geometry...");
                    }
                    else
                    {
                        context.Text = Message.Format("New SpaceClaim Geometry...");
                    }
                    context.Image = "cad_spaceclaim";
                }
                else if (editors.primary == enumModeler.auto)
                {
                    // eEditor is recorded as auto before the item is hidden.
                    NewGeometry.eEditor = enumModeler.auto;
                    // Rule:  If default geo editor is required, and it was not found (unexpected)
                    // then hide the New menu item, so that user can not create new geometry.
                    context.Visible = false;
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
