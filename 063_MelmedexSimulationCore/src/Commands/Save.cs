/*
 * Saves a simulation model's database file and keeps the project's file registrations and the
 * model's File and MeshFile properties in step with it. ExecuteCommand finds the model and
 * connection entities in the container and reads the mesh setting, then calls SaveHelper. It calls
 * it straight away when the editor process is running, or starts the editor first when the mesh
 * registration has to change. SaveHelper chooses a file name and saves through the application
 * API. It then registers the file or reuses the existing one, associates it with the container,
 * and registers or unregisters the companion mesh file. The resulting file reference is passed
 * back through CreatedFile.
 */
using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

using CommandAttribute = Melmedex.Core.Commands.CommandAttribute;
using Melmedex.Core.Locale;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Simulation.Core;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("Save", Exposure = ExposureLevel.Command, Namespace = "Mechanical")]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationModel", "Save")]
    public class Save : CommandHelper
    {
        /// <summary>
        /// ValidateArguments rejects any container whose type is not the SimulationModel container
        /// type.
        /// </summary>
        [Parameter]
        public DataContainerReference Model;

        /// <summary>
        /// When left empty, SaveHelper generates a name with Addin.GetSimFileName.
        /// </summary>
        [Parameter]
        public string FilePath = "";

        /// <summary>
        /// ExecuteCommand can overwrite this with true when the MeshFile registration disagrees
        /// with the mesh setting.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool Force;

        /// <summary>
        /// If the caller supplies none, ExecuteCommand creates one before setting the result.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataReference> CreatedFile;

        public override void ExecuteCommand(IFullContext context)
        {            
            // SaveHelper takes the name by ref and may replace it with a generated one, so a local
            // copy is passed and the FilePath parameter stays unchanged.
            string filePath = FilePath;

			DataContainerReference modelContainerRef = Model;
            DataSourceHelper sourceHelper = new DataSourceHelper( context );
            DataReference modelRef = sourceHelper.GetEntity( modelContainerRef, "MechanicalModel" );
			// Without a MechanicalModel entity nothing is saved, and CreatedFile is left
			// untouched.
			if ( modelRef == null )
			{
				return;
			}
            DataReference connectionObjectRef = sourceHelper.GetEntity( modelContainerRef, "SimulationConnection" );
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject( context, connectionObjectRef );
            DataReference simFileContainerPropertyRef = DataModelHelper.GetProperty<DataReference>( context, modelRef, "File" );
            DataReference simMeshFileContainerPropertyRef = DataModelHelper.GetProperty<DataReference>( context, modelRef, "MeshFile" );

            bool saveSimFileInSeparateFile = false;
            // The mesh setting is read only when the container holds a SimulationMeshProperties
            // entity.
            DataReference simMeshPropertiesRef = ListOperations.TryFirst( ProjectSchematicHelper.GetDataReferencesByType( context, modelRef.Container, "SimulationMeshProperties" ) );
            if ( simMeshPropertiesRef != null )
            {
                saveSimFileInSeparateFile = DataModelHelper.GetProperty<bool>( context, simMeshPropertiesRef, "saveMeshFileInSeparateFile" );
                // A mismatch arises when the setting is on but no MeshFile is registered, or the
                // setting is off but a MeshFile still is. Either case forces a save and sets the
                // flag to true, so the editor-start branch below runs even when the setting is
                // off, and SaveHelper can then register or unregister the mesh file.
                if ( ( saveSimFileInSeparateFile && simMeshFileContainerPropertyRef == null ) || (!saveSimFileInSeparateFile && simMeshFileContainerPropertyRef != null ) )
                {
                    Force = true;
                    saveSimFileInSeparateFile = true;
                }
            }

            DataReference createdFile = null;
			// If the editor is not running and no mesh mismatch or separate-file setting applies,
			// nothing is saved and CreatedFile is set to null.
			if ( connectionObject.IsRunning() )
			{
				createdFile = SaveHelper(context, ref filePath, modelRef, connectionObject, simFileContainerPropertyRef, simMeshFileContainerPropertyRef, Force);
			}
			else if ( saveSimFileInSeparateFile )
			{
				// The editor is started and awaited before saving; the finally block closes it
				// again even if SaveHelper throws.
				StartSimulationEditorInvoker.InvokeAndWait( context, modelRef.Container, true, true, false );
				try
				{
					createdFile = SaveHelper(context, ref filePath, modelRef, connectionObject, simFileContainerPropertyRef, simMeshFileContainerPropertyRef, Force);
				}
				finally
				{
					ExternalProcessHandlers.CloseSimulationEditor( context, modelContainerRef, connectionObject );
				}
			}

            if (CreatedFile == null)
            {
                CreatedFile = new Output<DataReference>();
            }
            CreatedFile.Set(createdFile);
        }

        public override void ValidateArguments(IFullContext context)
        {
            // This is an exact, case-sensitive string comparison against the expected container
            // type.
            String modelContainerType = context.Project.GetContainerType(Model);
            if (!modelContainerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }               
        }

		/// <summary>
		/// Returns the registered file reference, either newly created or the existing File
		/// reference. It returns null only when neither exists.
		/// </summary>
		public static DataReference SaveHelper(IFullContext context, ref string mechanicalFileName, DataReference modelRef, SimulationConnection connectionObject, DataReference simFileRef, DataReference simMeshFileRef, bool force)
        {
            DataReference createdDataRef = null;
            Melmedex.Core.DataModel.DataReference createdMeshDataRef = null;
            // Stays true unless the database is already open, unmodified and not forced. A false
            // value suppresses every MeshFile registration change below.
            bool newSimSaved = true;
            // If mechanicalFileName is unspecified, just make one up
            if (string.IsNullOrEmpty(mechanicalFileName))
            {
                mechanicalFileName = Addin.GetSimFileName(context, modelRef);
            } 

			string fileLocation = "";
			// The mesh file name is the database name with ".acmo" appended; for example, "Beam"
			// becomes "Beam.acmo".
			string meshDataFileName = mechanicalFileName + ".acmo";
			if ( simFileRef != null )
			{
				fileLocation = DataModelHelper.GetProperty<string>( context, simFileRef, "Location" );
			}
            DataReference simFileRegFileRef = Addin.GetSimFileRef(context);            
			DataReference simMeshFileRegFileRef = Addin.GetSimMeshFileRef( context );

			// This check catches the case where the generated name is also empty.
			if ( string.IsNullOrEmpty( mechanicalFileName ) )
            {
                throw new Melmedex.Core.Commands.CommandArgumentException( Message.Format( "FileName argument is not valid." ) );
            }
            
            // No stored Location means the model has never been saved, so the file is saved and
            // then registered as a new project file.
            if ( string.IsNullOrEmpty( fileLocation ) )
            {
                DirectoryHelper.SetAllProjectDirectories( context, modelRef, connectionObject );
				connectionObject.MechanicalApplicationApi.SaveDSDB( mechanicalFileName, FormatUtilities.FormatProjectAndDesignPointNameForRsm(), modelRef.Container );
                createdDataRef = RegisterFileCommand.InvokeAndWait(context, mechanicalFileName, ownerFileRef: null, dataFileRef:  simFileRegFileRef);
                
                // We will set File on the container to be the data model reference that is 
                // based off a container in the PartPlugin. We don't try to set the File 
                // (a property based off a container in this CoreModel) to the return value
                // of AssociateFileWithContainerCommand as the type of the returned data 
                // model reference doesn't match the case of File and so the change is rejected.
                DataModelHelper.SetProperty<DataReference>(context, modelRef, "File", createdDataRef);
            }
            else if( connectionObject.MechanicalApplicationApi.IsDSDBOpen( mechanicalFileName ) )
            {
                // When the database is already open under this name, it is saved only if modified
                // or forced, and the existing files are backed up first.
                if ( connectionObject.MechanicalApplicationApi.IsMechanicalDatabaseModified() || force )
                {
                    BackupCopyHelper backupCopyHelper = new BackupCopyHelper( context, modelRef.Container );
                    backupCopyHelper.BackupMechanicalDatabaseFiles();

                    DirectoryHelper.SetAllProjectDirectories( context, modelRef, connectionObject );
                    connectionObject.MechanicalApplicationApi.SaveDSDB( mechanicalFileName, FormatUtilities.FormatProjectAndDesignPointNameForRsm(), modelRef.Container );
                }
                else
                {
                    newSimSaved = false;
                }
            }
            else
            {
                // When the database is not open under this name, it is saved without a backup.
                DirectoryHelper.SetAllProjectDirectories( context, modelRef, connectionObject );
				connectionObject.MechanicalApplicationApi.SaveDSDB( mechanicalFileName, FormatUtilities.FormatProjectAndDesignPointNameForRsm(), modelRef.Container );
            }

            // On later saves no new reference is created, so the existing File reference is reused
            // as the result.
            if ( createdDataRef == null && simFileRef != null )
            {
                createdDataRef = simFileRef;
            }

            if ( createdDataRef != null )
            {
                // The association is made for both a newly registered file and a reused one.
                AssociateFileWithContainerCommand.InvokeAndWait(context, createdDataRef, modelRef.Container);
            }

            DataReference simMeshPropertiesRef = ListOperations.TryFirst( ProjectSchematicHelper.GetDataReferencesByType( context, modelRef.Container, "SimulationMeshProperties" ) );
            if ( simMeshPropertiesRef != null )
            {
                bool saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>( context, simMeshPropertiesRef, "saveMeshFileInSeparateFile" );

                // The mesh file is registered only when a separate mesh file is requested, none is
                // registered yet, and the database was actually saved.
                if ( simMeshFileRef == null && saveMeshFileInSeparateFile != false && newSimSaved != false )
                {
                    createdMeshDataRef = RegisterFileCommand.InvokeAndWait( context, meshDataFileName, ownerFileRef: null, dataFileRef: simMeshFileRegFileRef );
                    DataModelHelper.SetProperty<DataReference>( context, modelRef, "MeshFile", createdMeshDataRef );
                    AssociateFileWithContainerCommand.InvokeAndWait( context, createdMeshDataRef, modelRef.Container );
                }
                else if ( simMeshFileRef != null && !saveMeshFileInSeparateFile )
                {
                    if ( newSimSaved )
                    {
                        UnregisterFileCommand.InvokeAndWait( context, simMeshFileRef, true, true );
                        DataModelHelper.SetProperty<DataReference>( context, modelRef, "MeshFile", null );
                    }
                }
            }

            return createdDataRef; 
        }
    }
}
