namespace Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer
{
    #pragma warning disable

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireDataConnectionInvoker
    {
        public static string Name = "AcquireDataConnection";

        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string DataType)
        {
            AcquireDataConnectionInvoker invoker = new AcquireDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
            return result;
        }

        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string DataType)
        {
            AcquireDataConnectionInvoker invoker = new AcquireDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static AcquireDataConnectionInvoker Create()
        {
            return new AcquireDataConnectionInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public AcquireDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public AcquireDataConnectionInvoker SetDataType(string DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }

        public AcquireDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseDataConnectionInvoker
    {
        public static string Name = "ReleaseDataConnection";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            ReleaseDataConnectionInvoker invoker = new ReleaseDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey );
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
        {
            ReleaseDataConnectionInvoker invoker = new ReleaseDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey );
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static ReleaseDataConnectionInvoker Create()
        {
            return new ReleaseDataConnectionInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public ReleaseDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public ReleaseDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }


    }

    #pragma warning restore
}
