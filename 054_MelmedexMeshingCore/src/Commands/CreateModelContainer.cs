using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.Commands
{
    [Command("CreateModelContainer", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class CreateModelContainer : CommandHelper
    {
        [Parameter]
        public string Name;

        [Parameter]
        public DataReference System;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [SkipMessagesForUpdateDictionary]
        public override void ExecuteCommand(IFullContext context)
        {
            // Create Container
            DataObjectContainer container = Addin.CreateDataContainer("Melmedex.Meshing.Core.Addin:SimulationModel");
            DataContainerReference dataContainerReference = context.Project.AddContainer(container, this.Name, MeshingStringConstants.szMagicKey);
            SimDataModelHelper.CreateDataObject<SimulationConnection>(context, "SimulationConnection", container);

            // Create SystemType Object
            var systemTypeName = new List<string>();
            AllSystemProperties.TryGetValue("SystemTypeName", out systemTypeName);
            var systemClassFromCaption = default(TemplatesLoader.SystemClass);
            if (systemTypeName != null && systemTypeName.Count > 0)
            {
                systemClassFromCaption = Addin.SystemHandler.GetSystem(systemTypeName[0]);
            }
            if (systemClassFromCaption == null)
            {
                systemClassFromCaption = TemplatePropertyRetriever.GetSystemClass(AllSystemProperties);
            }

            string systemType;
            TemplatePropertyRetriever.GetSystemTypeCombination(systemClassFromCaption);
            systemType = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemClassFromCaption);
            string physicsTypeLocalized, analysisTypeLocalized, solverTypeLocalized;
            physicsTypeLocalized = Addin.GetPhysicsTypeDisplayString(systemClassFromCaption);
            analysisTypeLocalized = string.IsNullOrEmpty(systemClassFromCaption.Property("AnalysisTypeDisplayString")) ? systemClassFromCaption.Property("AnalysisType") : systemClassFromCaption.Property("AnalysisTypeDisplayString");
            solverTypeLocalized = string.IsNullOrEmpty(systemClassFromCaption.Property("SolverTypeDisplayString")) ? systemClassFromCaption.Property("SolverType") : systemClassFromCaption.Property("SolverTypeDisplayString");
            physicsTypeLocalized = string.IsNullOrEmpty(physicsTypeLocalized) ? String.Empty : Message.Format(physicsTypeLocalized);
            analysisTypeLocalized = string.IsNullOrEmpty(analysisTypeLocalized) ? String.Empty : Message.Format(analysisTypeLocalized);
            solverTypeLocalized = string.IsNullOrEmpty(solverTypeLocalized) ? String.Empty : Message.Format(solverTypeLocalized);

            var systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(context, "SystemType for " + systemType, container);
            systemTypeObject.AnalysisType = systemClassFromCaption.Property("AnalysisType");
            systemTypeObject.PhysicsType = systemClassFromCaption.Property("PhysicsType");
            systemTypeObject.SolverType = systemClassFromCaption.Property("SolverType");
            systemTypeObject.PhysicsTypeDisplayString = physicsTypeLocalized;
            systemTypeObject.AnalysisTypeDisplayString = analysisTypeLocalized;
            systemTypeObject.SolverTypeDisplayString = solverTypeLocalized;
            systemTypeObject.Id = systemClassFromCaption.Id;
            systemTypeObject.DisplayText = systemClassFromCaption.Caption;
            systemTypeObject.SetupEntityType = "SimulationSetup";
            systemTypeObject.SolutionEntityType = "SimulationSolution";
            systemTypeObject.ResultsEntityType = "SimulationResults";
            systemTypeObject.SetupDataEntityType = "MechanicalSetup";
            systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
            systemTypeObject.ResultsDataEntityType = "MechanicalResults";
            systemTypeObject.SystemName = this.System.Name;
            systemTypeObject.SystemID = DataModelHelper.GetProperty<string>(context, this.System, "UniqueSystemDirectoryName");

            SimDataModelHelper.CreateDataObject<MeshingMeshDataObject>(context, "MeshingMeshDataObject", container);
            SimDataModelHelper.CreateDataObject<GeneratedMeshDataObject>(context, "SimulationGeneratedMesh", container);
            SimDataModelHelper.CreateDataObject<MeshingGeneratedMeshOutputProvider>(context, "MeshingGeneratedMeshOutputProvider", container);
            SimDataModelHelper.CreateDataObject<GeneratedMeshOutputForAQWAModelProvider>(context, "GeneratedMeshOutputForAQWAModelProvider", container);
            SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(context, "OutputsGeneratedManagerObject", container);
            SimDataModelHelper.CreateDataObject<MeshProperties>(context, "MeshProperties", container);
            if (!ReferenceEquals(CreatedContainer, null))
            {
                CreatedContainer.Set(dataContainerReference);
            }
            if (Addin.ShouldUseApplicationManager(context))
            {
                Addin.InitializeApplicationManager(context);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
        
        public static void CreateDataObjects(IFullContext context, DataContainerReference dcref)
        {
            var sourceItemProvider = new DataSourceHelper(context);
            if (context.Project.GetContainerType(dcref) != "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                dcref = sourceItemProvider.GetSourceContainer(dcref, "Melmedex.Meshing.Core.Addin:SimulationModel");
            }
            var item = sourceItemProvider.GetEntity(dcref, "MechanicalModel");
            if (ReferenceEquals(item, null))
            {
                DataObjectContainer container = null;

                using (context.ContainerReadLock(dcref))
                {
                    container = (DataObjectContainer)context.Project.GetContainerObject(dcref, MeshingStringConstants.szMagicKey);
                }
                CreateDataObjects(context, container);
            }
        }

        private static void CreateDataObjects(IFullContext context, DataObjectContainer container)
        {
            SimDataModelHelper.CreateDataObject<ModelLevelDataObject>(context, "MechanicalModel", container);
        }

        public static void CreateGeneratedMeshOutputProviderMeshData(IFullContext context, DataContainerReference containerRef)
        {
            DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, MeshingStringConstants.szMagicKey);
            DataModel.MeshingGeneratedMeshOutputProvider gmOutputProvider = Addin.GetDataObject<DataModel.MeshingGeneratedMeshOutputProvider>(container);
            if (ReferenceEquals(gmOutputProvider, null))
            {
                gmOutputProvider = SimDataModelHelper.CreateDataObject<DataModel.MeshingGeneratedMeshOutputProvider>(context, "MeshingGeneratedMeshOutputProvider", container);
            }
        }

        public static void CreateMeshOutputForAQWAModelProviderMeshData(IFullContext context, DataContainerReference containerRef)
        {
            DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, MeshingStringConstants.szMagicKey);
            GeneratedMeshOutputForAQWAModelProvider meshOutputForAQWAProvider = Addin.GetDataObject<GeneratedMeshOutputForAQWAModelProvider>(container);
            if (ReferenceEquals(meshOutputForAQWAProvider, null))
            {
                meshOutputForAQWAProvider = SimDataModelHelper.CreateDataObject<GeneratedMeshOutputForAQWAModelProvider>(context, "GeneratedMeshOutputForAQWAModelProvider", container);
            }
        }

        public static void CreateMeshProperties(IFullContext context, DataContainerReference containerRef)
        {
            DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, MeshingStringConstants.szMagicKey);
            MeshProperties mp = Addin.GetDataObject<MeshProperties>(container);
            if (ReferenceEquals(mp, null))
            {
                SimDataModelHelper.CreateDataObject<MeshProperties>(context, "MeshProperties", container);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = Create(Name, System, CreatedContainer, AllSystemProperties);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateModelContainer Create()
        {
            return new CreateModelContainer();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateModelContainer Create(string Name, DataReference System, Output<DataContainerReference> CreatedContainer, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new CreateModelContainer();
            command.SetName(Name);
            command.SetSystem(System);
            command.SetCreatedContainer(CreatedContainer);
            command.SetAllSystemProperties(AllSystemProperties);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateModelContainer SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateModelContainer SetSystem(DataReference new_System)
        {
            this.System = new_System;
            _arguments_.Add("System");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateModelContainer SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateModelContainer SetAllSystemProperties(SystemPropertyDictionary new_AllSystemProperties)
        {
            AllSystemProperties = new_AllSystemProperties;
            _arguments_.Add("AllSystemProperties");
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
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Name")
            {
                return "";
            }
            if (paramName == "System")
            {
                return "";
            }
            if (paramName == "CreatedContainer")
            {
                return "";
            }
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
