namespace Melmedex.AUTODYN.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloneSetupInvoker
    {
        public static string Name = "CloneSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, String Name, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CloneSetupInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CloneSetupInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, String Name, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CloneSetupInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CloneSetupInvoker.Name, invoker._args).Wait();
        }

        public static CloneSetupInvoker Create()
        {
            return new CloneSetupInvoker();
        }

        public CloneSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public CloneSetupInvoker SetName(String Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CloneSetupInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        public CloneSetupInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(CloneSetupInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(CloneSetupInvoker.Name, _args);
        }
    }
}
