using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsIcepakBusyInvoker
    {
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsIcepakBusyInvoker();
            invoker.SetContainer(Container);

            var IcepakBusy = new Output<bool>();
            invoker.SetIcepakBusy(IcepakBusy);

            context.InvokeAsync(Name, invoker._args);

            return IcepakBusy;
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsIcepakBusyInvoker();
            invoker.SetContainer(Container);

            var IcepakBusy = new Output<bool>();
            invoker.SetIcepakBusy(IcepakBusy);

            context.InvokeAsync(Name, invoker._args).Wait();

            return IcepakBusy.Get();
        }

        public static IsIcepakBusyInvoker Create()
        {
            return new IsIcepakBusyInvoker();
        }
  
        // inputs
        public IsIcepakBusyInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        // outputs
        public IsIcepakBusyInvoker SetIcepakBusy(Output<bool> IcepakBusy)
        {
            _args["IcepakBusy"] = IcepakBusy;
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


        public static string Name = "IsIcepakBusy";
    }
}
