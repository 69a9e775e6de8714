using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Commands.Refresh;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Commands
{
    [Query("ModelCanUseTransferData", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class ModelCanUseTransferData : IQuery
    {
        [Parameter]
        public DataReference SourceComponentTemplate;

        [Parameter]
        public DataReference TargetComponentTemplate;

        [Parameter(IsOptional = true)]
        public String TransferName;

        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;

        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;

        [Parameter]
        public IEnumerable<String> TransferDataTypes;

        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            if (AIMMechanicalPhysicsDefinitionTransferHelper.CanLimitAIMConnections(this))
            {
                CanUseDataTypes.SetIfNotNull(new List<String>());
                return;
            }

            string sourceTemplateName = SourceComponentTemplate.Name;

            if (sourceTemplateName == "FESetupCellTemplate" && IsTargetSystemRBD())
            {
                CanUseDataTypes.SetIfNotNull(new List<String>());
                return;
            }

            if (sourceTemplateName == "ExternalLoadSetupCellTemplate" && IsTargetSystemRBD() && TransferDataTypes.Count()==1 && TransferDataTypes.First() == "ExternalDataSetup")
            {
                CanUseDataTypes.SetIfNotNull(new List<String>());
                return;
            }

            if (sourceTemplateName == "SimulationResultsCellTemplate_StructuralStaticMELMEDEX" ||
               sourceTemplateName == "SimulationResultsCellTemplate_StructuralModalMELMEDEX" ||
               sourceTemplateName == "SimulationResultsCellTemplate_StructuralTransientMELMEDEX" ||
               sourceTemplateName == "SimulationResultsCellTemplate_StructuralBucklingMELMEDEX")
            {
                if (TargetComponentTemplate.Name == "SimulationModelCellTemplate" && TransferDataTypes.Count() == 1 && TransferDataTypes.First() == "ExternalModelOutputProvider")
                {
                    CanUseDataTypes.SetIfNotNull(new List<String>());
                    return;
                }
            }

            if (sourceTemplateName != "SimulationSolutionCellTemplate_StructuralStaticMELMEDEX" 
               && sourceTemplateName != "SimulationSolutionCellTemplate_StructuralModalMELMEDEX" 
               && sourceTemplateName != "SimulationSolutionCellTemplate_StructuralTransientMELMEDEX"
               && sourceTemplateName != "SimulationSolutionCellTemplate_StructuralBucklingMELMEDEX" 
               && sourceTemplateName != "SimulationSolutionCellTemplate_StructuralExplicitAUTODYN" 
               && sourceTemplateName != "SimulationSolutionCellTemplate_StructuralTransientRBD"
               && TargetComponentTemplate.Name == "SimulationModelCellTemplate" 
               && TransferDataTypes.Count() == 1 
               && TransferDataTypes.First() == "SimulationSolutionOutputProvider")
            {
                CanUseDataTypes.SetIfNotNull(new List<String>());
                return;
            }

            String systemNameKey = String.Format("{0}SystemName", "VOLATILE:");

            List<String> targetSystemValues;
            TargetSystemProperties.TryGetValue(systemNameKey, out targetSystemValues);

            List<String> sourceSystemValues;
            SourceSystemProperties.TryGetValue(systemNameKey, out sourceSystemValues);

            IEnumerable<DataReference> allEngDataComponents = null;
            if (targetSystemValues != null && targetSystemValues.Count > 0 && ListOperations.Contains("EngineeringData", TransferDataTypes))
            {
                try
                {
                    var targetSystem = GetSystemQuery.InvokeAndWait(context, targetSystemValues[0]);
                    var modelComponent = GetComponentQuery.InvokeAndWait(context, targetSystem, "Model");
                    DataContainerReference container = GetContainerForComponentQuery.InvokeAndWait(context, modelComponent);
                    allEngDataComponents = GetComponentsForContainerQuery.InvokeAndWait(context, container, true);
                }
                catch (Exception)
                {
                    allEngDataComponents = null;
                }
            }

            if (allEngDataComponents != null && AnyContainingSystemIsACP(allEngDataComponents))
            {
                CanUseDataTypes.SetIfNotNull(new List<String>());
                return;
            }
            

            if (TransferDataTypes.Count() == 1 &&
               TransferDataTypes.First() == "SimulationSolutionOutputProvider" &&
               targetSystemValues != null && targetSystemValues.Count > 0 && sourceSystemValues != null)
            {
                var targetSystem = GetSystemQuery.InvokeAndWait(context, targetSystemValues[0]);
                var modelComponent = GetComponentQuery.InvokeAndWait(context, targetSystem, "Model");
                DataContainerReference modelComponentContainer = GetContainerForComponentQuery.InvokeAndWait(context, modelComponent);
                var modelContainers = ProjectSchematicHelper.GetDataReferencesByType(context, modelComponentContainer, "ContainerConnections");

                if (modelContainers != null)
                {
                    foreach (DataReference modelContainer in modelContainers)
                    {
                        var connections = DataModelHelper.TryBind<ContainerConnections>(context, modelContainer);
                        foreach (Connection c in connections.BuildConnectionSet())
                        {
                            var sourceComponent = GetComponentsForContainerQuery.InvokeAndWait(context, c.container, true).FirstOrDefault();
                            if (sourceComponent == null)
                                continue;
                            var sourceSystem = GetSystemForComponentQuery.InvokeAndWait(context, sourceComponent);
                            if (c.dataType == "ExternalModelOutputProvider" && c.container.Type == "Melmedex.Simulation.Core.Addin:SimulationResults")
                            {
                                if (sourceSystemValues.Contains(sourceSystem.Name))
                                {
                                    CanUseDataTypes.SetIfNotNull(new List<String>());
                                    return;
                                }
                            }
                        }
                    }
                }
            }


            List<string> transferDataTypes = new List<string>(TransferDataTypes);
            UpdateTransferDataTypesFromACP(transferDataTypes);
            CanUseDataTypes.SetIfNotNull(new List<String>(transferDataTypes));
        }

        void UpdateTransferDataTypesFromACP(List<string> transferDataTypes)
        {
            if (Addin.StaticHelper._SwitchingTransferTypeFromACPTo == TransferType.Solid)
            {
                if (transferDataTypes.Contains("EnhancedModelData"))
                    transferDataTypes.Remove("EnhancedModelData");
            }
            else if (Addin.StaticHelper._SwitchingTransferTypeFromACPTo == TransferType.CompositeShell)
            {
                if (transferDataTypes.Contains("SolidSectionData"))
                    transferDataTypes.Remove("SolidSectionData");
                if (transferDataTypes.Contains("CompositeEngineeringData"))
                {
                    transferDataTypes.Remove("CompositeEngineeringData");
                }
            }
            else
            {
                if (TransferName != "EnhancedModelData" && Addin.StaticHelper._SwitchingTransferTypeFromACPTo == TransferType.CompositeShell)
                {
                    if (transferDataTypes.Contains("EnhancedModelData"))
                        transferDataTypes.Remove("EnhancedModelData");
                }
            }
        }

        private bool IsTargetSystemRBD()
        {
            if (TargetSystemProperties.ContainsKey("PhysicsType")
               && TargetSystemProperties.ContainsKey("AnalysisType")
               && TargetSystemProperties.ContainsKey("SolverType"))
            {
                string physicsType = TargetSystemProperties["PhysicsType"][0];
                string analysisType = TargetSystemProperties["AnalysisType"][0];
                string solverType = TargetSystemProperties["SolverType"][0];

                if(physicsType == "Structural" && analysisType == "Transient" && solverType == "RBD")
                {
                    return true;
                }
            }
            return false;
        }
        internal static bool AnyContainingSystemIsACP(IEnumerable<DataReference> components)
        {
            try
            {
                foreach (DataReference c in components)
                {
                    var system = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, c);

                    if (system == null)
                        continue;

                    var systemComponents = DataModelHelper.GetProperty<List<DataReference>>(CurrentContext.AsQueryContext, system, "Components");

                    foreach (DataReference sc in systemComponents)
                    {
                        var scTemplate = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, sc, "Template");
                        if (scTemplate != null)
                        {
                            if (scTemplate.Name == "ACPSetupCellTemplate" ||
                                scTemplate.Name == "ACPResultsCellTemplate")
                                return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            context.InvokeAsync(query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            context.InvokeAsync(progressMonitor, query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            context.InvokeAsync(invokeConfiguration, query);
            return query.CanUseDataTypes;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            var query = Create(SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return InvokeAsync(CurrentContext.AsQueryContext, SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, SourceComponentTemplate, TargetComponentTemplate, TransferName, SourceSystemProperties, TargetSystemProperties, TransferDataTypes);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModelCanUseTransferData Create()
        {
            return new ModelCanUseTransferData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModelCanUseTransferData Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return new ModelCanUseTransferData()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(new Output<List<string>>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ModelCanUseTransferData Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return new ModelCanUseTransferData()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(new Output<List<string>>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
        {
            SourceComponentTemplate = new_SourceComponentTemplate;
            _arguments_.Add("SourceComponentTemplate");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
        {
            TargetComponentTemplate = new_TargetComponentTemplate;
            _arguments_.Add("TargetComponentTemplate");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetTransferName(string new_TransferName)
        {
            TransferName = new_TransferName;
            _arguments_.Add("TransferName");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
        {
            SourceSystemProperties = new_SourceSystemProperties;
            _arguments_.Add("SourceSystemProperties");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
        {
            TargetSystemProperties = new_TargetSystemProperties;
            _arguments_.Add("TargetSystemProperties");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
        {
            TransferDataTypes = new_TransferDataTypes;
            _arguments_.Add("TransferDataTypes");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ModelCanUseTransferData SetCanUseDataTypes(Output<List<string>> new_CanUseDataTypes)
        {
            CanUseDataTypes = new_CanUseDataTypes;
            _arguments_.Add("CanUseDataTypes");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IQueryContext context)
        {
            if (CanUseDataTypes == null)
                SetCanUseDataTypes(new Output<List<string>>());
            context.InvokeAsync(this).Wait();
            return CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IQueryContext context)
        {
            if (CanUseDataTypes == null)
                SetCanUseDataTypes(new Output<List<string>>());
            context.InvokeAsync(this);
            return CanUseDataTypes;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (CanUseDataTypes == null)
                SetCanUseDataTypes(new Output<List<string>>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (CanUseDataTypes == null)
                SetCanUseDataTypes(new Output<List<string>>());
            context.InvokeAsync(progressMonitor, this);
            return CanUseDataTypes;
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
    }
}  
