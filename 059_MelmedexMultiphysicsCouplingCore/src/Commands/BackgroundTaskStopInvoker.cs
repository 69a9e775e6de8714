using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Auto-generated class that provides easy access to the BackgroundTaskStop command invocation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskStopInvoker
    {
        public static string Name = "BackgroundTaskStop";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object InterruptType)
        {
            BackgroundTaskStopInvoker invoker = new BackgroundTaskStopInvoker();
            invoker.SetEntity(Entity);
            invoker.SetInterruptType(InterruptType);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object InterruptType)
        {
            BackgroundTaskStopInvoker invoker = new BackgroundTaskStopInvoker();
            invoker.SetEntity(Entity);
            invoker.SetInterruptType(InterruptType);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static BackgroundTaskStopInvoker Create() { return new BackgroundTaskStopInvoker(); }

        public BackgroundTaskStopInvoker SetEntity(DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }
        public BackgroundTaskStopInvoker SetInterruptType(object InterruptType)
        {
            this._args["InterruptType"] = InterruptType;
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
