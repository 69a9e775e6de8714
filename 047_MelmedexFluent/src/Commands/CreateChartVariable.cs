/*
 * Creates a ChartVariableEntity in the chart's container and adds its reference to the chart's
 * Variables list. When that container holds a SolutionData, the solution also refreshes the chart
 * by name. All of this runs under one write lock on the chart's container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Adds a variable to a convergence chart: the solver quantity Variable, shown as DisplayText; its values are read from the transcript.</summary>
    [Command("CreateChartVariable", Namespace = "Fluent")]
    public class CreateChartVariable : ICommand
    {
        [Parameter]
        public DataReference Chart;

        [Parameter]
        public string Name;

        [Parameter(IsOptional = true)]
        public string DisplayText;

        [Parameter(IsOptional = true)]
        public string Variable;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedVariable;

        public void Execute(IFullContext context)
        {
            ChartVariableEntity variable;
            using (context.ContainerWriteLock(Chart.Container))
            {
                // The cast throws InvalidCastException if Chart does not refer to a
                // ConvergenceChartEntity.
                ConvergenceChartEntity chart = (ConvergenceChartEntity)context.Project.GetDataObject(Chart);
                // DisplayText and Variable each fall back to Name. For example, Name "lift" with
                // DisplayText null and Variable "cl" gives display text "lift" and variable "cl".
                variable = new ChartVariableEntity(chart.Container, chart, DisplayText ?? Name, Variable ?? Name);
                chart.Variables.Add(variable.GetDataReference());
                SolutionData solution = chart.Container.GetDataObjectsByType<SolutionData>().FirstOrDefault();
                // If the container has no SolutionData, the variable is still added; only the
                // chart refresh is skipped.
                if (solution != null) solution.UpdateChart(context, chart.Name);
            }
            // The reference is set through SetIfNotNull, since CreatedVariable is an optional
            // output.
            Output.SetIfNotNull(CreatedVariable, variable.GetDataReference());
        }

        public static void InvokeAndWait(IFullContext context, DataReference Chart, string Name, string DisplayText, string Variable)
        {
            context.InvokeAsync(new CreateChartVariable { Chart = Chart, Name = Name, DisplayText = DisplayText, Variable = Variable }).Wait();
        }
    }
}
