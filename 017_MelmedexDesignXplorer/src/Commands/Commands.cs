namespace Melmedex.DesignXplorer.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.DataModel;
    using IronPython.Runtime;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetRowUpdateOrderInvoker {
        public static string Name = "SetRowUpdateOrder";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ParametricTable, int RowIndex, double UpdateOrder) {
            SetRowUpdateOrderInvoker invoker = new SetRowUpdateOrderInvoker();
            invoker.SetParametricTable(ParametricTable);
            invoker.SetRowIndex(RowIndex);
            invoker.SetUpdateOrder(UpdateOrder);
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference ParametricTable, int RowIndex, double UpdateOrder) {
            SetRowUpdateOrderInvoker invoker = new SetRowUpdateOrderInvoker();
            invoker.SetParametricTable(ParametricTable);
            invoker.SetRowIndex(RowIndex);
            invoker.SetUpdateOrder(UpdateOrder);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static SetRowUpdateOrderInvoker Create() {
            return new SetRowUpdateOrderInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetRowUpdateOrderInvoker SetParametricTable(DataReference ParametricTable) {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }
        public SetRowUpdateOrderInvoker SetRowIndex(int RowIndex) {
            _args["RowIndex"] = RowIndex;
            return this;
        }
        public SetRowUpdateOrderInvoker SetUpdateOrder(double UpdateOrder) {
            _args["UpdateOrder"] = UpdateOrder;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DXSetUpdateOrderByRowInvoker {
        public static string Name = "DXSetUpdateOrderByRow";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ParametricTable, object SortBy) {
            DXSetUpdateOrderByRowInvoker invoker = new DXSetUpdateOrderByRowInvoker();
            invoker.SetParametricTable(ParametricTable);
            invoker.SetSortBy(SortBy);
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference ParametricTable, object SortBy) {
            DXSetUpdateOrderByRowInvoker invoker = new DXSetUpdateOrderByRowInvoker();
            invoker.SetParametricTable(ParametricTable);
            invoker.SetSortBy(SortBy);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static DXSetUpdateOrderByRowInvoker Create() {
            return new DXSetUpdateOrderByRowInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public DXSetUpdateOrderByRowInvoker SetParametricTable(DataReference ParametricTable) {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }
        public DXSetUpdateOrderByRowInvoker SetSortBy(object SortBy) {
            _args["SortBy"] = SortBy;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateParametricTableRowInvoker {
        public static string Name = "UpdateParametricTableRow";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ParametricTable, object Indices) {
            UpdateParametricTableRowInvoker invoker = new UpdateParametricTableRowInvoker();
            invoker.SetParametricTable(ParametricTable);
            invoker.SetIndices(Indices);
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference ParametricTable, object Indices) {
            UpdateParametricTableRowInvoker invoker = new UpdateParametricTableRowInvoker();
            invoker.SetParametricTable(ParametricTable);
            invoker.SetIndices(Indices);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static UpdateParametricTableRowInvoker Create() {
            return new UpdateParametricTableRowInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public UpdateParametricTableRowInvoker SetParametricTable(DataReference ParametricTable) {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }
        public UpdateParametricTableRowInvoker SetIndices(object Indices) {
            _args["Indices"] = Indices;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetParameterInPointInvoker {
        public static string Name = "SetParameterInPoint";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Point, DataReference Parameter, string Expression) {
            SetParameterInPointInvoker invoker = new SetParameterInPointInvoker();
            invoker.SetPoint(Point);
            invoker.SetParameter(Parameter);
            invoker.SetExpression(Expression);
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference Point, DataReference Parameter, string Expression) {
            SetParameterInPointInvoker invoker = new SetParameterInPointInvoker();
            invoker.SetPoint(Point);
            invoker.SetParameter(Parameter);
            invoker.SetExpression(Expression);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static SetParameterInPointInvoker Create() {
            return new SetParameterInPointInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetParameterInPointInvoker SetPoint(DataReference Point) {
            _args["Point"] = Point;
            return this;
        }
        public SetParameterInPointInvoker SetParameter(DataReference Parameter) {
            _args["Parameter"] = Parameter;
            return this;
        }
        public SetParameterInPointInvoker SetExpression(string Expression) {
            _args["Expression"] = Expression;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetParametersInPointInvoker {
        public static string Name = "SetParametersInPoint";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Point, object Expressions) {
            SetParametersInPointInvoker invoker = new SetParametersInPointInvoker();
            invoker.SetPoint(Point);
            invoker.SetExpressions(Expressions);
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference Point, object Expressions) {
            SetParametersInPointInvoker invoker = new SetParametersInPointInvoker();
            invoker.SetPoint(Point);
            invoker.SetExpressions(Expressions);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static SetParametersInPointInvoker Create() {
            return new SetParametersInPointInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetParametersInPointInvoker SetPoint(DataReference Point) {
            _args["Point"] = Point;
            return this;
        }
        public SetParametersInPointInvoker SetExpressions(object Expressions) {
            _args["Expressions"] = Expressions;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdatePointInvoker {
        public static string Name = "UpdatePoint";
        public static Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>> InvokeAsync(IProtectedContext context, DataReference Point, object Source) {
            UpdatePointInvoker invoker = new UpdatePointInvoker();
            invoker.SetPoint(Point);
            invoker.SetSource(Source);
            Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>> OutputValues = new Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>>();
            invoker.SetOutputValues(OutputValues);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args);
            return OutputValues;
        }
        public static Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object> InvokeAndWait(IProtectedContext context, DataReference Point, object Source) {
            UpdatePointInvoker invoker = new UpdatePointInvoker();
            invoker.SetPoint(Point);
            invoker.SetSource(Source);
            Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>> OutputValues = new Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>>();
            invoker.SetOutputValues(OutputValues);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
            return OutputValues.Get();
        }
        public static Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object> InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Point, object Source) {
            UpdatePointInvoker invoker = new UpdatePointInvoker();
            invoker.SetPoint(Point);
            invoker.SetSource(Source);
            Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>> OutputValues = new Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, object>>();
            invoker.SetOutputValues(OutputValues);
            Melmedex.Core.Commands.CommandExtensions.InvokeAsync(context, progressMonitor, Name, invoker._args).Wait();
            return OutputValues.Get();
        }
        public static UpdatePointInvoker Create() {
            return new UpdatePointInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public UpdatePointInvoker SetPoint(DataReference Point) {
            _args["Point"] = Point;
            return this;
        }
        public UpdatePointInvoker SetSource(object Source) {
            _args["Source"] = Source;
            return this;
        }
        public UpdatePointInvoker SetOutputValues(object OutputValues) {
            _args["OutputValues"] = OutputValues;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateDXPreferenceFileInvoker {
        public static string Name = "GenerateDXPreferenceFile";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ExportDirectory) {
            GenerateDXPreferenceFileInvoker invoker = new GenerateDXPreferenceFileInvoker();
            invoker.SetExportDirectory(ExportDirectory);
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string ExportDirectory) {
            GenerateDXPreferenceFileInvoker invoker = new GenerateDXPreferenceFileInvoker();
            invoker.SetExportDirectory(ExportDirectory);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateDXPreferenceFileInvoker Create() {
            return new GenerateDXPreferenceFileInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GenerateDXPreferenceFileInvoker SetExportDirectory(string ExportDirectory) {
            _args["ExportDirectory"] = ExportDirectory;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

}
namespace Melmedex.DesignXplorer.Commands.Reporting {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.DataModel;
    using IronPython.Runtime;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateCorrelationReportInvoker {
        public static string Name = "GenerateCorrelationReport";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context) {
            GenerateCorrelationReportInvoker invoker = new GenerateCorrelationReportInvoker();
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context) {
            GenerateCorrelationReportInvoker invoker = new GenerateCorrelationReportInvoker();
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateCorrelationReportInvoker Create() {
            return new GenerateCorrelationReportInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateDesignOfExperimentsReportInvoker {
        public static string Name = "GenerateDesignOfExperimentsReport";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context) {
            GenerateDesignOfExperimentsReportInvoker invoker = new GenerateDesignOfExperimentsReportInvoker();
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context) {
            GenerateDesignOfExperimentsReportInvoker invoker = new GenerateDesignOfExperimentsReportInvoker();
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateDesignOfExperimentsReportInvoker Create() {
            return new GenerateDesignOfExperimentsReportInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateOptimizationReportInvoker {
        public static string Name = "GenerateOptimizationReport";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context) {
            GenerateOptimizationReportInvoker invoker = new GenerateOptimizationReportInvoker();
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context) {
            GenerateOptimizationReportInvoker invoker = new GenerateOptimizationReportInvoker();
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateOptimizationReportInvoker Create() {
            return new GenerateOptimizationReportInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateResponseSurfaceReportInvoker {
        public static string Name = "GenerateResponseSurfaceReport";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context) {
            GenerateResponseSurfaceReportInvoker invoker = new GenerateResponseSurfaceReportInvoker();
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context) {
            GenerateResponseSurfaceReportInvoker invoker = new GenerateResponseSurfaceReportInvoker();
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateResponseSurfaceReportInvoker Create() {
            return new GenerateResponseSurfaceReportInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateRomBuilderReportInvoker {
        public static string Name = "GenerateRomBuilderReport";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context) {
            GenerateRomBuilderReportInvoker invoker = new GenerateRomBuilderReportInvoker();
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context) {
            GenerateRomBuilderReportInvoker invoker = new GenerateRomBuilderReportInvoker();
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateRomBuilderReportInvoker Create() {
            return new GenerateRomBuilderReportInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenerateSixSigmaReportInvoker {
        public static string Name = "GenerateSixSigmaReport";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context) {
            GenerateSixSigmaReportInvoker invoker = new GenerateSixSigmaReportInvoker();
            return ((IQueryContext)context).InvokeAsync(Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context) {
            GenerateSixSigmaReportInvoker invoker = new GenerateSixSigmaReportInvoker();
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
        }
        public static GenerateSixSigmaReportInvoker Create() {
            return new GenerateSixSigmaReportInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }

}
namespace Melmedex.DesignXplorer.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.DataModel;
    using IronPython.Runtime;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateResponsePointChartInvoker {
        public static string Name = "CreateResponsePointChart";
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference ResponsePoint, string DisplayText, object ChartType) {
            CreateResponsePointChartInvoker invoker = new CreateResponsePointChartInvoker();
            invoker.SetResponsePoint(ResponsePoint);
            invoker.SetDisplayText(DisplayText);
            invoker.SetChartType(ChartType);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args);
            return CreatedChart;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference ResponsePoint, string DisplayText, object ChartType) {
            CreateResponsePointChartInvoker invoker = new CreateResponsePointChartInvoker();
            invoker.SetResponsePoint(ResponsePoint);
            invoker.SetDisplayText(DisplayText);
            invoker.SetChartType(ChartType);
            Output<DataReference> CreatedChart = new Output<DataReference>();
            invoker.SetCreatedChart(CreatedChart);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
            return CreatedChart.Get();
        }
        public static CreateResponsePointChartInvoker Create() {
            return new CreateResponsePointChartInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public CreateResponsePointChartInvoker SetResponsePoint(DataReference ResponsePoint) {
            _args["ResponsePoint"] = ResponsePoint;
            return this;
        }
        public CreateResponsePointChartInvoker SetDisplayText(string DisplayText) {
            _args["DisplayText"] = DisplayText;
            return this;
        }
        public CreateResponsePointChartInvoker SetChartType(object ChartType) {
            _args["ChartType"] = ChartType;
            return this;
        }
        public CreateResponsePointChartInvoker SetCreatedChart(Output<DataReference> CreatedChart) {
            _args["CreatedChart"] = CreatedChart;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateResponsePointInvoker {
        public static string Name = "CreateResponsePoint";
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, string DisplayText, object ParameterValues) {
            CreateResponsePointInvoker invoker = new CreateResponsePointInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetParameterValues(ParameterValues);
            Output<DataReference> CreatedResponsePoint = new Output<DataReference>();
            invoker.SetCreatedResponsePoint(CreatedResponsePoint);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args);
            return CreatedResponsePoint;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string DisplayText, object ParameterValues) {
            CreateResponsePointInvoker invoker = new CreateResponsePointInvoker();
            invoker.SetModel(Model);
            invoker.SetDisplayText(DisplayText);
            invoker.SetParameterValues(ParameterValues);
            Output<DataReference> CreatedResponsePoint = new Output<DataReference>();
            invoker.SetCreatedResponsePoint(CreatedResponsePoint);
            ((IQueryContext)context).InvokeAsync(Name,invoker._args).Wait();
            return CreatedResponsePoint.Get();
        }
        public static CreateResponsePointInvoker Create() {
            return new CreateResponsePointInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public CreateResponsePointInvoker SetModel(DataReference Model) {
            _args["Model"] = Model;
            return this;
        }
        public CreateResponsePointInvoker SetDisplayText(string DisplayText) {
            _args["DisplayText"] = DisplayText;
            return this;
        }
        public CreateResponsePointInvoker SetParameterValues(object ParameterValues) {
            _args["ParameterValues"] = ParameterValues;
            return this;
        }
        public CreateResponsePointInvoker SetCreatedResponsePoint(Output<DataReference> CreatedResponsePoint) {
            _args["CreatedResponsePoint"] = CreatedResponsePoint;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            ((IQueryContext)context).InvokeAsync(Name,_args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return ((IQueryContext)context).InvokeAsync(Name,_args);
        }
    }

}
