using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Duplicates a Chart entity attached to a Response Point.
    /// The chart must be updated once after its creation by invoking its Update method. Then changes to its properties 
    /// will update the chart automatically.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to duplicate a chart.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     responsePoint = model.GetResponsePoint(Name="Response Point 1")
    ///     spiderChart = responsePoint.GetChart(Name="Spider")
    ///     spiderChart2 = responsePoint.DuplicateChart(Chart=spiderChart)
    ///     spiderChart2.Update()
    /// </code>
    /// </example>

    [Command(
        Name = "DuplicateResponsePointChart",
        Namespace = "Parameters",
        Exposure = ExposureLevel.NotExposed)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "DuplicateChart")]
    public class DuplicateResponsePointChartCommand : ICommand
    {
        /// <summary>
        /// ResponsePoint DataReference
        /// </summary>
        [Parameter]
        public DataReference ResponsePoint;

        /// <summary>
        /// The source chart to duplicate.
        /// </summary>
        [Parameter]
        public DataReference Chart;

        /// <summary>
        /// ResponsePoint on which the duplicated chart is created.
        /// If this parameter is not set, the response point of the source chart is used.
        /// </summary>
        [Parameter(
            IsOptional = true,
            Default = null)]
        [Optional]
        public DataReference TargetResponsePoint = null;

        /// <summary>
        /// Displayed name of the chart. If not specified, a default name is applied, depending on the value of ChartType.
        /// </summary>
        [Parameter(
            IsOptional = true)]
        [Optional]
        public string DisplayText = null;


        /// <summary>
        /// The DataReference of the Chart.
        /// </summary>
        [Parameter(
            IsReturnValue = true,
            ReturnValueVariableName = "chart")]
        public Output<DataReference> CreatedChart;


        /// <summary>
        /// Runs the duplication through the generic chart-duplication command so this
        /// response-point form shares its behavior; the new chart still needs one Update call
        /// before property changes refresh it.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The meta model is resolved from the container of the source ResponsePoint, not of
            // TargetResponsePoint, so the duplicate is created under the source point's model.
            DataReference metaModel = Addin.GetMetaModelFromContainer(context, ResponsePoint.Container);
            // The null argument leaves that parameter of the generic command unset;
            // TargetResponsePoint and DisplayText are passed through as given, so a null target or
            // name falls back to the source chart's response point and the default name.
            DataReference chart = DuplicateChartCommand.InvokeAndWait(context, metaModel, Chart, null, TargetResponsePoint, DisplayText);

            // The return value is only set when a chart reference was produced; otherwise
            // CreatedChart is left as it is.
            Output.SetIfNotNull(CreatedChart, chart);
        }
    }
}
