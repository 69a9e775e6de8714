using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.Queries
{

  /// <summary>
  /// Get the DataReferences of the Charts from a ResponsePoint.
  /// </summary>
  /// <example>
  /// <para>
  /// The following example shows how to retrieve all the charts defined for a ResponsePoint.
  /// </para>
  /// <code>
  ///     container = system1.GetContainer(ComponentName="Response Surface")
  ///     model = container.GetModel()
  ///     rp = model.GetResponsePoint(Name="Response Point 1")
  ///     charts = rp.GetCharts()
  /// </code>
  /// </example>
  [Query(Name = "GetResponsePointCharts", Namespace = "Parameters")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "GetCharts")]
  public class GetResponsePointChartsQuery : IQuery
  {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference ResponsePoint)
        {
            return GetResponsePointChartsInvoker.InvokeAndWait(context, ResponsePoint);
        }


    /// <summary>
    /// ResponsePoint DataReference
    /// </summary>
    [Parameter]
    public DataReference ResponsePoint;

    /// <summary>
    /// The DataReferences of the Chart entities.
    /// </summary>
    [Parameter(IsReturnValue = true, ReturnValueVariableName = "charts")]
    public Output<DataReferenceSet> Charts;

    public void Execute(IQueryContext context)
    {
      var evaluationContainer = Addin.GetEvaluationContainerObject(context, ResponsePoint);

      // When no evaluation container is found, Charts is left unset instead of being given an
      // empty set.
      if (evaluationContainer != null)
      {
        List<DataReference> charts = new List<DataReference>();
        BaseChartDataObject chart;

        // Get all the Chart entities tied to the ResponsePoint
        foreach (DataReference dataReference in evaluationContainer.ChartFeatures)
        {
          // TryBind yields null for references that do not bind to a BaseChartDataObject; those
          // are skipped rather than failing the query.
          chart = context.Project.TryBind<BaseChartDataObject>(dataReference);
          // Only response-point-dependent charts are kept, those whose ResponsePoint is equal to
          // the one passed in.
          if (chart != null && chart.IsResponsePointDependent && object.Equals(chart.ResponsePoint,ResponsePoint))
          {
            charts.Add(chart.GetDataReference());
          }
        }

        // When no chart matches, Charts receives an empty set.
        Output.SetIfNotNull(Charts, new DataReferenceSet(charts));
      }
    }

  }

}
