using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System;
using System.Collections.Generic;
using Number = System.Double;

namespace Melmedex.ForteAddin.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateForteSetupComponentInvoker
    {
        public static string Name = "DuplicateForteSetupComponent";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> AllSystemProperties, System.Collections.Generic.Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            var commandInvoker = new DuplicateForteSetupComponentInvoker();
            commandInvoker.SetName(Name);
            commandInvoker.SetContainer(Container);
            commandInvoker.SetAllSystemProperties(AllSystemProperties);
            commandInvoker.SetUpstreamContainerMap(UpstreamContainerMap);
            commandInvoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(DuplicateForteSetupComponentInvoker.Name, commandInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> AllSystemProperties, System.Collections.Generic.Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            var commandInvoker = new DuplicateForteSetupComponentInvoker();
            commandInvoker.SetName(Name);
            commandInvoker.SetContainer(Container);
            commandInvoker.SetAllSystemProperties(AllSystemProperties);
            commandInvoker.SetUpstreamContainerMap(UpstreamContainerMap);
            commandInvoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateForteSetupComponentInvoker.Name, commandInvoker._args).Wait();
        }

        public static DuplicateForteSetupComponentInvoker Create()
        {
            return new DuplicateForteSetupComponentInvoker();
        }

        public DuplicateForteSetupComponentInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public DuplicateForteSetupComponentInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public DuplicateForteSetupComponentInvoker SetAllSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }

        public DuplicateForteSetupComponentInvoker SetUpstreamContainerMap(System.Collections.Generic.Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        public DuplicateForteSetupComponentInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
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
