/*
 * Writes the data of a referenced entity to a csv file, choosing a route from the reference's type
 * string. Parametric tables and input parameters are bound and, when usable, passed with their
 * provider to WriteTabularData. Goodness-of-fit and chart entities produce their own line fields,
 * which are written directly. Every writing route opens a CsvWriter with the AppendMode flag and
 * calls WriteWarningReasons for the entity's container before writing the data. A route that
 * yields nothing ends in an ArgumentException, and the file path is checked before any binding.
 */
using Melmedex.Core.CodeGeneration;
using System;
using System.CodeDom.Compiler;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.Commands
{
  /// <summary>
  ///  Export the data of a DesignXplorer entity to a csv file. The entity can be one of the DesignXplorer chart entities, a ParametricTable or an InputParameter entity.
  /// </summary>
  /// <example>
  /// <para>
  /// The following example shows how the user can export the table of Design Points and then the Parameters Parallel chart of a Design of Experiments component.
  /// </para>
  /// <code>
  ///     container = system1.GetContainer(ComponentName="Design of Experiment")
  ///     model = container.GetModel()
  ///     parametricTable = model.GetParametricTable(Name="DesignPoints")
  ///     parametricTable.ExportData(FileName="doe.csv")
  ///     chart = model.GetChart(Name="DesignPointsParallel")
  ///     chart.ExportData(FileName="doe.csv", AppendMode=True)
  /// </code>
  /// </example>
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CorrelationScatterChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CorrelationMatrixChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DesignPointsCurvesChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DesignPointsParallelChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DeterminationHistogramChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DeterminationMatrixChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ConvergenceCurvesChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "HistoryChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "LocalSensitivityCurvesChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "PredictedvsObservedScatterChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponseChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SamplesChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SensitivitiesChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CandidatesChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "StatisticsChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "TradeoffChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "GoodnessOfFit", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "DistributionChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "SpiderChart", "ExportData")]
  [Command("ExportData", Namespace = "Parameters", Exposure = ExposureLevel.Private)]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DistributionChart", "ExportData")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "ExportData")]
  [CommandAttributeExtension("Melmedex.Core.CodeGeneration.AttributeAdd:26")]
  public class ExportDataCommand : ExportCommandBaseClass, ICommand
  { 
    /// <summary>
    /// The entity containing the data to export.
    /// </summary>
    [Parameter]
    public DataReference Data;

    /// <summary>
    /// The exported file name.
    /// </summary>
    [Parameter(SpecType = typeof(FilePathSpec))]
    public string FileName;

    /// <summary>
    /// True to append to an existing csv file, False to overwrite it.
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool AppendMode;

    ///<summary>
    /// Function used to execute the command.
    ///</summary> 
    public void Execute(IFullContext context)
    {
      // Checked before any entity is bound or any file opened, so an unusable path fails without
      // touching project data.
      CheckFilePath(FileName);

      // Both stay null unless the ParametricTable or InputParameter branch finds usable data. The
      // final test uses providerReference alone to decide between writing and throwing.
      ISheetInfo tableData = null;
      DataReference providerReference = null;
      if (Data.Type == "ParametricTable")
        {
        var table = context.Project.TryBind<ParametricTableDataObject>(Data);
        // A table that does not bind or is not loaded leaves providerReference null, so the
        // command ends in the ArgumentException below instead of writing anything.
        if (table != null && table.IsLoaded)
          {
          tableData = table;
          providerReference = table.Provider;
          }
        }
      else if (Data.Type == "InputParameter")
        {
        var inputParameter = context.Project.TryBind<InputParameterDataObject>(Data);
        // A parameter qualifies only if it is loaded and enabled, and it is a Design parameter or
        // a discrete or continuous one using levels. For example, a loaded, enabled parameter of
        // another simulation type that uses no levels is rejected, and the command throws.
        if (inputParameter != null && inputParameter.IsLoaded && inputParameter.Enabled && (inputParameter.Type == enumSimulationType.Design || inputParameter.IsDiscreteOrContinuousUsingLevels))
          {
          tableData = inputParameter;
          providerReference = inputParameter.Provider;
          }
        }
      else if (Data.Type == "GoodnessOfFit")
      {
          var goodnessOfFit = context.Project.TryBind<GoodnessOfFitDataObject>(Data);
          // If binding fails, execution leaves the branch chain with providerReference still null
          // and reaches the throw.
          if (goodnessOfFit != null)
          {
              // The goodness-of-fit entity builds its own lines from the context, so neither a
              // provider reference nor WriteTabularData is involved.
              var lines = goodnessOfFit.ExportData(context);
              using (var formatWriter = new CsvWriter(FileName, AppendMode))
              {
                  // Written through the same writer before the data lines, so the warning reasons
                  // come ahead of the data in this block, whether the file is new or appended to.
                  WriteWarningReasons(context, Data.Container, formatWriter);
                  formatWriter.WriteLineFields(lines);
              }
              // Returns here so the provider-based path below is not reached.
              return;
          }
      }
      else
        {
        // Any Data.Type not named above is treated as a chart. GetChartData fills this list and
        // reports through its return value whether there is data to write.
        var chartLines = new System.Collections.Generic.List<LineFields>();
        if (GetChartData(context, Data, ref chartLines))
          {
          using (var formatWriter = new CsvWriter(FileName, AppendMode))
            {
            WriteWarningReasons(context, Data.Container, formatWriter);
            formatWriter.WriteLineFields(chartLines);
            }
          // When GetChartData returns false, nothing is written here, and with providerReference
          // still null the command throws below.
          return;
          }
        }

      // Only the ParametricTable and InputParameter branches can set providerReference. A failed
      // goodness-of-fit bind or an empty chart also arrives here, with it still null.
      if (providerReference != null)
        {
        using (var formatWriter = new CsvWriter(FileName, AppendMode))
          {
          WriteWarningReasons(context, Data.Container, formatWriter);
          // The bound table or parameter serves as the sheet info, and its provider reference as
          // the data source.
          WriteTabularData(formatWriter, context, Data, providerReference, tableData);
          }
        }
      else
        {
        // The parameter name "Data" points the error at the entity argument rather than at the
        // file name.
        throw new ArgumentException("No exportable data retrieved.", "Data");
        }
    }
  }
}
