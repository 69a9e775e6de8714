using System.CodeDom.Compiler;

using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.Core.Locale;

using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// <para>Create the Advanced Goodness of Fit report of a goodness of fit.</para>
    /// </summary>
    [Command(
        "CreateAdvancedGoodnessofFitReport", 
        Exposure = ExposureLevel.Expert, 
        Namespace="Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "GoodnessOfFit", "CreateAdvancedReport")]
    public partial class CreateAdvancedGoodnessofFitReportCommand : ICommand
    {
        #region Public Methods
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            context.InvokeAsync(command);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            context.InvokeAsync(progressMonitor, command);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            context.InvokeAsync(invokeConfiguration, command);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateAdvancedGoodnessofFitReportCommand Create()
        {
            return new CreateAdvancedGoodnessofFitReportCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateAdvancedGoodnessofFitReportCommand Create(DataReference GoodnessOfFit, DataReference Parameter)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateAdvancedGoodnessofFitReportCommand Create(DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            CreateAdvancedGoodnessofFitReportCommand command = new CreateAdvancedGoodnessofFitReportCommand();
            command.SetGoodnessOfFit(GoodnessOfFit);
            command.SetParameter(Parameter);
            command.SetPlainTextFormat(PlainTextFormat);
            Output<string> Report = new Output<string>();
            command.SetReport(Report);
            return command;
        }

        /// <summary>
        /// <para>Parent GoodnessOfFit of the report.</para>
        /// </summary>
        [Parameter]
        public DataReference GoodnessOfFit;

        /// <summary>
        /// <para>Provides the same functionality as the SetGoodnessOfFit method, but returns its result to enable method chaining.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateAdvancedGoodnessofFitReportCommand SetGoodnessOfFit(DataReference new_GoodnessOfFit)
        {
            GoodnessOfFit = new_GoodnessOfFit;
            _arguments_.Add("GoodnessOfFit");
            return this;
        }

        /// <summary>
        /// <para>Parent Parameter of the report.</para>
        /// </summary>
        [Parameter]
        public DataReference Parameter;

        /// <summary>
        /// <para>Provides the same functionality as the SetParameter method, but returns its result to enable method chaining.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateAdvancedGoodnessofFitReportCommand SetParameter(DataReference new_Parameter)
        {
            Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        /// <summary>
        /// <para>Plain text formatting instead of HTML (default).</para>
        /// </summary>
        [Parameter(IsOptional = true, Default=false)]
        public bool PlainTextFormat;

        /// <summary>
        /// <para>Provides the same functionality as the SetPlainTextFormat method, but returns its result to enable method chaining.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateAdvancedGoodnessofFitReportCommand SetPlainTextFormat(bool new_PlainTextFormat)
        {
            PlainTextFormat = new_PlainTextFormat;
            _arguments_.Add("PlainTextFormat");
            return this;
        }

        /// <summary>
        /// <para>A string which contains the generated Advanced Goodness of Fit report.</para>
        /// </summary>
        [Parameter(IsReturnValue = true,
                      ReturnValueVariableName = "report")]
        public Output<string> Report;

        /// <summary>
        /// <para>Provides the same functionality as the SetReport method, but returns its result to enable method chaining.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateAdvancedGoodnessofFitReportCommand SetReport(Output<string> new_Report)
        {
            Report = new_Report;
            _arguments_.Add("Report");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProtectedContext context)
        {
            if (Report == null)
            {
                SetReport(new Output<string>());
            }
            context.InvokeAsync(this).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProtectedContext context)
        {
            if (Report == null)
            {
                SetReport(new Output<string>());
            }
            context.InvokeAsync(this);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (Report == null)
            {
                SetReport(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return Report.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (Report == null)
            {
                SetReport(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this);
            return Report;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        #endregion // Public Methods
    }
}
