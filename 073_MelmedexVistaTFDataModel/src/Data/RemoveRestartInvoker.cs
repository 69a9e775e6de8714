using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveRestartInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, System.Object ConnectionKey)
        {
            var invoker = new RemoveRestartInvoker();
            invoker.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, System.Object ConnectionKey)
        {
            var invoker = new RemoveRestartInvoker();
            invoker.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RemoveRestartInvoker Create()
        {
            return new RemoveRestartInvoker();
        }
        
        public RemoveRestartInvoker SetConnectionKey(System.Object ConnectionKey)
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
        
        public static string Name = "RemoveRestart";
    }
}
