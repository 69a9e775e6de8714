using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries; // For GetAddinTaskInformationQuery command

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>   Gets a value indicating whether a background task is complete or not. </summary>
    [Query("GetBackgroundTaskStatus", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class GetBackgroundTaskStatusQuery : IQuery
    {
        [Parameter]
        public string AddinTaskInfoKey;

        [Parameter]
        public Output<bool> IsComplete;

        [Parameter]
        public DataReference Task;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>   Execute the work required to invoke this command. </summary>
        /// <param name="context">  The invocation context. </param>
        public void Execute(IQueryContext context)
        {
            Dictionary<string, string> taskInfo = GetAddinTaskInformationQuery.InvokeAndWait(context, AddinTaskInfoKey);
            DataIdentifier taskId = DataIdentifier.Parse(taskInfo["TaskId"]);
            string containerTypeName = taskInfo["ContainerType"];

            DataContainerReference container = context.Project.GetContainersByType(containerTypeName).FirstOrDefault(cr => cr.Name == taskId.NameQualifier);
            if (container == null)
            {
                Output.SetIfNotNull(IsComplete, true);
                return;
            }

            DataReference backgroundTask = null;
            using (context.ContainerReadLock(container))
            {
                ReadOnlyCollection<DataReference> backgroundTasks = context.Project.GetDataReferencesByType(container, taskId.Type);
                backgroundTask = backgroundTasks.FirstOrDefault(dr => dr.DataIdentifier.Equals(taskId));
            }

            if (backgroundTask == null)
            {
                Output.SetIfNotNull(IsComplete, true);
                return;
            }

            bool isComplete = IsTaskComplete(context, backgroundTask);
            Output.SetIfNotNull(IsComplete, isComplete);
        }

        /// <summary>   Determines if the background task is complete or not. </summary>
        /// <param name="context">      The command context. </param>
        /// <param name="bgTask">       The background task to query. </param>
        private static bool IsTaskComplete(IQueryContext context, DataReference bgTask)
        {
            bool isTaskComplete;
            using (context.ContainerReadLock(bgTask.Container))
            {
                isTaskComplete = (bool)context.Project.GetProperty(bgTask, "IsCompleted");
            }
            return isTaskComplete;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            return context.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            return context.InvokeAsync(progressMonitor, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            return context.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            return CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            GetBackgroundTaskStatusQuery query = Create(AddinTaskInfoKey, IsComplete, Task);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetBackgroundTaskStatusQuery Create()
        {
            return new GetBackgroundTaskStatusQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetBackgroundTaskStatusQuery Create(string AddinTaskInfoKey, Output<bool> IsComplete, DataReference Task)
        {
            return new GetBackgroundTaskStatusQuery()
                .SetAddinTaskInfoKey(AddinTaskInfoKey)
                .SetIsComplete(IsComplete)
                .SetTask(Task);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetBackgroundTaskStatusQuery SetAddinTaskInfoKey(string new_AddinTaskInfoKey)
        {
            AddinTaskInfoKey = new_AddinTaskInfoKey;
            _arguments_.Add("AddinTaskInfoKey");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetBackgroundTaskStatusQuery SetIsComplete(Output<bool> new_IsComplete)
        {
            IsComplete = new_IsComplete;
            _arguments_.Add("IsComplete");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetBackgroundTaskStatusQuery SetTask(DataReference new_Task)
        {
            Task = new_Task;
            _arguments_.Add("Task");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync((IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync((IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, (IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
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
    }
}
