using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Utilities;
using CoreMessage = Melmedex.Core.Locale.Message;
using Melmedex.ProjectSchematic.Queries;
using ProjectQueries = Melmedex.ProjectSchematic.Queries;

using SimulationMeshProperties = Melmedex.Simulation.Core.DataModel.SimulationMeshProperties;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ResetModel", Namespace = "Mechanical", Exposure = ExposureLevel.Public)]
    public class ResetModel : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Execute the command.
        /// </summary>
        /// <param name="context">The context the command is running in.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            //Check the input container
            DataSourceHelper helper = new DataSourceHelper(context);
            DataContainerReference modelContainerRef = helper.GetSourceContainer(Container,
                "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            if (modelContainerRef == null)
            {
                throw new InvalidOperationException(CoreMessage.Format("Cannot find model container for {0}", Container.Name));
            }

            //Reset transform parameters
            ResetTransformProperties(context);

            //Reset the mesh properties
            ResetMeshProperties(context);

            DataReference modelRef = ProjectSchematicHelper.GetDataReferencesByType(context, modelContainerRef, "MechanicalModel").TryFirst();
            // If there's not a model generated, return
            if (modelRef == null)
            {
                return;
            }

            // Remove PMDB data
            CleanModel.CleanupPMDBData(context, modelRef, Container);

            // Get the Model ID
            int modelID = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");
            if (modelID == -1)
            {
                return;
            }

            List<DataContainerReference> cleanedSetupContainers = new List<DataContainerReference>();
            List<DataContainerReference> cleanedSolutionContainers = new List<DataContainerReference>();
            List<DataContainerReference> cleanedResultContainers = new List<DataContainerReference>();

            //Save paths of all mech directories for the corresponding setup systems
            BackupCopyHelper backUpCopyHelper = new BackupCopyHelper(context, Container, null);
            backUpCopyHelper.BackupMechanicalDatabaseFiles();
            backUpCopyHelper.BackupAddinFiles();
            var setupSystemMechanicalDBDirs = backUpCopyHelper.GetDescendantDirectoriesOfMechanicalDatabaseDirectory();

            //Fix up the associated setup systems
            //Clean up the model and OTG time on consumer systems
            CleanupAndUnregisterFiles(context, cleanedSetupContainers, cleanedSolutionContainers, cleanedResultContainers);

            //Close the link if open
            DataReference connectionRef = helper.GetEntity(modelContainerRef, "SimulationConnection");
            SimulationConnection scon;
            if (connectionRef != null)
            {
                scon = Addin.GetSimulationConnectionObject(context, connectionRef);

                //Close the link if open
                ExternalProcessHandlers.CloseSimulationEditor(context, modelContainerRef);
                scon.ClearDSIdToDataReferenceMapForReset();
            }

            // Remove all model/mesh file references
            DestroyPersistentFileRefs(context, modelRef);
            
            //Remove the directory associated with each setup
            foreach (string mechDBDir in setupSystemMechanicalDBDirs)
            {
                bool delOK = false;
                try
                {
                    delOK = false;
                    delOK = DeletingContainer.DeleteFilesRecursively(context, mechDBDir);
                    if (!delOK)
                    {
                        Directory.Delete(mechDBDir, true);
                    }
                }
                catch (Exception)
                {
                    // Ignore folders that cannot be deleted
                }
            }

            //Get the directory for each cleaned up setup system directly and delete
            DestroySystemDirectories(context, cleanedSetupContainers);

            //Remove the model data
            ResetAllContainerData(context, helper);

            ForgetAllOutputGenerateTimes(context, cleanedSetupContainers, cleanedSolutionContainers, cleanedResultContainers);
        }

        void CleanupAndUnregisterFiles(IFullContext context,
                                       List<DataContainerReference> cleanedSetupContainers,
                                       List<DataContainerReference> cleanedSolutionContainers,
                                       List<DataContainerReference> cleanedResultContainers)
        {
            //Fix up the associated setup systems
            //Clean up the model and OTG time on consumer systems
            IEnumerable<DataContainerReference> setupContainers =
                                   context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSetup");

            foreach (var container in setupContainers)
            {
                var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
                foreach (var upContainer in sources)
                {
                    foreach (DataContainerReference cntnrRef in upContainer.Value)
                    {
                        if ((cntnrRef.Equals(Container)))
                        {
                            //Unregister model/mesh/layout file
                            CleanSetup.UnregisterAllFiles(context, container);
                            cleanedSetupContainers.Add(container);
                        }
                    }
                }
            }

            //Find all bad solution systems
            IEnumerable<DataContainerReference> solnContainers =
                                   context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationSolution");
            foreach (var container in solnContainers)
            {
                var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);

                foreach (var upContainer in sources)
                {
                    foreach (DataContainerReference cntnrRef in upContainer.Value)
                    {
                        foreach (DataContainerReference rmcntnrRef in cleanedSetupContainers)
                        {
                            if (cntnrRef.Equals(rmcntnrRef))
                            {
                                //Unregister model file
                                CleanSolution.UnregisterAllFiles(context, container);
                                cleanedSolutionContainers.Add(container);
                                break;
                            }
                        }
                    }
                }
            }

            //Find all bad result systems
            IEnumerable<DataContainerReference> outputContainers =
                                   context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults");
            foreach (var container in outputContainers)
            {
                var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);

                foreach (var upContainer in sources)
                {
                    foreach (DataContainerReference cntnrRef in upContainer.Value)
                    {
                        foreach (DataContainerReference rmcntnrRef in cleanedSolutionContainers)
                        {
                            if (cntnrRef.Equals(rmcntnrRef))
                            {
                                cleanedResultContainers.Add(container);
                                break;
                            }
                        }
                    }
                }
            }

            //Clear model/mesh/other registered files
            DataObjectContainer simMod = (DataObjectContainer)context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);
            if (simMod != null)
            {
                Addin.ClearModelAssemblyFiles(context, simMod);
                Addin.ClearMeshData(simMod, context);
                Addin.ClearAcpRenumberingInformation(context, simMod);
            }
        }

        static void DestroySystemDirectories(IFullContext context,
                                             List<DataContainerReference> cleanedSetupContainers)
        {
            foreach (var container in cleanedSetupContainers)
            {
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
                string mdirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                if (Directory.Exists(mdirPath))
                {
                    Directory.Delete(mdirPath, true);
                }
            }
        }

        static void DestroyPersistentFileRefs(IFullContext context, DataReference modelRef)
        {
            // Get the Model file if subsequent unregister/null must go through package command
            DataReference modelFileRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, "File");

            if (modelFileRef != null)
            {
                UnregisterFileCommand.InvokeAndWait(context, modelFileRef, true, true);
                DataModelHelper.SetProperty<DataReference>(context, modelRef, "File", null);
            }

            // Get the Mesh file if subsequent unregister/null must go through package command
            DataReference meshFileRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, "MeshFile");

            if (meshFileRef != null)
            {
                UnregisterFileCommand.InvokeAndWait(context, meshFileRef, true, true);
                DataModelHelper.SetProperty<DataReference>(context, modelRef, "MeshFile", null);
            }

            // Clean the cached sources
            ModelSourceHelper.CleanCachedSources(context, modelRef);
        }


        void ForgetAllOutputGenerateTimes(IFullContext context,
                                          List<DataContainerReference> cleanedSetupContainers,
                                          List<DataContainerReference> cleanedSolutionContainers,
                                          List<DataContainerReference> cleanedResultContainers)
        {

            Forget(context, Container);
            foreach (var container in cleanedSetupContainers)
            {
                Forget(context, container);
            }

            foreach (var container in cleanedSolutionContainers)
            {
                Forget(context, container);
            }

            foreach (var container in cleanedResultContainers)
            {
                Forget(context, container);
            }
        }

        void Forget(IFullContext context, DataContainerReference container)
        {
            var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
            foreach (var source in sources)
            {
                foreach (var sourceContainer in source.Value)
                {
                    context.Project.ForgetOutputsGeneratedTimeForContainer(container, sourceContainer);
                }
            }
        }

        void ResetModelData(IFullContext context)
        {
            // Delete previous layer of CADMaterial file
            DeleteCADMaterialsFile(context);

            HandleReset(Container, context);
            // Handle the case of reset for the own containers
            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, Container);
        }

        static void HandleReset(DataContainerReference containerRef, IFullContext context)
        {
            if (containerRef == null)
            {
                return;
            }
            // Do not clear the import options as it is workflow level persistent
            DataObjectContainer simMod = (DataObjectContainer)context.Project.GetContainerObject(containerRef, SimulationStringConstants.szMagicKey);
            if(simMod == null)
            {
                return;
            }
            IEnumerable<DataObject> dataObjects = simMod.GetAllDataObjects();
            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, containerRef);
            DataReference connRef = Addin.GetSimulationConnectionReference(context, systemRef, containerRef);
            List<DataObject> resettableForProjectObjects = new List<DataObject>();
            IResettable resettableObjInDB = null;

            foreach (DataObject dataObject in dataObjects)
            {
                if( (dataObject is SimulationEngineeringDataObject) 
                ||  (dataObject is SimulationModelGeneratedMeshDataObject) 
                ||  (dataObject is SimulationModelGeneratedPMDBDataObject))
                    continue;

                if (dataObject is DynamicParameterObject)
                {
                    //remove all parameters for this container
                    ParameterHelper.RemoveParametersForContainer(context, containerRef, connRef);
                    continue;
                }

                resettableObjInDB = dataObject as IResettable;
                if (resettableObjInDB == null)
                {
                    resettableForProjectObjects.Add(dataObject);
                    continue;
                }

                // Transformpameters are handled separately
                if (dataObject is SimulationImportOptions || dataObject is MeshConversionOptions)
                {
                    continue;
                }
                    
                using (context.ContainerWriteLock(containerRef))
                {
                    resettableObjInDB.Reset();
                }
            }

            using(context.ContainerWriteLock(containerRef))
            {
                // Handle the case for resettableFromProject objects
                foreach (DataObject dobj in resettableForProjectObjects)
                {
                    // Only delete the objects that was exists already in the database
                    if (!simMod.HasDataObject(dobj.GetTypeNamePair()))
                    {
                        continue;
                    }
                    
                    // Delete the data object before creating a new instance
                    simMod.DeleteDataObject(dobj);

                    if (dobj is ExpertProperties)
                    {
                        ExpertProperties.NewExpertProperties(simMod, true);
                    }
                    else if (dobj is ExtendedComponentSettingsForRsmDpUpdateEntity)
                    {
                        ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(simMod);
                    }
                }
            }
        }

        void ResetAllContainerData(IFullContext context, DataSourceHelper helper)
        {
            ResetData(context, helper, "Melmedex.Simulation.Core.Addin:SimulationResults");
            ResetData(context, helper, "Melmedex.Simulation.Core.Addin:SimulationSolution");
            ResetData(context, helper, "Melmedex.Simulation.Core.Addin:SimulationSetup");
            ResetModelData(context);
        }

        void ResetData(IFullContext context, DataSourceHelper helper, string containerType)
        {
            IEnumerable<DataContainerReference> containers = context.Project.GetContainersByType(containerType);
            foreach (DataContainerReference container in containers)
            {
                DataReference cell = helper.GetDownStreamCellReferencingUpStreamContainer(Container, container);

                if (cell != null)
                {
                    HandleReset(container, context);
                    // Handle the case for outside container
                    StateHelper.SignalOutputsGeneratedOnInternalTypes(context, container);
                }
            }
        }

        /// <summary>
        /// Validates the arguments.
        /// </summary>
        /// <param name="context">The context the command is running in.</param>
        /// <exception cref="System.InvalidOperationException">If the container is not a model container.</exception>
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(CoreMessage.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        // Deletes the CAD materials library file of the model system
        void DeleteCADMaterialsFile(IFullContext context)
        {
            try
            {
                DataSourceHelper helper = new DataSourceHelper(context);
                DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
                if (modelRef == null)
                {
                    return;
                }
                string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                string globalDir = Path.Combine(context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH"), systemID);
                string filePath = Path.Combine(globalDir, "CADMaterials.xml");
                ArgumentDictionary args = new ArgumentDictionary();
                args.Add("TargetPath", filePath);
                args.Add("Format", "MatML31");
                context.InvokeAsync("EngData.DeleteLibrary", args).Wait();
                // Check if file exists at path regardless of command failure/Success
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, String.Format("\n\nDeleted {0}", filePath));
                }
            }
            catch (Exception)
            {
                // Do nothing just proceed
            }
        }

        void ResetTransformProperties(IFullContext context)
        {
            DataObjectContainer simMod = (context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey) as DataObjectContainer);
            if (simMod == null)
            {
                return;
            }
            ReadOnlyCollection<Melmedex.Core.DataModel.DataObjects.DataObject> dataObjects = simMod.GetAllDataObjects();
            foreach (Melmedex.Core.DataModel.DataObjects.DataObject dataObject in dataObjects)
            {
                if (dataObject is MeshConversionOptions)
                {
                        IResettable resettableObj = dataObject as IResettable;

                        using (context.ContainerWriteLock(Container))
                        {
                            resettableObj.Reset();
                        }
                }
                if (dataObject is SimulationImportOptions)
                {
                    List<string> properties = ParameterHelper.FindPropertyParameters(context, Container, dataObject.GetDataReference());
                    if (properties.Count > 0)
                    {
                        SimulationImportOptions importobject = dataObject as SimulationImportOptions;
                        using (context.ContainerWriteLock(Container))
                        {
                            importobject.Reset(properties);
                        }
                    }
                    else
                    {
                        IResettable dataReplaceable = dataObject as IResettable;
                        using (context.ContainerWriteLock(Container))
                        {
                            dataReplaceable.Reset();
                        }
                    }
                }
            }
        }

        void ResetMeshProperties(IFullContext context)
        {
            DataObjectContainer simMod = (context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey) as DataObjectContainer);
            if (simMod == null)
            {
                return;
            }
            ReadOnlyCollection<Melmedex.Core.DataModel.DataObjects.DataObject> dataObjects = simMod.GetAllDataObjects();

            foreach (Melmedex.Core.DataModel.DataObjects.DataObject dataObject in dataObjects)
            {
                if (dataObject is SimulationMeshProperties)
                {
                    IResettable resettableObj = dataObject as IResettable;

                    using (context.ContainerWriteLock(Container))
                    {
                        resettableObj.Reset();
                    }
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetModel Create()
        {
            return new ResetModel();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetModel Create(DataContainerReference Container)
        {
            ResetModel command = new ResetModel();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetModel SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
