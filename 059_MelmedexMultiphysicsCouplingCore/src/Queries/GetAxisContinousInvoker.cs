using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAxisContinousInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "GetAxisContinous";
    	
        public static Output<DataReference> InvokeAsync(IQueryContext context, 
            DataReference ConvergenceChart, 
            String Name)
        {
            var builder = new GetAxisContinousInvoker();
            builder.SetConvergenceChart(ConvergenceChart);
            builder.SetName(Name);
            var output = new Output<DataReference>();
            builder.SetAxisContinuos(output);
            context.InvokeAsync(GetAxisContinousInvoker.Name, builder._args);
            return output;
        }
    	
        public static DataReference InvokeAndWait(IQueryContext context, 
            DataReference ConvergenceChart, 
            String Name)
        {
            var builder = new GetAxisContinousInvoker();
            builder.SetConvergenceChart(ConvergenceChart);
            builder.SetName(Name);
            var output = new Output<DataReference>();
            builder.SetAxisContinuos(output);
            context.InvokeAsync(GetAxisContinousInvoker.Name, builder._args).Wait();
            return output.Get();
        }
    	
        public static GetAxisContinousInvoker Create()
        {
            return new GetAxisContinousInvoker();
        }
        public GetAxisContinousInvoker SetConvergenceChart(DataReference ConvergenceChart)
        {
            _args["ConvergenceChart"] = ConvergenceChart;
            return this;
        }
        public GetAxisContinousInvoker SetName(String Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public GetAxisContinousInvoker SetAxisContinuos(Output<DataReference> AxisContinuos)
        {
            _args["AxisContinuos"] = AxisContinuos;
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
