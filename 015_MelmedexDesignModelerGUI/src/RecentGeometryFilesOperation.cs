using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignModeler.Utilities.CAD;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Units;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.DesignModeler;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.UI.Standard;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.FileManagement;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.Commands;
using System.IO;
using Melmedex.UI.Toolkit;

namespace Melmedex.DesignModeler.GUI
{
    /// <summary>
    /// Base class for the Import and Replace recent-file menus: it opens the chosen file and holds
    /// the shared visibility rules.
    /// </summary>
    public class RecentGeometryFilesOperation : RecentlyUsedFilesOperation
    {
     
        public override void Invoke(GuiOperationContext context)
        {
            var view = context.View as ProjectSchematicView; 
            if (view == null) {return;}
       
            // Since the ISS event just driver based on the selected upstream component systems, the same event is raised
            // when the slave CS with shared geometry is selected. Therefore, just return to avoid the creation of the 
            // DM editor container.
            var selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
            // A null selection leaves quietly, like a shared slave, so nothing is set on the
            // geometry container.
            if (selection == null || selection.IsSharingSlave()) { return; }

                DataReference repoFile = this.GetRepositoryFile();
                string fileName = string.Empty;
                string cadSource = string.Empty;
                // A local file is passed by path and repository file by reference. Exactly one of
                // fileName and repoFile is set when SetCADFile is called.
                if (repoFile == null)
                {
                    // The file is a local file that has been added to the project.  Set the CAD file using
                    // the local file os an argument to the command.
                    fileName = this.GetPath();
                }
                else 
                {
                    //the file comes from the repository
                    //got the geometry file path from LocalLocation
                    //Using file_path instead of fileName resulted into 'ArgumentException'.
                    string file_path = DataModelHelper.GetProperty<String>(context.CommandContext, repoFile, "LocalLocation");
                    string FileSuffix = "";
                    string sourceType = "";
                    try
                    {
                        FileSuffix = Addin.GetFileSuffix(file_path);
                        sourceType = CadUtilities.GetCADSourceType(file_path);
                        // Here any "MELMEDEX" source marks cadSource, with no ANF suffix check as
                        // in the Browse operations.
                        if (sourceType == "MELMEDEX")
                        {
                            cadSource = "MELMEDEX";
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
                        // On failure the repository file is registered and then unregistered with
                        // delete-if-unused, removing any local copy left behind.
                        DataReference tempFile = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context.CommandContext, null, repoFile, GetFileTypeQuery.InvokeAndWait(context.CommandContext, "GeometryFileType"));
                        Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context.CommandContext, tempFile, DeleteIfNotUsed.DeleteIfNotUsedAndNotReferenced, false);
                        return;
                    }

                    // A null source type returns quietly; the user gets no message.
                    if (sourceType == null)
                    {
                        return;
                    }
                }

                Melmedex.Core.Commands.Output<DataReference> CADFileRepo = new Melmedex.Core.Commands.Output<DataReference>();
                // cadSource is still empty unless the source type was recognized as "MELMEDEX".
                Melmedex.DesignModeler.Core.Commands.SetCADFileInvoker.InvokeAndWait(context.CommandContext, Core.Addin.GetGeometryDataContainer(context), fileName, repoFile, cadSource,  CADFileRepo);

                //if file is not of geometry type, then no need to add that file in file history list
                Melmedex.Core.FileManagement.RecentlyUsedFilesManager.AddFile(fileName, repoFile, "GeometryFileType");
        }

        /// <summary>
        /// Returns a string containg the name of the image to be displayed in the recently used files GUI paradigm.
        /// This is overrideable to allow operation to display the correct icon (image) corresponding to the file type.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public override string GetImageName(string filePath, string fileType)
        {
            // Passes true for every file, so the icon comes from the file name alone; fileType is
            // ignored.
            return Core.Addin.GetIconFromFileName(filePath, true);
        }

        protected override string GetDisplayText(string filePath, string fileType, int fileIndex)
        {
            // Shows only the file name, so two files with the same name in different folders look
            // the same in the list.
            return Path.GetFileName(filePath);
        }

        /// <summary>
        /// This is method returns a string that is used to populate the list of valid file filters. This is used
        /// for the Browse dialog for choosing file from the file system in the Project Schematic world. It is also used
        /// for narrowing the set of recently used files.  This method is overrideable so that applications can the
        /// proper set of file filters for the file type they are targeting.
        /// </summary>
        /// <param name="defaultIndex">Contains the default index of the file type into the list of file types returned.
        /// This is primarily used by the Browse function since there is a more display oriented set of file types that
        /// include multiple file names.  This index allows the default file type to be slectable.  Otherwise, the first
        /// file type is always assumed to be chosen and this wouldn't yield desired results.</param>
        /// <returns></returns>
        public override string GetFileFilter( GuiOperationContext context, out int defaultIndex)
        {
            
            String filterstring = "";
            // Addin supplies both the filter string and defaultIndex, so the Browse operations use
            // the same filters.
            Addin.getImportFilters(context.CommandContext, out filterstring, out defaultIndex);
            return filterstring;
        }
        /// <summary>
        /// Shared visibility rules. shouldFileBeDefined is false for Import, which needs no file
        /// yet, and true for Replace, which needs one.
        /// </summary>
        internal static void DetermineVisibility(GuiInformationContext context, bool shouldFileBeDefined)
        {
            
            bool geometryContainerSelected = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);

            if (geometryContainerSelected)
            {
                bool isGeometryEditorRunning = Addin.IsGeometryEditorRunning(context);


                // A running geometry editor hides both menus.
                if (isGeometryEditorRunning)
                    geometryContainerSelected = false;
                else
                {
                    DataContainerReference geomDataReference = null;
                    bool fileDefined = Addin.IsGeometryFileDefined(context, out geomDataReference);
                    SourceContainerDictionary downstreamSys = GetSourcesForContainerQuery.InvokeAndWait(context.QueryContext, geomDataReference);
                   
                    // && binds before ||. The entry is hidden when sources exist and none is
                    // "ICEData", or when the file state is not the one this menu needs.
                    if ((downstreamSys.Count > 0) && (!downstreamSys.ContainsKey("ICEData")) || fileDefined!=shouldFileBeDefined)
                    {
                        geometryContainerSelected = false;
                    }
                    else if (Core.Addin.IsTransferredToDownstreamGeometry(context.QueryContext, geomDataReference))
                    {
                        geometryContainerSelected = false;
                    }
                    else
                    {
                        var selection = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>();
                        // Shared slaves see a disabled entry; the Import menu then hides it as
                        // well.
                        if (selection.IsSharingSlave())
                        {
                            context.Enabled = false;
                        }
                    }
                }
            }

            // Visible is set once at the end, but Enabled may have been cleared in the branch
            // above.
            context.Visible = geometryContainerSelected;
        }
    }
}
