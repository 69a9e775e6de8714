using System.Xml.Serialization;
using DX_CMD=Melmedex.DesignXplorer.Commands;
using System;
using Melmedex.DesignXplorer.MetaModelManager;
using Melviren.ComponentSystem.Interop;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Creates a Chart entity attached to the Response Point. This chart is updated automatically when the 
    /// parameter values of the ResponsePoint change. It is deleted automatically when the ResponsePoint is deleted.
    /// The chart must be updated once after its creation by invoking its Update method. Then changes to its properties 
    /// or its parent ResponsePoint will update the chart automatically.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to create a ResponsePoint chart.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     responsePoint = model.GetResponsePoint(Name="Response Point 1")
    ///     spiderChart = responsePoint.CreateChart(ChartType="eChartSpiderResponses")
    ///     spiderChart.Update()
    /// </code>
    /// </example>
    [Melmedex.Core.Commands.Command("CreateResponsePointChart", Namespace = "Parameters", Exposure = ExposureLevel.Hidden)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate","ResponsePoint","CreateChart")]
    public class CreateResponsePointChartCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference ResponsePoint, string DisplayText, object ChartType)
        {
            return CreateResponsePointChartInvoker.InvokeAndWait(context, ResponsePoint, DisplayText, ChartType);
        }

        /// <summary>Parent ResponsePoint of the chart.</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.DataModel.DataReference ResponsePoint;
        /// <summary>
        /// DisplayText of the chart. If not specified, a default name is applied, depending on the value of ChartType.
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
        public string DisplayText;
        /// <summary>
        /// Type of chart to be created. The possible values are "eChartLocalSensitivity", "eChartLocalSensitivityCurves", "eChartResponse" and
        /// "eChartSpiderResponses"
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public enumChartType ChartType;
        /// <summary>The DataReference of the Chart.</summary>
        [Melmedex.Core.Commands.ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "chart")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedChart;

        /// <summary>Execute the command</summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            switch (ChartType)
            {
            // These four types are the only ones a ResponsePoint accepts. Adding a type here makes
            // it creatable from a response point without any other check.
            case enumChartType.eChartResponse:
            case enumChartType.eChartLocalSensitivity:
            case enumChartType.eChartLocalSensitivityCurves:
            case enumChartType.eChartSpiderResponses:
                {
                    // The model is found from the ResponsePoint's own container, so the chart goes
                    // under the model that owns this point, not under some other model.
                    var metaModel = Addin.GetMetaModelFromContainer(context, ResponsePoint.Container);
                    // The chart is created and waited on here. DisplayText may be null, in which
                    // case the default name depends on ChartType. The result is passed to
                    // CreatedChart through SetIfNotNull.
                    Output.SetIfNotNull(CreatedChart, CreateChartCommand.InvokeAndWait(context, metaModel, DisplayText, ChartType, ResponsePoint));
                    break;
                }
            // Any other type throws before the model is looked up, so nothing is created and
            // CreatedChart is never set.
            default:
                // The parameter name passed here matches the command parameter, so the error
                // points at ChartType.
                throw new ArgumentException("A ResponsePoint only accepts Spider, LocalSensitivity and Response chart types", "ChartType");
            }
        }
    }
}
