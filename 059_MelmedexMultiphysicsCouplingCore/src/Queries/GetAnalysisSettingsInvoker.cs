using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAnalysisSettingsInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "GetAnalysisSettings";
    	
        public static Output<DataReference> InvokeAsync(IQueryContext context, 
            DataContainerReference Container)
        {
            var builder = new GetAnalysisSettingsInvoker();
            builder.SetContainer(Container);
            var output = new Output<DataReference>();
            builder.SetAnalysisSetting(output);
            context.InvokeAsync(GetAnalysisSettingsInvoker.Name, builder._args);
            return output;
        }
    	
        public static DataReference InvokeAndWait(IQueryContext context, 
            DataContainerReference Container)
        {
            var builder = new GetAnalysisSettingsInvoker();
            builder.SetContainer(Container);
            var output = new Output<DataReference>();
            builder.SetAnalysisSetting(output);
            context.InvokeAsync(GetAnalysisSettingsInvoker.Name, builder._args).Wait();
            return output.Get();
        }
    	
        public static GetAnalysisSettingsInvoker Create()
        {
            return new GetAnalysisSettingsInvoker();
        }
        public GetAnalysisSettingsInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetAnalysisSettingsInvoker SetAnalysisSetting(Output<DataReference> AnalysisSetting)
        {
            _args["AnalysisSetting"] = AnalysisSetting;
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
