using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.ProjectReporting;
using Melmedex.ProjectReporting.Queries;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    [Command("CreateDesignPointComponentReportContent", Namespace = "ACT", Exposure = ExposureLevel.Public)]
    public class CreateDesignPointComponentReportContentCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataReference DesignPoint;

        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<string> ReportXmlFilePath;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public CreateDesignPointComponentReportContentCommand()
        {
        }

        public void Execute(IFullContext context)
        {
            string reportDirectory = GetContainerReportDirectoryQuery.Create()
                .SetDesignPoint(DesignPoint)
                .SetContainer(Container)
                .SetAddinDirectoryName("ACT")
                .InvokeAndWait((IQueryContext)context);
            string reportXmlFilePath = Path.Combine(reportDirectory, Addin.ReportXmlFileName);
            if (!System.IO.File.Exists(reportXmlFilePath))
            {
                reportXmlFilePath = null;
            }
            ReportXmlFilePath.Set(reportXmlFilePath);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            context.InvokeAsync((ICommandBase)command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            context.InvokeAsync(progressMonitor, (ICommandBase)command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference DesignPoint)
        {
            Output<string> output = new Output<string>();
            CreateDesignPointComponentReportContentCommand command = Create(Container, DesignPoint).SetReportXmlFilePath(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateDesignPointComponentReportContentCommand Create()
        {
            return new CreateDesignPointComponentReportContentCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateDesignPointComponentReportContentCommand Create(DataContainerReference Container, DataReference DesignPoint)
        {
            CreateDesignPointComponentReportContentCommand command = new CreateDesignPointComponentReportContentCommand();
            command.SetContainer(Container);
            command.SetDesignPoint(DesignPoint);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateDesignPointComponentReportContentCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateDesignPointComponentReportContentCommand SetDesignPoint(DataReference new_DesignPoint)
        {
            DesignPoint = new_DesignPoint;
            _arguments_.Add("DesignPoint");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateDesignPointComponentReportContentCommand SetReportXmlFilePath(Output<string> new_ReportXmlFilePath)
        {
            ReportXmlFilePath = new_ReportXmlFilePath;
            _arguments_.Add("ReportXmlFilePath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProtectedContext context)
        {
            EnsureOutput();
            context.InvokeAsync((ICommandBase)this).Wait();
            return ReportXmlFilePath.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProtectedContext context)
        {
            EnsureOutput();
            context.InvokeAsync((ICommandBase)this);
            return ReportXmlFilePath;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
            return ReportXmlFilePath.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, (ICommandBase)this);
            return ReportXmlFilePath;
        }

        private void EnsureOutput()
        {
            if (ReportXmlFilePath == null)
            {
                SetReportXmlFilePath(new Output<string>());
            }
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
            if (paramName == "DesignPoint")
            {
                return "The current design point.";
            }
            if (paramName == "ReportXmlFilePath")
            {
                return "The report xml file path.";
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
