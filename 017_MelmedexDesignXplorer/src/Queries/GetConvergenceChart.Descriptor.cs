namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetConvergenceChartInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            var self = new GetConvergenceChartInvoker();
            self.SetModel(Model);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetConvergenceChart(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            var self = new GetConvergenceChartInvoker();
            self.SetModel(Model);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetConvergenceChart(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetConvergenceChartInvoker() { }
        public static GetConvergenceChartInvoker Create()
        {
            return new GetConvergenceChartInvoker();
        }
        public GetConvergenceChartInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public GetConvergenceChartInvoker SetConvergenceChart(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ConvergenceChart)
        {
            _args["ConvergenceChart"] = ConvergenceChart;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "GetConvergenceChart";
    }
}
