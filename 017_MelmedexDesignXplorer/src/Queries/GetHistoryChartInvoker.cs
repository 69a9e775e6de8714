using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetHistoryChartInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetHistoryChart";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataReference OptimizationCriterion
        )
        {
            var invoker = new GetHistoryChartInvoker();
            invoker.SetOptimizationCriterion(OptimizationCriterion);
            var out_Chart = new Output<DataReference>();
            invoker.SetChart(out_Chart);


            context.InvokeAsync(Name, invoker._args);
            return out_Chart;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference OptimizationCriterion
        )
        {
            var invoker = new GetHistoryChartInvoker();
            invoker.SetOptimizationCriterion(OptimizationCriterion);
            var out_Chart = new Output<DataReference>();
            invoker.SetChart(out_Chart);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_Chart.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetHistoryChartInvoker
        /// </summary>
        static public GetHistoryChartInvoker Create()
        {
            return new GetHistoryChartInvoker();
        }


        /// <summary>
        /// The Optimization Criterion for which to get the history chart.
        /// </summary>
        public GetHistoryChartInvoker SetOptimizationCriterion(
            DataReference OptimizationCriterion)
        {
            _args["OptimizationCriterion"] = OptimizationCriterion;
            return this;
        }

        /// <summary>
        /// The resulting history chart.
        /// </summary>
        public GetHistoryChartInvoker SetChart(
            Output<DataReference> Chart)
        {
            _args["Chart"] = Chart;
            return this;
        }

        /// <summary>
        /// Executes the process driver script and waits for the result.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Executes the process driver script and returns the result.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }

}
