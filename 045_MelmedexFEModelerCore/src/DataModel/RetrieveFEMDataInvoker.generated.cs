namespace Melmedex.FEModeler.Core.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveFEMDataInvoker
    {
        public static string Name = "RetrieveFEMData";
        
        public RetrieveFEMDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public RetrieveFEMDataInvoker SetConnectionKey(System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        public RetrieveFEMDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
        {
            _args["Data"] = Data;
            return this;
        }
        
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Object ConnectionKey)
        {
            var invoker = new RetrieveFEMDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetData(_Data);
            ((IQueryContext)context).InvokeAsync(RetrieveFEMDataInvoker.Name, invoker._args);
            return _Data;
        }
        
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Object ConnectionKey)
        {
            var invoker = new RetrieveFEMDataInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _Data = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetData(_Data);
            ((IQueryContext)context).InvokeAsync(RetrieveFEMDataInvoker.Name, invoker._args).Wait();
            return _Data.Get();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(RetrieveFEMDataInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(RetrieveFEMDataInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static RetrieveFEMDataInvoker Create()
        {
            return new RetrieveFEMDataInvoker();
        }
    }
}
