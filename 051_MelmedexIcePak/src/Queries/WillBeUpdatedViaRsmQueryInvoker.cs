using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Icepak.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WillBeUpdatedViaRsmQueryInvoker
    {     
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container, Output<string> RsmQueue)
        {
            var invoker = new WillBeUpdatedViaRsmQueryInvoker();
            invoker.SetContainer( Container);
            invoker.SetRsmQueue( RsmQueue);

            var WillBeUpdatedViaRsm = new Output<bool>();
            invoker.SetWillBeUpdatedViaRsm( WillBeUpdatedViaRsm);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args);

            return WillBeUpdatedViaRsm;
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<string> RsmQueue)
        {
            var invoker = new WillBeUpdatedViaRsmQueryInvoker();
            invoker.SetContainer( Container);
            invoker.SetRsmQueue( RsmQueue);

            var WillBeUpdatedViaRsm = new Output<bool>();
            invoker.SetWillBeUpdatedViaRsm( WillBeUpdatedViaRsm);

            // Args will include wrapped versions of the variables specified above
            context.InvokeAsync(Name, invoker._args).Wait();

            return WillBeUpdatedViaRsm.Get();
        }

        public static WillBeUpdatedViaRsmQueryInvoker Create()
        {
            return new WillBeUpdatedViaRsmQueryInvoker();
        }

        public WillBeUpdatedViaRsmQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;

            return this;
        }

        public WillBeUpdatedViaRsmQueryInvoker SetRsmQueue(Output<string> RsmQueue)
        {
            _args["RsmQueue"] = RsmQueue;

            return this;
        }

        public WillBeUpdatedViaRsmQueryInvoker SetWillBeUpdatedViaRsm(Output<bool> WillBeUpdatedViaRsm)
        {
            _args["WillBeUpdatedViaRsm"] = WillBeUpdatedViaRsm;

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

        public static string Name = "WillBeUpdatedViaRsmQuery";
    }
}
