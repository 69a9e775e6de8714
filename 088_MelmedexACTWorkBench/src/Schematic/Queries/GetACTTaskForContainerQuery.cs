using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.ACT.Core;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    // A query to get a task for a data container
    [Query("GetACTTaskForContainer", Namespace = "ACT")]
    public class GetACTTaskForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<object> Task;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            IUserObject result = null;

            ProjectApplicationAPI schematicManager = (ProjectApplicationAPI)ApplicationRepository.GetApplication("Project");

            var list = schematicManager.SchematicManager.GetACTTasks().Where(task => ((IWorkflowTask)task).InternalObject as DataContainerReference == Container);
            if (list != null && list.Count() > 0)
            {
                result = list.First();
            }
            Task.Set(result);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            context.InvokeAsync(query);
            return query.Task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            context.InvokeAsync(progressMonitor, query);
            return query.Task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            context.InvokeAsync(invokeConfiguration, query);
            return query.Task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.Task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.Task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = Create(Container);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetACTTaskForContainerQuery Create()
        {
            return new GetACTTaskForContainerQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetACTTaskForContainerQuery Create(DataContainerReference Container)
        {
            GetACTTaskForContainerQuery query = new GetACTTaskForContainerQuery();
            query.SetContainer(Container);
            query.SetTask(new Output<object>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetACTTaskForContainerQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetACTTaskForContainerQuery SetTask(Output<object> new_Task)
        {
            Task = new_Task;
            _arguments_.Add("Task");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(IQueryContext context)
        {
            if ((object)Task == null)
            {
                SetTask(new Output<object>());
            }
            context.InvokeAsync(this).Wait();
            return Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<object> InvokeAsync(IQueryContext context)
        {
            if ((object)Task == null)
            {
                SetTask(new Output<object>());
            }
            context.InvokeAsync(this);
            return Task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)Task == null)
            {
                SetTask(new Output<object>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return Task.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<object> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)Task == null)
            {
                SetTask(new Output<object>());
            }
            context.InvokeAsync(progressMonitor, this);
            return Task;
        }

        #region Standard Query Boilerplate
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {

            get
            {
                return _argumentsList_;
            }

            set
            {
                _argumentsList_ = new List<string>(value);
            }

        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return
          "<summary>\r\n  This query obtains the ACT task for the supplied component container\r\n </summary>";
            }
            if (paramName == "Container")
                return "The task container's reference";
            if (paramName == "Task")
                return "The task entity";

            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        #endregion
    }
}
