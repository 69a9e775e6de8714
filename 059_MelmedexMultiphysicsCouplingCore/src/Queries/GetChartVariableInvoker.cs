using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetChartVariableInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "GetChartVariable";
    	
        public static Output<DataReference> InvokeAsync(IQueryContext context, 
            DataReference ConvergenceChart, 
            String QualifiedName)
        {
            var builder = new GetChartVariableInvoker();
            builder.SetConvergenceChart(ConvergenceChart);
            builder.SetQualifiedName(QualifiedName);
            var output = new Output<DataReference>();
            builder.SetVariable(output);
            context.InvokeAsync(GetChartVariableInvoker.Name, builder._args);
            return output;
        }
    	
        public static DataReference InvokeAndWait(IQueryContext context, 
            DataReference ConvergenceChart, 
            String QualifiedName)
        {
            var builder = new GetChartVariableInvoker();
            builder.SetConvergenceChart(ConvergenceChart);
            builder.SetQualifiedName(QualifiedName);
            var output = new Output<DataReference>();
            builder.SetVariable(output);
            context.InvokeAsync(GetChartVariableInvoker.Name, builder._args).Wait();
            return output.Get();
        }
    	
        public static GetChartVariableInvoker Create()
        {
            return new GetChartVariableInvoker();
        }
        public GetChartVariableInvoker SetConvergenceChart(DataReference ConvergenceChart)
        {
            _args["ConvergenceChart"] = ConvergenceChart;
            return this;
        }
        public GetChartVariableInvoker SetQualifiedName(String QualifiedName)
        {
            _args["QualifiedName"] = QualifiedName;
            return this;
        }
        public GetChartVariableInvoker SetVariable(Output<DataReference> Variable)
        {
            _args["Variable"] = Variable;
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
