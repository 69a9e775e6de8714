using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Auto-generated class that provides easy access to the CreateChartVariable command invocation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateChartVariableInvoker
    {
        public static string Name = "CreateChartVariable";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
        {
            CreateChartVariableInvoker invoker = new CreateChartVariableInvoker();
            invoker.SetConvergenceChart(ConvergenceChart);
            invoker.SetQualifiedName(QualifiedName);
            invoker.SetDisplayName(DisplayName);
            invoker.SetQuantityName(QuantityName);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetChartVariable(output);
            context.InvokeAsync(Name, invoker._args);
            return output;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
        {
            CreateChartVariableInvoker invoker = new CreateChartVariableInvoker();
            invoker.SetConvergenceChart(ConvergenceChart);
            invoker.SetQualifiedName(QualifiedName);
            invoker.SetDisplayName(DisplayName);
            invoker.SetQuantityName(QuantityName);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetChartVariable(output);
            context.InvokeAsync(Name, invoker._args).Wait();
            return output.Get();
        }

        public static CreateChartVariableInvoker Create() { return new CreateChartVariableInvoker(); }

        public CreateChartVariableInvoker SetConvergenceChart(DataReference ConvergenceChart)
        {
            this._args["ConvergenceChart"] = ConvergenceChart;
            return this;
        }
        public CreateChartVariableInvoker SetQualifiedName(string QualifiedName)
        {
            this._args["QualifiedName"] = QualifiedName;
            return this;
        }
        public CreateChartVariableInvoker SetDisplayName(string DisplayName)
        {
            this._args["DisplayName"] = DisplayName;
            return this;
        }
        public CreateChartVariableInvoker SetQuantityName(string QuantityName)
        {
            this._args["QuantityName"] = QuantityName;
            return this;
        }
        public CreateChartVariableInvoker SetChartVariable(Output<DataReference> ChartVariable)
        {
            this._args["ChartVariable"] = ChartVariable;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
