namespace Melmedex.FEModeler.Core.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireFEMSetupConnectionInvoker
    {
        public static string Name = "AcquireFEMSetupConnection";
        
        public AcquireFEMSetupConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public AcquireFEMSetupConnectionInvoker SetDataType(System.String DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }
        
        public AcquireFEMSetupConnectionInvoker SetConnectionKey(System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String DataType)
        {
            var invoker = new AcquireFEMSetupConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> _ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(_ConnectionKey);
            ((IQueryContext)context).InvokeAsync(AcquireFEMSetupConnectionInvoker.Name, invoker._args);
            return _ConnectionKey;
        }
        
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String DataType)
        {
            var invoker = new AcquireFEMSetupConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> _ConnectionKey = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(_ConnectionKey);
            ((IQueryContext)context).InvokeAsync(AcquireFEMSetupConnectionInvoker.Name, invoker._args).Wait();
            return _ConnectionKey.Get();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(AcquireFEMSetupConnectionInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(AcquireFEMSetupConnectionInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static AcquireFEMSetupConnectionInvoker Create()
        {
            return new AcquireFEMSetupConnectionInvoker();
        }
    }
}
