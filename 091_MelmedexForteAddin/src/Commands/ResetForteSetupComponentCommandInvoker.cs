using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System;
using Number = System.Double;

namespace Melmedex.ForteAddin.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetForteSetupComponentCommandInvoker
    {
        public static string Name = "ResetForteSetupComponentCommand";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var commandInvoker = new ResetForteSetupComponentCommandInvoker();
            commandInvoker.SetContainer(Container);
            return context.InvokeAsync(Name, commandInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var commandInvoker = new ResetForteSetupComponentCommandInvoker();
            commandInvoker.SetContainer(Container);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static ResetForteSetupComponentCommandInvoker Create()
        {
            return new ResetForteSetupComponentCommandInvoker();
        }

        public ResetForteSetupComponentCommandInvoker SetContainer(DataContainerReference Container)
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
