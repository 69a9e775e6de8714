using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Locale = Melmedex.EngineeringData.Utilities.Locale;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.UI;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
  /// <summary>
  /// Chart plugin that builds XY charts from generated material property tables, or passes the work
  /// on to a forwarded plugin.
  /// </summary>
  public class MelmedexChartPlugin : ChartPluginBase
  {
    /// <summary>
    /// Provides the third-party, Melmedex Chart specific implementation of the
    /// UpdateChart method.
    /// </summary>
    /// <param name="context">Full modification context used while updating.</param>
    /// <param name="sourceKey">SourceKey that contains all of the information
    /// needed to update the chart and graph data objects.</param>
    public override void UpdateChart(IFullContext context, SourceKey sourceKey)
    {
      // Custom chart plugins
      MaterialPropertyKey matPropKey = GetMPKeyFromSourceKey(context, sourceKey);
      IGraphData2 graphGenerator = FindGraphDataGenerator(matPropKey);
      if (graphGenerator == null)
      {
        throw new Exception("Cannot find chart generator for source key:" + sourceKey);
      }


      // A forwarded plugin, when present, does the whole update, and this plugin's own graph data
      // generation is skipped.
      var forward = _factory.HasForwardedGenerator(matPropKey);
      if (forward)
      {
        var generator = _factory.GetForwardedChartPlugin(matPropKey);
        generator.UpdateChart(context, sourceKey);
        return;
      }

      IMaterialProperty generatedMaterialProperty = graphGenerator.UpdateGraphData(context, sourceKey) as IMaterialProperty;
      GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
      List<VariableStyle> sInfos = graphGenerator.GetVariableStyles(context, registry.ChartableDataReference);

      if (generatedMaterialProperty != null)
      {
        // Clear all the curve information and register again in the following steps.
        registry.ClearFlagMap();
        for (int i = 0; i < generatedMaterialProperty.MaterialPropertyDatas.Count; ++i)
        {
          /// NOTE that: There must be a one-to-one correspondence between MaterialPropertyDatas and VariableStyles
          IVariableTable generatedData = generatedMaterialProperty.MaterialPropertyDatas.Get(i); 
          // sInfos must have at least one entry; tables beyond the style count reuse the first
          // style. For example, 3 tables with 2 styles use styles 0, 1 and 0.
          VariableStyle defaultStyle = sInfos[0];
          VariableStyle curStyle = i < sInfos.Count ? sInfos[i] : defaultStyle;
          AddVariableToChart(context, sourceKey, generatedData, curStyle);
        }

        // Only these two property types refresh the chart reference after the curves are added.
        if (generatedMaterialProperty.TypeName == "Strain-Life Parameters" || generatedMaterialProperty.TypeName == "S-N Curve")
        {
          graphGenerator.UpdateChartReference(context, sourceKey);
        }

        // Labels are rebuilt under suspended locks only when project units are in use, because the
        // display unit may have changed.
        if (OptionsHelper.UseProjectUnit)
        {
          using (var l = LockHelper.SuspendLocks(context))
          {
            // Update the curve labels in case the display unit is changed.
            GraphingManager.Instance.UpdateChartCurveLabels(context, registry.Chart);
          }
        }
      }
    }

    /// <summary>
    /// A helper method that takes the two variable collections and adds the curve corresponding
    /// to them to the registry if not seen already in the specified chart.
    /// </summary>
    /// <param name="context">Full modification context.</param>
    /// <param name="sourceKey">The source key that contains all of the information required to set the variables for building the curve.</param>
    /// <param name="generatedData">Generated data by material service, should contains one variable table only.</param>
    /// <param name="variableStyle">The variable_style with the curve.</param>
    /// <returns>The reference to the created chart curve. Can be null.</returns>
    protected override DataReference AddVariableToChart(IFullContext context, SourceKey sourceKey, IVariableTable generatedData, VariableStyle variableStyle)
    {
      IVariableColl dependents = generatedData.Dependents;
      IVariableColl independents = generatedData.Independents;
      IDataVariable generatedIndependent = generatedData.PrimaryIndependent;
      GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

      // A single curve needs one dependent, a primary independent and at most one more
      // independent; several dependents with exactly one independent go to the branch below;
      // anything else adds nothing and returns null.
      if (dependents.Count == 1 && generatedIndependent != null && independents.Count <= 1)
      {
        // Default labels
        IDataVariable generatedDependent = dependents.Get(0);
        // An empty registry label or title falls back to the localized variable name or table
        // name.
        string xLabel = registry.xAxisLabel == string.Empty ? Locale.GetDisplayVariableName(generatedIndependent.TypeName) : registry.xAxisLabel;
        string yLabel = registry.yAxisLabel == string.Empty ? Locale.GetDisplayVariableName(generatedDependent.TypeName) : registry.yAxisLabel;
        string title = registry.Title == string.Empty ? LocaleHelper.GetFullDisplayNameForVariableTable(generatedData) : registry.Title;
        DataReference drPropertyData = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(generatedData);
        DataReference drIndependent = Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(generatedIndependent);
        DataReference drDependent = Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(generatedDependent);

        IMaterialPropertyData materialPropertyData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
        // Bilinear isotropic or kinematic hardening keeps one curve per value of the secondary
        // independent, so the curve key also carries that value.
        bool multiCurve = materialPropertyData != null && ((materialPropertyData.TypeName == "Isotropic Hardening" ||
          materialPropertyData.TypeName == "Kinematic Hardening") && materialPropertyData.DefinitionMethod == "Bilinear");
        IDatum d_primaryDatum = null;
        DataReference drChartCurve;

        using (LockHelper.SuspendLocks(context))
        {
          if (registry.Chart == null)
          {
            // Create a chart for data if one is needed
            registry.SetChart(context, CreateXYChart.InvokeAndWait(context, "EngData Chart", title, xLabel, yLabel));
          }

          string titleKey = title;
          // Add a variable to the chart BASED on the given variable info
          if (multiCurve)
          {
            // When the secondary value cannot be read, the key stays the plain title and no unique
            // filter is set.
            try
            {
              IDataVariable vt_secondary = independents.Get(0);
              d_primaryDatum = vt_secondary.GetDatum(0);
              string szKey = Locale.GetDisplayVariableName(vt_secondary.TypeName);
              // For example, a secondary variable shown as "Temperature" with value 20 gives a key
              // such as "Temperature : 20" plus its unit, formatted by OptionsHelper.
              titleKey = szKey + " : " + OptionsHelper.GetDisplayString(new Quantity(d_primaryDatum.Value, d_primaryDatum.Unit));
            }
            catch (Exception)
            {
              d_primaryDatum = null;
            }
          }
          // The title key decides whether a curve is reused or created, so two tables with the
          // same key share one curve.
          drChartCurve = registry.GetAssociatedChartCurve(titleKey);
          if (drChartCurve == null)
          {
            // A render style is applied only when a curve is created; a reused curve keeps the
            // style it has.
            drChartCurve = AddVariableXYToChart.InvokeAndWait(context, registry.Chart, drIndependent, drDependent, titleKey, variableStyle.VarStyle);
            registry.AddAssociatedChartCurve(titleKey, drChartCurve);
            SetRenderStyle.InvokeAndWait(context, drChartCurve, variableStyle.LineStyle, variableStyle.DotStyle, variableStyle.FillStyle,
              variableStyle.LineColors, variableStyle.FillColors, variableStyle.OutlineColors,
              variableStyle.NumColorBands, variableStyle.GradientAxis, variableStyle.Smoothing,
              variableStyle.BarWidth, variableStyle.BarOffset, variableStyle.LineWidth, variableStyle.SymbolSize,
              variableStyle.ComponentSortAxis, variableStyle.ShowLinearInterpolation);
          }
        }

        if (drChartCurve != null)
        {
          /* Bind the curve to data */
          using (LockHelper.ContainerWriteLock(context, drChartCurve.Container))
          {
            // An existing or new curve is rebound to the current variables, so it shows the data
            // that was just generated.
            registry.SetCurveXYVariables(context, drChartCurve, drIndependent, drDependent);
          }
        }

        if (d_primaryDatum != null)
        {
          registry.SetCurveUniqueFilter(drChartCurve, new Quantity(d_primaryDatum.Value, d_primaryDatum.Unit));
        }

        // Axis captions are written on every call, so the latest labels replace earlier ones.
        using (LockHelper.ContainerWriteLock(context, registry.Chart.Container))
        {
          ChartXY cxy = context.Project.TryBind<ChartXY>(registry.Chart);
          if (cxy != null)
          {
            // set the label

            var axis = context.Project.TryBind<AxisContinuous>(cxy.XAxis);
            if (axis != null)
              axis.DisplayText = xLabel;

            axis = context.Project.TryBind<AxisContinuous>(cxy.YAxis);
            if (axis != null)
              axis.DisplayText = yLabel;
          }

          var t = context.Project.TryBind<ChartBase>(registry.Chart); // cannot assume the registry is of type Chart - material property registry is derived from Chart
          if (t != null)
          {
            // Curves that are no longer valid are removed from the registry before the chart is
            // marked for saving.
            RemoveDeadCurvesFromRegistry(t, registry);
            t.IsPersistent = false; // mark the chart dirty for auto-save
          }
        }

        return drChartCurve;
      }
      else if (dependents.Count > 1 && generatedIndependent != null && independents.Count == 1)
      {
        // Each dependent becomes its own curve against the single secondary independent.
        IGraphData2 graphGenerator = FindGraphDataGenerator(context, sourceKey);
        List<VariableStyle> sInfos = graphGenerator.GetVariableStyles(context, registry.ChartableDataReference);
        IDataVariable variable_secondary = independents.Get(0);

        for (int i = 0; i < dependents.Count; ++i)
        {
          IDataVariable variable_primary = dependents.Get(i);
          VariableStyle defaultStyle = sInfos[0];
          VariableStyle curStyle = i < sInfos.Count ? sInfos[i] : defaultStyle;
          string szPri = Locale.GetDisplayVariableName(variable_primary.TypeName);
          // Default labels
          string xLabel = registry.xAxisLabel == string.Empty ? Locale.GetDisplayVariableName(variable_secondary.TypeName) : registry.xAxisLabel;
          string yLabel = registry.yAxisLabel == string.Empty ? szPri : registry.yAxisLabel;
          string title = registry.Title == string.Empty ? LocaleHelper.GetFullDisplayNameForVariableTable(generatedData) : registry.Title;
          DataReference drPropertyData = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(generatedData);
          DataReference drIndependent = Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(variable_secondary);
          DataReference drDependent = Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(variable_primary);

          // Locks are suspended for each curve in turn and the finally block always releases them,
          // including when a step throws.
          var t_lock = LockHelper.SuspendLocks(context);
          try
          {
            if (registry.Chart == null)
            {
              // Create a chart for data if one is needed
              registry.SetChart(context, CreateXYChart.InvokeAndWait(context, "EngData Chart", title, xLabel, yLabel));
            }

            // Dependent i is matched to datum i of the primary independent, so that variable needs
            // at least as many data as there are dependents.
            IDatum d = generatedIndependent.GetDatum((uint)i);
            // For example, a primary variable shown as "Strain Rate" with datum value 0.1 gives
            // the key "Strain Rate[0.1]".
            string titleKey = Locale.GetDisplayVariableName(generatedIndependent.TypeName) + "[" + d.Value.ToString() + "]";
            DataReference drChartCurve = registry.GetAssociatedChartCurve(titleKey);

            // Add a variable to the chart BASED on the given variable info
            if (drChartCurve == null)
            {
              drChartCurve = AddVariableXYToChart.InvokeAndWait(context, registry.Chart, drIndependent, drDependent, titleKey, curStyle.VarStyle);
              registry.AddAssociatedChartCurve(titleKey, drChartCurve);
              SetRenderStyle.InvokeAndWait(context, drChartCurve, curStyle.LineStyle, curStyle.DotStyle, curStyle.FillStyle,
                curStyle.LineColors, curStyle.FillColors, curStyle.OutlineColors,
                curStyle.NumColorBands, curStyle.GradientAxis, curStyle.Smoothing,
                curStyle.BarWidth, curStyle.BarOffset, curStyle.LineWidth, curStyle.SymbolSize,
                curStyle.ComponentSortAxis, curStyle.ShowLinearInterpolation);
            }
            else
            {
              /* Bind the existing curve to new data. */
              using (LockHelper.ContainerWriteLock(context, drChartCurve.Container))
              {
                // Only a curve found again is rebound to the new data; a new curve takes its
                // variables when it is added.
                registry.SetCurveXYVariables(context, drChartCurve, drIndependent, drDependent);
              }
            }

            using (LockHelper.ContainerWriteLock(context, registry.Chart.Container))
            {
              var t = context.Project.TryBind<ChartBase>(registry.Chart); // cannot assume the registry is of type Chart - material property registry is derived from Chart
              if (t != null)
              {
                RemoveDeadCurvesFromRegistry(t, registry);
                t.IsPersistent = false; // mark the chart dirty for auto-save
              }
            }
          }
          finally
          {
            t_lock.Dispose();
          }
        }

        // This branch may add several curves, so it returns null and no single curve reference.
        return null;
      }

      return null;
    }

  }
}
