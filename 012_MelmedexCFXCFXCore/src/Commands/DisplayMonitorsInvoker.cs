using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DisplayMonitorsInvoker
    {
        public DisplayMonitorsInvoker()
        {
        }
        
        ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Solution)
        {
            var invoker = new DisplayMonitorsInvoker();
            invoker.SetSolution(Solution);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Solution)
        {
            var invoker = new DisplayMonitorsInvoker();
            invoker.SetSolution(Solution);
            var result=context.InvokeAsync(Name, invoker._args);
            result.Wait();
        }
        
        public static DisplayMonitorsInvoker Create()
        {
            return new DisplayMonitorsInvoker();
        }
        
        public DisplayMonitorsInvoker SetSolution(DataContainerReference Solution)
        {
            _args["Solution"]=Solution;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            var result=context.InvokeAsync(Name, _args);
            result.Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        
        public static System.String Name="DisplayMonitors";
    }
}
