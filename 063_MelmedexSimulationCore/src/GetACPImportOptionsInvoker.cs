using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetACPImportOptionsInvoker
    {
        public static string Name = "GetACPImportOptions";

        ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Name)
        {
            var invoker = new GetACPImportOptionsInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(GetACPImportOptionsInvoker.Name, invoker._args);
            return DataEntity;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
        {
            var invoker = new GetACPImportOptionsInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            var DataEntity = new Output<DataReference>();
            invoker.SetDataEntity(DataEntity);
            context.InvokeAsync(GetACPImportOptionsInvoker.Name, invoker._args).Wait();
            return DataEntity.Get();
        }

        public static GetACPImportOptionsInvoker Create()
        {
            return new GetACPImportOptionsInvoker();
        }

        public GetACPImportOptionsInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        public GetACPImportOptionsInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }

        public GetACPImportOptionsInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args[@"DataEntity"] = DataEntity;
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
