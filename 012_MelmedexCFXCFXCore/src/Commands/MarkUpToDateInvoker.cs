using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Melmedex.Core.Units;
using Melmedex.CFX.CFXCore.Data;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MarkUpToDateInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new MarkUpToDateInvoker();
            
            invoker.SetContainer(Container);
            
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new MarkUpToDateInvoker();
            
            invoker.SetContainer(Container);
            
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static MarkUpToDateInvoker Create()
        {
            return new MarkUpToDateInvoker();
        }
        
        public static string Name = "MarkUpToDate";
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public MarkUpToDateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container; 
            return this;
        }
        public void InvokeAndWait(IProtectedContext context){
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context){
            return context.InvokeAsync(Name, _args);
        }
        
    }
}
