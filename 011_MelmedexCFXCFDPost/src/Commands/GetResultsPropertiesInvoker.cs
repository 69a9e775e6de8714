using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResultsPropertiesInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "GetResultsProperties";

        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invoker = new GetResultsPropertiesInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invoker = new GetResultsPropertiesInvoker();
            invoker.SetContainer(Container);
            invoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetResultsPropertiesInvoker Create()
        {
            return new GetResultsPropertiesInvoker();
        }

        public GetResultsPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetResultsPropertiesInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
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
