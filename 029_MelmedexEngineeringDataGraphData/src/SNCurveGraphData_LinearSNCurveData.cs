using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.GraphGeneration;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    // **********************************************************************
    /// <summary>
    /// Placeholder for all SN Curve graph data builders.
    /// </summary>
    // **********************************************************************
    internal abstract class SNCurveGraphData : GraphDataBase
    {
        /// <summary>
        /// Variable unit
        /// </summary>
        protected string StressUnit = "Pa";

        // **********************************************************************
        public sealed override ITabularData UpdateGraphData(IFullContext context,
            SourceKey sourceKey)
        {
            // Only the material point will trigger an update of the graph.
            if (sourceKey == null ||    // REV 18: only the material property data can trigger
                (sourceKey.SourceData.Type != "MaterialProperty" &&         // 4a
                sourceKey.SourceData.Type != "MaterialPropertyData"))       // 4a
                return null;

            // Owner of the variable sets
            IMaterialPropertyData owner =
                context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            // Without a bound material data object, no chartable data is built and the caller
            // receives null.
            if (owner == null) return null;

            // The registry ties this source to its chart and its chartable data reference.
            GraphGeneratorRegistry registry =
                GraphingManager.Instance.GetRegistry(sourceKey);
            DataReference drChartableDataRef = registry.ChartableDataReference;

            // 1.6.2.0: Update the sets in the owner
            IMaterialProperty parent = new MaterialPropertyClass();
            parent.TypeName = "S-N Curve";
            // UpdateGraphDataHelper reads this first table through Get(0), so it must be the only
            // table added here.
            IVariableTable set1 = parent.MaterialPropertyDatas.AddNew();           // 5a
            set1.TypeName = "S-N Curve";

            set1.DefinitionMethod = ""; // REV 16: rev03-471b
            set1.DefinitionAffix = owner.DefinitionAffix; // REV 17
            // The variables are looked up later by these type names, so the names must match
            // "Cycles" and "Stress Amplitude" exactly.
            IDataVariable xvar = AddVariable(set1, "Cycles", "", false);    // 6a
            xvar.DefaultUnits = "";
            IDataVariable yvar = AddVariable(set1, "Stress Amplitude", "Stress", true);   // 6a
            yvar.DefaultUnits = this.StressUnit;

            // Update the chartable data (material property) that the table/chart
            // will refer to:
            DataReference drChartableData =
                GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, parent);

            // Make sure we have the updated chartable data:
            return UpdateGraphDataHelper(context, registry,
                owner,
                drChartableData);
        }

        // **********************************************************************
        /// <summary>
        /// Sets the chart reference.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sourceKey">The source key.</param>
        /// <returns></returns>
        // **********************************************************************
        public sealed override DataReference UpdateChartReference(IFullContext context,
            SourceKey sourceKey)
        {
            GraphGeneratorRegistry registry =
                GraphingManager.Instance.GetRegistry(sourceKey);

            // Retrieve the source (material) data:
            IMaterialPropertyData owner =
                context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            // With no material bound, the chart reference is returned without changing the axis
            // scales.
            if (owner == null) return registry.Chart;

            // REV 15: Updated the following code.
            using (LockHelper.SuspendLocks(context))    // REV 18b
            {
                // Both axes are set to logarithmic because the curve spans 1 to 1e10 cycles. Locks
                // are suspended so the property commands can change the chart.
                object xAxis = GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "XAxis");
                if (xAxis != null)
                    SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)xAxis,
                        "Logarithmic", true);

                // Get the y-axis reference
                object yAxis = GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "YAxis");
                if (yAxis != null)
                    SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)yAxis,
                        "Logarithmic", true);
            }

            return registry.Chart;
        }

        // **********************************************************************
        /// <summary>
        /// Helper function to update the source data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="registry">The registry.</param>
        /// <param name="sourceData">The source data.</param>
        /// <param name="drChartableDataRef">The dr chartable data ref.</param>
        /// <returns></returns>
        // **********************************************************************
        protected abstract ITabularData UpdateGraphDataHelper(IFullContext context,
            GraphGeneratorRegistry registry,
            IMaterialPropertyData sourceData, DataReference drChartableDataRef);
    }      
    // **********************************************************************


    // **********************************************************************
    /// <summary>
    /// Linear S-N curve
    /// </summary>
    // **********************************************************************
    [ImportGraphDataAttribute("S-N Curve", "Linear", "")]
    internal class LinSNCurveGraphData : SNCurveGraphData
    {
        protected override ITabularData UpdateGraphDataHelper(
            IFullContext context, GraphGeneratorRegistry registry,
            IMaterialPropertyData sourceData, DataReference drChartableDataRef)
        {
            // The source table is the material data that triggered the update; a null here means
            // there is nothing to plot.
            IVariableTable fatigueStrengthTable = sourceData;
            if (fatigueStrengthTable == null) return null;

            // Binds the chart-side material property built by UpdateGraphData; if it cannot be
            // resolved, no curve is written.
            IMaterialProperty chartableData =
                context.Project.TryBind<IMaterialProperty>(drChartableDataRef);
            if (chartableData == null) return null;

            //--------------------------------------------------------
            // (SNC.1) Begin batch updates
            //--------------------------------------------------------
            IMaterialProperty thisObj = null;                         // 16
            // YES, the object will be locked already, just don't want an automatic
            // lock/unlock cycle after a new variable table and then after batch end
            (chartableData as MaterialPropertyClass).BeginBatchUpdate();

            // To hold the unitless variable table (REV 15)
            string unit = string.Empty;
            // UpdateGraphData adds exactly one table to the chartable property, so index 0 holds
            // the Cycles and Stress Amplitude variables.
            IVariableTable dataSet1 = chartableData.MaterialPropertyDatas.Get(0);

            // REV 15: Added this code (The "Type" needs to be set before setting the value to the unit...
            //         so find the variable here):
            IDataVariable xvar = dataSet1.GetVariableByType("Cycles");
            IDataVariable yvar = dataSet1.GetVariableByType("Stress Amplitude");

            // The coefficient and exponent are read unitless, with an empty unit string, so their
            // stored values are used as they stand.
            double coefficient = GetVariableValue(fatigueStrengthTable,
                "Fatigue Strength Coefficient, A", 0, unit);
            double exponent = GetVariableValue(fatigueStrengthTable,
                "Fatigue Strength Exponent, m", 0, unit);

            //--------------------------------------------------------
            // (SNC.2) Begin batch updates
            //--------------------------------------------------------
            (xvar as Variable).BeginBatchUpdate();                  // 16
            (yvar as Variable).BeginBatchUpdate();                  // 16
            (dataSet1 as VariableTable).BeginBatchUpdate();         // 16

            // The table is emptied first so each update writes exactly two rows and never appends
            // to an older curve.
            CleanVariableTable(dataSet1);
            double X = 0;
            double Y = 0;

            X = 1;
            // The line follows N = A / S^m, so S = (A / N)^(1/m). At N = 1 this is A^(1/m). For
            // example, A = 1e12 and m = 3 give S = 1e4.
            Y = System.Math.Pow(coefficient, 1 / exponent);
            SetVariableValue(xvar, X, unit);
            SetVariableValue(yvar, Y, StressUnit);

            // The end point is fixed at 1e10 cycles. With A = 1e12 and m = 3, S = (100)^(1/3),
            // about 4.64.
            X = System.Math.Pow(10, 10);
            Y = System.Math.Pow(coefficient / X, 1 / exponent);
            SetVariableValue(xvar, X, unit);
            SetVariableValue(yvar, Y, StressUnit);

            //--------------------------------------------------------
            // (SNC.3) End batch updates
            //--------------------------------------------------------
            (xvar as Variable).EndBatchUpdate();                    // 16
            (yvar as Variable).EndBatchUpdate();                    // 16
            (dataSet1 as VariableTable).EndBatchUpdate();           // 16

            //--------------------------------------------------------
            // (SNC.4) End batch updates of the chartable data
            //--------------------------------------------------------
            (chartableData as MaterialPropertyClass).EndBatchUpdate();  // 16
            thisObj = chartableData;                                    // 16
            return thisObj as ITabularData;                             // 16
        }
    }


    // **********************************************************************
    /// <summary>
    /// Bilinear S-N curve derived from coefficients and exponents
    /// </summary>
    // **********************************************************************
    [ImportGraphDataAttribute("S-N Curve", "Bilinear", "",
        "Derive from::Coefficients and Exponents::Coefficients and Exponents"
        + ",,Transition Point")]
    internal class BilinSNCurveType1GraphData : SNCurveGraphData
    {
        /// <summary>
        /// Writes three points: the start at one cycle, the knee where the two lines meet, and the
        /// end at 1e10 cycles.
        /// </summary>
        protected override ITabularData UpdateGraphDataHelper(IFullContext context,
            GraphGeneratorRegistry registry,
            IMaterialPropertyData sourceData, DataReference drChartableDataRef)
        {
            IVariableTable fatigueStrengthTable = sourceData;
            if (fatigueStrengthTable == null) return null;

            IMaterialProperty chartableData =
                context.Project.TryBind<IMaterialProperty>(drChartableDataRef);
            if (chartableData == null) return null;

            // (M.1) Begin batch updates
            IMaterialProperty thisObj = null;                         // 16
            // YES, the object will be locked already, just don't want an automatic
            // lock/unlock cycle after a new variable table and then after batch end
            (chartableData as MaterialPropertyClass).BeginBatchUpdate();        // 18

            // To hold the unitless variable table (REV 15)
            string unit = string.Empty;
            // As in the linear curve, the single table at index 0 holds both plotted variables.
            IVariableTable dataSet1 = chartableData.MaterialPropertyDatas.Get(0);

            // REV 15: Added this code (The "Type" needs to be set before setting the value to the unit...
            //         so find the variable here):
            IDataVariable xvar = dataSet1.GetVariableByType("Cycles");
            IDataVariable yvar = dataSet1.GetVariableByType("Stress Amplitude");

            double coefficient1 = GetVariableValue(fatigueStrengthTable,
                "First Fatigue Strength Coefficient, A", 0, unit);
            double exponent1 = GetVariableValue(fatigueStrengthTable,
                "First Fatigue Strength Exponent, m", 0, unit);
            double coefficient2 = GetVariableValue(fatigueStrengthTable,
                "Second Fatigue Strength Coefficient, C", 0, unit);
            double exponent2 = GetVariableValue(fatigueStrengthTable,
                "Second Fatigue Strength Exponent, r", 0, unit);

            //--------------------------------------------------------
            // (M.1) Begin batch updates
            //--------------------------------------------------------
            (xvar as Variable).BeginBatchUpdate();                // 18
            (yvar as Variable).BeginBatchUpdate();                // 18
            (dataSet1 as VariableTable).BeginBatchUpdate();       // 18

            // Clearing first keeps the table at exactly three rows per update.
            CleanVariableTable(dataSet1);
            double X = 0;
            double Y = 0;

            X = 1;
            // The first segment follows N = A / S^m, so at N = 1 the stress is A^(1/m).
            Y = System.Math.Pow(coefficient1, 1 / exponent1);
            SetVariableValue(xvar, X, unit);
            SetVariableValue(yvar, Y, StressUnit);

            // At the knee both lines give the same N: A / S^m = C / S^r, so S = (A / C)^(1/(m -
            // r)). For example, A = 1e12, m = 3, C = 1e16 and r = 5 give S = 100. If m equals r,
            // the exponent divides by zero.
            Y = System.Math.Pow(coefficient1 / coefficient2, 1 / (exponent1 - exponent2));
            // The knee's cycle count comes from the first line. With the numbers above, N = 1e12 /
            // 100^3 = 1e6, which matches C / S^r = 1e16 / 1e10.
            X = coefficient1 / System.Math.Pow(Y, exponent1);
            SetVariableValue(xvar, X, unit);
            SetVariableValue(yvar, Y, StressUnit);

            X = Math.Pow(10, 10);
            // The second segment runs to 1e10 cycles using N = C / S^r.
            Y = System.Math.Pow(coefficient2 / X, 1 / exponent2);
            SetVariableValue(xvar, X, unit);
            SetVariableValue(yvar, Y, StressUnit);

            // (M.2) End batch updates
            (xvar as Variable).EndBatchUpdate();                  // 18
            (yvar as Variable).EndBatchUpdate();                  // 18
            (dataSet1 as VariableTable).EndBatchUpdate();         // 18

            //--------------------------------------------------------
            // (M.2) End batch updates
            //--------------------------------------------------------
            (chartableData as MaterialPropertyClass).EndBatchUpdate();  // 16
            thisObj = chartableData;                                    // 16
            return thisObj as ITabularData;                             // 16
        }
    }

    // **********************************************************************
    /// <summary>
    /// Bilinear S-N curve derived from the transition point
    /// </summary>
    // **********************************************************************
    [ImportGraphDataAttribute("S-N Curve", "Bilinear", "",
        "Derive from::Transition Point::Coefficients and Exponents"
        + ",,Transition Point")]
    internal class BilinSNCurveType2GraphData : BilinSNCurveType1GraphData
    {
        // REV 15: Leaving this blank to create a new graph with different inputs.
    }
}
