using System;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.DesignModeler.Utilities.CAD;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignModeler.Core;
using Melmedex.Core.FileManagement;

namespace Melmedex.DesignModeler.GUI
{
    // OldSupport: Menu bar structure changes
    [ContextMenuEntry(MenuLocationString = "Import Geometry", Priority = 0.10f)]
    [Visibility(AttributeOptions.LocalComponentSelected | AttributeOptions.ProjectTreeView | AttributeOptions.ComponentSelectionDefined)]
    [GuiOperation("Browse...", ImageName = "import")]
    
    public class SetGeometryFile : IGuiOperation, IGuiOperationContainer
    {


        #region IGuiOperation Members

        /// <summary>
        /// Set on each visibility refresh and shared by every instance; they hold the last computed
        /// state, not one per view.
        /// </summary>
        public static bool visible;
        public static bool enabled;
        public void Invoke(GuiOperationContext context)
        {

            ProjectSchematicView view = context.View as ProjectSchematicView;
            if (view == null) { return; }

            // Since the ISS event just driver based on the selected upstream component systems, the same event is raised
            // when the slave CS with shared geometry is selected. Therefore, just return to avoid the creation of the 
            // DM editor container.
            var selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
            if (selection == null || selection.IsSharingSlave()) { return; }
           
        
            int defaultFilterIndex = 0;
            string lastFolder = "";
            string file = "";
            string cadsource = "";
            string filter = "";
            lastFolder = Addin.getLastOpenFolder();
            IProtectedContext m_context = context.CommandContext;
            Addin.getImportFilters(m_context, out filter, out defaultFilterIndex);
            // The last open folder and the same filters as the recent-files list seed the dialog;
            // file receives the chosen path.
            DialogResult result = FileDialog.ShowOpenDialog(null, lastFolder, filter, defaultFilterIndex, ref file);

            if (result == DialogResult.Ok)
            {
                // if file is Melmedex geo file (.anf) then set sourcecadtype to Melmedex
                string FileSuffix = null;
                string sourceType = null;
                try
                {
                    FileSuffix = Addin.GetFileSuffix(file);
                    sourceType = CadUtilities.GetCADSourceType(file);
                    if (sourceType == "MELMEDEX")
                    {

                        // cadsource is set only for a MELMEDEX source whose suffix is ANF in any
                        // letter case; other files leave it empty.
                        if (FileSuffix.ToUpper() == "ANF")
                        {
                            cadsource = "MELMEDEX";
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // This could conceivably happen if some parallel scenario exists so we handle it gracefully
                    // such that the user is notified and the operation is cleaned up.
                    StandardMessageEvent errorMessageEvent = new StandardMessageEvent(
                        MessageType.Error, "Invalid Source Error",
                        "DMAddin",
                        Melmedex.Core.Locale.Message.Format("UnsupportedGeomType"),
                        Melmedex.Core.Locale.Message.Format("SelSupportedGeomType"));
                    EventManager.FrameworkInstance.PublishAndWait(errorMessageEvent);
                    return;
                }

                // A null source type ends quietly, with no message, and the file is not added to
                // the recent list.
                if (sourceType == null)
                {
                    return;
                }


                DataContainerReference geomContainer = Melmedex.DesignModeler.Core.Addin.GetGeometryDataContainer(context);

                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> GeomSetOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
                // A null repository argument marks the file as local, from the path alone.
                Melmedex.DesignModeler.Core.Commands.SetCADFileInvoker.InvokeAndWait(context.CommandContext, geomContainer, file, null, cadsource, GeomSetOutput);


                //if file is not of geometry type, then no need to add that file in file history list
                Melmedex.Core.FileManagement.RecentlyUsedFilesManager.AddFile(file.ToString(), "GeometryFileType");

            }
        }



        public void GuiItemCallBack(GuiInformationContext context)
        {

            // Mirrors ReplaceGeometry, except the entry shows only while no file is defined.
            context.Visible = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);
            if (context.Visible)
            {
                bool isGeometryEditorRunning = Addin.IsGeometryEditorRunning(context);


                if (isGeometryEditorRunning)
                    context.Visible = false;
                else
                {
                    DataContainerReference geomDataReference = null;
                    bool fileDefined = Addin.IsGeometryFileDefined(context, out geomDataReference);
                    SourceContainerDictionary downstreamSys = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, geomDataReference);

                    // && binds before ||. Hidden when sources exist without "ICEData", or when a
                    // file is already defined.
                    if ((downstreamSys.Count > 0) && (!downstreamSys.ContainsKey("ICEData")) || fileDefined)
                    {
                        context.Visible = false;
                    }
                    else if (Melmedex.DesignModeler.Core.Addin.IsTransferredToDownstreamGeometry(context.QueryContext, geomDataReference))
                    {
                        context.Visible = false;
                    }
                    else
                    {
                        var selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
                        if (selection.IsSharingSlave())
                        {
                            context.Enabled = false;
                        }
                    }
                }
            }


            // Copied out for other code; Enabled is written even when the entry is hidden.
            visible = context.Visible;
            enabled = context.Enabled;
        }

        #endregion
    }
}
