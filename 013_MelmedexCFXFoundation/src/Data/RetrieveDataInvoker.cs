/*
 * Builds the argument set for the command named by Name from Entity and ConnectionKey, adds an
 * Output<DataReference> under the Data key as a slot for the command to fill, and dispatches it
 * through IProtectedContext.InvokeAsync. The static InvokeAsync returns that Output without the
 * CommandAsyncResult, and the static InvokeAndWait waits on the command and then returns
 * output.Get(). Callers who want the async result use Create, the setters and the instance
 * InvokeAsync.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Data
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveDataInvoker
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "RetrieveData";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new RetrieveDataInvoker()
                .SetEntity(Entity)
                .SetConnectionKey(ConnectionKey)
            ;

            var output = new Output<DataReference>();
            invoker.SetData(output);

            context.InvokeAsync(Name, invoker._args);
            return output;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new RetrieveDataInvoker()
                .SetEntity(Entity)
                .SetConnectionKey(ConnectionKey)
            ;

            var output = new Output<DataReference>();
            invoker.SetData(output);

            context.InvokeAsync(Name, invoker._args).Wait();
            // Get is called only after Wait, so the value is read once the command has completed.
            return output.Get();
        }
        
        public static RetrieveDataInvoker Create()
        {
            return new RetrieveDataInvoker();
        }

        public RetrieveDataInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public RetrieveDataInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        /// <summary>
        /// Unlike the other setters, SetData is typed to Output&lt;DataReference&gt;, so only a
        /// result slot can be placed under Data.
        /// </summary>
        public RetrieveDataInvoker SetData(Output<DataReference> Data)
        {
            _args["Data"] = Data;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
