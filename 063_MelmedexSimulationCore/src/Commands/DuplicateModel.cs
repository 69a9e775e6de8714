using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("DuplicateModel", Namespace = "Mechanical", Exposure = ExposureLevel.Hidden)]
    public class DuplicateModel : CommandHelper
    {
        [Parameter]
        public string Name;
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
        [Parameter]
        public bool CanDestroySourceData;
        [Parameter(IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public static global::Melmedex.Simulation.Core.DataModel.SimulationConnection GetConnectionForSimulationConnection(DataContainerReference container, IQueryContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            var SimulationSystem = helper.GetEntity(container, "SimulationConnection", null);
            if(SimulationSystem != null)
            {
                return Addin.GetSimulationConnectionObject(context, SimulationSystem);
            }
            return null;
        }

        public override void ExecuteCommand(IFullContext context)
        {
            Simulation.Core.DataModel.SimulationConnection connection = DuplicateModel.GetConnectionForSimulationConnection(this.Container, context);
            if (connection != null && connection.IsRunningUI())
            {
                using (new EditorLocker(context, this.Container))
                {
                    Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, this.Container);
                    HandleDuplicate(context);
                }
            }
            else
            {
                HandleDuplicate(context);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(this.Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel")
                && !MeshingAddinHelper.IsMeshing(context, this.Container))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }

        public void CleanupInvalidOutgoingConnections(IFullContext context)
        {
            // Find the template for SimulationModel
            string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.Container);
            DataReference existingSystem = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, systemID);
            List<DataReference> existingComponents = DataModelHelper.GetProperty<List<DataReference>>(context, existingSystem, "Components");
            DataReference targetTemplate = null;
            DataContainerReference targetContainer = null;
            foreach (DataReference existingComponent in existingComponents)
            {
                DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, existingComponent, "DataContainer");
                if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    targetTemplate = existingComponent;
                    targetContainer = container;
                    break;
                }
            }
            if (targetTemplate == null)
                return;

            // Find the source template
            DataContainerReference templateContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> templates;
            using (var read = ((IReadLockContainer)context).ContainerReadLock(templateContainer))
                templates = context.Project.GetDataReferencesByType(templateContainer, "Template");
            AllSystemProperties.TryGetValue("SystemName", out List<string> sourceName);
            DataReference sourceCellTemplate = null;
            DataReference sourceTemplate = null;
            foreach (DataReference template in templates)
            {
                var attr = DataModelHelper.GetProperty<Dictionary<string, string>>(context, template, "Attributes");
                string name = null;
                attr.TryGetValue("SystemName", out name);
                if (name != null && name == sourceName[0])
                {
                    sourceTemplate = template;
                    List<List<DataReference>> cells = DataModelHelper.GetProperty<List<List<DataReference>>>(context, sourceTemplate, "Components");
                    foreach (List<DataReference> cell in cells)
                    {
                        foreach (var cellTemplate in cell)
                        {
                            if (cellTemplate.Name.StartsWith("SimulationModelCellTemplate"))
                            {
                                sourceCellTemplate = cellTemplate;
                                break;
                            }
                        }
                        if (sourceCellTemplate != null)
                            break;
                    }
                    break;
                }
            }
            if (sourceCellTemplate == null)
                return;

            // Find all SimulationModel generated mesh connections into SimulationModel
            List<DataReference> downstreamMeshingInstances = new List<DataReference>();
            IEnumerable<DataReference> components;
            using (var read = ((IReadLockContainer)context).ContainerReadLock(templateContainer))
                components = context.Project.GetDataReferencesByType(templateContainer, "Component");
            foreach (DataReference component in components)
            {
                DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                if (container == null)
                    continue;
                string containerType = context.Project.GetContainerType(container);
                if (containerType.StartsWith("Melmedex.Simulation.Core.Addin"))
                    continue;
                SourceContainerDictionary componentSources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
                List<DataContainerReference> downstreamMSSMContainers = null;
                componentSources.TryGetValue("SimulationGeneratedMesh", out downstreamMSSMContainers);
                if (downstreamMSSMContainers == null)
                    continue;
                foreach (var downstreamContainer in downstreamMSSMContainers)
                {
                    if (downstreamContainer == targetContainer)
                    {
                        downstreamMeshingInstances.Add(component);
                    }
                }
            }
            if (downstreamMeshingInstances.Count == 0)
                return;

            var parameters = DataModelHelper.GetProperty<Dictionary<string, string>>(context, sourceTemplate, "Attributes");
            var sourceAttrs = new Dictionary<string, List<string>>();
            foreach (var attr in parameters)
            {
                sourceAttrs.Add(attr.Key, new List<string> { attr.Value });
            }
            foreach (var downstreamMeshingInstance in downstreamMeshingInstances)
            {
                var downstreamSystem = GetSystemForComponentQuery.InvokeAndWait(context, downstreamMeshingInstance);
                var downstreamParameters = DataModelHelper.GetProperty<Dictionary<string, string>>(context, downstreamSystem, "Attributes");
                Dictionary<string, List<string>> targetAttrs = new Dictionary<string, List<string>>();
                foreach (var attr in downstreamParameters)
                {
                    targetAttrs.Add(attr.Key, new List<string> { attr.Value });
                }
                DataReference downstreamTemplate = DataModelHelper.GetProperty<DataReference>(context, downstreamMeshingInstance, "Template");
                string canUseTransferDataQueryName = null;
                canUseTransferDataQueryName = DataModelHelper.GetProperty<string>(context, downstreamTemplate, "CanUseTransferDataQueryName");
                if (canUseTransferDataQueryName != null)
                {
                    ArgumentDictionary argumentDictionary = new ArgumentDictionary();
                    argumentDictionary.Add("SourceComponentTemplate", sourceCellTemplate);
                    argumentDictionary.Add("TargetComponentTemplate", downstreamTemplate);
                    argumentDictionary.Add("SourceSystemProperties", sourceAttrs);
                    argumentDictionary.Add("TargetSystemProperties", targetAttrs);
                    Output<bool> canUse = new Output<bool>();
                    argumentDictionary.Add("CanUse", canUse);
                    try
                    {
                        context.InvokeWithValidArgs(canUseTransferDataQueryName, argumentDictionary);
                        if (canUse.Get() == false)
                        {
                            DeleteTransferConnectionCommand.InvokeAndWait(context, targetTemplate, downstreamMeshingInstance);
                        }
                    }
                    catch (Exception)
                    {
                        //ignore for the moment
                    }
                }
            }
        }

        private void HandleDuplicate(IFullContext context)
        {
            Addin.SetReplaceWithOccurred(false);
            IDuplicateOperation duplicateOperation = null;
            if (CanDestroySourceData)
            {
                Addin.StaticHelper.SetDuplicateType(context, DuplicateType.ReplaceWith);
                if (MeshingAddinHelper.IsMeshing(context, Container))
                {
                    Addin.StaticHelper._DuplicateTypeSpecialMeshScenario = true;
                    duplicateOperation = new ReplaceFromMeshToMechanicalModel(this, context);
                }
                else
                {
                    if (Addin.IsACPSystem(AllSystemProperties))
                    {
                        Addin.StaticHelper._DuplicateTypeSpecialACPScenario = true;
                    }
                    duplicateOperation = new DuplicateModelForReplaceWith(this, context);
                }
                Addin.SetReplaceWithOccurred(true);
            }
            else if (Addin.IsMechanicalModel(AllSystemProperties) || Addin.IsACPSystem(AllSystemProperties))
            {
                Addin.StaticHelper.SetDuplicateType(context, DuplicateType.None);
                duplicateOperation = new DuplicateModelForDuplicateMechanicalModel(this, context);
            }
            else
            {
                Addin.StaticHelper.SetDuplicateType(context, DuplicateType.DuplicateModel);
                duplicateOperation = new DuplicateModelForDuplicateMechanicalSystem(this, context);
            }

            duplicateOperation.Duplicate();
            duplicateOperation.CloseMechanicalEditor();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            context.InvokeAsync(command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            context.InvokeAsync(progressMonitor, command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            context.InvokeAsync(invokeConfiguration, command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateModel Create()
        {
            return new DuplicateModel();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateModel Create(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateModel command = new DuplicateModel();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetCanDestroySourceData(CanDestroySourceData);
            command.SetCreatedContainer(new Output<DataContainerReference>());
            command.SetAllSystemProperties(AllSystemProperties);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateModel SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateModel SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateModel SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> new_UpstreamContainerMap)
        {
            UpstreamContainerMap = new_UpstreamContainerMap;
            _arguments_.Add("UpstreamContainerMap");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateModel SetCanDestroySourceData(bool new_CanDestroySourceData)
        {
            CanDestroySourceData = new_CanDestroySourceData;
            _arguments_.Add("CanDestroySourceData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateModel SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateModel SetAllSystemProperties(SystemPropertyDictionary new_AllSystemProperties)
        {
            AllSystemProperties = new_AllSystemProperties;
            _arguments_.Add("AllSystemProperties");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(this).Wait();
            return CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataContainerReference> InvokeAsync(IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(this);
            return CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataContainerReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(progressMonitor, this);
            return CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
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
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        public DuplicateModel()
        {
        }
    }
}
