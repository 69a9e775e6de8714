/*
 * Saves a meshing simulation model's database through its meshing connection and returns the
 * project file reference as the command's output. ExecuteCommand looks up the model's
 * MechanicalModel and SimulationConnection entities. It compares the mesh-properties
 * "saveMeshFileInSeparateFile" flag with whether a mesh file is registered, and forces a save when
 * they disagree. SaveHelper writes the database with SaveDSDB, registers or reuses the main file,
 * associates it with the container, and adds or removes the separate ".acmo" mesh file to match
 * the flag. When the editor is not running, a save happens only for that mismatch, by starting the
 * editor, saving, then closing it.
 */
using System;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Scripting;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Meshing.Core.DataModel;
using System.IO;
using Melmedex.Core;

namespace Melmedex.Meshing.Core.Commands
{
    [Command("Save", Namespace = "Meshing",
        Exposure = ExposureLevel.Advanced)]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "Save")]
    public partial class Save : CommandHelper
    {
        /// <summary>
        /// Container reference; ValidateArguments rejects any container whose type is not the
        /// SimulationModel type.
        /// </summary>
        [Parameter]
        public DataContainerReference Model;

        /// <summary>
        /// When true, SaveHelper saves even if the open database reports no changes. ExecuteCommand
        /// also sets it when the mesh-file registration is out of step with the mesh properties.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool Force;

        /// <summary>
        /// Target database name. If it is empty, SaveHelper derives one from the model, and it is
        /// also the base of the mesh file name.
        /// </summary>
        [Parameter]
        public string FilePath = "";

        /// <summary>
        /// Receives the main file reference, or null when nothing was saved. It is created here if
        /// the caller did not supply one.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataReference> CreatedFile;


        public override void ExecuteCommand(IFullContext context)
        {
            string simFileName = FilePath;
            DataContainerReference model = Model;
            DataReference createdFileRef = null;
            bool shouldUpdateProject = false;

            DataSourceHelper dsHelper = new DataSourceHelper(context);
            // Without a MechanicalModel entity the command returns early and CreatedFile is left
            // unset.
            DataReference mechModelRef = dsHelper.GetEntity(model, "MechanicalModel");

            if (mechModelRef == null)
            {
                return;
            }

            DataReference connectionRef = dsHelper.GetEntity(model, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            if (mechModelRef == null)
            {
                return;
            }

            DataReference origFileRef = DataModelHelper.GetProperty<DataReference>(context, mechModelRef, "File");
            DataReference origMeshFileRef = DataModelHelper.GetProperty<DataReference>(context, mechModelRef, "MeshFile");

            // Only the first MeshProperties entity in the container is consulted.
            DataReference meshPropsRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, mechModelRef.Container, "MeshProperties"));
            if (meshPropsRef != null)
            {
                bool saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(context, meshPropsRef, "saveMeshFileInSeparateFile");
                // A mismatch means a separate mesh file is wanted but none is registered, or one
                // is registered but not wanted. For example, a true flag with MeshFile null sets
                // Force, so the save runs and SaveHelper registers the mesh file.
                if (saveMeshFileInSeparateFile && origMeshFileRef == null || (!saveMeshFileInSeparateFile && origMeshFileRef != null))
                {
                    Force = true;
                    shouldUpdateProject = true;
                }
            }

            if (connectionObject.IsRunning())
            {
                createdFileRef = SaveHelper(context, ref simFileName, mechModelRef, connectionObject, origFileRef, origMeshFileRef, Force);
            }
            else if (shouldUpdateProject)
            {
                // The editor is launched and waited on only to reconcile the mesh-file
                // registration, and is closed again afterward. With no mismatch and no running
                // editor nothing is saved, and CreatedFile is set to null.
                StartMeshingEditor.InvokeAndWait(context, mechModelRef.Container, true, true);
                createdFileRef = SaveHelper(context, ref simFileName, mechModelRef, connectionObject, origFileRef, origMeshFileRef, Force);
                ExternalProcessHandlers.CloseSimulationEditor(context, model, connectionObject);
            }

            if (CreatedFile == null)
            {
                CreatedFile = new Output<DataReference>();
            }
            CreatedFile.Set(createdFileRef);
        }

        public override void ValidateArguments(IFullContext context)
        {
            // Validate the container type
            string type = context.Project.GetContainerType(Model);
            // This must match the container type named in the DataContainerMethodForJournaling
            // attribute, or the command throws.
            if (type != "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Returns the file reference associated with the container: a newly registered one when no
        /// stored location exists, otherwise the existing simFileRef, or null if there is neither.
        /// SimFileName is passed by ref so a derived default name flows back to the caller.
        /// </summary>
        public static DataReference SaveHelper(
            IFullContext context,
            ref string SimFileName,
            DataReference modelRef,
            SimulationConnection connectionObject,
            DataReference simFileRef,
            DataReference simMeshFileRef,
            bool force)
        {
            DataReference createdFileRef = null;
            // Stays true unless the database is open under this name, unmodified, and not forced.
            // It gates the mesh-file registration changes at the end.
            bool modified = true;

            if (string.IsNullOrEmpty(SimFileName))
            {
                SimFileName = Addin.GetSimFileName(context, modelRef, null);
            }

            string simFileFolder = ""; 
            // For example, a database name "X" gives the mesh file name "X.acmo".
            string simMeshFileName = SimFileName + ".acmo";

            if (simFileRef != null)
            {
                // An empty Location selects the first branch below, which saves and registers a
                // brand-new main file.
                simFileFolder = DataModelHelper.GetProperty<string>(context, simFileRef, "Location");
            }

            DataReference fileRef = Addin.GetSimFileRef(context);
            DataReference meshFileRef = Addin.GetSimMeshFileRef(context);

            //Don't let the FilePath parameter be empty
            if (string.IsNullOrEmpty(SimFileName))
            {
                throw new CommandArgumentException(Message.Format("FileName argument is not valid."));
            }

            if (string.IsNullOrEmpty(simFileFolder))
            {
                // Project directories are set before every SaveDSDB call so the database is
                // written into the project's folders.
                DirectoryHelper.SetAllProjectDirectories(context, modelRef, connectionObject);
                connectionObject.MeshingApplicationApi.SaveDSDB(SimFileName, modelRef.Container);
                // Only this branch registers a new file and stores it in the model's File
                // property.
                createdFileRef = RegisterFileCommand.InvokeAndWait(context, SimFileName, null, fileRef);
                DataModelHelper.SetProperty(context, modelRef, "File", createdFileRef);
            }
            else if (connectionObject.MeshingApplicationApi.IsDSDBOpen(SimFileName))
            {
                if (connectionObject.MeshingApplicationApi.IsMechanicalDatabaseModified() || force)
                {
                    // A backup of the existing database files is taken before they are
                    // overwritten.
                    BackupCopyHelper backupCopyHelper = new BackupCopyHelper(context, modelRef.Container, null);
                    backupCopyHelper.BackupMechanicalDatabaseFiles();

                    DirectoryHelper.SetAllProjectDirectories(context, modelRef, connectionObject);
                    connectionObject.MeshingApplicationApi.SaveDSDB(SimFileName, modelRef.Container);
                }
                else
                {
                    modified = false;
                }
            }
            else
            {
                // The database is not open under this name, so it is saved unconditionally and
                // modified stays true.
                DirectoryHelper.SetAllProjectDirectories(context, modelRef, connectionObject);
                connectionObject.MeshingApplicationApi.SaveDSDB(SimFileName, modelRef.Container);
            }

            //Associate file with modelRef
            if (createdFileRef == null && simFileRef != null)
            {
                // The existing file reference is reused so that it is still returned and
                // re-associated.
                createdFileRef = simFileRef;
            }
            if (createdFileRef != null)
            {
                AssociateFileWithContainerCommand.InvokeAndWait(context, createdFileRef, modelRef.Container);
            }

            DataReference meshPropsRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, modelRef.Container, "MeshProperties"));
            if (meshPropsRef != null)
            {
                bool saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(context, meshPropsRef, "saveMeshFileInSeparateFile");
                // The mesh file is registered only when a save actually happened, so an unforced,
                // unmodified open database gets no new registration.
                if (simMeshFileRef == null && saveMeshFileInSeparateFile != false && modified != false)
                {
                    DataReference createdMeshFileRef = RegisterFileCommand.InvokeAndWait(context, simMeshFileName, null, meshFileRef);
                    DataModelHelper.SetProperty(context, modelRef, "MeshFile", createdMeshFileRef);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, createdMeshFileRef, modelRef.Container);
                }
                else if (simMeshFileRef != null && !saveMeshFileInSeparateFile)
                {
                    if (modified)
                    {
                        // Removal likewise happens only after a save; MeshFile is cleared so the
                        // mismatch check in ExecuteCommand sees the new state.
                        UnregisterFileCommand.InvokeAndWait(context, simMeshFileRef, true, true);
                        DataModelHelper.SetProperty<DataReference>(context, modelRef, "MeshFile", null);
                    }
                }
            }
            return createdFileRef;
        }

    }
}
