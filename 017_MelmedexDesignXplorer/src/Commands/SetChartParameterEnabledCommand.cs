using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Commands
{
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CorrelationMatrixChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DeterminationMatrixChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SensitivitiesChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SpiderChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityCurvesChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SamplesChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ConvergenceCurvesChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DesignPointsParallelChart", "EnableParameter")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "PredictedvsObservedScatterChart", "EnableParameter")]
    [Command("SetChartParameterEnabled", Namespace = "Parameters", Exposure = ExposureLevel.ForInternalUsageOnly)]
    public class SetChartParameterEnabledCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataReference Chart;
        [Parameter(IsOptional = true)]
        public DataReference Parameter;
        [Parameter(Default = true)]
        public bool IsEnabled;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Enable or disable a parameter in a chart. 
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to disable and enable a parameter in a CorrelationMatrix chart. The same code applies
        /// for other types of charts like LocalSensitivity, SpiderChart, etc.
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Correlation")
        ///     model = container.GetModel()
        ///     param4 = model.GetParam(Name="P4")
        ///     chart = model.GetChart(Name="Correlation Matrix 1")
        ///     chart.EnableParameter( Parameter=param4, IsEnabled=false )
        ///     chart.EnableParameter( Parameter=param4 )
        /// </code>
        /// </example>
        public
        void Execute( IFullContext context )
        {
            System.Collections.Generic.List<DataReference> dataReferences = null;
            if (Parameter != null)
            {
                dataReferences = new System.Collections.Generic.List<DataReference>(1);
                dataReferences.Add(Parameter);
            }
            SetChartParametersEnabledCommand.InvokeAndWait(context, Chart, dataReferences, IsEnabled);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetChartParameterEnabledCommand Create()
        {
            return new SetChartParameterEnabledCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetChartParameterEnabledCommand Create(DataReference Chart, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetIsEnabled(IsEnabled);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetChartParameterEnabledCommand Create(DataReference Chart, DataReference Parameter, bool IsEnabled)
        {
            SetChartParameterEnabledCommand command = new SetChartParameterEnabledCommand();
            command.SetChart(Chart);
            command.SetParameter(Parameter);
            command.SetIsEnabled(IsEnabled);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetChartParameterEnabledCommand SetChart(DataReference new_Chart)
        {
            Chart = new_Chart;
            _arguments_.Add("Chart");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetChartParameterEnabledCommand SetParameter(DataReference new_Parameter)
        {
            Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetChartParameterEnabledCommand SetIsEnabled(bool new_IsEnabled)
        {
            IsEnabled = new_IsEnabled;
            _arguments_.Add("IsEnabled");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public string _GetDocumentation_(string paramName)
        {
            if(paramName.Length==0)
                return "<summary>\r\n Enable or disable a parameter in a chart. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to disable and enable a parameter in a CorrelationMatrix chart. The same code applies\r\n for other types of charts like LocalSensitivity, SpiderChart, etc.\r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Correlation\")\r\n     model = container.GetModel()\r\n     param4 = model.GetParam(Name=\"P4\")\r\n     chart = model.GetChart(Name=\"Correlation Matrix 1\")\r\n     chart.EnableParameter( Parameter=param4, IsEnabled=false )\r\n     chart.EnableParameter( Parameter=param4 )\r\n </code>\r\n </example>";
            if(paramName=="Chart")
                return "Chart entity to be modified";
            if(paramName=="Parameter")
                return "Parameter to enable or disable, or all parameters if not specified.";
            if(paramName=="IsEnabled")
                return "False to disable the parameter, or True (default) to enable it.";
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

        public SetChartParameterEnabledCommand()
        {
        }
    }
}
