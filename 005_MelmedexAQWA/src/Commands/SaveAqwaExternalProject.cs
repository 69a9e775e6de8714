/*
 * Saves an AQWA model whose editor session is live, syncing the project data model with that
 * session. Execute finds the model entity, its system and the AqwaSetup container. It uses the
 * model's ModelHash to find the connection manager in CoreAddin._addinConMgrDic. Nothing happens
 * unless that manager's client is running and connected. When it is, the model and mesh files are
 * re-registered on design point 0 and the model properties are updated. The editor is then sent
 * the analysis folders, model root, names and save path, after which the model state and
 * downstream stable hashes are saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ParameterManager.Queries;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Save AQWA project in the open editor
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "SaveAqwaExternalProject")]
    [Command("SaveAqwaExternalProject", Namespace = "AQWA", Exposure = ExposureLevel.Advanced)]
    public partial class SaveAqwaExternalProject : ICommand
    {
        /// <summary>
        /// The container the command acts on; Execute reads its AqwaModel entity, and on design
        /// point 0 the registered model and mesh files are associated with it.
        /// </summary>
        [Parameter]
        public DataContainerReference container;

        public void Execute(IFullContext context)
        {
           
            var protectedContext = context as IProtectedContext;
            DataSourceHelper dsh = new DataSourceHelper(context);

            // Obtain the associated system reference and its AqwaSetup container
            DataReference model = dsh.GetEntity(container, "AqwaModel");
            DataReference systemRef = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference(protectedContext, container);
            DataContainerReference containerRef = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", protectedContext, systemRef);

            string oldModelHash = StaticHelpers.DataModelHelper.GetProperty<string>(context, model, "ModelHash");
            CoreAddin.AddinConnectionManager oldMgr = null;
            // A missing hash entry leaves oldMgr null, which later makes the client null so the
            // whole save is skipped.
            CoreAddin._addinConMgrDic.TryGetValue(oldModelHash, out oldMgr);
            string modelPath = CoreAddin.GetAQWAFilePath(context, model.Container, null);
            // A manager flagged as about to die consumes this save: the flag is reset and the
            // method returns before any property or file is touched, so the next call proceeds
            // normally.
            if (oldMgr != null && oldMgr.IsAboutToDie)
            {
                oldMgr.IsAboutToDie = false;

                return;
            }

            // The client can only be non-null when oldMgr is non-null, so the later oldMgr calls
            // inside the block run on a real manager.
            var client = (oldMgr != null)
                ? oldMgr._AQWAConnection
                : null;
            if (client != null && client.IsClientRunningAndConnected())
            {

                string meshDataPath = CoreAddin.GetAQWAMeshFilePath(context, model.Container, null);


                string modelRoot = System.IO.Path.GetDirectoryName(modelPath);
                DataReference activeDP = GetActiveDesignPointQuery.InvokeAndWait(context);
                String dpName = StaticHelpers.DataModelHelper.GetProperty<String>(context, activeDP, "Name");
                // Convert.ToInt32 throws if the design point name is not numeric; a name of "0"
                // selects the file re-registration branch.
                int dpNumber = System.Convert.ToInt32(dpName);
                // Only design point 0 re-registers files; other design points keep their existing
                // FileReference and FileReferenceMesh records.
                if (dpNumber == 0)
                {
                    // Unregister File
                    DataReference fileRef = null;
                    fileRef = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, model, "FileReference");
                    if (fileRef != null)
                    {
                        // Passing removeFromProject false deletes the old file record's
                        // registration without removing it from the project.
                        UnregisterFileCommand.InvokeAndWait((IProtectedContext)context, fileRef, forceDelete: true, removeFromProject: false);
                    }                   
                    
                    fileRef = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, model, "FileReferenceMesh");

                    if (fileRef != null)
                    {
                        UnregisterFileCommand.InvokeAndWait((IProtectedContext)context, fileRef, forceDelete: true, removeFromProject: false);
                    }

                    //Register New File and associate with container
                    DataReference IsTemporaryFile1 = null;
                    // The new model and mesh records are associated with this.container and then
                    // written back to the two reference properties, so a later save unregisters
                    // exactly these records.
                    DataReference FileRecord1 = RegisterFileCommand.InvokeAndWait((IProtectedContext)context, modelPath, null, IsTemporaryFile1);
                    AssociateFileWithContainerCommand.InvokeAndWait((IProtectedContext)context, FileRecord1, container:this.container);
                    DataReference IsTemporaryFile2 = null;
                    DataReference FileRecord2 = RegisterFileCommand.InvokeAndWait((IProtectedContext)context, meshDataPath, null, IsTemporaryFile2);
                    AssociateFileWithContainerCommand.InvokeAndWait((IProtectedContext)context, FileRecord2, container: this.container);
                    StaticHelpers.DataModelHelper.SetProperty(context, model, "FileReference", FileRecord1);
                    StaticHelpers.DataModelHelper.SetProperty(context, model, "FileReferenceMesh", FileRecord2);
                }

                // ImportFile is set to false so the saved file is not treated as pending import.
                StaticHelpers.DataModelHelper.SetProperty(context, model, "AQDBDatabaseFilesWritten", true);
                //Set new directory
                StaticHelpers.DataModelHelper.SetProperty(context, model, "Directory", modelRoot);
                //Set file to not be imported yet
                StaticHelpers.DataModelHelper.SetProperty(context, model, "ImportFile", false);

                //Downstream changes
                List<DataContainerReference> drefs = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetDownstreamReferencingAQWAContainers(protectedContext, model.Container, containerRef);
                // Each downstream AQWA container's analysis directory is pushed to the editor,
                // keyed by its AqwaSetup StableHash, before the model itself is saved.
                foreach (DataContainerReference refc in drefs)
                {
                    var SetupRef = dsh.GetEntity(refc, "AqwaSetup");
                    string hash = StaticHelpers.DataModelHelper.GetProperty<string>(context, SetupRef, "StableHash");
                    string tmpSystemID = CoreAddin.GetSystemIDForContainer(context, refc);
                    string analysisDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(tmpSystemID, "AQW");
                    oldMgr._melvirenHelper.WB2SetAnalysisDir(hash, analysisDirPath);
                }

                string projname = StaticHelpers.DataModelHelper.GetProperty<string>(context, model, "ProjectName");
                ProcessAQWAModelSavedList.InvokeAndWait(context, model.Container);
                //send command to set project name
                oldMgr._melvirenHelper.WB2PutModelRoot(modelRoot);
                oldMgr._melvirenHelper.WB2SetName(projname);
                oldMgr._melvirenHelper.WB2SetModelName(System.IO.Path.GetFileNameWithoutExtension(modelPath));
                oldMgr._melvirenHelper.WB2SaveToLoc(modelPath);

                DataContainerReference containerRef2 = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", protectedContext, systemRef);
                DataContainerReference containerRef3 = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", protectedContext, systemRef);

                // The model state is saved only after the editor has been told to save, so it
                // reflects the new location.
                StateHelper.SaveModelState(context, model.Container);

                // Downstream stable hashes are stored last, after every property and editor change
                // above has been made.
                CoreAddin.SaveStableHashForAllDownStreamContainers(context, model.Container);

            }
        }
    }
}
