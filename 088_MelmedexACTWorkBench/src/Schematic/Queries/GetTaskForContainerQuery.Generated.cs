namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    [QueryAttribute("GetTaskForContainer", Namespace="ACT")]
    public partial class GetTaskForContainerQuery : IQuery
    {
        [ParameterAttribute()]
        public DataContainerReference Container;
        
        [ParameterAttribute(IsReturnValue=true)]
        public Output<object> Task;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            context.InvokeAsync(query);
            return task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            context.InvokeAsync(progressMonitor, query);
            return task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            context.InvokeAsync(invokeConfiguration, query);
            return task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetTaskForContainerQuery query = new GetTaskForContainerQuery();
            query.SetContainer(Container);
            Output<object> task = new Output<object>();
            query.SetTask(task);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetTaskForContainerQuery Create()
        {
            return new GetTaskForContainerQuery();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetTaskForContainerQuery Create(DataContainerReference Container)
        {
            GetTaskForContainerQuery newQuery = new GetTaskForContainerQuery();
            newQuery.SetContainer(Container);
            Output<object> task = new Output<object>();
            newQuery.SetTask(task);
            return newQuery;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTaskForContainerQuery SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTaskForContainerQuery SetTask(Output<object> new_Task)
        {
            this.Task = new_Task;
            _arguments_.Add("Task");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(IQueryContext context)
        {
            if ((this.Task == null))
            {
                this.SetTask(new Output<object>());
            }
            context.InvokeAsync(this).Wait();
            return this.Task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<object> InvokeAsync(IQueryContext context)
        {
            if ((this.Task == null))
            {
                this.SetTask(new Output<object>());
            }
            context.InvokeAsync(this);
            return this.Task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((this.Task == null))
            {
                this.SetTask(new Output<object>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.Task.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<object> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((this.Task == null))
            {
                this.SetTask(new Output<object>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.Task;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return @"<summary>
  This query obtains the ACT task wrapper for the supplied component container
 </summary>";
            }
            else
            {
                if ((paramName == "Container"))
                {
                    return "The task container\'s reference";
                }
                else
                {
                    if ((paramName == "Task"))
                    {
                        return "The task defintion";
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
