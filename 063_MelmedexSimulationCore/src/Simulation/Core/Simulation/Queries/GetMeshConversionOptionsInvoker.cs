using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMeshConversionOptionsInvoker
    {
        public static string Name = "GetMeshConversionOptions";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetMeshConversionOptionsInvoker inv = new GetMeshConversionOptionsInvoker();
            inv.SetContainer(Container);
            Output<DataReference> _o = new Output<DataReference>();
            inv.SetDataEntity(_o);
            context.InvokeAsync(Name, inv._args);
            return _o;
        }
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetMeshConversionOptionsInvoker inv = new GetMeshConversionOptionsInvoker();
            inv.SetContainer(Container);
            Output<DataReference> _o = new Output<DataReference>();
            inv.SetDataEntity(_o);
            context.InvokeAsync(Name, inv._args).Wait();
            return _o.Get();
        }
        public GetMeshConversionOptionsInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetMeshConversionOptionsInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static GetMeshConversionOptionsInvoker Create()
        {
            return new GetMeshConversionOptionsInvoker();
        }
    }
}
