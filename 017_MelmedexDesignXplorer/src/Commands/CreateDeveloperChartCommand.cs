/*
 * Creates a developer chart on a model's evaluation container and returns a reference to it.
 * Execute finds the container from the Model parameter's container name and reads its objects
 * container under a read lock. It then builds and names the chart under a write lock. After the
 * chart is created and updated, it is added to the container's chart features when that container
 * is an EvaluationContainer. Pending graphics work is then flushed and a tree-changed event is
 * published and awaited.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Graphics.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("CreateDeveloperChart", Namespace = "Parameters", Exposure = ExposureLevel.Unsupported)]
    public partial class CreateDeveloperChartCommand : ICommand
    {
        #region Parameters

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
        /// Parent ResponsePoint of the chart.
        /// </summary>
        [Parameter(IsOptional = true, Exposure = ExposureLevel.Unsupported)]
        public DataReference ResponsePoint;

        /// <summary>
        /// The DataReference of the Chart.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "chart")]
        public Output<DataReference> CreatedChart;

        #endregion

        #region Methods

        public void Execute(IFullContext context)
        {
            // When no evaluation container matches the model's container name, this throws an
            // ArgumentException naming Model.
            DataContainerReference evaluationContainer = Addin.GetEvaluationContainerReference(context, Model.Container.Name);
            if (evaluationContainer == null)
            {
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", new object[] { Model }), "Model");
            }

            DataObjectContainer objectsContainer;
            using (context.ContainerReadLock(evaluationContainer))
            {
                // The "as" cast yields null when the stored object is not a DataObjectContainer.
                objectsContainer = context.Project.GetContainerObject(evaluationContainer, "DesignXplorer_MagicKey") as DataObjectContainer;
            }

            BaseChartDataObject chartData;
            // The chart object is built and named while the write lock on the same container is
            // held. Per the DisplayText doc, an omitted name gets a default.
            using (context.ContainerWriteLock(evaluationContainer))
            {
                chartData = new DeveloperChartDataObject("Developer", objectsContainer);
                chartData.BuildDisplayText(DisplayText);
            }

            // Only response-point-dependent charts require ResponsePoint. For other charts a
            // supplied value is ignored.
            if (chartData.IsResponsePointDependent)
            {
                // The object cast makes this a plain reference null check that bypasses any ==
                // overload on DataReference.
                if ((object)ResponsePoint == null)
                {
                    throw new ArgumentException("A ResponsePoint must be provided for the requested ChartType", "ResponsePoint");
                }
                chartData.ResponsePoint = ResponsePoint;
            }

            // Create and Update run after the response point is assigned, so both calls see it.
            chartData.Create(context, Model);
            chartData.Update(context, null);

            // Registration in ChartFeatures is skipped without error when the container is not an
            // EvaluationContainer.
            var container = objectsContainer as EvaluationContainer;
            if (container != null)
            {
                container.ChartFeatures.Add(chartData.GetDataReference());
            }

            Output.SetIfNotNull(CreatedChart, chartData.GetDataReference());

            if (chartData.Chart != null)
            {
                // This waits for the chart's pending graphics operations before the tree-changed
                // event is published.
                FlushGraphicsOperations.InvokeAndWait(context, chartData.Chart);
            }

            ((IProtectedContext)context).EventManager.PublishAndWait(new DXTreeModelChangedEvent("CreateChart"));
        }

        #endregion
    }
}
