using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// The command that creates the data duplicate command and executes it
    /// For replace operation also the old container(which is being replaced) is handled 
    /// </summary>
    [Command("DuplicateSetup", Namespace = "Mechanical", Exposure = ExposureLevel.BusinessUser)]
    public class DuplicateSetup : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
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
        public Melmedex.Core.Commands.Output<DataContainerReference> CreatedContainer;
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public DuplicateSetup()
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The command context.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            try
            {
                Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
                if (CanDestroySourceData && Addin.StaticHelper._DuplicateType == DuplicateType.None)
                {
                    Addin.StaticHelper.SetDuplicateType(context, DuplicateType.ReplaceWith);
					Addin.SetReplaceWithOccurred(true);
                }
                if (CreateOperation(context))
                {
                    return;
                }
                HandleDuplicate(context);
            }
            catch (Exception)
            {
                Addin.StaticHelper.InBatchModelReplaceWithOperation = false;
                throw;
            }
        }

        /// <summary>
        /// Validates the arguments.
        /// </summary>
        /// <param name="context">The command context.</param>
        public override void ValidateArguments(IFullContext context)
        {
            String containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Cleanup bad upstream connections for the container being replaced.
        /// This happens in batch mode replace only, because replacing the model
        /// will destroy all the connections for the current setup container. 
        /// After the replace is done, we need to check the upstream connections
        /// which are established for the new setup container, if they are pointing
        /// to the setup container whose contents are replaced, then we need to 
        /// delete such upstream connections.
        /// </summary>
        /// <param name="_Context"></param>
        public void CleanupBadUpstreamLinks(IFullContext _Context)
        {
            String systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, Container);
            DataReference systemReference = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(_Context, systemID);
            List<DataReference> componentReferences = systemReference.GetProperty<List<DataReference>>(_Context, "Components");

            DataReference targetComponentReference = null;
            DataContainerReference targetContainerReference = null;

            foreach (DataReference componentReference in componentReferences)
            {
                DataContainerReference container = componentReference.GetProperty<DataContainerReference>(_Context, "DataContainer");
                if (_Context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    targetComponentReference = componentReference;
                    targetContainerReference = container;
                    break;
                }
            }

            //This system does not have a setup container, so do nothing
            if (targetComponentReference == null)
            {
                return;
            }


            DataContainerReference templateCatalog = _Context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> templates = null;
            using (_Context.ContainerReadLock(templateCatalog))
            {
                templates = _Context.Project.GetDataReferencesByType(templateCatalog, "Template");
            }

            String systemType;
            Dictionary<String, String> systemAttributes;

            List<String> systemTypeValues;
            AllSystemProperties.TryGetValue("SystemName", out systemTypeValues);

            DataReference template = null;
            DataReference setupCellTemplate = null;
            foreach (DataReference temp in templates)
            {
                systemAttributes = temp.GetProperty<Dictionary<String, String>>(_Context, "Attributes");

                systemType = null;
                systemAttributes.TryGetValue("SystemName", out systemType);

                if (systemType != null && systemType == systemTypeValues[0])
                {
                    template = temp;

                    //The template cells are assumed to be of form : 
                    // |Cell0|Cell1|
                    // |Cell3|Cell4|
                    // Each cell will have components. So if two ACT system(with 2x2 setup cells)
                    // are attached to the same Workbench system, we have to get a reference to Cell0(i.e template.Components[0][0]).          
                    List<List<DataReference>> listOfCells = template.GetProperty<List<List<DataReference>>>(_Context, "Components");

                    foreach (List<DataReference> singleRowCells in listOfCells)
                    {
                        foreach (DataReference cell in singleRowCells)
                        {
                            if (cell.Name.StartsWith("SimulationSetupCellTemplate"))
                            {
                                setupCellTemplate = cell;
                                break;
                            }
                        }
                        if (setupCellTemplate != null)
                        {
                            break;
                        }
                    }
                    break;
                }
            }

            if (setupCellTemplate == null)
            {
                return;
            }

            // WIARD connections are ACTSchematic level connections, so get ACTSchematic for this setup
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(_Context, targetContainerReference);
            List<DataContainerReference> containersConnectedUsingWIARD = new List<DataContainerReference>();
            sources.TryGetValue("MechanicalSolution", out containersConnectedUsingWIARD);

            //Get the schematic-level properties of the matching template (schematic level - not system/component level)
            Dictionary<String, String> currentSetupToUpstreamSchematicProperties = template.GetProperty<Dictionary<String, String>>(_Context, "Attributes");
            Dictionary<string, List<String>> currentSetupToUpstreamlinkProperties = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<String, String> pair in currentSetupToUpstreamSchematicProperties)
            {
                currentSetupToUpstreamlinkProperties.Add(pair.Key, new List<String>(new String[] { pair.Value }));
            }

            if (containersConnectedUsingWIARD != null)
            {
                foreach (DataContainerReference containerConnectedUsingWIARD in containersConnectedUsingWIARD)
                {
                    IEnumerable<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(_Context, containerConnectedUsingWIARD, false);
                    DataReference component = components.ElementAt(0);
                    DataReference upstreamSystem = GetSystemForComponentQuery.InvokeAndWait(_Context, component);
                    DataReference upstreamTemplate = component.GetProperty<DataReference>(_Context, "Template");

                    Dictionary<String, String> schematicProperties = upstreamSystem.GetProperty<Dictionary<String, String>>(_Context, "Attributes");

                    //Transform the properties from Dictionary<String, String> to Dictionary<String, List<String>>. TransferArguments takes Dictionary<String, List<String>>.
                    Dictionary<string, List<String>> upstreamlinkProperties = new Dictionary<string, List<string>>();
                    foreach (KeyValuePair<String, String> pair in schematicProperties)
                    {
                        upstreamlinkProperties.Add(pair.Key, new List<String>(new String[] { pair.Value }));
                    }

                    //Check if the data transfers from the current setup to the upstream container are still valid
                    //If Data Transfers are no longer valid, then delete the connection
                    //Pass fake DataTransferArguments. 
                    //These arguments are not used by the connections because the "WIARD" has no cellbinding data.
                    //This command is optimum, because only the routing algorithm matters in this scenario.
                    IEnumerable<String> ditypeList = SetupCanUseTransferDataInvoker.InvokeAndWait(_Context, upstreamTemplate, setupCellTemplate, String.Empty, new SystemPropertyDictionary(upstreamlinkProperties), new SystemPropertyDictionary(currentSetupToUpstreamlinkProperties), ListOperations.Create("DummyDataTransferType"), new List<DataReference>());

                    if (!ditypeList.Contains("DummyDataTransferType"))
                    {
                        DeleteTransferConnectionCommand.InvokeAndWait(_Context, component, targetComponentReference);
                    }
                }
            }
        }

        private void HandleDuplicate(IFullContext context)
        {
            IDuplicateOperation operation = null;

            if (CanDestroySourceData)
            {
                if (UpstreamContainerMap != null && UpstreamContainerMap.Count > 0)
                {
                    operation = new DuplicateSetupForReplaceFromModel(this, context);
                }
                else
                {
                    operation = new DuplicateSetupForReplaceFromSetup(this, context);
                }
            }
            else
            {
                if (Addin.StaticHelper._DuplicateType == DuplicateType.DuplicateModel)
                {
                    operation = new DuplicateSetupForDuplicateFromModel(this, context);
                }
                else
                {
                    operation = new DuplicateSetupForDuplicateFromSetup(this, context);
                }
            }
            operation.Duplicate();
            operation.CloseMechanicalEditor();
        }

        private bool CreateOperation(IFullContext context)
        {
            string physicsType = Addin.GetPhysicsType(AllSystemProperties);
            DataReference containerSystemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, Container);
            Dictionary<String, String> containerSystemAttributes = containerSystemReference.GetProperty<Dictionary<String, String>>(context, "Attributes");
            if (physicsType != containerSystemAttributes["PhysicsType"])
            {
                CreateNewSetupContainer(context);
                return true;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference engModel = helper.GetEntity(Container, "MechanicalModel");
            if (engModel == null)
            {
                CreateNewSetupContainer(context);
                return true;
            }
            DataReference connection = helper.GetEntity(engModel.Container, "SimulationConnection");
            DataReference simSetup = helper.GetEntity(Container, helper.GetSimulationSetupEntityType(Container));
            if (simSetup == null)
            {
                CreateNewSetupContainer(context);
                return true;
            }
            int envId = simSetup.GetProperty<int>(context, "EnvironmentId");
            if (connection == null || envId == -1)
            {
                CreateNewSetupContainer(context);
                return true;
            }

            return false;
        }

        private void CreateNewSetupContainer(IFullContext context)
        {
            DataReference containerNodeReference = null;
            if (UpstreamContainerMap != null && UpstreamContainerMap.Values.Count != 0)
            {
                containerNodeReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, UpstreamContainerMap.Values.First());
            }
            Melmedex.Core.Commands.Output<DataContainerReference> newContainerRef = new Melmedex.Core.Commands.Output<DataContainerReference>();
            CreateSetupContainerInvoker.InvokeAndWait(context, Name, containerNodeReference, newContainerRef, AllSystemProperties, true);
            if (!CanDestroySourceData)
            {
                // For duplicate, longName needs to be changed
                CopySystemTypeDisplayStrings(context, newContainerRef.Get(), Container);
            }
            Melmedex.Core.Commands.Output.SetIfNotNull(CreatedContainer, newContainerRef.Get());
        }

        private void CopySystemTypeDisplayStrings(IFullContext context, DataContainerReference destContainerReference, DataContainerReference sourceContainerReference)
        {
            SystemTypeObject destSystemType = Addin.GetSystemType(context, destContainerReference);
            SystemTypeObject sourceSystemType = Addin.GetSystemType(context, sourceContainerReference);
            Addin.DuplicateDisplayStrings(destSystemType, sourceSystemType);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            context.InvokeAsync(command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            context.InvokeAsync(progressMonitor, command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            context.InvokeAsync(invokeConfiguration, command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return command.CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = Create(Name, Container, UpstreamContainerMap, CanDestroySourceData, AllSystemProperties);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateSetup Create()
        {
            return new DuplicateSetup();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateSetup Create(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
        {
            DuplicateSetup command = new DuplicateSetup();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetCanDestroySourceData(CanDestroySourceData);
            command.SetCreatedContainer(new Melmedex.Core.Commands.Output<DataContainerReference>());
            command.SetAllSystemProperties(AllSystemProperties);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetup SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetup SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetup SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> new_UpstreamContainerMap)
        {
            UpstreamContainerMap = new_UpstreamContainerMap;
            _arguments_.Add("UpstreamContainerMap");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetup SetCanDestroySourceData(bool new_CanDestroySourceData)
        {
            CanDestroySourceData = new_CanDestroySourceData;
            _arguments_.Add("CanDestroySourceData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetup SetCreatedContainer(Melmedex.Core.Commands.Output<DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetup SetAllSystemProperties(SystemPropertyDictionary new_AllSystemProperties)
        {
            AllSystemProperties = new_AllSystemProperties;
            _arguments_.Add("AllSystemProperties");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProtectedContext context)
        {
            if (CreatedContainer == null)
            {
                SetCreatedContainer(new Melmedex.Core.Commands.Output<DataContainerReference>());
            }
            context.InvokeAsync(this).Wait();
            return CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(IProtectedContext context)
        {
            if (CreatedContainer == null)
            {
                SetCreatedContainer(new Melmedex.Core.Commands.Output<DataContainerReference>());
            }
            context.InvokeAsync(this);
            return CreatedContainer;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedContainer == null)
            {
                SetCreatedContainer(new Melmedex.Core.Commands.Output<DataContainerReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedContainer.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<DataContainerReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedContainer == null)
            {
                SetCreatedContainer(new Melmedex.Core.Commands.Output<DataContainerReference>());
            }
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
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
