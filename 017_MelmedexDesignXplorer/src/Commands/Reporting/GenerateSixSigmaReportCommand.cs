#pragma warning disable 1591

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.ReportUtility.Interop;
using System.Linq;
using Melmedex.Utilities;
using Melviren.TabularData;
using System;
namespace Melmedex.DesignXplorer.Commands.Reporting
{
  /// <summary >
  /// Callback command to build the reporting data of a SixSigma component
  /// </summary>
  [CommandAttribute("GenerateSixSigmaReport")]
  public class GenerateSixSigmaReportCommand : GenerateReportBaseClass, ICommand, ICommandBase
  {
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    protected override void PopulateComponentSection(IFullContext context, DataReference component, ModelDataObject modelObject, ReportSection section)
    {
      SixSigmaModelDataObject sixSigma = modelObject as SixSigmaModelDataObject;
      if (sixSigma == null)
      {
        return;
      }

      string description = string.Empty;
      description += Melmedex.Core.Locale.Message.Format("Six Sigma Analysis allows you to determine whether your output parameters satisfy Six Sigma quality criteria.");
      description += Core.Locale.Message.Format("This section describes the results of Six-Sigma Analysis, with its properties, the obtained statistics, and distribution tables and charts.");
      ReportText propertiesTable = new ReportText(string.Empty, description);
      propertiesTable.SetId(component.Name);
      section.AddChild(propertiesTable);
      
      AddWarningReasons(component, modelObject, section);

      // Only for solved and valid item
      if (!sixSigma.Edited && (sixSigma.SolveStatus == enumMMSolveStatus.evUpToDate || sixSigma.SolveStatus == enumMMSolveStatus.evSolveSucceeded))
      {
        ReportItem sixSigmaPropertyTable = GenerateReportBaseClass.BuildModelPropertiesReportItem(context, sixSigma, null, Core.Locale.Message.Format("Six-Sigma Analysis Properties"));
        sixSigmaPropertyTable.SetId(component.Name);
        section.AddChild(sixSigmaPropertyTable);

        // Create a new section for all the distribution report items
        ReportItem distribReportItems = BuildDistributionParametersReportItem(context, sixSigma);
        section.AddChild(distribReportItems);

        DataReference sixSigmaDataRef = modelObject.GetDataReference();
        List<DataReference> charts = GetModelChartsQuery.InvokeAndWait(context, sixSigmaDataRef);
        foreach (DataReference chart in charts)
        {
          if (chart.Type == "StatisticsChart")
            continue;

          ReportItem reportChart = BuildChartReportItem(context, chart);
          if (reportChart != null)
          {
            reportChart.SetId(component.Name);
            section.AddChild(reportChart);
          }
        }
      }
    }

    private ReportItem BuildDistributionParametersReportItem(IFullContext context, ModelDataObject model)
    {
      SixSigmaModelDataObject sixSigma = model as SixSigmaModelDataObject;
      List<DataReference> outputs;
      using (context.ContainerReadLock(this.Container))
      {
        outputs = Addin.GetOutputsFromContainerNoLock(context, this.Container);
      }

      ReportSection distributions = new ReportSection();
      foreach (DataReference output in outputs)
      {
        DataReference paramStat = sixSigma.GetParameterStatistics(context, output);
        ReportSection distribReportItem = BuildDistributionReportItem(context, paramStat);

        if (distribReportItem!=null)
          distributions.AddChild(distribReportItem);
      }

      string name = Core.Locale.Message.Format("Statistics and Distribution of Output Parameters");
      distributions.SetName(name);

      return distributions;
    }

    private ReportSection BuildDistributionReportItem(IFullContext context, DataReference paramStat)
    {
      ReportSection section = new ReportSection();

      ParameterStatisticsDataObject statistics = context.Project.TryBind<ParameterStatisticsDataObject>(paramStat);
      if (statistics == null)
        return null;

      if (!statistics.IsUpToDate)
      {
        return null;
      }

      DXParameterDataObject param = context.Project.TryBind<DXParameterDataObject>(statistics.Parameter);
      string name = Core.Locale.Message.Format("Probability Table of {0}", param.DisplayText);
      if (statistics.TableType == enumSixSigmaTableTypes.ProbabilityTable)
      {
        name += " (Quantile-Percentile)";
      }
      else
      {
        name += " (Percentile-Quantile)";
      }

      ReportItem paraSheetReport = null;
      ISheetInfo parametricSheet = Coerce.ToEnumerable(statistics.GetSheetInfoIter()).FirstOrDefault();
      if (parametricSheet != null)
      {
        IDXSheetInfo shetInfo = parametricSheet as IDXSheetInfo;
        if (shetInfo != null)
        {
          paraSheetReport = BuildParametricSheetReportItem(context, paramStat, shetInfo, string.Empty, false);
          if (paraSheetReport != null)
          {
            paraSheetReport.SetName(name);
            AddAppendix(paraSheetReport);
          }
        }
      }

      // Statistics properties
      ReportItem statsPropertiesReport = BuilStatisticsPropertiesReportTable(context, statistics);
      section.AddChild(statsPropertiesReport);

      // Statistics chart
      ReportItem statsChartReport = BuildChartReportItem(context, statistics.StatisticsChart);
      if (statsChartReport != null)
      {
        section.AddChild(statsChartReport);
      }

      if (paraSheetReport != null)
      {
        ReportLink appendixLink = BuildLinkToItem(Core.Locale.Message.Format("The Probability Table is provided in the Appendices."), paraSheetReport);
        section.AddChild(appendixLink);
      }

      string distribName = Core.Locale.Message.Format("Statistics and Distribution of {0}", param.DisplayText);
      section.SetName(distribName);

      return section;
    }

    private static ReportTable BuilStatisticsPropertiesReportTable(IQueryContext context, ParameterStatisticsDataObject stats)
    {
      List<Pair<string, string>> activeProperties = stats.GetActivePropertiesCurrentValues(context);

      // Get the properties and their values.
      var propertiesNamesAndValues = Addin.GetUserReadablePropertiesNamesAndValues(context, stats.GetDataReference(), activeProperties, true);

      ReportTable statisticsTable = new ReportTable(string.Empty);
      statisticsTable.AddColumn(0, "Property", new List<ReportTableValue>());
      statisticsTable.AddColumn(1, "Value", new List<ReportTableValue>());
      int index = 0;
      foreach (var pair in propertiesNamesAndValues)
      {
        List<ReportTableValue> progressVals = new List<ReportTableValue>(2);
        progressVals.Add(new ReportTableValue(pair.First, string.Empty, string.Empty));
        progressVals.Add(new ReportTableValue(pair.Second, string.Empty, string.Empty));
        statisticsTable.AddRow(index++, progressVals);
      }

      return statisticsTable;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      return context.InvokeAsync((ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      return context.InvokeAsync(progressMonitor, (ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync()
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait()
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
    {
      GenerateSixSigmaReportCommand command = new GenerateSixSigmaReportCommand();
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GenerateSixSigmaReportCommand Create()
    {
      return new GenerateSixSigmaReportCommand();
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

#pragma warning restore 1591
