/*
 * Returns the member names that apply to a local sensitivity curves chart: the base chart
 * handler's names, followed by AxesRangeMode and ChartResolution.
 */
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using System.Collections.Generic;
using System;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
  public static class LocalSensitivityCurvesChartDataObjectMemberApplicabilityHandler
  {
    public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<String, Object> data, IQueryContext context)
    {
      // The list initializer adds the two names after the base entries without checking for them,
      // so a name the base list already holds would appear twice.
      var memberNames = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context)) { "AxesRangeMode", "ChartResolution" };
      return memberNames.ToArray();
    }
  }
}
