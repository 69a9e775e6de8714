using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskGetStatusInvoker 
    {
        private readonly ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "BackgroundTaskGetStatus";
    	
        public static CommandAsyncResult InvokeAsync(IQueryContext context, 
            DataReference Task, 
            String AddinTaskInfoKey, 
            Output<bool > IsComplete)
        {
            var builder = new BackgroundTaskGetStatusInvoker();
            builder.SetTask(Task);
            builder.SetAddinTaskInfoKey(AddinTaskInfoKey);
            builder.SetIsComplete(IsComplete);
            return context.InvokeAsync(BackgroundTaskGetStatusInvoker.Name, builder._args);
        }
    	
        public static void InvokeAndWait(IQueryContext context, 
            DataReference Task, 
            String AddinTaskInfoKey, 
            Output<bool > IsComplete)
        {
            var builder = new BackgroundTaskGetStatusInvoker();
            builder.SetTask(Task);
            builder.SetAddinTaskInfoKey(AddinTaskInfoKey);
            builder.SetIsComplete(IsComplete);
            context.InvokeAsync(BackgroundTaskGetStatusInvoker.Name, builder._args).Wait();
        }
    	
        public static BackgroundTaskGetStatusInvoker Create()
        {
            return new BackgroundTaskGetStatusInvoker();
        }
        public BackgroundTaskGetStatusInvoker SetTask(DataReference Task)
        {
            _args["Task"] = Task;
            return this;
        }
        public BackgroundTaskGetStatusInvoker SetAddinTaskInfoKey(String AddinTaskInfoKey)
        {
            _args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }
        public BackgroundTaskGetStatusInvoker SetIsComplete(Output<bool > IsComplete)
        {
            _args["IsComplete"] = IsComplete;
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
