using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetChartVariableNamesInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "GetChartVariableNames";
    	
        public static Output<Dictionary<String, String>> InvokeAsync(IQueryContext context, 
            DataContainerReference Container)
        {
            var builder = new GetChartVariableNamesInvoker();
            builder.SetContainer(Container);
            var output = new Output<Dictionary<String, String>>();
            builder.SetChartVariableNames(output);
            context.InvokeAsync(GetChartVariableNamesInvoker.Name, builder._args);
            return output;
        }
    	
        public static Dictionary<String, String> InvokeAndWait(IQueryContext context, 
            DataContainerReference Container)
        {
            var builder = new GetChartVariableNamesInvoker();
            builder.SetContainer(Container);
            var output = new Output<Dictionary<String, String>>();
            builder.SetChartVariableNames(output);
            context.InvokeAsync(GetChartVariableNamesInvoker.Name, builder._args).Wait();
            return output.Get();
        }
    	
        public static GetChartVariableNamesInvoker Create()
        {
            return new GetChartVariableNamesInvoker();
        }
        public GetChartVariableNamesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetChartVariableNamesInvoker SetChartVariableNames(Output<Dictionary<String, String>> ChartVariableNames)
        {
            _args["ChartVariableNames"] = ChartVariableNames;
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
