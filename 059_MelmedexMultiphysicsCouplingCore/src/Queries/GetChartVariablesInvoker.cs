using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetChartVariablesInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "GetChartVariables";
    	
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, 
            DataReference ConvergenceChart)
        {
            var builder = new GetChartVariablesInvoker();
            builder.SetConvergenceChart(ConvergenceChart);
            var output = new Output<DataReferenceSet>();
            builder.SetVariables(output);
            context.InvokeAsync(GetChartVariablesInvoker.Name, builder._args);
            return output;
        }
    	
        public static DataReferenceSet InvokeAndWait(IQueryContext context, 
            DataReference ConvergenceChart)
        {
            var builder = new GetChartVariablesInvoker();
            builder.SetConvergenceChart(ConvergenceChart);
            var output = new Output<DataReferenceSet>();
            builder.SetVariables(output);
            context.InvokeAsync(GetChartVariablesInvoker.Name, builder._args).Wait();
            return output.Get();
        }
    	
        public static GetChartVariablesInvoker Create()
        {
            return new GetChartVariablesInvoker();
        }
        public GetChartVariablesInvoker SetConvergenceChart(DataReference ConvergenceChart)
        {
            _args["ConvergenceChart"] = ConvergenceChart;
            return this;
        }
        public GetChartVariablesInvoker SetVariables(Output<DataReferenceSet> Variables)
        {
            _args["Variables"] = Variables;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
