using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireMeshDataConnectionInvoker {
        public static Melmedex.Core.Commands.Output<Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string DataType)
        {
            AcquireMeshDataConnectionInvoker invoker = new AcquireMeshDataConnectionInvoker();
            invoker.SetEntity(Entity);
            Melmedex.Core.Commands.Output<Guid> ConnectionKey = new Melmedex.Core.Commands.Output<Guid>();
            invoker.SetConnectionKey(ConnectionKey);
            invoker.SetDataType(DataType);

            context.InvokeAsync(Name, invoker._args);
            return ConnectionKey;
        }

        public static Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string DataType)
        {
            AcquireMeshDataConnectionInvoker invoker = new AcquireMeshDataConnectionInvoker();
            invoker.SetEntity(Entity);
            Melmedex.Core.Commands.Output<Guid> ConnectionKey = new Melmedex.Core.Commands.Output<Guid>();
            invoker.SetConnectionKey(ConnectionKey);
            invoker.SetDataType(DataType);

            context.InvokeAsync(Name, invoker._args)
            .Wait();
            return ConnectionKey.Get();
        }

        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Creates a new Command Invoker for AcquireMeshDataConnection
        /// </summary>
        public static AcquireMeshDataConnectionInvoker Create()
        {
            return new AcquireMeshDataConnectionInvoker();
        }

        public static string Name = "AcquireMeshDataConnection";

        /// <summary>
        /// Set the parameter Entity
        /// </summary>
        public AcquireMeshDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Set the output object ConnectionKey
        /// </summary>
        public AcquireMeshDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Set the parameter DataType
        /// </summary>
        public AcquireMeshDataConnectionInvoker SetDataType(string DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }

        /// <summary>
        /// Invoke and wait for the command to finish on this context
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke command on this context and return a task representing its execution
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
