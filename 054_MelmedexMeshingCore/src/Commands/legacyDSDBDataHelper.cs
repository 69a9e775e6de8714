/*
 * Carries one analysis of a legacy database through the import. The constructor copies the
 * analysis fields from a LegacyDSDBData, with new lists for the collections, and adds the two
 * import options. The caller must set commandContext, system and bIsRootSystem before
 * SetupProject, which uses them to find the system's geometry, model and connection references.
 * SetupProject sets the CAD file on the root system, creates the model's data objects, copies the
 * database, and when asked its .acmo mesh file, into the add-in work directory, registers the
 * files on the model and stores the numeric ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melviren.Meshing.RemoteItf;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// One analysis of a legacy database (as the editor split it) and what the import makes of it: the
    /// system created for it, and the geometry, model and connection entities of that system.
    /// </summary>
    public class legacyDSDBDataHelper : LegacyDSDBData
    {
        public legacyDSDBDataHelper(LegacyDSDBData legacyDSDBData, bool processLegacySolverFiles, bool saveMeshFileInSeparateFile)
        {
            ModelName = legacyDSDBData.ModelName;
            AnalysisType = legacyDSDBData.AnalysisType;
            PhysicsType = legacyDSDBData.PhysicsType;
            SolverTarget = legacyDSDBData.SolverTarget;
            ModelID = legacyDSDBData.ModelID;
            PrototypeID = legacyDSDBData.PrototypeID;
            MeshID = legacyDSDBData.MeshID;
            EnvID = legacyDSDBData.EnvID;
            EnvName = legacyDSDBData.EnvName;
            AnswerSetName = legacyDSDBData.AnswerSetName;
            LegacyDSDBPath = legacyDSDBData.LegacyDSDBPath;
            CadFilePath = legacyDSDBData.CadFilePath;
            // The lists are copied, so adding to or removing from this helper's lists leaves the
            // source data's lists as they were.
            LinkedEnvironments = new List<string>(legacyDSDBData.LinkedEnvironments);
            ModelStates = new List<string>(legacyDSDBData.ModelStates);
            ParameterListModel = new List<CreateParameterArgs>(legacyDSDBData.ParameterListModel);
            ParameterListEnv = new List<CreateParameterArgs>(legacyDSDBData.ParameterListEnv);
            ParameterListDM = new List<CreateParameterArgs>(legacyDSDBData.ParameterListDM);
            ProcessLegacySolutionFiles = processLegacySolverFiles;
            SaveMeshFileInSeparateFile = saveMeshFileInSeparateFile;
        }

        public bool ProcessLegacySolutionFiles;
        public bool SaveMeshFileInSeparateFile;
        public string analysisType = "Any";
        public string physicsType = "Any";
        public string systemTemplateName = "Mesh";
        public string connectionGuid;
        /// <summary>
        /// Only when this is true does SetupProject set the CAD file on the geometry.
        /// </summary>
        public bool bIsRootSystem;
        /// <summary>
        /// SetupProject looks up the geometry, model and connection entities from this system.
        /// </summary>
        public DataReference system;
        public DataReference template;
        /// <summary>
        /// Must be set before SetupProject, which runs all its commands and lookups through it.
        /// </summary>
        public IFullContext commandContext;
        public DataReference geomRef;
        public DataReference modelRef;
        public DataReference meshRef;
        public DataReference connectionRef;
        public DataContainerReference edContainerRef;

        /// <summary>
        /// Fills the system made for the analysis: the root system gets the CAD file, the model container its
        /// data objects and the analysis's database (moved into the project and registered as the model's file).
        /// </summary>
        public void SetupProject()
        {
            // A system without geometry gives null here, which skips the CAD file step.
            geomRef = ProjectHierarchyHelpers.GetSimulationDataReference("Geometry", commandContext, system);
            if (bIsRootSystem && geomRef != null)
            {
                var arguments = new ArgumentDictionary();
                arguments.Add("FilePath", CadFilePath);
                arguments.Add("PlugInName", "");
                arguments.Add("GeometryContainer", geomRef.Container);
                // Runs DesignModeler.SetCADFile synchronously, with an empty plug-in name.
                commandContext.InvokeAsync("DesignModeler.SetCADFile", arguments).Wait();
            }

            // The data objects are created in the system's SimulationModel container before the
            // MechanicalModel entity and its connection are read from it.
            CreateModelContainer.CreateDataObjects(commandContext,
                ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", commandContext, system));
            modelRef = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", commandContext, system);
            // Here the mesh is the same entity as the model.
            meshRef = modelRef;
            connectionRef = ProjectHierarchyHelpers.GetSimulationDataReferenceFromContainerByType("SimulationConnection", commandContext, modelRef.Container);

            // The database is named after the system, so the files of several systems don't collide.
            string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(commandContext, modelRef.Container);
            string targetDirectory = commandContext.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            // For example, a system id SYS and a source path ending in .db give SYS.db in the MECH
            // work directory.
            string targetPath = Path.Combine(targetDirectory, systemId + Path.GetExtension(LegacyDSDBPath));
            // An existing target is never overwritten, and a missing source copies nothing.
            if (!File.Exists(targetPath) && File.Exists(LegacyDSDBPath))
                File.Copy(LegacyDSDBPath, targetPath);
            // The mesh file is the database's full path with ".acmo" appended; it is copied under
            // the same rules only when the mesh is saved separately.
            if (SaveMeshFileInSeparateFile && !File.Exists(targetPath + ".acmo") && File.Exists(LegacyDSDBPath + ".acmo"))
                File.Copy(LegacyDSDBPath + ".acmo", targetPath + ".acmo");
            // The path is switched to the project copy only if that copy exists; otherwise the
            // original path stays and is the one registered below.
            if (File.Exists(targetPath))
                LegacyDSDBPath = targetPath;

            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(commandContext, modelRef, "File");
            // A model that already has a File keeps it; only a missing one is registered, stored
            // on the model and associated with the model container, in that order.
            if (fileRef == null)
            {
                DataReference createdFileRef = RegisterFileCommand.InvokeAndWait(commandContext, LegacyDSDBPath, Addin.GetSimFileRef(commandContext), null);
                DataModelHelper.SetProperty(commandContext, modelRef, "File", createdFileRef);
                AssociateFileWithContainerCommand.InvokeAndWait(commandContext, createdFileRef, modelRef.Container);
            }
            // The mesh file path is built from LegacyDSDBPath after the switch above, so it names
            // the copy when the database was moved.
            if (SaveMeshFileInSeparateFile && DataModelHelper.GetProperty<DataReference>(commandContext, modelRef, "MeshFile") == null)
            {
                DataReference meshFileRef = RegisterFileCommand.InvokeAndWait(commandContext, LegacyDSDBPath + ".acmo", Addin.GetSimMeshFileRef(commandContext), null);
                DataModelHelper.SetProperty(commandContext, modelRef, "MeshFile", meshFileRef);
                AssociateFileWithContainerCommand.InvokeAndWait(commandContext, meshFileRef, modelRef.Container);
            }

            int id;
            // An id that does not parse as an integer, such as null or empty, leaves the property
            // unset; "12" stores 12.
            if (int.TryParse(ModelID, out id))
                DataModelHelper.SetProperty(commandContext, modelRef, "ModelId", id);
            if (int.TryParse(PrototypeID, out id))
                DataModelHelper.SetProperty(commandContext, modelRef, "PrototypeId", id);
        }
    }
}
