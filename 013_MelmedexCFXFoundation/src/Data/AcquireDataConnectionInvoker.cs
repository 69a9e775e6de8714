/*
 * Builds the argument set for the command named by Name from Entity and DataType and dispatches it
 * through IProtectedContext.InvokeAsync. The static helpers make a fresh invoker and put a new
 * Output<Guid> under the ConnectionKey argument as a slot for the command to fill. They then
 * either return that Output at once, or wait on the command and return output.Get(). The instance
 * path lets callers chain setters after Create and then call InvokeAsync or InvokeAndWait
 * themselves.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Data
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireDataConnectionInvoker
    {
        /// <summary>
        /// Each invoker has its own dictionary, and setting the same argument twice overwrites the
        /// earlier value.
        /// </summary>
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "AcquireDataConnection";

        public static Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
        {
            var invoker = new AcquireDataConnectionInvoker()
                .SetEntity(Entity)
                .SetDataType(DataType)
            ;

            var output = new Output<Guid>();
            invoker.SetConnectionKey(output);

            // The CommandAsyncResult is dropped here, so the returned Output is the caller's only
            // handle on the outcome.
            context.InvokeAsync(Name, invoker._args);
            return output;
        }

        public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
        {
            var invoker = new AcquireDataConnectionInvoker()
                .SetEntity(Entity)
                .SetDataType(DataType)
            ;

            var output = new Output<Guid>();
            invoker.SetConnectionKey(output);

            // Wait runs before Get so the command has finished before the output is read.
            context.InvokeAsync(Name, invoker._args).Wait();
            return output.Get();
        }
        
        public static AcquireDataConnectionInvoker Create()
        {
            return new AcquireDataConnectionInvoker();
        }

        public AcquireDataConnectionInvoker SetEntity(DataReference Entity)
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
