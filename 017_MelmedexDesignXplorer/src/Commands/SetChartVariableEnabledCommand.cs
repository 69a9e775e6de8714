using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Single-variable form of SetChartVariablesEnabled; it only wraps the one variable into a list
    /// and forwards, so chart-specific rules live in the list command.
    /// </summary>
    [Command("SetChartVariableEnabled", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CorrelationScatterChart", "EnableVariable")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ConvergenceCriteriaChart", "EnableVariable")]
    public class SetChartVariableEnabledCommand : ICommand
    {
        /// <summary>
        /// Enable or disable a variable in a chart. This command is currently limited to the CorrelationScatter chart,
        /// where LinearTrendLine_Variable and QuadraticTrendLine_Variable are the two eligible variables, and the ConvergenceCriteria chart.
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to disable and enable a variable in a CorrelationScatter or ConvergenceCriteria chart.
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Correlation")
        ///     model = container.GetModel()
        ///     chart = model.GetChart(Name="CorrelationScatter 1")
        ///     chart.EnableVariable( Variable=chart.LinearTrendLine_Variable, IsEnabled=false)
        ///     chart.EnableParameter( Variable=chart.QuadraticTrendLine_Variable )
        /// </code>
        /// </example>
        /// @param Chart Chart entity to be modified
        /// @param Variable DataReference of the variable to enable or disable.
        /// @param IsEnabled False to disable the variable, or True (default) to enable it.
        /// @psname Melmedex.DesignXplorer.Commands.Addin.Evaluate.CorrelationScatterChart.EnableVariable
        /// @psname Melmedex.DesignXplorer.Commands.Addin.Evaluate.ConvergenceCriteriaChart.EnableVariable
        public void Execute(IFullContext context)
        {
            // A missing Variable is passed on as a null list rather than a list holding null, so
            // the list command gets the same input as when its own Variables is omitted.
            var variables = Variable != null ? new System.Collections.Generic.List<DataReference>(1) { Variable } : null;
            // Runs the list command synchronously, so this command returns only after the chart
            // has been updated.
            SetChartVariablesEnabledCommand.InvokeAndWait(context, Chart, variables, IsEnabled);
        }
        [Parameter]
        public DataReference Chart;
        /// <summary>
        /// Optional, so the script can call this without naming a variable and defer to the list
        /// command's handling of a null list.
        /// </summary>
        [Parameter( IsOptional=true )]
        public DataReference Variable;
        [Parameter( Default=true )]
        public bool IsEnabled;
    }
}
