namespace Melmedex.VistaTF.DataModel.Data
{
    #region using...

    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.VistaTF.DataModel.Commands;

    #endregion

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireSetupDataConnectionInvoker
    {
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            AcquireSetupDataConnectionInvoker invoker = new AcquireSetupDataConnectionInvoker();
            invoker.SetEntity(Entity);
            Melmedex.Core.Commands.Output<System.Guid> ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, invoker._args);
            return ConnectionKey;
        }

        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            AcquireSetupDataConnectionInvoker invoker = new AcquireSetupDataConnectionInvoker();
            invoker.SetEntity(Entity);
            Melmedex.Core.Commands.Output<System.Guid> ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, invoker._args).Wait();
            return ConnectionKey.Get();
        }

        public static AcquireSetupDataConnectionInvoker Create()
        {
            return new AcquireSetupDataConnectionInvoker();
        }

        public static string Name = "AcquireSetupDataConnection";

        public AcquireSetupDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public AcquireSetupDataConnectionInvoker SetConnectionKey(object ConnectionKey)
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
