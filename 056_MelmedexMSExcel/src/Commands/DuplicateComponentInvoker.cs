using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateComponentInvoker
    {
        public static string Name = "DuplicateComponent";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<string, List<string>> AllSystemProperties, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            DuplicateComponentInvoker inv = new DuplicateComponentInvoker();
            inv.SetName(Name);
            inv.SetContainer(Container);
            inv.SetAllSystemProperties(AllSystemProperties);
            inv.SetUpstreamContainerMap(UpstreamContainerMap);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            inv.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateComponentInvoker.Name, inv._args);
            return CreatedContainer;
        }
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<string, List<string>> AllSystemProperties, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            DuplicateComponentInvoker inv = new DuplicateComponentInvoker();
            inv.SetName(Name);
            inv.SetContainer(Container);
            inv.SetAllSystemProperties(AllSystemProperties);
            inv.SetUpstreamContainerMap(UpstreamContainerMap);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            inv.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateComponentInvoker.Name, inv._args).Wait();
            return CreatedContainer.Get();
        }
        public static DuplicateComponentInvoker Create()
        {
            return new DuplicateComponentInvoker();
        }
        public DuplicateComponentInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public DuplicateComponentInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public DuplicateComponentInvoker SetAllSystemProperties(Dictionary<string, List<string>> AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }
        public DuplicateComponentInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        public DuplicateComponentInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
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
