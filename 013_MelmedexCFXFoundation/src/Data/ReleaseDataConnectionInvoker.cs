/*
 * Builds the argument set for the command named by Name from Entity and ConnectionKey and
 * dispatches it through IProtectedContext.InvokeAsync. Unlike the acquire and retrieve invokers,
 * no Output slot is placed in the arguments. The static async helper hands back the
 * CommandAsyncResult, and the waiting helper returns void once Wait completes. The key is typed
 * object, so whatever value the caller holds is stored in the dictionary as given.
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
    public class ReleaseDataConnectionInvoker
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "ReleaseDataConnection";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new ReleaseDataConnectionInvoker()
                .SetEntity(Entity)
                .SetConnectionKey(ConnectionKey)
            ;

            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var invoker = new ReleaseDataConnectionInvoker()
                .SetEntity(Entity)
                .SetConnectionKey(ConnectionKey)
            ;

            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ReleaseDataConnectionInvoker Create()
        {
            return new ReleaseDataConnectionInvoker();
        }

        public ReleaseDataConnectionInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// Each setter writes one dictionary entry and returns this, so calls chain and a repeated
        /// call replaces the earlier value for that key.
        /// </summary>
        public ReleaseDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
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
