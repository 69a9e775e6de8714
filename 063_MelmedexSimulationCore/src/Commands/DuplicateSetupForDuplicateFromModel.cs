/*
 * Duplicates a simulation setup into a freshly added destination by exporting the source
 * Mechanical database into a new sim file, then wiring that file into the data model. CopySetup
 * gathers the current connection and model references and copies design assessment or import load
 * files according to the source system type. It then calls ExposeDBOnSource to run the export
 * through the source's simulation connection. Afterwards it registers the resulting sim file, plus
 * a separate .acmo mesh file when the source mesh properties ask for one, and binds the new
 * setup's environment id to the connection. ChangeDuplicateType runs in the finally block, so the
 * shared duplicate mode is reset on every exit path, and RefreshCellState marks and signals the
 * destination.
 */
using System;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Class for a new (fresh) setup's duplication.  Handles data transfer to a freshly-added data source.
    /// </summary>
    public class DuplicateSetupForDuplicateFromModel : DuplicateSetupBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="duplicateSetup">DuplicateSetup object</param>
        /// <param name="context">API context</param>
        public DuplicateSetupForDuplicateFromModel(DuplicateSetup duplicateSetup, Melmedex.Core.Commands.IFullContext context)
            : base(duplicateSetup, context)
        {
        }

        /// <summary>
        /// Copies the Simulationsetup
        /// </summary>
        public override void CopySetup()
        {
            // Early returns inside this try still pass through the finally block, so
            // ChangeDuplicateType runs whether the copy completes, stops early or throws.
            try
            {
                // This one hash is reused for the sim file name and for the model and project
                // directories below, so all derived paths point at the same system folder.
                string hashCode = Addin.GetUniqueSystemDir(_DuplicateSetup.AllSystemProperties);

                SimulationConnection connectionObjectCurrent = null;
                DataReference simFileRefCurrent = null;
                DataReference modelRefCurrent = null;
                // GetConnections fills the references through ref parameters; without a connection
                // or a model there is nothing to attach the exported files to, so the copy stops
                // here.
                GetConnections(ref connectionObjectCurrent, ref simFileRefCurrent, ref modelRefCurrent);
                if (connectionObjectCurrent == null || modelRefCurrent == null)
                    return;

                string simFileName = Addin.GetSimFileName(_Context, modelRefCurrent, hashCode);
                DataReference simulationSetupRefSource = GetSourceSetupReference();
                if (simulationSetupRefSource == null)
                    return;

                // The environment id is read from the source setup and passed to the export as the
                // single environment to keep.
                int environmentIdToKeep = DataModelHelper.GetProperty<int>(_Context, simulationSetupRefSource, StringConstants.AddinDataStrings.SimulationSetup.EnvironmentId);

                bool exportParameters = true;
                bool updateDataModel = true;
                string simContainerID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, _containerRefSource);
                _Context.Project.FileManager.GetActiveAddinDirectoryPath(simContainerID, "MECH");
                _Context.Project.FileManager.GetActiveAddinDirectoryPath(hashCode, "MECH");

                DataObjectContainer containerObject = (DataObjectContainer)_Context.Project.GetContainerObject(_containerRefSource, SimulationStringConstants.szMagicKey);

                // When the source container holds no system type object, neither design assessment
                // nor import load files are copied.
                SystemTypeObject systemTypeData = Addin.GetDataObject<SystemTypeObject>(containerObject);

                if (systemTypeData != null)
                {
                    // Only a customizable physics type combined with a design assessment analysis
                    // takes the design assessment path; every other combination copies import load
                    // files.
                    if (systemTypeData.PhysicsType == Melmedex.Addins.Infrastructure.AddinConstants.MechanicalPhysicsType.Customizable &&
                        systemTypeData.AnalysisType == Melmedex.Addins.Infrastructure.AddinConstants.MechanicalAnalysisType.DesignAssessment)
                    {
                        CopyDesignAssessmentFiles();
                    }
                    else
                    {
                        CopyImportLoadFiles();
                    }
                }

                string modelDirectory = DirectoryHelper.GetModelDirectory2(_Context, hashCode);
                string projectDirectory = DirectoryHelper.GetProjectDirectory2(_Context, hashCode);
                // Both flags are true here, so the export always asks for parameters and a data
                // model update along with the kept environment.
                WB2ExportDBArgs args = new WB2ExportDBArgs(simFileName, modelDirectory,
                    projectDirectory, environmentIdToKeep, exportParameters, updateDataModel);

                // open Database
                ExposeDBOnSource(args);

                // The exported file is registered from a scratch reference, stored as the
                // destination model's File property and associated with the destination container
                // so the data model tracks it.
                DataReference simFileRefScratch = Addin.GetSimFileRef(_Context);
                DataReference simFileRef = RegisterFileCommand.InvokeAndWait(_Context, simFileName, null, simFileRefScratch);
                DataModelHelper.SetProperty(_Context, modelRefCurrent, StringConstants.AddinDataStrings.MechanicalModel.File, simFileRef);
                AssociateFileWithContainerCommand.InvokeAndWait(_Context, simFileRef, _containerRefDestination);

                // NECESSARY FOR SIMULATION RESULTS

                DataReference systemReference = _DataSourceHelper.GetEntity(_containerRefSource,
                "MechanicalModel");  // both systems will only have one device (or none at all)

                // The first SimulationMeshProperties entity in the source system's container
                // decides whether a separate mesh file exists; when the source has no
                // MechanicalModel entity this whole step is skipped.
                DataReference simulationMeshProperties = systemReference == null ? null : ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_Context, systemReference.Container, "SimulationMeshProperties"));

                if (simulationMeshProperties != null)
                {
                    bool saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(_Context, simulationMeshProperties, "saveMeshFileInSeparateFile");
                    if (saveMeshFileInSeparateFile)
                    {
                        DataReference simMeshFileRefScratch = Addin.GetSimMeshFileRef(_Context);
                        // The mesh file name is the sim file name with .acmo appended, so a sim
                        // file name X becomes X.acmo; it is registered and linked the same way as
                        // the sim file.
                        DataReference simMeshFileRef = RegisterFileCommand.InvokeAndWait(_Context, simFileName + ".acmo", null, simMeshFileRefScratch);
                        DataModelHelper.SetProperty(_Context, modelRefCurrent, StringConstants.AddinDataStrings.MechanicalModel.MeshFile, simMeshFileRef);
                        AssociateFileWithContainerCommand.InvokeAndWait(_Context, simMeshFileRef, _containerRefDestination);
                    }
                }

                // REGISTER THE DATA
                DataReference simulationSetupRef = GetCreatedSetupReference();

                // Unlike environmentIdToKeep, which comes from the source setup, this id is read
                // from the created setup and is the one registered with the current connection as
                // a SimulationSetup cell.
                int environmentIdToRegister = DataModelHelper.GetProperty<int>(_Context, simulationSetupRef, StringConstants.AddinDataStrings.SimulationSetup.EnvironmentId);

                connectionObjectCurrent.CellRegisterDSId(environmentIdToRegister, WB2CellType.SimulationSetup, simulationSetupRef);

                if (Addin.StaticHelper._DuplicateType == DuplicateType.DuplicateModel)
                {
                    // for the duplicate model workflow only, update existing mesh in the duplicate model when a new setup is created
                    SimulationModelGeneratedMeshDataObject meshData = systemReference == null ? null : DataTransferHelper.FindSimulationModelGeneratedMeshDataObject(CurrentContext.AsQueryContext, systemReference.Container);
                    // Transfer files are set only when a generated mesh object exists and is
                    // flagged up to date.
                    if (meshData != null && meshData.UptoDate)
                    {
                        MeshDataCreator.SetTransferFilesForModelAssembly(_Context, modelRefCurrent.Container, modelRefCurrent, null, false);
                    }
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so callers see the original failure after
                // the finally block has reset the duplicate type.
                throw;
            }
            finally
            {
                ChangeDuplicateType();
            }
        }


        /// <summary>
        /// Refreshes the lock and dirty state of the Setup.
        /// </summary>
        public override void RefreshCellState()
        {
            _Context.Project.SetContainsSignificantData(_containerRefDestination);

            SourceContainerDictionary sourcesForContainer = ProjectHierarchyHelpers.GetSourcesForContainer(_Context, this._containerRefSource);

            // A refreshed signal is sent only when the source container has no
            // SimulationSolutionDataInternal source; the outputs-generated signal below is sent in
            // either case.
            if(!sourcesForContainer.ContainsKey(
                    "SimulationSolutionDataInternal"))
            {
                StateSignaling.SignalRefreshed(_Context, this._containerRefDestination);
            }

            StateSignaling.SignalOutputsGenerated(_Context, _containerRefDestination, "SimulationSetup");
        }

        #region Setup Copying
        /// <summary>
        /// Each lookup in turn (model entity, connection entity, connection object) must succeed;
        /// if any is missing the method returns without exporting and without raising an error.
        /// </summary>
        private void ExposeDBOnSource(WB2ExportDBArgs args)
        {
            DataReference modelRefSource = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");

            if (modelRefSource != null)
            {
                DataReference connectionRefSource = _DataSourceHelper.GetEntity(modelRefSource.Container, "SimulationConnection");

                if (connectionRefSource != null)
                {
                    SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(_Context, connectionRefSource);

                    if (connectionObject != null)
                    {
                        BackupCopyHelper backupCopyHelper = new BackupCopyHelper(_Context, modelRefSource.Container);
                        // The source model's Mechanical database files are backed up before the
                        // export runs against them.
                        backupCopyHelper.BackupMechanicalDatabaseFiles();

                        WB2ExportDBResult exportResults = null;
                        bool start = false;
                        // The batch-mode helper is created with start set to false and disposed at
                        // the end of the using block, so the export and the cache update both run
                        // inside its scope.
                        using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(_Context, modelRefSource.Container, true, start))
                        {
                            exportResults = connectionObject.MechanicalApplicationApi.ExportDB(args);
                            // Cached duplicate data is updated with the kept environment id right
                            // after the export, while still inside the batch-mode scope.
                            UpdateCachedDuplicateData(connectionObject, args.EnvironmentIdToKeep);
                        }
                        // The export result is handed to parameter handling only after the
                        // batch-mode helper has been disposed.
                        Addin.HandleParameterDuplicate(exportResults);
                    }
                }
            }

        }
        #endregion

        #region Helpers        
      private void ChangeDuplicateType()
        {
            // change the duplicate mode back
            TemplatesLoader.SystemClass systemClass = Addin.GetSystemType2(_DuplicateSetup.AllSystemProperties);

            // Without a matching system class the duplicate type is left unchanged.
            if (systemClass == null)
                return;

            // The mode is reset to None only when the system template's last cell is a simulation
            // setup cell template; otherwise the current duplicate type is kept.
            if (systemClass.LastCell != null && systemClass.LastCell.StartsWith("SimulationSetupCellTemplate_"))
            {
                Addin.StaticHelper.SetDuplicateType(_Context, DuplicateType.None);
            }
        }

        #endregion
    }
}
