using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.Core.Units;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReconnectSolutionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "ReconnectSolution";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity)
        {
            ReconnectSolutionInvoker invoker = new ReconnectSolutionInvoker();
            invoker.SetEntity(Entity);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity)
        {
            ReconnectSolutionInvoker invoker = new ReconnectSolutionInvoker();
            invoker.SetEntity(Entity);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ReconnectSolutionInvoker Create()
        {
            return new ReconnectSolutionInvoker();
        }
                
        public ReconnectSolutionInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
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
