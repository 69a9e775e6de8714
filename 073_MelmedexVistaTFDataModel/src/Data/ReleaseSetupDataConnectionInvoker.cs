namespace Melmedex.VistaTF.DataModel.Data
{
    #region using...

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.VistaTF.DataModel.Commands;

    #endregion

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSetupDataConnectionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            ReleaseSetupDataConnectionInvoker invoker = new ReleaseSetupDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            ReleaseSetupDataConnectionInvoker invoker = new ReleaseSetupDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ReleaseSetupDataConnectionInvoker Create()
        {
            return new ReleaseSetupDataConnectionInvoker();
        }

        public static string Name = "ReleaseSetupDataConnection";

        public ReleaseSetupDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public ReleaseSetupDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
