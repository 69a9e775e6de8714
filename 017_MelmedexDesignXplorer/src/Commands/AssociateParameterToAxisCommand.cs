namespace Melmedex.DesignXplorer.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.MetaModelManager;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Runtime.CompilerServices;

    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponseChart", "AssociateParameterToAxis"), DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DesignPointsCurvesChart", "AssociateParameterToAxis"), DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CorrelationScatterChart", "AssociateParameterToAxis"), DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DeterminationHistogramChart", "AssociateParameterToAxis"), DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "TradeoffChart", "AssociateParameterToAxis"), DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityCurvesChart", "AssociateParameterToAxis"), CommandAttribute("AssociateParameterToAxis", Namespace="Parameters", Exposure=ExposureLevel.Public)]
    public class AssociateParameterToAxisCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataReference Chart;
        [Parameter(IsOptional=true)]
        public DataReference Parameter;
        [Parameter]
        public ChartAxes Axis;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return paramName.Length == 0 ? "<summary>\r\n Associates a Parameter to the specified axis of the chart. The Parameter argument can be omitted\r\n which means that the axis is not set.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to assign parameters to the axes of a DesignPointsCurves chart.\r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     model = container.GetModel()\r\n     inputParam1 = model.GetParam(Name=\"P1\")\r\n     outputParam1 = model.GetParam(Name=\"P5\")\r\n     outputParam2 = model.GetParam(Name=\"P6\")\r\n     chart = model.GetChart(Name=\"Design Point vs Parameter 1\")\r\n     chart.AssociateParameterToAxis(Parameter=inputParam1, Axis=\"XAxis\")\r\n     chart.AssociateParameterToAxis(Parameter=outputParam1, Axis=\"YAxis\")\r\n     chart.AssociateParameterToAxis(Parameter=outputParam2, Axis=\"YRightAxis\")\r\n </code>\r\n </example>" : ((paramName == "Chart") ? "Chart entity to be modified." : ((paramName == "Parameter") ? "Parameter entity to be assigned to the specified axis." : ((paramName == "Axis") ? "Axis to modify." : null)));
        }

        public void Execute(IFullContext context)
        {
            enumChartType type;
            using (context.ContainerReadLock(this.Chart.Container))
            {
                type = (enumChartType) context.Project.GetProperty(this.Chart, "ChartType");
            }
            Dictionary<string, object> arguments = new Dictionary<string, object>(2);
            if (type == enumChartType.ResponseChart)
            {
                ResponseChartDataObject chart = context.Project.TryBind<ResponseChartDataObject>(this.Chart);
                if (chart == null)
                {
                    throw new InvalidCastException();
                }
                Dictionary<ChartAxes, DataReference> axes = new Dictionary<ChartAxes, DataReference>(chart.Axes);
                axes[this.Axis] = this.Parameter;
                if (chart.Mode == enumResponseChartModes.Surface3D)
                {
                    if ((this.Axis == ChartAxes.XAxis) && (this.Parameter == axes[ChartAxes.YAxis]))
                    {
                        axes[ChartAxes.YAxis] = chart.Axes[this.Axis];
                    }
                    else if ((this.Axis == ChartAxes.YAxis) && (this.Parameter == axes[ChartAxes.XAxis]))
                    {
                        axes[ChartAxes.XAxis] = chart.Axes[this.Axis];
                    }
                }
                else if (chart.Mode == enumResponseChartModes.Slices2D)
                {
                    if ((this.Axis == ChartAxes.XAxis) && (this.Parameter == axes[ChartAxes.SweepAxis]))
                    {
                        axes[ChartAxes.SweepAxis] = chart.Axes[this.Axis];
                    }
                    else if ((this.Axis == ChartAxes.SweepAxis) && (this.Parameter == axes[ChartAxes.XAxis]))
                    {
                        axes[ChartAxes.XAxis] = chart.Axes[this.Axis];
                    }
                }
                arguments.Add("Axes", axes);
            }
            else if (type == enumChartType.DesignPointsCurvesChart)
            {
                DesignPointsCurvesDataObject chart = context.Project.TryBind<DesignPointsCurvesDataObject>(this.Chart);
                if (chart == null)
                {
                    throw new InvalidCastException();
                }
                Dictionary<ChartAxes, DataReference> axes = new Dictionary<ChartAxes, DataReference>(chart.Axes);
                axes[this.Axis] = this.Parameter;
                arguments.Add("Axes", axes);
            }
            else if (type == enumChartType.TradeoffChart)
            {
                TradeoffChartDataObject chart = context.Project.TryBind<TradeoffChartDataObject>(this.Chart);
                if (chart == null)
                {
                    throw new InvalidCastException();
                }
                Dictionary<ChartAxes, DataReference> axes = new Dictionary<ChartAxes, DataReference>(chart.Axes);
                axes[this.Axis] = this.Parameter;
                if (this.Axis == ChartAxes.XAxis)
                {
                    if (this.Parameter == axes[ChartAxes.YAxis])
                    {
                        axes[ChartAxes.YAxis] = chart.Axes[this.Axis];
                    }
                    else if (this.Parameter == axes[ChartAxes.ZAxis])
                    {
                        axes[ChartAxes.ZAxis] = chart.Axes[this.Axis];
                    }
                }
                else if (this.Axis == ChartAxes.YAxis)
                {
                    if (this.Parameter == axes[ChartAxes.XAxis])
                    {
                        axes[ChartAxes.XAxis] = chart.Axes[this.Axis];
                    }
                    else if (this.Parameter == axes[ChartAxes.ZAxis])
                    {
                        axes[ChartAxes.ZAxis] = chart.Axes[this.Axis];
                    }
                }
                else if (this.Axis == ChartAxes.ZAxis)
                {
                    if (this.Parameter == axes[ChartAxes.XAxis])
                    {
                        axes[ChartAxes.XAxis] = chart.Axes[this.Axis];
                    }
                    else if (this.Parameter == axes[ChartAxes.YAxis])
                    {
                        axes[ChartAxes.YAxis] = chart.Axes[this.Axis];
                    }
                }
                arguments.Add("Axes", axes);
            }
            else if (type == enumChartType.CorrelationScatterChart)
            {
                CorrelationScatterChartDataObject chart = context.Project.TryBind<CorrelationScatterChartDataObject>(this.Chart);
                if (chart == null)
                {
                    return;
                }
                if ((this.Axis != ChartAxes.XAxis) && (this.Axis != ChartAxes.YAxis))
                {
                    throw new ArgumentException("Axis");
                }
                Dictionary<ChartAxes, DataReference> axes = new Dictionary<ChartAxes, DataReference>(chart.Axes);
                axes[this.Axis] = this.Parameter;
                arguments.Add("Axes", axes);
            }
            else if (type == enumChartType.DeterminationHistogramChart)
            {
                DeterminationHistogramChartDataObject chart = context.Project.TryBind<DeterminationHistogramChartDataObject>(this.Chart);
                if (chart == null)
                {
                    return;
                }
                if (this.Axis != ChartAxes.YAxis)
                {
                    throw new ArgumentException("Axis");
                }
                Dictionary<ChartAxes, DataReference> axes = new Dictionary<ChartAxes, DataReference>(chart.Axes);
                axes[this.Axis] = this.Parameter;
                arguments.Add("Axes", axes);
            }
            else if (type == enumChartType.LocalSensitivityChart)
            {
                LocalSensitivityCurvesChartDataObject chart = context.Project.TryBind<LocalSensitivityCurvesChartDataObject>(this.Chart);
                if (chart == null)
                {
                    throw new InvalidCastException();
                }
                if ((this.Axis != ChartAxes.XAxis) && (this.Axis != ChartAxes.YAxis))
                {
                    throw new ArgumentException("Axis");
                }
                Dictionary<ChartAxes, DataReference> axes = new Dictionary<ChartAxes, DataReference>(chart.Axes);
                axes[this.Axis] = this.Parameter;
                arguments.Add("Axes", axes);
            }
            if (arguments.Count > 0)
            {
                arguments.Add("IsUpToDate", false);
                using (context.ContainerWriteLock(this.Chart.Container))
                {
                    context.Project.SetProperties(this.Chart, arguments);
                }
                UpdateChartCommand.InvokeAndWait(context, this.Chart, arguments.Keys.ToList<string>(), true);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            return context.InvokeAsync(new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            return context.InvokeAsync(progressMonitor, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            return context.InvokeAsync(invokeConfiguration, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AssociateParameterToAxisCommand Create()
        {
            return new AssociateParameterToAxisCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AssociateParameterToAxisCommand Create(DataReference Chart, ChartAxes Axis)
        {
            return new AssociateParameterToAxisCommand().SetChart(Chart).SetAxis(Axis);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AssociateParameterToAxisCommand Create(DataReference Chart, DataReference Parameter, ChartAxes Axis)
        {
            return new AssociateParameterToAxisCommand().SetChart(Chart).SetParameter(Parameter).SetAxis(Axis);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AssociateParameterToAxisCommand SetChart(DataReference new_Chart)
        {
            this.Chart = new_Chart;
            this._arguments_.Add("Chart");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AssociateParameterToAxisCommand SetParameter(DataReference new_Parameter)
        {
            this.Parameter = new_Parameter;
            this._arguments_.Add("Parameter");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AssociateParameterToAxisCommand SetAxis(ChartAxes new_Axis)
        {
            this.Axis = new_Axis;
            this._arguments_.Add("Axis");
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
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
