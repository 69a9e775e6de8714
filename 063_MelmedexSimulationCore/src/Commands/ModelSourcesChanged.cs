#pragma warning   disable 1570, 1591
namespace Melmedex.Simulation.Core.Commands
{
    #region Using directives

    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Simulation.Core.DataModel;
    using Melmedex.Simulation.Core.DataModel.StringConstants;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    #endregion

    #region ModelSourcesChanged Command

    /// <summary>
    ///     Full Human Readable command that handles the ModelSourcesChanged.
    /// </summary>
    [Command("ModelSourcesChanged", Namespace = "Mechanical", Exposure = ExposureLevel.RemotingInterface)]
    public class ModelSourcesChanged : CommandHelper
    {
        #region Parameters

        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion

        #region Static Members

        /// <summary>
        ///   Gets or sets value indicating whether ACP Connection has to be replaced with Simulation Connection (OR)
        ///   Simulation Connection has to be replaced with ACP Connection.
        /// </summary>
        internal static DataReference SwitchingTransferTypeFor
        {
            get; set;
        }
        #endregion

        #region Invoke
        /// <summary>
        ///     Executes the command in the full platform context.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // If the other command is active this one will throw an exception.
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            DataSourceHelper dsHelper = new DataSourceHelper(context);
            ContainerSourceHelper slaveHelper = new ContainerSourceHelper(context, Container, SourceContainers);
            if(SourceContainers != null && dsHelper.GetSystemTypeName(Container) != null)
            {
                //Non Simulation components will not have this entity
                slaveHelper.ValidateMultipleLinks(context, Container);
            }

            PreventInvalidConnections(context);
            ProcessTransferSources(context);
        }

        private void PreventInvalidConnections(IFullContext context)
        {
            if (SourceContainers == null) return;
            PreventInvalidMeshConnections(context);
            PreventInvalidPhysicsDefinitionConnections(context);
        }

        private void PreventInvalidMeshConnections(IFullContext context)
        {
            if (SourceContainers.ContainsKey("AIMGeometryMeshOutputProvider"))
            {
                var containers = SourceContainers["AIMGeometryMeshOutputProvider"];
                foreach (DataContainerReference container in containers)
                {
                    var components = GetComponentsForContainerQuery.InvokeAndWait(context, container, /*checkMigration=*/false);
                    if (components.Count == 0)
                    {
                        continue;
                    }

                    var componentReference = components[0];
                    if (!HasValidPartMesh(context, componentReference))
                    {
                        if (HasValidVolumeMesh(context, componentReference))
                        {
                            throw new UserReadableFailureException(Message.Format("Mechanical Model does not support CFD volume fill Mesh. In AIM, do not use a Volume Creation task before Meshing task."));
                        }
                        else
                        {
                            ThrowMeshUndefinedError();
                        }
                    }
                }
            }
        }

        private void PreventInvalidPhysicsDefinitionConnections(IFullContext context)
        {
            if (SourceContainers.ContainsKey("AIMMechanicalPhysicsDefinitionOutputProvider"))
            {
                var containers = SourceContainers["AIMMechanicalPhysicsDefinitionOutputProvider"];
                foreach (DataContainerReference container in containers)
                {
                    var components = GetComponentsForContainerQuery.InvokeAndWait(context, container, /*checkMigration=*/false);
                    if (components.Count == 0)
                    {
                        continue;
                    }

                    var componentReference = components[0];
                    if (!HasValidPhysicsDefinitionForMechanical(context, componentReference))
                    {
                        var error_text1 = Message.Format("The current setup of the Physics Definition component in AIM doesn’t provide the correct output for this connection.");
                        var error_text2 = Message.Format("Set the physics type of the physics region to Structural, Thermal, or Electric Conduction.");
                        var error_text = error_text1 + " " + error_text2;
                        throw new UserReadableFailureException(error_text);
                    }
                }
            }
        }

        static private bool HasValidPartMesh(IFullContext context, DataReference componentReference)
        {
            return HasValidHelper(context, componentReference, "Study.HasValidPartMesh");
        }

