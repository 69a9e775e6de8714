using System;
using System.Collections;
using System.Collections.Generic;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.ProjectSchematic;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;



using System.CodeDom.Compiler;
namespace Melmedex.DesignXplorer.Queries {
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "GetDataEntityQueryInfo")]
    [QueryAttribute("GetDXDataEntityQueryInfo", Namespace = "Parameters", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Correlation", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:DOE", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel", "GetDataEntityQueryInfo")]
    public class GetDXDataEntityQueryInfo : IQuery {
        /// <summary>
        /// Return the specific query used to access the given Project Schematic entity.
        /// </summary>
        public void Execute(IQueryContext context) {
            CommandReference query = null;
            ArgumentDictionary args = new ArgumentDictionary(); // The collection of inputs to pass to the specific query.

            switch (this.Entity.Type) {
                #region Parameter
                case "InputParameter":
                case "OutputParameter": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetDXParameterQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region
                case "DiscreteLevel": {
                    query = new CommandReference(typeof(GetParameterDiscreteLevelQuery));
                    DataReference parameter;
                    using (context.ContainerReadLock(this.Entity.Container)) {
                        parameter = (DataReference)context.Project.GetProperty(this.Entity, "Parameter");
                    }
                    args.Add("Parameter", parameter);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region
                case "ROMVariable": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetDXVariableQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region ParameterRelationship
                case "ParameterRelationship": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);
                    query = new CommandReference(typeof(GetParameterRelationshipQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region
                case "CorrelationModel":
                case "DOEModel":
                case "OptimizationModel":
                case "ResponseSurfaceModel":
                case "SixSigmaModel":
                case "ROModel":
                case "RomBuilder": {
                    query = new CommandReference(typeof(GetModelQuery));
                    args.Add("Container", this.Container);
                    break;
                }
                #endregion

                #region ParametricTable
                case "ParametricTable": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);
                    query = new CommandReference(typeof(GetParametricTableQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region OptimizationCriterion
                case "OptimizationCriterion": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);
                    DataReference parameter = GetDXParameterQuery.InvokeAndWait(context, metaModel, this.Entity.Name);

                    query = new CommandReference(typeof(GetOptimizationCriterionQuery));
                    args.Add("Parameter", parameter);
                    break;
                }
                #endregion

                #region MinMaxSearch
                case "MinMaxSearch": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetMinMaxSearchQuery));
                    args.Add("Model", metaModel);
                    break;
                }
                #endregion

                #region
                case "ParameterStatistics": {
                    var paramStatisticsDataObject = context.Project.TryBind<ParameterStatisticsDataObject>(this.Entity);
                    query = new CommandReference(typeof(GetParameterStatisticsQuery));
                    args.Add("Parameter", paramStatisticsDataObject.Parameter);
                    break;
                }
                #endregion

                #region
                case "GoodnessOfFit": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetGoodnessOfFitQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region
                case "DesignPointReportSetting": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetDesignPointReportSettingQuery));
                    args.Add("Model", metaModel);
                    break;
                }
                #endregion

                #region
                case "ResponsePoint": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetResponsePointQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region
                case "CandidatePoint": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetCandidatePointQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region
                case "CustomCandidatePoint": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetCustomCandidatePointQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region Chart
                case "CorrelationMatrixChart":
                case "CorrelationScatterChart":
                case "DesignPointsCurvesChart":
                case "DesignPointsParallelChart":
                case "DeterminationMatrixChart":
                case "DistributionChart":
                case "LocalSensitivityChart":
                case "LocalSensitivityCurvesChart":
                case "ResponseChart":
                case "SamplesChart":
                case "SensitivitiesChart":
                case "SpiderChart":
                case "StatisticsChart":
                case "TradeoffChart":
                case "PredictedvsObservedScatterChart":
                case "ConvergenceCurvesChart":
                case "DeterminationHistogramChart":
                case "CandidatesChart":
                case "HistoryChart": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetChartQuery));
                    args.Add("Model", metaModel);
                    args.Add("Name", this.Entity.Name);
                    break;
                }
                #endregion

                #region ConvergenceCriteriaChart
                case "ConvergenceCriteriaChart": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);
                    query = new CommandReference(typeof(GetConvergenceChartQuery));
                    args.Add("Model", metaModel);
                    break;
                }
                #endregion

                #region
                case "ParameterRelationshipChart": {
                    var parameterRelationshipChartDataObject = context.Project.TryBind<ParameterRelationshipChartDataObject>(this.Entity);
                    query = new CommandReference(typeof(GetParameterRelationshipChartQuery));
                    args.Add("ParameterRelationship", parameterRelationshipChartDataObject.ParameterRelationship);
                    break;
                }
                #endregion

                #region
                case "CCDMethod":
                case "OSFDMethod":
                case "BBDMethod":
                case "CustomDOEMethod":
                case "CustomDOEPlusSampling":
                case "SPGDMethod":
                case "LHSDMethod":
                case "SamplingMethod": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetEntityPropertyQuery));
                    args.Add("Entity", metaModel);
                    args.Add("Name", "Method");
                    break;
                }
                #endregion

                #region
                case "ScreeningOptimization":
                case "MOGAOptimization":
                case "AmoOptimization":
                case "AsoOptimization":
                case "NlpqlOptimization":
                case "MisqpOptimization":
                case "OptimizationMethod": {
                    DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context, this.Container);

                    query = new CommandReference(typeof(GetEntityPropertyQuery));
                    args.Add("Entity", metaModel);
                    args.Add("Name", "Method");
                    break;
                }
                #endregion

                #region
                case "CustomParameterProperties": {
                    var customPropertiesBaseDataObject = context.Project.TryBind<CustomPropertiesBaseDataObject>(this.Entity);

                    query = new CommandReference(typeof(GetCustomParameterDefinitionQuery));
                    args.Add("Parameter", customPropertiesBaseDataObject.CurrentObject.GetDataReference());
                    args.Add("ExtensionName", customPropertiesBaseDataObject.ExtensionObjectFullName);
                    break;
                }
                #endregion

                #region
                case "CustomObjectiveProperties": {
                    var customPropertiesBaseDataObject = context.Project.TryBind<CustomPropertiesBaseDataObject>(this.Entity);

                    query = new CommandReference(typeof(GetCustomObjectiveDefinitionQuery));
                    args.Add("OptimizationCriterion", customPropertiesBaseDataObject.CurrentObject.GetDataReference());
                    args.Add("ExtensionName", customPropertiesBaseDataObject.ExtensionObjectFullName);
                    break;
                }
                #endregion

                #region CustomConstraintProperties
                case "CustomConstraintProperties": {
                    var customPropertiesBaseDataObject = context.Project.TryBind<CustomPropertiesBaseDataObject>(this.Entity);

                    query = new CommandReference(typeof(GetCustomConstraintDefinitionQuery));
                    args.Add("OptimizationCriterion", customPropertiesBaseDataObject.CurrentObject.GetDataReference());
                    args.Add("ExtensionName", customPropertiesBaseDataObject.ExtensionObjectFullName);
                    break;
                }
                #endregion
            }

            this.Query.Set(query);
            this.QueryArguments.Set(args);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(inst_ );
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            var invokeConfiguration_ = new InvokeConfiguration();
            invokeConfiguration_.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration_, inst_ ).Wait();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, inst_ );
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            var invokeConfiguration_ = new InvokeConfiguration();
            invokeConfiguration_.WillBeWaitedFor = true;
            invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration_, inst_ ).Wait();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, inst_ );
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, inst_ ).Wait();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            return inst_.InvokeAsync(CurrentContext.AsQueryContext);
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            var invokeConfiguration_ = new InvokeConfiguration();
            invokeConfiguration_.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration_, inst_).Wait();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, inst_);
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, inst_).Wait();
        }


        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDXDataEntityQueryInfo Create() {
            return new GetDXDataEntityQueryInfo();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDXDataEntityQueryInfo Create(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments) {
            GetDXDataEntityQueryInfo inst_ = new GetDXDataEntityQueryInfo();
            inst_.SetContainer(Container);
            inst_.SetEntity(Entity);
            inst_.SetQuery(Query);
            inst_.SetQueryArguments(QueryArguments);
            return inst_;
        }


        [ParameterAttribute]
        public DataContainerReference Container;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDXDataEntityQueryInfo SetContainer(DataContainerReference new_Container) {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        [ParameterAttribute]
        public DataReference Entity;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDXDataEntityQueryInfo SetEntity(DataReference new_Entity) {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }


        [ParameterAttribute]
        public Output<CommandReference> Query;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDXDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query) {
            Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }


        [ParameterAttribute]
        public Output<ArgumentDictionary> QueryArguments;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDXDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments) {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }


        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context) {
            context.InvokeAsync(this).Wait();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context) {
            return context.InvokeAsync(this);
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }


        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0){
            return "<summary>\r\n Return the specific query used to access the given Project Schematic entity.\r\n </summary>";}
            if (paramName == "Container"){ return @"The owning container."; }

            if (paramName == "Entity"){ return @"The entity of interest."; }

            if (paramName == "Query"){ return @"The query to use for accessing the container."; }

            if (paramName == "QueryArguments"){ return @"The query arguments to use for accessing the container."; }

            return null;
        }
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); }
                return _argumentsList_;
            }
        }
    }
}
