using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AUTODYN.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupPropertyDataInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupPropertyDataInvoker invoker = new GetSetupPropertyDataInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, invoker._args);
            return PropertiesEntity;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupPropertyDataInvoker invoker = new GetSetupPropertyDataInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, invoker._args).Wait();
            return PropertiesEntity.Get();
        }
        public static GetSetupPropertyDataInvoker Create()
        {
            return new GetSetupPropertyDataInvoker();
        }
        public GetSetupPropertyDataInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetSetupPropertyDataInvoker SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "GetSetupPropertyData";
    }
}
