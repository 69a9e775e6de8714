using System.Collections.Generic;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Journaled only as the ConvergenceCriteriaChart method, while the single-variable command is
    /// journaled for both chart types.
    /// </summary>
    [Command("SetChartVariablesEnabled", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ConvergenceCriteriaChart", "EnableVariables")]
    public class SetChartVariablesEnabledCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, List<DataReference> Variables, bool IsEnabled)
        {
            SetChartVariablesEnabledInvoker.InvokeAndWait(context, Chart, Variables, IsEnabled);
        }

        /// <summary>
        /// Enable or disable a list of variables in a chart.
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to disable two variables, and then how to enable all variables by omitting the Parameters optional variable.
        /// This example uses a CorrelationScatter chart. The method also applies for ConvergenceCriteria Chart.
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Correlation")
        ///     model = container.GetModel()
        ///     var1 = Graphics.GetVariableXY(Name="MyName")
        ///     chart = model.GetChart(Name="CorrelationScatter 1")
        ///     chart.EnableVariables( Variables = [var1;var2], IsEnabled=false)
        ///     chart.EnableVariable()
        /// </code>
        /// </example>
        /// @param Chart Chart entity to be modified
        /// @param Variables DataReference of the variable to enable or disable.
        /// @param IsEnabled False to disable the variable, or True (default) to enable it.
        public void Execute(IFullContext context)
        {
            // TryBind is used so a reference that does not resolve to a chart feature is ignored
            // instead of failing.
            var varListBackingMember = context.Project.TryBind<IChartFeature>(Chart);
            // When the chart cannot be bound, the command does nothing and reports no error.
            if (varListBackingMember != null)
                varListBackingMember.SetVariablesEnabled(context, Variables, IsEnabled);
        }
        [Parameter]
        public DataReference Chart;
        /// <summary>
        /// May be null, either when omitted by the script or when forwarded from the
        /// single-variable command without a variable.
        /// </summary>
        [Parameter( IsOptional=true )]
        public List<DataReference> Variables;
        [Parameter( Default=true )]
        public bool IsEnabled;
    }
}
