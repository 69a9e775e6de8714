using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetIcepakSetupInvoker
    {     
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invoker = new GetIcepakSetupInvoker();
            invoker.SetContainer( Container);
            invoker.SetPropertiesEntity( PropertiesEntity);

            // Args will include wrapped versions of the variables specified above
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invoker = new GetIcepakSetupInvoker();
            invoker.SetContainer( Container);
            invoker.SetPropertiesEntity( PropertiesEntity);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetIcepakSetupInvoker Create()
        {
            return new GetIcepakSetupInvoker();
        }

        public GetIcepakSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;

            return this;
        }

        public GetIcepakSetupInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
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

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetIcepakSetup";
    }
}
