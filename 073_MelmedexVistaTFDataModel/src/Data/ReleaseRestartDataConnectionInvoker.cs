#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// InvokerClass for ReleaseRestartDataConnection
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseRestartDataConnectionInvoker
    {
        public ReleaseRestartDataConnectionInvoker()
        {
        }

        /// <summary>
        /// Command Name
        /// </summary>
        public static string Name = "ReleaseRestartDataConnection";

        /// <summary>
        /// Invokes the ReleaseRestartDataConnection Command.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var instance = new ReleaseRestartDataConnectionInvoker();
            instance.SetEntity(Entity);
            instance.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(Name, instance._args);
        }

        /// <summary>
        /// Invokes the ReleaseRestartDataConnection Command and waits for the result.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var instance = new ReleaseRestartDataConnectionInvoker();
            instance.SetEntity(Entity);
            instance.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, instance._args).Wait();
        }

        public static ReleaseRestartDataConnectionInvoker Create()
        {
            return new ReleaseRestartDataConnectionInvoker();
        }

        public ReleaseRestartDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public ReleaseRestartDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Invokes the ReleaseRestartDataConnection Command and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the ReleaseRestartDataConnection Command and returns and returns the CommandAsyncResult.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
