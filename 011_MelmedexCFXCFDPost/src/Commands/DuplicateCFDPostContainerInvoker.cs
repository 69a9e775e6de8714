using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateCFDPostContainerInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "DuplicateCFDPostContainer";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new DuplicateCFDPostContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(DuplicateCFDPostContainerInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new DuplicateCFDPostContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateCFDPostContainerInvoker.Name, invoker._args).Wait();
        }

        public static DuplicateCFDPostContainerInvoker Create()
        {
            return new DuplicateCFDPostContainerInvoker();
        }

        public DuplicateCFDPostContainerInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public DuplicateCFDPostContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public DuplicateCFDPostContainerInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        public DuplicateCFDPostContainerInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }

        public DuplicateCFDPostContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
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
