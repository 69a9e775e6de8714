using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Auto-generated class that provides easy access to the BackgroundTaskReconnect command invocation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskReconnectInvoker
    {
        public static string Name = "BackgroundTaskReconnect";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity)
        {
            BackgroundTaskReconnectInvoker invoker = new BackgroundTaskReconnectInvoker();
            invoker.SetEntity(Entity);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity)
        {
            BackgroundTaskReconnectInvoker invoker = new BackgroundTaskReconnectInvoker();
            invoker.SetEntity(Entity);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static BackgroundTaskReconnectInvoker Create() { return new BackgroundTaskReconnectInvoker(); }

        public BackgroundTaskReconnectInvoker SetEntity(DataReference Entity)
        {
            this._args["Entity"] = Entity;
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
