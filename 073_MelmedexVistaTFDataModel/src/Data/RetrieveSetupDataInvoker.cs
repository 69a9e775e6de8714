namespace Melmedex.VistaTF.DataModel.Data
{
    #region using...

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.VistaTF.DataModel.Commands;

    #endregion

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveSetupDataInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            RetrieveSetupDataInvoker invoker = new RetrieveSetupDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetData(Data);
            context.InvokeAsync(Name, invoker._args);
            return Data;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            RetrieveSetupDataInvoker invoker = new RetrieveSetupDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetData(Data);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Data.Get();
        }

        public static RetrieveSetupDataInvoker Create()
        {
            return new RetrieveSetupDataInvoker();
        }

        public static string Name = "RetrieveSetupData";

        public RetrieveSetupDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public RetrieveSetupDataInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        public RetrieveSetupDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
        {
            _args["Data"] = Data;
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
