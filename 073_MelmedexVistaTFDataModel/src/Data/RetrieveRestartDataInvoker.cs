#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// InvokerClass for RetrieveRestartData
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveRestartDataInvoker
    {
        public RetrieveRestartDataInvoker()
        {
        }

        /// <summary>
        /// Command Name
        /// </summary>
        public static string Name = "RetrieveRestartData";

        /// <summary>
        /// Invokes the RetrieveRestartData Command.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var instance = new RetrieveRestartDataInvoker();
            instance.SetEntity(Entity);
            instance.SetConnectionKey(ConnectionKey);
            var outrestartDataRef = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetData(outrestartDataRef);
            context.InvokeAsync(Name, instance._args);
            return outrestartDataRef;
        }

        /// <summary>
        /// Invokes the RetrieveRestartData Command and waits for the result.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            var instance = new RetrieveRestartDataInvoker();
            instance.SetEntity(Entity);
            instance.SetConnectionKey(ConnectionKey);
            var outrestartDataRef = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetData(outrestartDataRef);
            context.InvokeAsync(Name, instance._args).Wait();
            return outrestartDataRef.Get();
        }

        public static RetrieveRestartDataInvoker Create()
        {
            return new RetrieveRestartDataInvoker();
        }

        public RetrieveRestartDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public RetrieveRestartDataInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        public RetrieveRestartDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
        {
            _args["Data"] = Data;
            return this;
        }

        /// <summary>
        /// Invokes the RetrieveRestartData Command and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the RetrieveRestartData Command and returns and returns the CommandAsyncResult.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
