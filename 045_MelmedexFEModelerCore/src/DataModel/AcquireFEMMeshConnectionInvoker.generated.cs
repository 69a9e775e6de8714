namespace Melmedex.FEModeler.Core.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireFEMMeshConnectionInvoker
    {
        public static string Name = "AcquireFEMMeshConnection";
        
        public AcquireFEMMeshConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public AcquireFEMMeshConnectionInvoker SetDataType(System.String DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }
        
        public AcquireFEMMeshConnectionInvoker SetConnectionKey(System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String DataType)
        {
            var invoker = new AcquireFEMMeshConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> _ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(_ConnectionKey);
            ((IQueryContext)context).InvokeAsync(AcquireFEMMeshConnectionInvoker.Name, invoker._args);
            return _ConnectionKey;
        }
        
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String DataType)
        {
            var invoker = new AcquireFEMMeshConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> _ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(_ConnectionKey);
            ((IQueryContext)context).InvokeAsync(AcquireFEMMeshConnectionInvoker.Name, invoker._args).Wait();
            return _ConnectionKey.Get();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(AcquireFEMMeshConnectionInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(AcquireFEMMeshConnectionInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static AcquireFEMMeshConnectionInvoker Create()
        {
            return new AcquireFEMMeshConnectionInvoker();
        }
    }
}
