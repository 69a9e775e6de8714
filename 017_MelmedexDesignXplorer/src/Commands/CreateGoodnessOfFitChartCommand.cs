/*
 * Creates a predicted-vs-observed chart for a goodness-of-fit entity and links the two both ways.
 * Execute finds the meta model from the fit's container, rejects any other chart type, has
 * CreateChartCommand build the chart, returns it, then sets the chart's GOF back-reference and
 * stores the chart in the fit's ScatterChart property.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using System;


namespace Melmedex.DesignXplorer.Commands
{
    [Command("CreateGoodnessOfFitChart",
       Namespace = "Parameters",
       Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hard)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "GoodnessOfFit", "CreateChart")]
    public class CreateGoodnessOfFitChartCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference GoodnessOfFit, string DisplayText, object ChartType)
        {
            return CreateGoodnessOfFitChartInvoker.InvokeAndWait(context, GoodnessOfFit, DisplayText, ChartType);
        }

        [Parameter]
        public DataReference GoodnessOfFit;

        [Parameter(IsOptional=true)]
        public string DisplayText;

        [Parameter()]
        public enumChartType ChartType;

        [Parameter(IsReturnValue=true, ReturnValueVariableName= "chart")]
        public Output<DataReference> CreatedChart;

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // The chart is built on the meta model; the fit only supplies the container used to
            // find it.
            DataReference MetaModel = Addin.GetMetaModelFromContainer(context, GoodnessOfFit.Container);

            // Any other chart type throws before a chart is created.
            if (ChartType != enumChartType.eChartPredictedvsObserved)
            {
                throw new ArgumentException("A GoodnessOfFit only accepts PredictedvsObserved chart types", "ChartType");
            }

            DataReference createdChart = CreateChartCommand.InvokeAndWait(context, MetaModel, DisplayText, ChartType, null);
            Output.SetIfNotNull(CreatedChart, createdChart);

            // The check above means this branch always runs when reached.
            if (ChartType == enumChartType.eChartPredictedvsObserved)
            {
                PredictedvsObservedScatterChartDataObject obj = context.Project.TryBind<PredictedvsObservedScatterChartDataObject>(createdChart);
                obj.GOF = GoodnessOfFit;

                // The fit's container is write-locked only while its ScatterChart property is set.
                using (context.ContainerWriteLock(GoodnessOfFit.Container))
                {
                    context.Project.SetProperty(GoodnessOfFit, "ScatterChart", createdChart);
                }
            }
            
        }
    }
}
