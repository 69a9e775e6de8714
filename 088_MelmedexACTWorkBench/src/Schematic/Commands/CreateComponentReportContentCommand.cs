using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ReportUtility.Interop;

using NewReport = Melmedex.ACT.WorkBench.Reporting.ProjectReport;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    [Command("CreateComponentReportContent", Namespace = "ACT", Exposure = ExposureLevel.Public)]
    public class CreateComponentReportContentCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public object ReportObject;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public CreateComponentReportContentCommand()
        {
        }

        public void Execute(IFullContext context)
        {
            Task task = ((UserTask)Queries.GetACTTaskForContainerQuery.InvokeAndWait(Container)).Entity;
            if (task != null && task.OnReport != null && task.OnReport.IsValid)
            {
                bool useUIThread = ProjectApplicationAPI.UseUIThread;
                ProjectApplicationAPI.UseUIThread = false;
                using (((IProtectedContext)context.RootContext).DisableRecording())
                {
                    task.OnReport.Invoke(task.UserEntity, new NewReport(ReportObject as Report));
                }
                ProjectApplicationAPI.UseUIThread = useUIThread;
                if (task.OnReport.IsInvokeException)
                {
                    Exception exception = task.OnReport.InvokeException;
                    exception = exception.InnerException == null ? exception : exception.InnerException;
                    string message = exception.InnerException == null ? exception.Message : exception.InnerException.Message;
                    throw new UserReadableFailureException(string.Format("User OnReport Callback Error:{0}", message), exception);
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = Create(Container, ReportObject);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateComponentReportContentCommand Create()
        {
            return new CreateComponentReportContentCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateComponentReportContentCommand Create(DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentCommand command = new CreateComponentReportContentCommand();
            command.SetContainer(Container);
            command.SetReportObject(ReportObject);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateComponentReportContentCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateComponentReportContentCommand SetReportObject(object new_ReportObject)
        {
            ReportObject = new_ReportObject;
            _arguments_.Add("ReportObject");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
            if (paramName == "Container")
            {
                return "The component container.";
            }
            if (paramName == "ReportObject")
            {
                return "The project report.";
            }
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
