using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("GetSystemType", Namespace = "Mechanical", Exposure = ExposureLevel.Public)]
    public class GetSystemType : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReferenceSet> PropertiesEntities;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            IEnumerable<DataReference> designDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "MechanicalSystemType");
            List<DataReference> listOfDataReferences = new List<DataReference>();

            //Mechanical properties
            foreach (DataReference dataReference in designDataReferences)
            {
                listOfDataReferences.Add(dataReference);
                break;//Only one instance need to be returned
            }

            //System properties
            IEnumerable<DataReference> systemDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "PhysicsType");

            foreach (DataReference dataReference in systemDataReferences)
            {
                listOfDataReferences.Add(dataReference);
                break;//Only one instance need to be returned
            }

            //Simulation results data model properties
            if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationResults" && ExternalModelOutputProviderHelper.IsExternalModelOutputProvidingSystem(context, Container) && ExternalModelOutputProviderHelper.HasResultToModelLinkConnection(context, Container))
            {
                IEnumerable<DataReference> systemDataReferencesForCdb = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "StaticOptionsForCdb");
                if (systemDataReferencesForCdb != null)
                {
                    listOfDataReferences.AddRange(systemDataReferencesForCdb);
                }
                IEnumerable<DataReference> systemDataReferencesForModalCdb = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ModalOptionsForCdb");
                if (systemDataReferencesForModalCdb != null)
                {
                    listOfDataReferences.AddRange(systemDataReferencesForModalCdb);
                }

                IEnumerable<DataReference> systemDataReferencesForImport = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "SimulationImportOptionsForResult");
                if (systemDataReferencesForImport != null)
                {
                    listOfDataReferences.AddRange(systemDataReferencesForImport);
                }
            }

            //Simulation solution data model properties
            if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                listOfDataReferences.Add(ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "SimulationSolutionSettings")));
                using (context.ContainerReadLock(Container))
                {
                    listOfDataReferences.Add(BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateDataReference(context, Container, "ExtendedComponentSettingsForRsmDpUpdate"));
                    listOfDataReferences.Add(BaseGetExpertPropertiesQuery.GetExpertPropertiesDataReference(context, Container));
                }

                if (SimulationSolutionOutputProviderHelper.IsSimulationSolutionOutputProvidingSystem(context, Container) && SimulationSolutionOutputProviderHelper.HasSolutionToModelLinkConnection(context, Container))
                {
                    IEnumerable<DataReference> solutionToModelDataReferencesForSim = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "StaticUpdateOptionsForCdbTransfer");
                    if (solutionToModelDataReferencesForSim != null)
                    {
                        listOfDataReferences.AddRange(solutionToModelDataReferencesForSim);
                    }
                    IEnumerable<DataReference> solutionToModelDataReferencesForMSim = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ModalUpdateOptionsForCdbTransfer");
                    if (solutionToModelDataReferencesForMSim != null)
                    {
                        listOfDataReferences.AddRange(solutionToModelDataReferencesForMSim);
                    }
                    IEnumerable<DataReference> solutionToModelDataReferencesForModelImport = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "RBDUpdateOptionsForMechdbTransfer");
                    if (solutionToModelDataReferencesForModelImport != null)
                    {
                        listOfDataReferences.AddRange(solutionToModelDataReferencesForModelImport);
                    }
                }
            }


            //Design assessment data model properties
            if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
            {
                listOfDataReferences.Add(ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "DesignAssessmentSetupSettingsType")));
            }

            //Simulation data model properties
            if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                IEnumerable<DataReference> modelDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "SimulationMeshProperties");
                if (modelDataReferences != null)
                {
                    listOfDataReferences.AddRange(modelDataReferences);
                }

                IEnumerable<DataReference> modelDataReferencesAssemblySettings = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralModelAssemblyProperties");
                if (modelDataReferencesAssemblySettings != null)
                {
                    listOfDataReferences.AddRange(modelDataReferencesAssemblySettings);
                }
                DataReference modelConversionOptionsDataReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "MeshConversionOptionsEntity"));
                if (modelConversionOptionsDataReference != null)
                {
                    listOfDataReferences.Add(modelConversionOptionsDataReference);
                }

                IEnumerable<DataReference> modelConversionDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "SimulationImportOptions");
                if (modelConversionDataReferences != null)
                {
                    listOfDataReferences.AddRange(modelConversionDataReferences);
                }

                IEnumerable<DataReference> modelConversionDataReferencesForACP = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ACPImportOptions");
                if (modelConversionDataReferencesForACP != null)
                {
                    listOfDataReferences.AddRange(modelConversionDataReferencesForACP);
                }

                IEnumerable<DataReference> modelConversionDataReferencesForACPExport = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ModelOutputSettingsForACP");
                if (modelConversionDataReferencesForACPExport != null)
                {
                    listOfDataReferences.AddRange(modelConversionDataReferencesForACPExport);
                }
            }

            PropertiesEntities.Set(new DataReferenceSet(listOfDataReferences));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            context.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            Output<DataReferenceSet> result = new Output<DataReferenceSet>();
            GetSystemType query = Create(Container).SetPropertiesEntities(result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSystemType Create()
        {
            return new GetSystemType();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSystemType Create(DataContainerReference Container)
        {
            return new GetSystemType().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSystemType SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSystemType SetPropertiesEntities(Output<DataReferenceSet> new_PropertiesEntities)
        {
            PropertiesEntities = new_PropertiesEntities;
            _arguments_.Add("PropertiesEntities");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(this).Wait();
            return PropertiesEntities.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(this);
            return PropertiesEntities;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, this).Wait();
            return PropertiesEntities.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, this);
            return PropertiesEntities;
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

        private void EnsureOutput()
        {
            if (PropertiesEntities == null)
            {
                SetPropertiesEntities(new Output<DataReferenceSet>());
            }
        }
    }
}
