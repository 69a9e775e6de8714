using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Units;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class StopSolutionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "StopSolution";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object InterruptType, List<string> AllToStop)
        {
            StopSolutionInvoker invoker = new StopSolutionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetInterruptType(InterruptType);
            invoker.SetAllToStop(AllToStop);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object InterruptType, List<string> AllToStop)
        {
            StopSolutionInvoker invoker = new StopSolutionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetInterruptType(InterruptType);
            invoker.SetAllToStop(AllToStop);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static StopSolutionInvoker Create()
        {
            return new StopSolutionInvoker();
        }
                
        public StopSolutionInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public StopSolutionInvoker SetInterruptType(object InterruptType)
        {
            _args["InterruptType"] = InterruptType;
            return this;
        }
        
        public StopSolutionInvoker SetAllToStop(List<string> AllToStop)
        {
            _args["AllToStop"] = AllToStop;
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
