using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Auto-generated class that provides easy access to the CreateConvergenceChart command invocation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateConvergenceChartInvoker
    {
        public static string Name = "CreateConvergenceChart";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name)
        {
            CreateConvergenceChartInvoker invoker = new CreateConvergenceChartInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetConvergenceChart(output);
            context.InvokeAsync(CreateConvergenceChartInvoker.Name, invoker._args);
            return output;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name)
        {
            CreateConvergenceChartInvoker invoker = new CreateConvergenceChartInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetConvergenceChart(output);
            context.InvokeAsync(CreateConvergenceChartInvoker.Name, invoker._args).Wait();
            return output.Get();
        }

        public static CreateConvergenceChartInvoker Create() { return new CreateConvergenceChartInvoker(); }

        public CreateConvergenceChartInvoker SetContainer(DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        public CreateConvergenceChartInvoker SetName(string Name)
        {
            this._args["Name"] = Name;
            return this;
        }
        public CreateConvergenceChartInvoker SetConvergenceChart(Output<DataReference> ConvergenceChart)
        {
            this._args["ConvergenceChart"] = ConvergenceChart;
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