        static private bool HasValidVolumeMesh(IFullContext context, DataReference componentReference)
        {
            return HasValidHelper(context, componentReference, "Study.HasValidVolumeFillMesh");
        }

        static private bool HasValidPhysicsDefinitionForMechanical(IFullContext context, DataReference componentReference)
        {
            return HasValidHelper(context, componentReference, "Study.HasValidPhysicsDefinitionForMechanical");
        }

        static private bool HasValidHelper(IFullContext context, DataReference componentReference, string commandName)
        {
            var validResult = new Output<bool>();
            var args = new ArgumentDictionary { { "Component", componentReference }, { "HasValid", validResult } };
            context.InvokeAsync(commandName, args).Wait();
            return validResult.Get();
        }

        static private void ThrowMeshUndefinedError()
        {
            throw new UserReadableFailureException(Message.Format("A required mesh setting has not been defined for the Mesh task.") + " "
                + Message.Format("In AIM, use the ‘Add Previous’ context menu option in the Workflow view to define a Modeling, Data Import, or Volume Creation task."));
        }

        /// <summary>
        ///     Checks the argument types for the specified command.
        /// </summary>
        /// <remarks>
        ///     This method resolves any project items that are path based. Additionally
        ///     some arguments require that specific project items are of a certain type
        ///     (e.g., Design Study, Simulation, or Configuration).
        /// </remarks>
        /// <param name="context">The context containing the arguments within the command to check.</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                return;
            }
            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        /// <summary>
        /// Creates the persistent link mechanism for all of the sources being added.
        /// </summary>
        /// <param name="context">The context.</param>
        private void ProcessTransferSources(IFullContext context)
        {
            var container = Container;

            var existingConnections = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "ContainerConnections"));
            ContainerConnections connections = null;

            if (existingConnections != null)
            {
                connections = DataModelHelper.TryBind<ContainerConnections>(context, existingConnections);
            }

            if (connections == null)
            {
                DataObjectContainer simObjContainer;
                using (context.ContainerReadLock(container))
                {
                    simObjContainer = context.Project.GetContainerObject(container,
                        SimulationStringConstants.szMagicKey) as DataObjectContainer;
                }

                connections =
                    SimDataModelHelper.CreateDataObject<Melmedex.Simulation.Core.DataModel.ContainerConnections>(context, "ModelContainerConnections", simObjContainer);
            }

            Set<Connection> srcSet;
            {
                var temp = new Set<Connection>();
                if (SourceContainers != null)
                foreach (var kvp in SourceContainers)
                {
                    foreach (var value in kvp.Value)
                    {
                        var type = kvp.Key;

                        var entities = ProjectSchematicHelper.GetDataReferencesByType(context, value, type);
                        if (entities == null || ListOperations.IsEmpty(entities))
                        {
                            continue;
                        }

                        var referenceEntity = ListOperations.First(entities);
                       
                        if (referenceEntity != null)
                        {
                            var ifromType = kvp.Key;
                            // If the Source tags are named something other than the names of the data models it connects
                            // to, it causes problems here when trying to create the connections. This little hack allows us
                            // to handle custom Source tags on data models we create.
                            if (kvp.Key == "EngineeringData")
                            {
                                // This connection uses Source tag "EngineeringData". When establishing this connection, it
                                // requires that it be a "material" type object. Since we created this model with a Source
                                // tag of "EngineeringData", we need to treat it as if it was the "material" type.
                                ifromType = "material";
                            }
                            else if (kvp.Key == "SolidSectionData")
                            {
                                // This connection uses Source tag "SolidSectionData". When establishing this connection, it
                                // requires that it be a "InputFile" type object. Since we created this model with a Source
                                // tag of "SolidSectionData", we need to treat it as if it was the "InputFile" type.
                                ifromType = "InputFile";
                            }

                            // Now we build the connection object for this newly established connection.
                            var commandConnection = new Connection(value, referenceEntity, ifromType, Guid.Empty);
                            temp.Add(commandConnection);
                        }
                    }
                }
                srcSet = temp;
            }

            Set<Connection> destSet = connections.BuildConnectionSet();
            Set<Connection> connSet = srcSet.Difference(destSet);
            Set<Connection> discSet = destSet.Difference(srcSet);
            
            // Early-out if there is no relevant changes.
            if ((connSet.Count == 0 && discSet.Count == 0) ||
                (existingConnections == null && connSet.Count == 0))
            {
                return;
            }

            Connection internallyProvidedConnection = null;
            bool needToUpdateConnectionProperties = false;


            foreach (var connection in connSet)
            {
                var args = new ArgumentDictionary();
                var dataType = connection.dataType;
                if (dataType == "MeshingAssemblyTransferType")
                {
                    dataType = "ICEMCFDMesh";  // this represents meshing when connecting using ACP
                }
                args.Add("DataType", dataType);
                
                if (connection.dataType == "SimulationSolutionOutputProvider")
                {
                    args.Add("DownstreamContainer", this.Container);
                }

                var outputConnectionKey = new Output<Guid>();
                args.Add("ConnectionKey", outputConnectionKey);

                context.InvokeMethodAndWait(connection.upstreamEntity, "AcquireDataConnection", args);

                connection.connectionGuid = outputConnectionKey.Get();

                connections.AddConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);

                if (DataTransferHelper.IsExternalConnectionWithImportedLoadInMechanicalToModel(connection.dataType))
                {
                    AddDeleteLoadAttribute(context, connection.container.Name, false, connection.dataType);
                }

                if (connection.dataType.Equals("material") && Addin.StaticHelper._DuplicateTypeSpecialMeshScenario)
                {
                    context.Project.ForgetOutputsGeneratedTimeForContainer(this.Container, connection.container);
                }

                if (connection.upstreamEntity.BaseName.Equals("FEMGeometryDataObject"))
                {
                    internallyProvidedConnection = connection;
                }

                if (ModelSourceHelper.GetModelAssemblyProviderTypes(true).Contains(connection.dataType))
                {
                    if(Addin.StaticHelper._DuplicateType == DuplicateType.ReplaceWith)
                    {

                        if (connection.dataType.Equals("SimulationModelGeneratedMesh"))
                        {
                            List<DataContainerReference> sourceContainers;
                            var sourceIsSlaveConnection = ModelSourceHelper.IsSlaveConnection(context, Container, connection.upstreamEntity.Container, "ACP.Addin:SetupContainer", "Melmedex.Simulation.Core.Addin:SimulationModel", out sourceContainers);
                            if(sourceIsSlaveConnection == false)
                            {
                                UpdateSimulationImportOptionsForUpstreamReplace(context, connection.upstreamEntity, connection.dataType);
                            }
                        }
                        else
                        {
                            UpdateSimulationImportOptionsForUpstreamReplace(context, connection.upstreamEntity, connection.dataType);
                        }

                    }
                    else if (Addin.StaticHelper._SwitchingTransferTypeFromACPTo != DataModel.TransferType.None)
                    {
                        if(connection.dataType.Equals("SimulationModelGeneratedMesh"))
                        {
                            List<DataContainerReference> sourceContainers;
                            var sourceIsSlaveConnection = ModelSourceHelper.IsSlaveConnection(context, Container, connection.upstreamEntity.Container, "ACP.Addin:SetupContainer", "Melmedex.Simulation.Core.Addin:SimulationModel", out sourceContainers);
                            if(sourceIsSlaveConnection == false)
                            {
                                UpdateSimulationImportOptionsForTransferTypeSwitch(context, connection.upstreamEntity, connection.dataType);
                            }

                        }
                        else
                        {
                            UpdateSimulationImportOptionsForTransferTypeSwitch(context, connection.upstreamEntity, connection.dataType);
                        }

                    }
                    else
                    {

                        if (connection.dataType.Equals("SimulationModelGeneratedMesh"))
                        {
                            List<DataContainerReference> sourceContainers;
                            var sourceIsSlaveConnection = ModelSourceHelper.IsSlaveConnection(context, Container, connection.upstreamEntity.Container, "ACP.Addin:SetupContainer", "Melmedex.Simulation.Core.Addin:SimulationModel", out sourceContainers);
                            if(sourceIsSlaveConnection == false)
                            {
                                AddSimulationImportOptions(context, connection.upstreamEntity);
                            }
                        }
                        else if (!connection.dataType.Equals("AIMMechanicalPhysicsDefinitionOutputProvider"))
                        {
                            AddSimulationImportOptions(context, connection.upstreamEntity);
                        }
                    }
                }

                if(connection.dataType.Equals("ExternalModelOutputProvider")                    
                    || (connection.dataType.Equals("SimulationSolutionOutputProvider")
                        && !Addin.GetSolverType(context, connection.container).Equals("RBD"))
                    || connection.dataType.Equals("MeshingAssemblyTransferType"))
                {
                    needToUpdateConnectionProperties = true;
                }

                if(connection.dataType.Equals("SimulationSolutionOutputProvider"))
                {
                    ErrorHelper.PublishInfoMessage(Message.Format("To transfer materials from the {0} to the downstream {1}, make sure that the Engineering Data cells are linked", FormatUtilities.FormatComponentDisplayName(connection.container), FormatUtilities.FormatComponentDisplayName(Container)));
                }

                if (DataTransferHelper.IsExternalConnectionWithImportedModelMechanical(connection.dataType))
                {
                    AddGeneralModelAssemblyProperties(context);
                }
            }
            
            bool checkNeedForReset = false;
            foreach (var connection in discSet)
            {
                if (connection.upstreamEntity.BaseName.Equals("FEMGeometryDataObject"))
                {
                    internallyProvidedConnection = connection;
                }
                
                // Unregister the Load that is to be disconnected 
                if(DataTransferHelper.IsExternalConnectionWithImportedLoadInMechanical(connection.dataType))
                {
                    AddDeleteLoadAttribute(context, connection.container.Name,true, connection.dataType);
                    RemoveDSIdToCellReference(context, connection.upstreamEntity);
                }

                if(Addin.StaticHelper._DuplicateType != DuplicateType.ReplaceWith
                    && Addin.StaticHelper._SwitchingTransferTypeFromACPTo == DataModel.TransferType.None
                    && ModelSourceHelper.GetModelAssemblyProviderTypes(true).Contains(connection.dataType))
                {
                    RemoveSimulationImportOptions(context, connection.upstreamEntity);
                }

                if(context.Project.HasContainer(connection.container))
                {
                    TransferDataHelper.ReleaseDataConnection(context, connection.upstreamEntity, connection.connectionGuid);
                }
                
                if(DataTransferHelper.IsExternalConnectionWithImportedModelMechanical(connection.dataType) 
                    && DataTransferHelper.IsComponentAssembledModel(context, this.Container) == false)
                {
                    RemoveGeneralModelAssemblyProperties(context);
                    checkNeedForReset = true;
                }
                connections.RemoveConnection(connection.container, connection.upstreamEntity, connection.dataType, connection.connectionGuid);
            }

            if (internallyProvidedConnection != null)
            {
                ModelSourceHelper.UpdateInternallyProvidedDataConnection(context, Container, internallyProvidedConnection.container.Type);
            }
            if (needToUpdateConnectionProperties)
            {
                CreateMeshConversionOptions(context);
            }
            if(checkNeedForReset)
            {
                ResetModel.InvokeAndWait(context, this.Container);
            }
        }

        /// <summary>
        ///     This function creates a child data object providing solution data
        ///     assembly mesh options under the Model component's magic key container
        /// </summary>
        /// <param name="context">The Full Context.</param>
        private void CreateMeshConversionOptions(IFullContext context)
        {
            var container = Container;
            var existingConnections = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "MeshConversionOptionsEntity"));
            if (existingConnections == null)
            {
                DataObjectContainer simObjContainer;
                using (context.ContainerReadLock(container))
                {
                    simObjContainer = context.Project.GetContainerObject(container,
                        SimulationStringConstants.szMagicKey) as DataObjectContainer;
                }

                Melmedex.Simulation.Core.DataModel.MeshConversionOptions newMeshConversionOptions = SimDataModelHelper.CreateDataObject<Melmedex.Simulation.Core.DataModel.MeshConversionOptions>(context, "MeshConversionOptions", simObjContainer);
            }
        }

        /// <summary>
        ///     This function removes the meshing cell reference from this Simulation Model component
        ///     Called when Solution Assembly Mesh cell is disconnected
        /// </summary>
        /// <param name="context">The Full Context.</param>
        /// <param name="dataReference">The load data reference connected this Simulation Model component</param>
        private void RemoveDSIdToCellReference(IFullContext context, DataReference dataReference)
        {
            SimulationConnection simulationConnection = GetSimulationConnectionObject(context);
            if (simulationConnection != null)
            {
                simulationConnection.CellUnRegisterDSId(dataReference);
            }
        }


        /// <summary>
        /// This function gets the object of type Simulation Connection present in this component
        /// </summary>
        /// <param name="context">The Full Context.</param>
        private SimulationConnection GetSimulationConnectionObject(IFullContext context)
        {
            var container = Container;
            var dsHelper = new DataSourceHelper(context);
            var connectionRef = dsHelper.GetEntity(container, "SimulationConnection");

            if (connectionRef == null)
            {
                return null;
            }

            return Addin.GetSimulationConnectionObject(context, connectionRef);
        }

        /// <summary>
        /// This function registers (or) de-registers the load attribute associated with 
        /// the connection that is established (or) removed
        /// </summary>
        /// <param name="context">The Full Context.</param>
        /// <param name="bRemovingLoad">specifies Cell removal</param>
        private void AddDeleteLoadAttribute(IFullContext context, string dataIdentifier, bool bRemovingLoad, string dataType)
        {
            var container = Container;
            SimulationConnection simulationConnection = GetSimulationConnectionObject(context);
            if (simulationConnection == null)
            {
                return;
            }
            DataReference dataReference = simulationConnection.GetDataReference();
            if (dataReference == null)
            {
                return;
            }

            Dictionary<string, List<string>> existingLoadsAttributeHT = DataModelHelper.GetProperty<Dictionary<string, List<string>>>(context, dataReference, "Attributes");
            List<string> loadAttributeList = new List<string>();

            // The functions below add (or) remove the reference Load, which was imported using external cells, 
            // from the load attribute array present in Attributes hash table of Simulation Connection object.
            // This registration will be used to delete the loads imported externally when there is no connection facing outside the Simulation Model/Mechanical

            // get the existing load attribute
            if (existingLoadsAttributeHT.ContainsKey("DeleteImportedLoad"))
            {
                loadAttributeList = existingLoadsAttributeHT["DeleteImportedLoad"];
                existingLoadsAttributeHT.Remove("DeleteImportedLoad");
            }

            if (bRemovingLoad)
            {
                loadAttributeList.Add(getQualifiedDataIdentifierBasedOnConnectionType(dataIdentifier, dataType));
            }
            else
            {
                loadAttributeList.Remove(getQualifiedDataIdentifierBasedOnConnectionType(dataIdentifier, dataType));
            }

            // modify the attribute with load added/removed
            existingLoadsAttributeHT.Add("DeleteImportedLoad", loadAttributeList);
            DataModelHelper.SetProperty<Dictionary<string, List<string>>>(context, dataReference, "Attributes", existingLoadsAttributeHT);
        }

        private string getQualifiedDataIdentifierBasedOnConnectionType(string dataIdentifier, string dataType)
        {
            if (dataType.Equals("ExternalTraceDataSetup"))
            {
                return dataIdentifier + ExternalTraceDataInputDataHelperForModel.AnalysisType;
            }
            return dataIdentifier;
        }

        #region Simulation Import Options

        private void UpdateSimulationImportOptionsForUpstreamReplace(IFullContext context, DataReference sourceReference, string dataType)
        {
            var container = Container;

            string tupeName;
            List<DataContainerReference> importedContainers;

            var sourceContainers = ProjectHierarchyHelpers.GetSourcesForContainer(context, container);

            if(context.Project.GetContainerType(sourceReference.Container) == "ACP.Addin:SetupContainer")
            {
                tupeName = "ACPImportOptions";
                importedContainers = ModelSourceHelper.GetSourcesOfTypes(container, new string[] {"EnhancedModelData", "SolidSectionData"});
                if (importedContainers == null || importedContainers.Count <= 0)
                {
                    return;
                }
            }
            else
            {
                tupeName = "SimulationImportOptions";
                sourceContainers.TryGetValue(dataType, out importedContainers);
                if (importedContainers == null || importedContainers.Count <= 0)
                {
                    return;
                }
            }
            
            var simulationImportOptions = ProjectSchematicHelper.GetDataReferencesByType(context, container, tupeName);
            DataReference referenceToUpdate = null;

            foreach (DataReference simulationImportOptionReference in simulationImportOptions)
            {
                var simulationImportOptionSource = DataModelHelper.GetProperty<DataReference>(context, simulationImportOptionReference, "Source");

                if (importedContainers.Contains(simulationImportOptionSource.Container) == false
                    && simulationImportOptionSource.DataIdentifier.Type == dataType)
                {
                    referenceToUpdate = simulationImportOptionReference;
                    break;
                }
            }

            if (referenceToUpdate == null)
            {
                return;
            }
            DataModelHelper.SetProperty<DataReference>(context, referenceToUpdate, "Source", sourceReference);
        }


        private void UpdateSimulationImportOptionsForTransferTypeSwitch(IFullContext context, DataReference sourceReference, string dataType)
        {
            var container = Container;

            string tupeName;
            List<DataContainerReference> importedContainers;

            var sourceContainers = ProjectHierarchyHelpers.GetSourcesForContainer(context, container);

            if (context.Project.GetContainerType(sourceReference.Container) == "ACP.Addin:SetupContainer")
            {
                tupeName = "ACPImportOptions";
                importedContainers = ModelSourceHelper.GetSourcesOfTypes(container, new string[] { "EnhancedModelData", "SolidSectionData" });
                if (importedContainers == null || importedContainers.Count <= 0)
                {
                    return;
                }
            }
            else
            {
                tupeName = "SimulationImportOptions";
                sourceContainers.TryGetValue(dataType, out importedContainers);
                if (importedContainers == null || importedContainers.Count <= 0)
                {
                    return;
                }
            }

            var simulationImportOptions = ProjectSchematicHelper.GetDataReferencesByType(context, container, tupeName);
            DataReference referenceToUpdate = null;

            foreach (DataReference simulationImportOptionReference in simulationImportOptions)
            {
                var simulationImportOptionSource = DataModelHelper.GetProperty<DataReference>(context, simulationImportOptionReference, "Source");

                if (sourceReference.Container == simulationImportOptionSource.Container)
                {
                    referenceToUpdate = simulationImportOptionReference;
                    break;
                }
            }

            if (referenceToUpdate == null)
            {
                return;
            }
            DataModelHelper.SetProperty<DataReference>(context, referenceToUpdate, "Source", sourceReference);
        }


        private void AddSimulationImportOptions(IFullContext context, DataReference sourceReference)
        {
            var container = Container;

            DataObjectContainer simObjContainer;
            using (context.ContainerReadLock(container))
            {
                simObjContainer = context.Project.GetContainerObject(container,
                    SimulationStringConstants.szMagicKey) as DataObjectContainer;
            }
            
            SimulationImportOptions simulationImportOptions = null;
            
            if(context.Project.GetContainerType(sourceReference.Container) == "ACP.Addin:SetupContainer")
            {
                simulationImportOptions = SimDataModelHelper.CreateDataObject<ACPImportOptions>(context, "ACPImportOptions", simObjContainer);

                ((ACPImportOptions)simulationImportOptions).TransferType = sourceReference.Type == "EnhancedModelData" ? TransferType.EnhancedModelData : TransferType.SolidSectionData;
            }
            else
            {
                simulationImportOptions = SimDataModelHelper.CreateDataObject<SimulationImportOptions>(context, "SimulationImportOptions", simObjContainer);    
            }

            DataModelHelper.SetProperty<DataReference>(context, simulationImportOptions.GetDataReference(), "Source", sourceReference);
            
            // Ensure that the SourceNameTag property is initialized
            ModelSourceHelper.InitializeUserSpecifiedTagsIfNeeded(context, new List<DataReference>{ simulationImportOptions.GetDataReference() });

            if(context.Project.GetContainerType(sourceReference.Container) == "ACP.Addin:SetupContainer")
            {
                // If we're transfering from ACP, we need to take additional measures to ensure
                // we make the proper connections and retain the user's settings from ACP
                EntityEventHandler.UpdateTransferConnectionFromACP(context, simulationImportOptions.GetDataReference());
            }
        }

        private void RemoveSimulationImportOptions(IFullContext context, DataReference sourceReference)
        {
            var container = Container;

            DataObjectContainer simObjContainer;
            using (context.ContainerReadLock(container))
            {
                simObjContainer = context.Project.GetContainerObject(container,
                    SimulationStringConstants.szMagicKey) as DataObjectContainer;
            }
            
            if(simObjContainer == null)
            {
                return;
            }
            
            DataReference simulationImportOptionsReference = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context,container, sourceReference);
            SimulationImportOptions simulationImportOptions = DataModelHelper.TryBind<SimulationImportOptions>(context, simulationImportOptionsReference);

            if (simulationImportOptions == null)
            {
                return;
            }

            simulationImportOptions.DeleteParameters(context);
            
            using (context.ContainerWriteLock(container))
            {
                simObjContainer.DeleteDataObject(simulationImportOptions);
            }
        }

        private void AddGeneralModelAssemblyProperties(IFullContext context)
        {
            var container = Container;

            var existingGeneralModelAssemblyPropertiesReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "GeneralModelAssemblyProperties"));
            if (existingGeneralModelAssemblyPropertiesReference != null)
            {
                return;
            }

            DataObjectContainer simObjContainer;
            using (context.ContainerReadLock(container))
            {
                simObjContainer = context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
            }

            SimDataModelHelper.CreateDataObject<GeneralModelAssemblyProperties>(context, "GeneralModelAssemblyProperties", simObjContainer);
        }

        private void RemoveGeneralModelAssemblyProperties(IFullContext context)
        {
            var container = Container;

            var existingGeneralModelAssemblyPropertiesReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "GeneralModelAssemblyProperties"));
            if (existingGeneralModelAssemblyPropertiesReference == null)
            {
                return;
            }

            DataObjectContainer simObjContainer;
            using (context.ContainerReadLock(container))
            {
                simObjContainer = context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey) as DataObjectContainer;
            }

            if (simObjContainer == null)
            {
                return;
            }

            GeneralModelAssemblyProperties generalModelAssemblyProperties = DataModelHelper.TryBind<GeneralModelAssemblyProperties>(context, existingGeneralModelAssemblyPropertiesReference);
            if (generalModelAssemblyProperties == null)
            {
                return;
            }

            // Try binding to DataReference for GeometryAttachType
            GeometryAttachTypeDataObject geometryAttachType = DataModelHelper.TryBind<GeometryAttachTypeDataObject>(context, generalModelAssemblyProperties.AttachType);

            using (context.ContainerWriteLock(container))
            {
                if (geometryAttachType != null)
                {
                    simObjContainer.DeleteDataObject(geometryAttachType);
                }
                simObjContainer.DeleteDataObject(generalModelAssemblyProperties);
            }
        }
        #endregion
        #endregion

        #region Generated Members

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModelSourcesChanged Create()
        {
            return new ModelSourcesChanged();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModelSourcesChanged Create(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = new ModelSourcesChanged();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelSourcesChanged SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelSourcesChanged SetSourceContainers(SourceContainerDictionary new_SourceContainers)
        {
            SourceContainers = new_SourceContainers;
            _arguments_.Add("SourceContainers");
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
        #endregion
    }
    #endregion
}
#pragma warning restore 1570, 1591
