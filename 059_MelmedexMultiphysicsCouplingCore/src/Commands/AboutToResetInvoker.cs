using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Auto-generated class that provides easy access to the AboutToReset command invocation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AboutToResetInvoker
    {
        public static string Name = "AboutToReset";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            AboutToResetInvoker invoker = new AboutToResetInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            AboutToResetInvoker invoker = new AboutToResetInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static AboutToResetInvoker Create() { return new AboutToResetInvoker(); }

        public AboutToResetInvoker SetContainer(DataContainerReference Container)
        {
            this._args["Container"] = Container;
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
