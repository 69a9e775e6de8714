using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{    
    internal class ParameterEntityFromIDHelper
    {
        private Dictionary<string, DataReference> _paramId2Ref = new Dictionary<string, DataReference>();

        public bool IsInitialized
        {
            get { return _paramId2Ref.Count > 0; }
        }

        public bool Initialize(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelContainer, bool lockContainer = true)
        {
            if (modelContainer != null)
            {
                try
                {
                    _paramId2Ref = new Dictionary<string,DataReference>();
                    using (var writeLock = lockContainer ? context.ContainerReadLock(modelContainer) : null)
                    {
                        foreach (DataReference d in context.Project.GetDataReferencesByType(modelContainer, "InputParameter"))
                        {
                            string parameterId = (string)context.Project.GetProperty(d, "ID");
                            _paramId2Ref.Add(parameterId, d);
                        }
                        foreach (DataReference d in context.Project.GetDataReferencesByType(modelContainer, "OutputParameter"))
                        {
                            string parameterId = (string)context.Project.GetProperty(d, "ID");
                            _paramId2Ref.Add(parameterId, d);
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine("ParameterEntityFromIDHelper: {0}", ex.ToString());
                }
            }
            return false;
        }

        public DataReference GetDataReference(string parameterID)
        {
            DataReference result;
            if (_paramId2Ref.TryGetValue(parameterID, out result))
            {
                return result;
            }
            return null;
        }

        public DXParameterDataObject GetDataObject(IQueryContext context, string parameterID)
        {
            DataReference result;
            if (_paramId2Ref.TryGetValue(parameterID, out result) && result.IsAlive && result.IsBound)
            {
                try
                {
                    return context.Project.TryBind<DXParameterDataObject>(result);
                }
                catch (Melmedex.Core.DataModel.DataEntityNotFoundException ex)
                {
                    _paramId2Ref = new Dictionary<string, DataReference>();
                    TraceWriter.WriteLine("ParameterEntityFromIDHelper forced to cleanu because of exception: {0}", ex.ToString());
                }
            }

            return null;
        }
    }
}

namespace Melmedex.DesignXplorer.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateChartInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateChart";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, System.String DisplayText, System.Object ChartType, DataReference ResponsePoint)
        {
            CreateChartInvoker invoker = new CreateChartInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetChartType(ChartType);
            invoker.SetResponsePoint(ResponsePoint);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args);
            return CreatedChart;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, System.String DisplayText, System.Object ChartType, DataReference ResponsePoint)
        {
            CreateChartInvoker invoker = new CreateChartInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetChartType(ChartType);
            invoker.SetResponsePoint(ResponsePoint);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CreatedChart.Get();
        }

        public static CreateChartInvoker Create()
        {
            return new CreateChartInvoker();
        }

        public CreateChartInvoker SetModel(DataReference Model)
        {
            this._args["Model"] = Model;
            return this;
        }

        public CreateChartInvoker SetDisplayText(System.String DisplayText)
        {
            this._args["DisplayText"] = DisplayText;
            return this;
        }

        public CreateChartInvoker SetChartType(System.Object ChartType)
        {
            this._args["ChartType"] = ChartType;
            return this;
        }

        public CreateChartInvoker SetResponsePoint(DataReference ResponsePoint)
        {
            this._args["ResponsePoint"] = ResponsePoint;
            return this;
        }

        public CreateChartInvoker SetCreatedChart(Output<DataReference> CreatedChart)
        {
            this._args["CreatedChart"] = CreatedChart;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteChartInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "DeleteChart";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, System.Object Charts)
        {
            DeleteChartInvoker invoker = new DeleteChartInvoker();
            invoker.SetModel(Model);
            invoker.SetCharts(Charts);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Model, System.Object Charts)
        {
            DeleteChartInvoker invoker = new DeleteChartInvoker();
            invoker.SetModel(Model);
            invoker.SetCharts(Charts);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DeleteChartInvoker Create()
        {
            return new DeleteChartInvoker();
        }

        public DeleteChartInvoker SetModel(DataReference Model)
        {
            this._args["Model"] = Model;
            return this;
        }

        public DeleteChartInvoker SetCharts(System.Object Charts)
        {
            this._args["Charts"] = Charts;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanChartsInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CleanCharts";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, List<DataReference> Charts)
        {
            CleanChartsInvoker invoker = new CleanChartsInvoker();
            invoker.SetModel(Model);
            invoker.SetCharts(Charts);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Model, List<DataReference> Charts)
        {
            CleanChartsInvoker invoker = new CleanChartsInvoker();
            invoker.SetModel(Model);
            invoker.SetCharts(Charts);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static CleanChartsInvoker Create()
        {
            return new CleanChartsInvoker();
        }

        public CleanChartsInvoker SetModel(DataReference Model)
        {
            this._args["Model"] = Model;
            return this;
        }

        public CleanChartsInvoker SetCharts(List<DataReference> Charts)
        {
            this._args["Charts"] = Charts;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetChartVariableEnabledInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "SetChartVariableEnabled";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, DataReference Variable, bool IsEnabled)
        {
            SetChartVariableEnabledInvoker invoker = new SetChartVariableEnabledInvoker();
            invoker.SetChart(Chart);
            invoker.SetVariable(Variable);
            invoker.SetIsEnabled(IsEnabled);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, DataReference Variable, bool IsEnabled)
        {
            SetChartVariableEnabledInvoker invoker = new SetChartVariableEnabledInvoker();
            invoker.SetChart(Chart);
            invoker.SetVariable(Variable);
            invoker.SetIsEnabled(IsEnabled);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetChartVariableEnabledInvoker Create()
        {
            return new SetChartVariableEnabledInvoker();
        }

        public SetChartVariableEnabledInvoker SetChart(DataReference Chart)
        {
            this._args["Chart"] = Chart;
            return this;
        }

        public SetChartVariableEnabledInvoker SetVariable(DataReference Variable)
        {
            this._args["Variable"] = Variable;
            return this;
        }

        public SetChartVariableEnabledInvoker SetIsEnabled(bool IsEnabled)
        {
            this._args["IsEnabled"] = IsEnabled;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetChartParametersEnabledInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "SetChartParametersEnabled";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, List<DataReference> Parameters, bool IsEnabled)
        {
            SetChartParametersEnabledInvoker invoker = new SetChartParametersEnabledInvoker();
            invoker.SetChart(Chart);
            invoker.SetParameters(Parameters);
            invoker.SetIsEnabled(IsEnabled);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, List<DataReference> Parameters, bool IsEnabled)
        {
            SetChartParametersEnabledInvoker invoker = new SetChartParametersEnabledInvoker();
            invoker.SetChart(Chart);
            invoker.SetParameters(Parameters);
            invoker.SetIsEnabled(IsEnabled);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SetChartParametersEnabledInvoker Create()
        {
            return new SetChartParametersEnabledInvoker();
        }

        public SetChartParametersEnabledInvoker SetChart(DataReference Chart)
        {
            this._args["Chart"] = Chart;
            return this;
        }

        public SetChartParametersEnabledInvoker SetParameters(List<DataReference> Parameters)
        {
            this._args["Parameters"] = Parameters;
            return this;
        }

        public SetChartParametersEnabledInvoker SetIsEnabled(bool IsEnabled)
        {
            this._args["IsEnabled"] = IsEnabled;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AssociateParameterToAxisInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "AssociateParameterToAxis";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, DataReference Parameter, System.Object Axis)
        {
            AssociateParameterToAxisInvoker invoker = new AssociateParameterToAxisInvoker();
            invoker.SetChart(Chart);
            invoker.SetParameter(Parameter);
            invoker.SetAxis(Axis);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, DataReference Parameter, System.Object Axis)
        {
            AssociateParameterToAxisInvoker invoker = new AssociateParameterToAxisInvoker();
            invoker.SetChart(Chart);
            invoker.SetParameter(Parameter);
            invoker.SetAxis(Axis);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static AssociateParameterToAxisInvoker Create()
        {
            return new AssociateParameterToAxisInvoker();
        }

        public AssociateParameterToAxisInvoker SetChart(DataReference Chart)
        {
            this._args["Chart"] = Chart;
            return this;
        }

        public AssociateParameterToAxisInvoker SetParameter(DataReference Parameter)
        {
            this._args["Parameter"] = Parameter;
            return this;
        }

        public AssociateParameterToAxisInvoker SetAxis(System.Object Axis)
        {
            this._args["Axis"] = Axis;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateChartInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "DuplicateChart";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, DataReference Chart, DataReference TargetModel, DataReference TargetResponsePoint, System.String DisplayText)
        {
            DuplicateChartInvoker invoker = new DuplicateChartInvoker();
            invoker.SetModel(Model);
            invoker.SetChart(Chart);
            invoker.SetTargetModel(TargetModel);
            invoker.SetTargetResponsePoint(TargetResponsePoint);
            invoker.SetDisplayText(DisplayText);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args);
            return CreatedChart;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, DataReference Chart, DataReference TargetModel, DataReference TargetResponsePoint, System.String DisplayText)
        {
            DuplicateChartInvoker invoker = new DuplicateChartInvoker();
            invoker.SetModel(Model);
            invoker.SetChart(Chart);
            invoker.SetTargetModel(TargetModel);
            invoker.SetTargetResponsePoint(TargetResponsePoint);
            invoker.SetDisplayText(DisplayText);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CreatedChart.Get();
        }

        public static DuplicateChartInvoker Create()
        {
            return new DuplicateChartInvoker();
        }

        public DuplicateChartInvoker SetModel(DataReference Model)
        {
            this._args["Model"] = Model;
            return this;
        }

        public DuplicateChartInvoker SetChart(DataReference Chart)
        {
            this._args["Chart"] = Chart;
            return this;
        }

        public DuplicateChartInvoker SetTargetModel(DataReference TargetModel)
        {
            this._args["TargetModel"] = TargetModel;
            return this;
        }

        public DuplicateChartInvoker SetTargetResponsePoint(DataReference TargetResponsePoint)
        {
            this._args["TargetResponsePoint"] = TargetResponsePoint;
            return this;
        }

        public DuplicateChartInvoker SetDisplayText(System.String DisplayText)
        {
            this._args["DisplayText"] = DisplayText;
            return this;
        }

        public DuplicateChartInvoker SetCreatedChart(Output<DataReference> CreatedChart)
        {
            this._args["CreatedChart"] = CreatedChart;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDeveloperChartInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateDeveloperChart";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, System.String DisplayText, DataReference ResponsePoint)
        {
            CreateDeveloperChartInvoker invoker = new CreateDeveloperChartInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetResponsePoint(ResponsePoint);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args);
            return CreatedChart;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, System.String DisplayText, DataReference ResponsePoint)
        {
            CreateDeveloperChartInvoker invoker = new CreateDeveloperChartInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetResponsePoint(ResponsePoint);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CreatedChart.Get();
        }

        public static CreateDeveloperChartInvoker Create()
        {
            return new CreateDeveloperChartInvoker();
        }

        public CreateDeveloperChartInvoker SetModel(DataReference Model)
        {
            this._args["Model"] = Model;
            return this;
        }

        public CreateDeveloperChartInvoker SetDisplayText(System.String DisplayText)
        {
            this._args["DisplayText"] = DisplayText;
            return this;
        }

        public CreateDeveloperChartInvoker SetResponsePoint(DataReference ResponsePoint)
        {
            this._args["ResponsePoint"] = ResponsePoint;
            return this;
        }

        public CreateDeveloperChartInvoker SetCreatedChart(Output<DataReference> CreatedChart)
        {
            this._args["CreatedChart"] = CreatedChart;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMonitoringChartInvoker 
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateMonitoringChart";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, System.String DisplayText, System.Object ChartType, DataReference MonitoringChart)
        {
            CreateMonitoringChartInvoker invoker = new CreateMonitoringChartInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetChartType(ChartType);
            invoker.SetMonitoringChart(MonitoringChart);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args);
            return CreatedChart;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, System.String DisplayText, System.Object ChartType, DataReference MonitoringChart)
        {
            CreateMonitoringChartInvoker invoker = new CreateMonitoringChartInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetChartType(ChartType);
            invoker.SetMonitoringChart(MonitoringChart);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CreatedChart.Get();
        }

        public static CreateMonitoringChartInvoker Create()
        {
            return new CreateMonitoringChartInvoker();
        }

        public CreateMonitoringChartInvoker SetModel(DataReference Model)
        {
            this._args["Model"] = Model;
            return this;
        }

        public CreateMonitoringChartInvoker SetDisplayText(System.String DisplayText)
        {
            this._args["DisplayText"] = DisplayText;
            return this;
        }

        public CreateMonitoringChartInvoker SetChartType(System.Object ChartType)
        {
            this._args["ChartType"] = ChartType;
            return this;
        }

        public CreateMonitoringChartInvoker SetMonitoringChart(DataReference MonitoringChart)
        {
            this._args["MonitoringChart"] = MonitoringChart;
            return this;
        }

        public CreateMonitoringChartInvoker SetCreatedChart(Output<DataReference> CreatedChart)
        {
            this._args["CreatedChart"] = CreatedChart;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
