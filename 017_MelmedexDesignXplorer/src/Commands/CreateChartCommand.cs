/*
 * Creates a chart data object of the requested type for a DesignXplorer model and returns a
 * reference to it. Execute first asks CanDisplayModelChartQuery whether the chart type is allowed
 * for the model. It then finds the model's evaluation container and reads its container object
 * under a read lock. Under a write lock it builds the chart class that matches ChartType and sets
 * its display text. After the lock it attaches a response point when the chart needs one, calls
 * Create, lists the chart in an EvaluationContainer's ChartFeatures, sets the output, flushes
 * graphics and publishes a tree-changed event, except that an existing Candidates chart is
 * returned as is.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Graphics.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    [Command(Name = "CreateChart", Namespace = "Parameters", Exposure = ExposureLevel.Python)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "CreateChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "CreateChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "CreateChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "CreateChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "CreateChart")]
    public partial class CreateChartCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, System.String DisplayText, System.Object ChartType, DataReference ResponsePoint = null)
        {
            // Forwards every argument unchanged to CreateChartInvoker; ChartType is typed object
            // here, while the command field is the enum.
            return CreateChartInvoker.InvokeAndWait(context, Model, DisplayText, ChartType, ResponsePoint);
        }

        /// <summary>
        /// Required; its Container.Name selects the evaluation container, and Create is called
        /// against it.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Optional, so it may be null when it reaches BuildDisplayText.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string DisplayText;

        /// <summary>
        /// Selects the concrete chart class in Execute's switch and must pass
        /// CanDisplayModelChartQuery for this Model.
        /// </summary>
        [Parameter]
        public MetaModelManager.enumChartType ChartType;

        /// <summary>
        /// Read only when the built chart reports IsResponsePointDependent; for other charts it is
        /// ignored.
        /// </summary>
        [Parameter(IsOptional = true, Exposure = ExposureLevel.Internal)]
        public DataReference ResponsePoint;

        /// <summary>
        /// Filled through Output.SetIfNotNull and exposed to scripts as the variable "chart".
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "chart")]
        public Output<DataReference> CreatedChart;

        public void Execute(IFullContext context)
        {
            // Validation runs before any lock is taken or any object is built, so an unsupported
            // type and model pair fails with an ArgumentException naming ChartType.
            if (!CanDisplayModelChartQuery.InvokeAndWait(context, Model, ChartType))
                throw new ArgumentException(string.Format("The ChartType {0} is not available for the Model {1}", ChartType, Model.Name), "ChartType");

            // The evaluation container is looked up by the name of the model's own container.
            DataContainerReference evaluationContainerReference = Addin.GetEvaluationContainerReference(context, Model.Container.Name);
            if (evaluationContainerReference == null)
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");

            DataObjectContainer dataObjectContainer;
            // The read lock covers only the fetch; the `as` cast gives null when the object is not
            // a DataObjectContainer.
            using (context.ContainerReadLock(evaluationContainerReference))
                dataObjectContainer = context.Project.GetContainerObject(evaluationContainerReference, "DesignXplorer_MagicKey") as DataObjectContainer;

            BaseChartDataObject chartDataObject = null;
            // Each chart constructor receives the container, so construction and display-text
            // setup happen while holding the write lock.
            using (context.ContainerWriteLock(evaluationContainerReference))
            {
                // Each case passes a fixed name string to the chart constructor.
                switch (ChartType)
                {
                    case MetaModelManager.enumChartType.eChartCorrelationMatrix:
                        chartDataObject = new CorrelationChartDataObject("CorrelationMatrix", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartCorrelationScatter:
                        chartDataObject = new CorrelationScatterChartDataObject("CorrelationScatter", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartDeterminationMatrix:
                        chartDataObject = new DeterminationMatrixChartDataObject("DeterminationMatrix", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartDistribution:
                        chartDataObject = new DistributionChartDataObject("Distribution", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartLocalSensitivity:
                        chartDataObject = new LocalSensitivityChartDataObject("LocalSensitivity", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartLocalSensitivityCurves:
                        chartDataObject = new LocalSensitivityCurvesChartDataObject("LocalSensitivityCurves", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartResponse:
                        chartDataObject = new ResponseChartDataObject("Response", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartSamples:
                        chartDataObject = new SamplesChartDataObject("Samples", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartSensitivities:
                        chartDataObject = new SensitivitiesChartDataObject("Sensitivities", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartSpider:
                        chartDataObject = new SpiderChartDataObject("Spider", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartStatistics:
                        chartDataObject = new StatisticsChartDataObject("Statistics", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartTradeoff:
                        chartDataObject = new TradeoffChartDataObject("Tradeoff", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartDesignPointsParallel:
                        chartDataObject = new DesignPointsParallelChartDataObject("DesignPointsParallel", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartDesignPointsCurves:
                        chartDataObject = new DesignPointsCurvesDataObject("DesignPointsCurves", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartPowerPredictedVsObserved:
                        chartDataObject = new PredictedvsObservedScatterChartDataObject("PredictedvsObservedScatter", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartPowerHistogram:
                        chartDataObject = new DeterminationHistogramChartDataObject("DeterminationHistogram", dataObjectContainer);
                        break;
                    case MetaModelManager.enumChartType.eChartConvergenceCurves:
                        chartDataObject = new ConvergenceCurvesChartDataObject("ConvergenceCurves", dataObjectContainer);
                        break;
                    // Contour has no chart class in this switch and throws
                    // InvalidOperationException, just like any type that reaches default.
                    case MetaModelManager.enumChartType.eChartContour:
                        throw new InvalidOperationException();
                    case MetaModelManager.enumChartType.eChartCandidates:
                        BaseChartDataObject chart;
                        // Looks for an existing chart with type name "CandidatesChart" and name
                        // "Candidates". If it exists, its reference is returned at once. That path
                        // skips Create, ChartFeatures registration, the graphics flush and the
                        // event, so a second Candidates request returns the first chart's
                        // reference.
                        if (dataObjectContainer.TryGetDataObject(new TypeNamePair("CandidatesChart", "Candidates"), out chart))
                        {
                            Output.SetIfNotNull(CreatedChart, chart.GetDataReference());
                            return;
                        }

                        chartDataObject = new CandidatesChartDataObject("Candidates", dataObjectContainer);
                        break;
                    default:
                        throw new InvalidOperationException();
                }

                // Runs inside the write lock, after the switch has produced a chart object.
                chartDataObject.BuildDisplayText(DisplayText);
            }

            // The response point rule comes from the chart object, so it can only be checked after
            // construction.
            if (chartDataObject.IsResponsePointDependent)
            {
                if (ResponsePoint == null)
                    throw new ArgumentException("A ResponsePoint must be provided for the requested ChartType", "ResponsePoint");
                chartDataObject.ResponsePoint = ResponsePoint;
            }

            // Runs after ResponsePoint has been assigned and outside the write lock.
            chartDataObject.Create(context, Model);

            // Only an EvaluationContainer keeps a ChartFeatures list; any other container type
            // skips this registration.
            var evaluationContainer = dataObjectContainer as EvaluationContainer;
            if (evaluationContainer != null)
                evaluationContainer.ChartFeatures.Add(chartDataObject.GetDataReference());

            // The output is set before the graphics flush and the event, and it is the same
            // reference that was added to ChartFeatures.
            Output.SetIfNotNull(CreatedChart, chartDataObject.GetDataReference());

            // The flush is skipped when Create left Chart null.
            if (chartDataObject.Chart != null)
                FlushGraphicsOperations.InvokeAndWait(context, chartDataObject.Chart);

            // PublishAndWait blocks until the "CreateChart" tree-change notification has been
            // published.
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("CreateChart"));
        }
    }
}
