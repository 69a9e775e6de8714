using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("CreateMonitoringChart", Exposure = ExposureLevel.Project, Namespace = "Parameters")]
    public partial class CreateMonitoringChartCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, System.String DisplayText, System.Object ChartType, DataReference MonitoringChart)
        {
            return CreateMonitoringChartInvoker.InvokeAndWait(context, Model, DisplayText, ChartType, MonitoringChart);
        }

        #region Parameter properties/fields

        /// <summary>
        /// The model on which the chart is created.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string DisplayText;

        /// <summary>
        /// Type of chart to be created. The possible values depend on the type of Model. For instance, a ResponseSurface 
        /// model accepts Spider, LocalSensitivity and Response chart while a CorrelationModel accepts CorrelationMatrix, 
        /// DeterminationMatrix and CorrelationScatter charts.
        /// </summary>
        [Parameter]
        public MetaModelManager.enumChartType ChartType;
		
		/// <summary>
		/// Monitoring chart
		/// </summary>
		[Parameter]
		public DataReference MonitoringChart;

        /// <summary>
        /// The DataReference of the Chart.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "chart")]
        public Output<DataReference> CreatedChart;

        #endregion
        #region CanExecute implementation

        #endregion // CanExecute Implementation

        #region Execute implementation

        /// <summary>
        /// Checks run before any lock or object creation, so an unsupported chart type or a missing
        /// container fails without changing the model.
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (CanDisplayModelChartQuery.InvokeAndWait(context, Model, ChartType) == false)
            {
                throw new ArgumentException(String.Format("The ChartType {0} is not available for the Model {1}", ChartType, Model.Name), "ChartType");
            }

            EvaluationContainer container = Addin.GetEvaluationContainerObject(context, Model.Container.Name);
            if (container == null)
            {
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");
            }

            BaseMonitoringChartDataObject chart = null;
            IMonitoringChartData monitoringChart = context.Project.TryBind<IMonitoringChartData>(MonitoringChart);
            using (context.ContainerWriteLock(container.ContainerReference))
            {

                switch (ChartType)
                {
                    case MetaModelManager.enumChartType.MCT_CONVERGENCECRITERIA:
                        chart = new ConvergenceCriteriaChartDataObject("ConvergenceCriteria", container);
                        // An empty or missing DisplayText is handled by BuildDisplayText, which
                        // applies the default name for the chart type.
                        chart.BuildDisplayText(DisplayText);
                        break;
                    case MetaModelManager.enumChartType.MCT_PARAMETER_RELATIONSHIP:
                        // Only the parameter-relationship chart keeps a reference to
                        // MonitoringChart; the convergence-criteria chart is built from the
                        // container alone.
                        chart = new ParameterRelationshipChartDataObject("ParameterRelationship", container, MonitoringChart);
                        chart.BuildDisplayText(DisplayText);
                        break;
                    // Only the two monitoring chart types are built here; any other type that
                    // passes the query check still fails.
                    default:
                        throw new InvalidOperationException();
                }
            }

            // Create runs after the write lock is released; monitoringChart may be null when
            // MonitoringChart does not bind, and is passed through as is.
            chart.Create(context, Model, monitoringChart);
            // The chart is registered with the container only after Create succeeds, so a failing
            // Create leaves no entry in ChartFeatures.
            container.ChartFeatures.Add(chart.GetDataReference());
            CreatedChart.SetIfNotNull(chart.GetDataReference());
            // the chart must be displayed to get its picture from server
            if (chart.Chart != null)
                FlushGraphicsOperations.InvokeAndWait(context, chart.Chart);
            // Published last, once the chart is registered and rendered, so tree listeners see the
            // finished chart.
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("CreateChart"));
        }

        #endregion Execute implementation
    }
}
