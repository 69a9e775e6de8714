using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetChartVariablesEnabledInvoker
    {
        public static string Name = "SetChartVariablesEnabled";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, List<DataReference> Variables, bool IsEnabled)
        {
            var apiInvoker = new SetChartVariablesEnabledInvoker();
            apiInvoker.SetChart(Chart);
            apiInvoker.SetVariables(Variables);
            apiInvoker.SetIsEnabled(IsEnabled);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, List<DataReference> Variables, bool IsEnabled)
        {
            var apiInvoker = new SetChartVariablesEnabledInvoker();
            apiInvoker.SetChart(Chart);
            apiInvoker.SetVariables(Variables);
            apiInvoker.SetIsEnabled(IsEnabled);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static SetChartVariablesEnabledInvoker Create()
        {
            return new SetChartVariablesEnabledInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public SetChartVariablesEnabledInvoker SetChart(DataReference Chart)
        {
            _args["Chart"] = Chart;
            return this;
        }

        public SetChartVariablesEnabledInvoker SetVariables(List<DataReference> Variables)
        {
            _args["Variables"] = Variables;
            return this;
        }

        public SetChartVariablesEnabledInvoker SetIsEnabled(bool IsEnabled)
        {
            _args["IsEnabled"] = IsEnabled;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateChartInvoker
    {
        public static string Name = "UpdateChart";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, List<string> ModifiedProperties, bool Force)
        {
            var apiInvoker = new UpdateChartInvoker();
            apiInvoker.SetChart(Chart);
            apiInvoker.SetModifiedProperties(ModifiedProperties);
            apiInvoker.SetForce(Force);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Chart, List<string> ModifiedProperties, bool Force)
        {
            var apiInvoker = new UpdateChartInvoker();
            apiInvoker.SetChart(Chart);
            apiInvoker.SetModifiedProperties(ModifiedProperties);
            apiInvoker.SetForce(Force);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static UpdateChartInvoker Create()
        {
            return new UpdateChartInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public UpdateChartInvoker SetChart(DataReference Chart)
        {
            _args["Chart"] = Chart;
            return this;
        }

        public UpdateChartInvoker SetModifiedProperties(List<string> ModifiedProperties)
        {
            _args["ModifiedProperties"] = ModifiedProperties;
            return this;
        }

        public UpdateChartInvoker SetForce(bool Force)
        {
            _args["Force"] = Force;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ClearDesignPointsCacheInvoker
    {
        public static string Name = "ClearDesignPointsCache";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Reason)
        {
            var apiInvoker = new ClearDesignPointsCacheInvoker();
            apiInvoker.SetReason(Reason);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string Reason)
        {
            var apiInvoker = new ClearDesignPointsCacheInvoker();
            apiInvoker.SetReason(Reason);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static ClearDesignPointsCacheInvoker Create()
        {
            return new ClearDesignPointsCacheInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public ClearDesignPointsCacheInvoker SetReason(string Reason)
        {
            _args["Reason"] = Reason;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportDataInvoker
    {
        public static string Name = "ExportData";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Data, string FileName, bool AppendMode)
        {
            var apiInvoker = new ExportDataInvoker();
            apiInvoker.SetData(Data);
            apiInvoker.SetFileName(FileName);
            apiInvoker.SetAppendMode(AppendMode);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Data, string FileName, bool AppendMode = false)
        {
            var apiInvoker = new ExportDataInvoker();
            apiInvoker.SetData(Data);
            apiInvoker.SetFileName(FileName);
            apiInvoker.SetAppendMode(AppendMode);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static ExportDataInvoker Create()
        {
            return new ExportDataInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public ExportDataInvoker SetData(DataReference Data)
        {
            _args["Data"] = Data;
            return this;
        }

        public ExportDataInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
            return this;
        }

        public ExportDataInvoker SetAppendMode(bool AppendMode)
        {
            _args["AppendMode"] = AppendMode;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportModelDataInvoker
    {
        public static string Name = "ExportModelData";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, object Entities, string FileName, bool AppendMode)
        {
            var apiInvoker = new ExportModelDataInvoker();
            apiInvoker.SetModel(Model);
            apiInvoker.SetEntities(Entities);
            apiInvoker.SetFileName(FileName);
            apiInvoker.SetAppendMode(AppendMode);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Model, object Entities, string FileName, bool AppendMode)
        {
            var apiInvoker = new ExportModelDataInvoker();
            apiInvoker.SetModel(Model);
            apiInvoker.SetEntities(Entities);
            apiInvoker.SetFileName(FileName);
            apiInvoker.SetAppendMode(AppendMode);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static ExportModelDataInvoker Create()
        {
            return new ExportModelDataInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public ExportModelDataInvoker SetModel(DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public ExportModelDataInvoker SetEntities(object Entities)
        {
            _args["Entities"] = Entities;
            return this;
        }

        public ExportModelDataInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
            return this;
        }

        public ExportModelDataInvoker SetAppendMode(bool AppendMode)
        {
            _args["AppendMode"] = AppendMode;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportLinkInvoker
    {
        public static string Name = "ExportLink";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FileName, bool AppendMode)
        {
            var apiInvoker = new ExportLinkInvoker();
            apiInvoker.SetFileName(FileName);
            apiInvoker.SetAppendMode(AppendMode);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string FileName, bool AppendMode)
        {
            var apiInvoker = new ExportLinkInvoker();
            apiInvoker.SetFileName(FileName);
            apiInvoker.SetAppendMode(AppendMode);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static ExportLinkInvoker Create()
        {
            return new ExportLinkInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public ExportLinkInvoker SetFileName(string FileName)
        {
            _args["FileName"] = FileName;
            return this;
        }

        public ExportLinkInvoker SetAppendMode(bool AppendMode)
        {
            _args["AppendMode"] = AppendMode;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateAdvancedGoodnessofFitReportInvoker
    {
        public static string Name = "CreateAdvancedGoodnessofFitReport";

        public static Output<string> InvokeAsync(IProtectedContext context, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            var apiInvoker = new CreateAdvancedGoodnessofFitReportInvoker();
            apiInvoker.SetGoodnessOfFit(GoodnessOfFit);
            apiInvoker.SetParameter(Parameter);
            apiInvoker.SetPlainTextFormat(PlainTextFormat);
            var Report = new Output<string>();
            apiInvoker.SetReport(Report);
            context.InvokeAsync(Name, apiInvoker._args);
            return Report;
        }

        public static string InvokeAndWait(IProtectedContext context, DataReference GoodnessOfFit, DataReference Parameter, bool PlainTextFormat)
        {
            var apiInvoker = new CreateAdvancedGoodnessofFitReportInvoker();
            apiInvoker.SetGoodnessOfFit(GoodnessOfFit);
            apiInvoker.SetParameter(Parameter);
            apiInvoker.SetPlainTextFormat(PlainTextFormat);
            var Report = new Output<string>();
            apiInvoker.SetReport(Report);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
            return Report.Get();
        }

        public static CreateAdvancedGoodnessofFitReportInvoker Create()
        {
            return new CreateAdvancedGoodnessofFitReportInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public CreateAdvancedGoodnessofFitReportInvoker SetGoodnessOfFit(DataReference GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
            return this;
        }

        public CreateAdvancedGoodnessofFitReportInvoker SetParameter(DataReference Parameter)
        {
            _args["Parameter"] = Parameter;
            return this;
        }

        public CreateAdvancedGoodnessofFitReportInvoker SetPlainTextFormat(bool PlainTextFormat)
        {
            _args["PlainTextFormat"] = PlainTextFormat;
            return this;
        }

        public CreateAdvancedGoodnessofFitReportInvoker SetReport(Output<string> Report)
        {
            _args["Report"] = Report;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateGoodnessOfFitChartInvoker
    {
        public static string Name = "CreateGoodnessOfFitChart";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference GoodnessOfFit, string DisplayText, object ChartType)
        {
            var apiInvoker = new CreateGoodnessOfFitChartInvoker();
            apiInvoker.SetGoodnessOfFit(GoodnessOfFit);
            apiInvoker.SetDisplayText(DisplayText);
            apiInvoker.SetChartType(ChartType);
            var CreatedChart = new Output<DataReference>();
            apiInvoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, apiInvoker._args);
            return CreatedChart;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference GoodnessOfFit, string DisplayText, object ChartType)
        {
            var apiInvoker = new CreateGoodnessOfFitChartInvoker();
            apiInvoker.SetGoodnessOfFit(GoodnessOfFit);
            apiInvoker.SetDisplayText(DisplayText);
            apiInvoker.SetChartType(ChartType);
            var CreatedChart = new Output<DataReference>();
            apiInvoker.SetCreatedChart(CreatedChart);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
            return CreatedChart.Get();
        }

        public static CreateGoodnessOfFitChartInvoker Create()
        {
            return new CreateGoodnessOfFitChartInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public CreateGoodnessOfFitChartInvoker SetGoodnessOfFit(DataReference GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
            return this;
        }

        public CreateGoodnessOfFitChartInvoker SetDisplayText(string DisplayText)
        {
            _args["DisplayText"] = DisplayText;
            return this;
        }

        public CreateGoodnessOfFitChartInvoker SetChartType(object ChartType)
        {
            _args["ChartType"] = ChartType;
            return this;
        }

        public CreateGoodnessOfFitChartInvoker SetCreatedChart(Output<DataReference> CreatedChart)
        {
            _args["CreatedChart"] = CreatedChart;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateGoodnessOfFitInvoker
    {
        public static string Name = "CreateGoodnessOfFit";

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, string DisplayText, Dictionary<DataReference, string> ParameterValues)
        {
            var apiInvoker = new CreateGoodnessOfFitInvoker();
            apiInvoker.SetModel(Model);
            apiInvoker.SetDisplayText(DisplayText);
            apiInvoker.SetParameterValues(ParameterValues);
            var CreatedGoodnessOfFit = new Output<DataReference>();
            apiInvoker.SetCreatedGoodnessOfFit(CreatedGoodnessOfFit);
            context.InvokeAsync(Name, apiInvoker._args);
            return CreatedGoodnessOfFit;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string DisplayText, Dictionary<DataReference, string> ParameterValues)
        {
            var apiInvoker = new CreateGoodnessOfFitInvoker();
            apiInvoker.SetModel(Model);
            apiInvoker.SetDisplayText(DisplayText);
            apiInvoker.SetParameterValues(ParameterValues);
            var CreatedGoodnessOfFit = new Output<DataReference>();
            apiInvoker.SetCreatedGoodnessOfFit(CreatedGoodnessOfFit);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
            return CreatedGoodnessOfFit.Get();
        }

        public static CreateGoodnessOfFitInvoker Create()
        {
            return new CreateGoodnessOfFitInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public CreateGoodnessOfFitInvoker SetModel(DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public CreateGoodnessOfFitInvoker SetDisplayText(string DisplayText)
        {
            _args["DisplayText"] = DisplayText;
            return this;
        }

        public CreateGoodnessOfFitInvoker SetParameterValues(Dictionary<DataReference, string> ParameterValues)
        {
            _args["ParameterValues"] = ParameterValues;
            return this;
        }

        public CreateGoodnessOfFitInvoker SetCreatedGoodnessOfFit(Output<DataReference> CreatedGoodnessOfFit)
        {
            _args["CreatedGoodnessOfFit"] = CreatedGoodnessOfFit;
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
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteGoodnessOfFitInvoker
    {
        public static string Name = "DeleteGoodnessOfFit";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, object GoodnessOfFit)
        {
            var apiInvoker = new DeleteGoodnessOfFitInvoker();
            apiInvoker.SetModel(Model);
            apiInvoker.SetGoodnessOfFit(GoodnessOfFit);
            return context.InvokeAsync(Name, apiInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Model, object GoodnessOfFit)
        {
            var apiInvoker = new DeleteGoodnessOfFitInvoker();
            apiInvoker.SetModel(Model);
            apiInvoker.SetGoodnessOfFit(GoodnessOfFit);
            context.InvokeAsync(Name, apiInvoker._args).Wait();
        }

        public static DeleteGoodnessOfFitInvoker Create()
        {
            return new DeleteGoodnessOfFitInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public DeleteGoodnessOfFitInvoker SetModel(DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public DeleteGoodnessOfFitInvoker SetGoodnessOfFit(object GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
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
