using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionTaskStatusInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "GetSolutionTaskStatus";

        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataReference Task, Output<bool> IsComplete, string AddinTaskInfoKey)
        {
            GetSolutionTaskStatusInvoker invoker = new GetSolutionTaskStatusInvoker();
            invoker.SetTask(Task);
            invoker.SetIsComplete(IsComplete);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IQueryContext context, DataReference Task, Output<bool> IsComplete, string AddinTaskInfoKey)
        {
            GetSolutionTaskStatusInvoker invoker = new GetSolutionTaskStatusInvoker();
            invoker.SetTask(Task);
            invoker.SetIsComplete(IsComplete);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static GetSolutionTaskStatusInvoker Create()
        {
            return new GetSolutionTaskStatusInvoker();
        }

        public GetSolutionTaskStatusInvoker SetTask(DataReference Task)
        {
            _args["Task"] = Task;
            return this;
        }

        public GetSolutionTaskStatusInvoker SetIsComplete(Output<bool> IsComplete)
        {
            _args["IsComplete"] = IsComplete;
            return this;
        }

        public GetSolutionTaskStatusInvoker SetAddinTaskInfoKey(string AddinTaskInfoKey)
        {
            _args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
