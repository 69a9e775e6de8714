namespace Melmedex.DesignXplorer.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignXplorer.DataModel;
    using System.Collections.Generic;

    /// <summary>
    /// Enable or disable a list of parameters in a chart. 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to disable two parameters, and then how to enable all parameters by omitting the Parameters optional parameter.
    /// This example uses a Correlation Matrix chart. The method also applies for other types of charts like LocalSensitivity, SpiderChart, etc.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName=&quot;Correlation&quot;)
    ///     model = container.GetModel()
    ///     param1 = model.GetParam(Name=&quot;P1&quot;)
    ///     param4 = model.GetParam(Name=&quot;P4&quot;)
    ///     chart = model.GetChart(Name=&quot;Correlation Matrix 1&quot;)
    ///     chart.EnableParameters( Parameters=[param1;param4], IsEnabled=false )
    ///     chart.EnableParameters()
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CandidatesChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityCurvesChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ConvergenceCurvesChart", "EnableParameters")]
    [Command("SetChartParametersEnabled", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CorrelationMatrixChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DeterminationMatrixChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SensitivitiesChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SamplesChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DesignPointsParallelChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SpiderChart", "EnableParameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "PredictedvsObservedScatterChart", "EnableParameters")]
    public partial class SetChartParametersEnabledCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, List<DataReference> Parameters, bool IsEnabled)
        {
            SetChartParametersEnabledInvoker.InvokeAndWait(context, Chart, Parameters, IsEnabled);
        }

        /// <summary>
        /// Chart entity to be modified
        /// </summary>
        [Parameter]
        public DataReference Chart;
  
        /// <summary>
        /// Parameters to enable or disable, or all parameters if not specified.
        /// </summary>
        [Parameter(IsOptional = true)]
        public List<DataReference> Parameters;

        /// <summary>
        /// False to disable the parameters, or True (default) to enable them.
        /// </summary>
        [Parameter(Default = true)]
        public bool IsEnabled;

        /// <summary>
        /// Execute method.
        /// </summary>
        /// <param name="context">Provides context for the execution.</param>
        public void Execute(IFullContext context)
        {
            // TryBind yields null when the reference does not resolve to an IChartFeature, so a
            // reference to a deleted entity or to a non-chart entity gives no error.
            IChartFeature chart = context.Project.TryBind<IChartFeature>(Chart);
            // With no bound chart the command does nothing and does not throw, so a journal replay
            // continues past a chart that is no longer there.
            if (chart != null)
            {
                // Parameters is passed through unchanged, so when the optional argument is omitted
                // the chart receives null, and choosing "all parameters" rests with the chart's
                // own SetParametersEnabled. IsEnabled defaults to true, which is why a bare
                // EnableParameters() call turns every parameter back on. The same command serves
                // every chart type listed in the journaling attributes, because it depends only on
                // the IChartFeature interface.
                chart.SetParametersEnabled(context, Parameters, IsEnabled);
            }
        }
    }
}
