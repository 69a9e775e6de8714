using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Graphics.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    [CommandAttribute("DuplicateChart", Exposure = default(ExposureLevel), Namespace = "Parameters")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "DuplicateChart")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "DuplicateChart")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "DuplicateChart")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "DuplicateChart")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DuplicateChart")]
    public class DuplicateChartCommand : ICommand
    {
        /// <summary>
        /// Duplicates a Chart entity. 
        /// The chart must be updated once after its creation by invoking its Update method. Then changes to its properties 
        /// will update the chart automatically.
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to duplicate a chart.
        /// </para>
        /// <code>
        ///     designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
        ///     dOEModel1 = designofExperiment1.GetModel()
        ///     designPointsCurvesChart1 = dOEModel1.GetChart(Name="DesignPointsCurves")
        ///     chart1 = dOEModel1.DuplicateChart(Chart=designPointsCurvesChart1)
        ///     chart1.Update()
        /// </code>
        /// </example>
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name returns the summary of the whole command. Any other name returns the
            // text for that parameter, or null if the name is unknown.
            if (paramName.Length == 0) return "<summary>\r\n Duplicates a Chart entity. \r\n The chart must be updated once after its creation by invoking its Update method. Then changes to its properties \r\n will update the chart automatically.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to duplicate a chart.\r\n </para>\r\n <code>\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     dOEModel1 = designofExperiment1.GetModel()\r\n     designPointsCurvesChart1 = dOEModel1.GetChart(Name=\"DesignPointsCurves\")\r\n     chart1 = dOEModel1.DuplicateChart(Chart=designPointsCurvesChart1)\r\n     chart1.Update()\r\n </code>\r\n </example>";
            if (paramName == "Model")
                return @"The model on which the source chart exists.";
            if (paramName == "Chart")
                return @"The source chart to duplicate.";
            if (paramName == "TargetModel")
                return "The model on which the duplicated chart is created.\r\n If this parameter is not set, the model of the source chart is used.";
            if (paramName == "TargetResponsePoint")
                return "Parent TargetResponsePoint of the chart.\r\n If this parameter is not set, the response point of the source chart is used if applicable.";
            if (paramName == "DisplayText")
                return @"Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType.";
            if (paramName == "CreatedChart")
                return @"The DataReference of the Chart."; 
            return null;
        }

        /// <summary>
        /// This list is created lazily on first use. It records which setters were called, so unset
        /// optional parameters can be told apart from ones explicitly set to null.
        /// </summary>
        private List<string> _arguments_ { get { if (_argumentsList_ == null) _argumentsList_ = new List<string>(); return _argumentsList_; } }

        [Parameter()]
        public DataReference Model;

        [Parameter()]
        public DataReference Chart;

        [Optional()]
        [Parameter(IsOptional = true, Default = null)]
        public DataReference TargetModel;

        [Optional()]
        [Parameter(IsOptional = true, Default = null)]
        public DataReference TargetResponsePoint;

        [Optional()]
        [Parameter(IsOptional = true)]
        public string DisplayText;

        [Parameter(ReturnValueVariableName = "chart", IsReturnValue = true)]
        public Output<DataReference> CreatedChart;

        public DuplicateChartCommand SetModel(DataReference new_Model) { this.Model = new_Model; _arguments_.Add("Model"); return this; }
        public DuplicateChartCommand SetChart(DataReference new_Chart) { this.Chart = new_Chart; _arguments_.Add("Chart"); return this; }
        public DuplicateChartCommand SetTargetModel(DataReference new_TargetModel) { this.TargetModel = new_TargetModel; _arguments_.Add("TargetModel"); return this; }
        public DuplicateChartCommand SetTargetResponsePoint(DataReference new_TargetResponsePoint) { this.TargetResponsePoint = new_TargetResponsePoint; _arguments_.Add("TargetResponsePoint"); return this; }
        public DuplicateChartCommand SetDisplayText(string new_DisplayText) { this.DisplayText = new_DisplayText; _arguments_.Add("DisplayText"); return this; }
        public DuplicateChartCommand SetCreatedChart(Output<DataReference> new_CreatedChart) { this.CreatedChart = new_CreatedChart; _arguments_.Add("CreatedChart"); return this; }

        public DataReference InvokeAndWait(IProtectedContext context)
        {
            // Each instance entry point makes sure an Output exists before dispatching, so
            // CreatedChart.Get() or the returned handle always has a target.
            if (this.CreatedChart == null)
                SetCreatedChart(new Output<DataReference>());

            // This blocks until the command finishes, so Get() returns the value that Execute set.
            context.InvokeAsync(this).Wait();
            return CreatedChart.Get();
        }
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (this.CreatedChart == null)
                SetCreatedChart(new Output<DataReference>());

            // The call does not wait. The returned Output is filled only when Execute reaches the
            // SetIfNotNull step.
            context.InvokeAsync(this);
            return CreatedChart;
        }
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.CreatedChart == null)
                SetCreatedChart(new Output<DataReference>());

            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedChart.Get();
        }
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.CreatedChart == null)
                SetCreatedChart(new Output<DataReference>());

            context.InvokeAsync(progressMonitor, this);
            return CreatedChart;
        }

        public static Output<DataReference> InvokeAsync(IProtectedContext context, 
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            ___cmd___.SetCreatedChart(createdChart); context.InvokeAsync(___cmd___);
            return createdChart;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, 
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint = null, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText = null)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            // WillBeWaitedFor is set because this overload blocks on the task right after
            // dispatching it.
            ___cmd___.SetCreatedChart(createdChart); InvokeConfiguration ___invconf___ = new InvokeConfiguration(); ___invconf___.WillBeWaitedFor = true;

            context.InvokeAsync(___invconf___, ___cmd___).Wait();
            return createdChart.Get();
        }

        public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            ___cmd___.SetCreatedChart(createdChart); context.InvokeAsync(progressMonitor, ___cmd___);
            return createdChart;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            ___cmd___.SetCreatedChart(createdChart); InvokeConfiguration ___invconf___ = new InvokeConfiguration(); ___invconf___.WillBeWaitedFor = true; ___invconf___.ProgressMonitor = progressMonitor;

            context.InvokeAsync(___invconf___, ___cmd___).Wait();
            return createdChart.Get();
        }

        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration,
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            ___cmd___.SetCreatedChart(createdChart); context.InvokeAsync(invokeConfiguration, ___cmd___);
            return createdChart;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration,
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the caller's
            // own object is left unchanged.
            ___cmd___.SetCreatedChart(createdChart); invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, ___cmd___).Wait();
            return createdChart.Get();
        }

        public static Output<DataReference> InvokeAsync(
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            // This overload has no explicit context and uses the ambient CurrentContext.
            ___cmd___.SetCreatedChart(createdChart); CurrentContext.AsCommandContext.InvokeAsync(___cmd___);
            return createdChart;
        }
        public static DataReference InvokeAndWait(
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            ___cmd___.SetCreatedChart(createdChart); InvokeConfiguration ___invconf___ = new InvokeConfiguration(); ___invconf___.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(___invconf___, ___cmd___).Wait();
            return createdChart.Get();
        }

        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration,
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            ___cmd___.SetCreatedChart(createdChart); CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, ___cmd___);
            return createdChart;
        }
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration,
                                                        /*!< The model on which the source chart exists. */ DataReference Model, 
                                                        /*!< The source chart to duplicate. */ DataReference Chart, 
                                                        /*!< The model on which the duplicated chart is created.
 If this parameter is not set, the model of the source chart is used. */ DataReference TargetModel, 
                                                        /*!< Parent TargetResponsePoint of the chart.
 If this parameter is not set, the response point of the source chart is used if applicable. */ DataReference TargetResponsePoint, 
                                                        /*!< Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType. */ String DisplayText)
        {
            DuplicateChartCommand ___cmd___ = new DuplicateChartCommand();
            ___cmd___.SetModel(Model);
            ___cmd___.SetChart(Chart);
            ___cmd___.SetTargetModel(TargetModel);
            ___cmd___.SetTargetResponsePoint(TargetResponsePoint);
            ___cmd___.SetDisplayText(DisplayText);
            Output<DataReference> createdChart = new Output<DataReference>();
            // The caller's configuration is cloned here as well, so setting WillBeWaitedFor does
            // not leak back to the caller.
            ___cmd___.SetCreatedChart(createdChart); invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, ___cmd___).Wait();
            return createdChart.Get();
        }
        public static DuplicateChartCommand Create() { return new DuplicateChartCommand(); }
        /// <summary>
        /// This overload leaves TargetModel, TargetResponsePoint and DisplayText unset. Execute
        /// then takes the target model from the source chart and reuses the source response point
        /// when needed.
        /// </summary>
        public static DuplicateChartCommand Create(DataReference Model, DataReference Chart) { DuplicateChartCommand command = new DuplicateChartCommand(); command.SetModel(Model); command.SetChart(Chart); Output<DataReference> createdChart = new Output<DataReference>(); command.SetCreatedChart(createdChart); return command; }
        /// <summary>
        /// Every parameter is marked as specified here, including any passed as null.
        /// </summary>
        public static DuplicateChartCommand Create(DataReference Model, DataReference Chart, DataReference TargetModel, DataReference TargetResponsePoint, String DisplayText) { DuplicateChartCommand command = new DuplicateChartCommand(); command.SetModel(Model); command.SetChart(Chart); command.SetTargetModel(TargetModel); command.SetTargetResponsePoint(TargetResponsePoint); command.SetDisplayText(DisplayText); Output<DataReference> createdChart = new Output<DataReference>(); command.SetCreatedChart(createdChart); return command; }

        /// <summary>
        /// The getter may return null if no setter has ever run. The setter copies the incoming
        /// sequence, so later changes to the caller's collection do not affect this command.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_ { 
            get { return _argumentsList_; } 
            set { _argumentsList_ = new List<string>(value); } 
        }


        public bool _IsArgListProcessed_;
        private List<string> _argumentsList_;

        /// <summary>
        /// Validates the inputs, resolves the target model and response point, then creates the
        /// chart through CreateChartCommand and copies the source settings onto it. Every check
        /// runs before CreateChartCommand, so a rejected call leaves no half-built chart in the
        /// project.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Model is resolved by container name to its evaluation container, and the chart must
            // live there. Comparing Chart.Container with Model.Container directly would reject
            // charts that are stored in the evaluation container.
            DataContainerReference modelContainer = Addin.GetEvaluationContainerReference(context, Model.Container.Name);
            if (modelContainer != Chart.Container)
                throw new ArgumentException("The chart doesn't belong to the correct container.", "Chart");

            // Only the type is checked here. Whether the point belongs to the target model is
            // checked further down, and only when TargetModel was also given.
            if (TargetResponsePoint != null && TargetResponsePoint.Type != "ResponsePoint")
                throw new ArgumentException("It's not a response point.", "TargetResponsePoint");

            if (TargetModel != null)
            {
                // Only the type string is compared, not the container. A target of the same model
                // type in another container is accepted.
                if (TargetModel.Type != Model.Type)
                    throw new ArgumentException("The target model must be of the same type than the source model.", "TargetModel");

                if (TargetResponsePoint != null)
                {
                    // The point must sit in the evaluation container of the target model, not of
                    // the source. Otherwise the new chart would be parented to a point the target
                    // model does not own.
                    DataContainerReference modelContainer2 = Addin.GetEvaluationContainerReference(context, TargetModel.Container.Name);
                    if (modelContainer2 != TargetResponsePoint.Container)
                        throw new ArgumentException("The response point doesn't belong to the correct container.", "TargetResponsePoint");
                }
            }
            else if (TargetResponsePoint != null)
            {
                // If only a response point is given, the target model is taken from that point's
                // container. The point then belongs to the target by construction, so no container
                // check is needed on this branch.
                TargetModel = Addin.GetMetaModelFromContainer(context, TargetResponsePoint.Container);
            }
            else
            {
                // With neither target given, the copy goes onto the source model. This makes the
                // "TargetModel == Model" test below true, which lets a response-point-dependent
                // chart reuse its source point.
                TargetModel = this.Model;
            }

            Melmedex.DesignXplorer.MetaModelManager.enumChartType chartType;
            bool isResponsePointDependent;
            DataReference sourceResponsePoint = null;
            // ChartType, IsResponsePointDependent and ResponsePoint are all read under one read
            // lock. This gives one consistent view of the source chart, and the lock is released
            // before the new chart is created.
            using (context.ContainerReadLock(Chart.Container))
            {
                if (!context.Project.Implements<BaseChartDataObject>(Chart))
                    throw new ArgumentException("It's not a chart.", "Chart");

                chartType = (Melmedex.DesignXplorer.MetaModelManager.enumChartType)context.Project.GetProperty(Chart, "ChartType");
                // These two chart types are refused outright, before any target checks, so nothing
                // is created for them.
                if (chartType == Melmedex.DesignXplorer.MetaModelManager.enumChartType.IMMAdditionalOutputChart
                    || chartType == Melmedex.DesignXplorer.MetaModelManager.enumChartType.IMM3ResultsTableChart)
                    throw new ArgumentException("This chart can't be duplicated", "Chart");

                isResponsePointDependent = (bool)context.Project.GetProperty(Chart, "IsResponsePointDependent");

                if (isResponsePointDependent)
                    sourceResponsePoint = (DataReference)context.Project.GetProperty(Chart, "ResponsePoint");
            }

            // This must run after the read-locked block, because isResponsePointDependent and
            // sourceResponsePoint are only known once the source chart has been read.
            // TargetResponsePoint may already have been filled from the caller's argument, but
            // never from TargetModel resolution.
            if (isResponsePointDependent && TargetResponsePoint == null)
            {
                // Reusing the source response point is allowed only when the chart stays on its
                // own model. A point from a different model would not belong to the target
                // container, so the caller must pass one explicitly.
                if (TargetModel == Model) // the target is the sameas the source
                    TargetResponsePoint = sourceResponsePoint;
                else
                    throw new ArgumentException("A response point must be passed as argument for this kind of chart.", "TargetResponsePoint");
            }
            else if (!isResponsePointDependent && TargetResponsePoint != null)
            {
                // A chart that does not depend on a response point must not receive one, even if
                // it would fit the target container.
                throw new ArgumentException("The response point must be omitted for this kind of chart.", "TargetResponsePoint");
            }

            // The chart type is taken from the source. DisplayText may be null, in which case
            // CreateChartCommand applies its own default name for that type.
            DataReference newChartDataRef = CreateChartCommand.InvokeAndWait(context, TargetModel, DisplayText, (Melmedex.DesignXplorer.MetaModelManager.enumChartType)chartType, TargetResponsePoint);
            BaseChartDataObject newChart = context.Project.TryBind<BaseChartDataObject>(newChartDataRef);
            // Settings are copied only after creation, so DuplicateProperties acts on a chart that
            // already belongs to the target model and response point.
            newChart.DuplicateProperties(context, Chart);

            // The output is set after the properties are copied, so a waiting caller never
            // receives a reference to a chart that still has default settings.
            Output.SetIfNotNull(CreatedChart, newChartDataRef);

            // Graphics are flushed only when a graphics chart object exists. The docs still
            // require an explicit Update call after duplication.
            if (newChart.Chart != null)
                FlushGraphicsOperations.InvokeAndWait(context, newChart.Chart);

            // The tree change is announced with the same "CreateChart" event that a plain chart
            // creation uses.
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("CreateChart"));
        }
    }
}
