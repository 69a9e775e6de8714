using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Melmedex.Simulation.Core.Commands.ApplicationControl
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StopWithCouplingInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            StopWithCouplingInvoker invoker = new StopWithCouplingInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            StopWithCouplingInvoker invoker = new StopWithCouplingInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static StopWithCouplingInvoker Create()
        {
            return new StopWithCouplingInvoker();
        }

        public static System.String Name = "StopWithCoupling";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public StopWithCouplingInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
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
