namespace Melmedex.FEModeler.Core.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseFEMDataConnectionInvoker
    {
        public static string Name = "ReleaseFEMDataConnection";
        
        public ReleaseFEMDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public ReleaseFEMDataConnectionInvoker SetConnectionKey(System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Object ConnectionKey)
        {
            var invoker = new ReleaseFEMDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            return ((IQueryContext)context).InvokeAsync(ReleaseFEMDataConnectionInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Object ConnectionKey)
        {
            var invoker = new ReleaseFEMDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            ((IQueryContext)context).InvokeAsync(ReleaseFEMDataConnectionInvoker.Name, invoker._args).Wait();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ReleaseFEMDataConnectionInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ReleaseFEMDataConnectionInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static ReleaseFEMDataConnectionInvoker Create()
        {
            return new ReleaseFEMDataConnectionInvoker();
        }
    }
}
