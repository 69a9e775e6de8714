using System;
using Melmedex.DesignModeler.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Core;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Utilities;

namespace Melmedex.DesignModeler.GUI
{
    [ValidationAttribute(10018)]
    [GuiOperation("New Geometry...", ImageName = "designmodeler", ShortcutKeys = Keys.Control | Keys.N, AllowNestedOperations=true)]
    [Visibility(AttributeOptions.LocalComponentSelected | AttributeOptions.ProjectTreeView | AttributeOptions.ComponentSelectionDefined)]
    [ValidationAttribute(10700)]
    [ContextMenuEntry(Priority = 4.11f, IsDefault = false)]
    
    public class NewGeometry2 : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Written by GuiItemCallBack and read by Invoke, so Invoke follows the editor chosen when
        /// the menu was last refreshed; it is shared by every instance.
        /// </summary>
        static Melmedex.DesignModeler.Core.DataModel.enumModeler eEditor;
        #region IGuiOperation Members
        /// <summary>
        /// This is a method that performs the work of the command.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            String eStatus_text = Melmedex.Core.Locale.Message.Format("StartingDM");
            Boolean reset = false;

            // Any editor other than DM makes reset true and switches the status text to the SC or
            // modeler wording.
            if (NewGeometry2.eEditor != Melmedex.DesignModeler.Core.DataModel.enumModeler.DM)
            {
                Boolean isSCModeler = Core.Addin.IsModelerModeEnabled(context.CommandContext, Core.Addin.GetGeometryDataContainer(context));

                eStatus_text = (!isSCModeler)
                    ? Melmedex.Core.Locale.Message.Format("StartingSC")
                    : Melmedex.Core.Locale.Message.Format("StartingModeler");
 
                reset = true;
            }


            var view = context.View as Melmedex.ProjectSchematic.View.ProjectSchematicView;
            if (view == null) {return;}

            // Since the ISS event just driver based on the selected upstream component systems, the same event is raised
            // when the slave CS with shared geometry is selected. Therefore, just return to avoid the creation of the 
            // DM editor container.
            var selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
            // A null selection is checked here because the visibility callback calls
            // IsSharingSlave without a null check.
            if (selection == null || selection.IsSharingSlave()) { return; }

            // This section of code is implemented specifically to address a Beta issue with the X2B application.
            // If the system is partition the systemID for creation does not get set properally and needs to re-set it to get the system coupling to work 
            DataContainerReference geomContainer;
            // The status helper is disposed on every path out of this block, including the early
            // return when no geometry container is found.
            using (var statusHelper = new StatusBarHelper(view, this.ToString(), eStatus_text))
            {
                // Get the Geometry Container that is the basis for the DM editor container.
                geomContainer = Core.Addin.GetGeometryDataContainer(context);
                if (geomContainer == null) { return; }

                // The context is stored before EditGeometry runs so that code called during the
                // edit can reach it.
                Core.Addin.SetGuiOperationContext(context);

                // SetSystemID runs only after EditGeometry has returned, so it acts on the
                // container as the edit left it.
                Core.Commands.EditGeometry.InvokeAndWait(context.CommandContext, geomContainer, true,reset,"");

                Core.Addin.SetSystemID(context.CommandContext, geomContainer); 
            }
        }

        #endregion

        #region IGuiOperationContainer Members

        /// <summary>
        /// This method is called to specify the menu tree for this command
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Visibility starts from whether a geometry container is selected; each later test can
            // only hide or disable the entry.
            context.Visible = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);
            if (context.Visible)
            {
                bool isGeometryEditorRunning = Addin.IsEditorRunning(context);


                if (isGeometryEditorRunning)
                    context.Visible = false;
                else
                {
                    DataContainerReference geomDataReference = null;
                    bool fileDefined = Addin.IsGeometryFileDefined(context, out geomDataReference);
                    // The sources query runs even when fileDefined is true, using the reference
                    // IsGeometryFileDefined put out.
                    SourceContainerDictionary downstreamSys = GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, geomDataReference);

                    // && binds tighter than ||, so this hides the entry when a file is already
                    // defined, or when the container has sources and none is keyed "ICEData".
                    if ((downstreamSys.Count > 0) && (!downstreamSys.ContainsKey("ICEData")) || fileDefined)
                    {
                        context.Visible = false;
                        return;
                    }

                    var selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
                    if (selection.IsSharingSlave())
                    {
                        // Shared slaves still see the entry but cannot use it.
                        context.Enabled = false;
                    }

                    DataReference targetComponent = context.View.GetSingleUISelection<DataReference>();
                    if (targetComponent != null)
                    {
                        // A component that the query reports as not unshareable gets a disabled
                        // entry.
                        bool result = IsComponentUnshareableQuery.InvokeAndWait(context.QueryContext, targetComponent);
                        if (!result)
                            context.Enabled = false;
                    }
                }
             }

            // Runs after the checks above, so a hidden entry leaves eEditor at its previous value.
            if (context.Visible == true)
            {

                PreferredEditor whichEditor = Addin.GetDefaultModeler(context);
                // Only the secondary member of the preferred editor is read. For SC and DM the
                // label and icon match that tool; None hides the entry.
                if (whichEditor.secondary == Melmedex.DesignModeler.Core.DataModel.enumModeler.SC)
                {

                    eEditor = Melmedex.DesignModeler.Core.DataModel.enumModeler.SC;
                    context.Text = Melmedex.Core.Locale.Message.Format("New SpaceClaim Geometry...");
                    context.Image = "cad_spaceclaim";

                }
                else if (whichEditor.secondary == Melmedex.DesignModeler.Core.DataModel.enumModeler.DM)
                {
                    eEditor = Melmedex.DesignModeler.Core.DataModel.enumModeler.DM;
                    context.Text = Melmedex.Core.Locale.Message.Format("New DesignModeler Geometry...");
                    context.Image = "designmodeler";

                }
                else if (whichEditor.secondary == Melmedex.DesignModeler.Core.DataModel.enumModeler.None)
                {
                    eEditor = Melmedex.DesignModeler.Core.DataModel.enumModeler.None;
                    context.Visible = false;

                }
            }


        }

 
        #endregion
    }
}
