/*
 * Builds the chart data for strain-life parameters. The two-argument UpdateGraphData reads the
 * "Display Curve Type" qualifier, which defaults to Strain-Life. It builds a template material
 * property: three tables (Elastic, Plastic, Total) for Strain-Life, or one Cyclic Stress-Strain
 * table otherwise. It registers that template through GraphingManager.UpdateGraphableDataObject
 * and passes the returned reference to the three-argument overload, which clears the tables and
 * fills them with computed points. That overload needs the Isotropic Elasticity dependency and a
 * positive Young's Modulus. UpdateChartReference makes both axes logarithmic for Strain-Life and
 * linear otherwise, and GetVariableStyles gives four solid, differently coloured line styles.
 */
using System;
using System.Collections.Generic;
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
using Melmedex.Graphics.Data;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    // **********************************************************************
    /// <summary>
    /// Placeholder for all Strain-Life Parameters graph data builders.
    /// </summary>
    /// <remarks>No Derive Points data.
    /// </remarks>
    // **********************************************************************
    public abstract class StrainLifeParametersGraphData : GraphDataBase
    {
        // **********************************************************************
        /// <summary>
        /// Gets the variable styles.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="chartedDataRef">The chartable data ref.</param>
        /// <returns></returns>
        // **********************************************************************
        public override List<VariableStyle> GetVariableStyles(IFullContext context,
            DataReference chartedDataRef)
        {
            // Always returns exactly four styles, one per colour below, whatever the charted data
            // contains.
            List<VariableStyle> retVal = new List<VariableStyle>();

            // The list order fixes the colour of each style: index 0 is blue, 1 red, 2 green, 3
            // purple.
            List<Melmedex.Utilities.Color> colors = new List<Color>()
            { 
                VariableStyle.Colors.BLUE,
                VariableStyle.Colors.RED,
                VariableStyle.Colors.GREEN,
                VariableStyle.Colors.PURPLE
            };

            // The bound of 4 must match the size of the colour list; a shorter list would throw on
            // colors[idx].
            for (int idx = 0; idx < 4; idx++)
            {
                // Each style starts from VariableStyle.DefaultStyle.Clone and then overrides only
                // the dot style and line colour.
                VariableStyle varStyle = VariableStyle.DefaultStyle.Clone;
                // Every style uses the solid dot style; the line colour is the only difference
                // between them.
                varStyle.DotStyle = RenderStyle.DotStyles.Solid;
                varStyle.LineColors = new List<Color>() { colors[idx] };
                retVal.Add(varStyle);
            }
            return retVal;
        }

        // 18f: rev13-b39d: Updated this class
        // **********************************************************************
        public override ITabularData UpdateGraphData(IFullContext context,
            SourceKey sourceKey)
        {
            // Only the material point will trigger an update of the graph.
            if (sourceKey == null ||    // REV 18: only the material property data can trigger
                (sourceKey.SourceData.Type != "MaterialProperty" &&         // 4a
                sourceKey.SourceData.Type != "MaterialPropertyData"))       // 4a
                return null;

            // A source key that does not bind to material property data produces no graph data.
            IMaterialPropertyData sourceData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (sourceData == null) return null;
            string displayCurveType;
            // Any exception thrown while reading the qualifier falls back to Strain-Life, the same
            // default used in the three-argument overload and in UpdateChartReference, so all
            // three choose the same curve type.
            try
            {
                displayCurveType = sourceData.QualifierColl.GetByName("Display Curve Type").Qualification;
            }
            catch
            {
                displayCurveType = "Strain-Life";
            }
            // Only the exact string "Strain-Life" builds the three-table template. Every other
            // value builds the cyclic template, but the filler only fills for exactly "Cyclic
            // Stress-Strain".
            if (displayCurveType == "Strain-Life")
            {
                // Update the sets in the owner
                IMaterialProperty parent = new MaterialPropertyClass();
                parent.TypeName = "Strain-Life Parameters";

                // The order of the AddNew calls fixes the table indices 0, 1 and 2. The filler
                // reads them back with Get(0), Get(1) and Get(2) as Elastic, Plastic and Total, so
                // reordering these blocks would swap the curves.
                IVariableTable set1 = parent.MaterialPropertyDatas.AddNew();   // 5a
                set1.TypeName = "Elastic";          // 15d
                set1.DefinitionMethod = "Strain-Life";
                // The three tables get the same three variables. The filler finds them again by
                // these exact type strings, so a renamed variable here would not be found there.
                IDataVariable var1 = AddVariable(set1, "Alternating Stress",
                    "Pressure", false);       // 6a

                var1.DefaultUnits = "Pa";
                var1 = AddVariable(set1, "Reversals to Failure, 2N", "", false);    // 6a
                // Reversals to Failure, 2N is the primary independent variable of each strain-life
                // table.
                set1.SetPrimaryIndependent("Reversals to Failure, 2N");
                var1.DefaultUnits = "";
                // Strain Amplitude is the only variable in the set added with a last argument of
                // true.
                var1 = AddVariable(set1, "Strain Amplitude", "", true);               // 6a
                var1.DefaultUnits = "";

                //----------------------------------------------------------------
                IVariableTable set2 = parent.MaterialPropertyDatas.AddNew();   // 5a
                // Same variable layout as the Elastic table; only the type name differs.
                set2.TypeName = "Plastic";          // 15d
                set2.DefinitionMethod = "Strain-Life";
                var1 = AddVariable(set2, "Alternating Stress", "Pressure", false);       // 6a
                var1.DefaultUnits = "Pa";
                var1 = AddVariable(set2, "Reversals to Failure, 2N", "", false);    // 6a
                set2.SetPrimaryIndependent("Reversals to Failure, 2N");
                var1.DefaultUnits = "";
                var1 = AddVariable(set2, "Strain Amplitude", "", true);               // 6a
                var1.DefaultUnits = "";

                //----------------------------------------------------------------
                IVariableTable set3 = parent.MaterialPropertyDatas.AddNew();   // 5a
                // The Total table holds the sum of the elastic and plastic strain amplitudes at
                // each 2N.
                set3.TypeName = "Total";            // 15d
                set3.DefinitionMethod = "Strain-Life";
                var1 = AddVariable(set3, "Alternating Stress", "Pressure", false);       // 6a
                var1.DefaultUnits = "Pa";
                var1 = AddVariable(set3, "Reversals to Failure, 2N", "", false);    // 6a
                set3.SetPrimaryIndependent("Reversals to Failure, 2N");
                var1.DefaultUnits = "";
                var1 = AddVariable(set3, "Strain Amplitude", "", true);               // 6a
                var1.DefaultUnits = "";

                // Update the chartable data (material property) that the table/chart
                // will refer to:
                DataReference drChartableData =
                    GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey,
                    parent);

                // Make sure we have the updated chartable data:
                return UpdateGraphData(context, sourceData,
                    drChartableData);
            }
            else
            {
                // Update the sets in the owner
                IMaterialProperty parent = new MaterialPropertyClass();
                // In the cyclic template the parent also carries the definition method, which the
                // filler sets again on the registered object.
                parent.TypeName = "Strain-Life Parameters";
                parent.DefinitionMethod = "Cyclic Stress-Strain";
                IVariableTable set1 = parent.MaterialPropertyDatas.AddNew();   // 5a
                // This single table is read back as index 0 by the cyclic branch of the filler.
                set1.TypeName = "Cyclic Stress-Strain";          // 15d     REV 18c
                set1.DefinitionMethod = "";
                // Strain is the primary independent variable and has no unit; Stress is the second
                // variable and is in Pa.
                IDataVariable var1 = AddVariable(set1, "Strain", "Strain", false);       // 6a
                set1.SetPrimaryIndependent("Strain");
                var1.DefaultUnits = "";
                var1 = AddVariable(set1, "Stress", "Pressure", true);                  // 6a
                var1.DefaultUnits = "Pa";

                // Update the chartable data (material property) that the table/chart
                // will refer to:
                DataReference drChartableData =
                    GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey,
                    parent);

                // Make sure we have the updated chartable data:
                return UpdateGraphData(context, sourceData,
                    drChartableData);
            }
        }

        /// <summary>
        /// Variable unit
        /// </summary>
        private string unit;

        // **********************************************************************
        /// <summary>
        /// Fills the chartable data with the strain-life or cyclic stress-strain curve.
        /// </summary>
        // **********************************************************************
        public ITabularData UpdateGraphData(IFullContext context,
            IMaterialPropertyData sourceData, DataReference drChartableDataRef)
        {
            // Binds the object registered by the two-argument overload; this is the object that is
            // filled and returned.
            IMaterialProperty chartableData =
                context.Project.TryBind<IMaterialProperty>(drChartableDataRef);

            IVariableTable strainLifeParameters = sourceData;
            string displayCurveType;
            // Uses the same fallback as the other two qualifier reads, so the chosen branch
            // matches the template that was built.
            try
            {
                displayCurveType = strainLifeParameters.QualifierColl.GetByName("Display Curve Type").Qualification;
            }
            catch
            {
                displayCurveType = "Strain-Life";
            }

            //--------------------------------------------------------
            // (M.0) Get required sets
            //--------------------------------------------------------
            double youngsModulus = 0;
            // The Elasticity dependency is requested with the Isotropic qualifier. If it is
            // missing, the method returns null, before any table is touched.
            IVariableTable elasticity = GetDependencyVariableTable(context, strainLifeParameters,
                "Elasticity", "Elasticity", "", "Isotropic");
            if (elasticity == null)
                return null;

            // Young's Modulus gates both branches. A value of zero or below skips all filling and
            // returns the registered data unchanged.
            youngsModulus = GetVariableValue(elasticity, "Young's Modulus", 0, unit);

            if ((youngsModulus > 0) && (displayCurveType == "Strain-Life"))
            {
                // (M.1) Begin batch updates
                (chartableData as MaterialPropertyClass).BeginBatchUpdate();        // 18
                // Set on the registered object itself, not only on the template.
                chartableData.DefinitionMethod = "Strain-Life";
                // The unit field is set to Pa before the strength coefficient is read, and keeps
                // that value after this call returns.
                unit = "Pa";
                string strValue = string.Empty;
                // 18f: rev13-b39d: Start of fix (with ChartDataFile bug over on 44t example)

                IVariableTable dataSetElastic = chartableData.MaterialPropertyDatas.Get(0);   // 18g
                // Indices 1 and 2 rely on the Plastic and Total tables having been added second
                // and third in the template.
                IVariableTable dataSetPlastic = chartableData.MaterialPropertyDatas.Get(1);   // 18g
                IVariableTable dataSetTotal = chartableData.MaterialPropertyDatas.Get(2);     // 18g

                // REV 15: Added this code (The "Type" needs to be set before setting the value to the unit...
                //         so find the variable here):
                IDataVariable varEa = dataSetElastic.GetVariableByType("Alternating Stress");
                // Variables are looked up by type name in each table; the Rs and Sa lookups are
                // repeated for the Plastic and Total tables below.
                IDataVariable varRs = dataSetElastic.GetVariableByType("Reversals to Failure, 2N");
                IDataVariable varSa_e = dataSetElastic.GetVariableByType("Strain Amplitude");

                IDataVariable varEa_p = dataSetPlastic.GetVariableByType("Alternating Stress");
                IDataVariable varRs_p = dataSetPlastic.GetVariableByType("Reversals to Failure, 2N");
                IDataVariable varSa_p = dataSetPlastic.GetVariableByType("Strain Amplitude");

                IDataVariable varEa_t = dataSetTotal.GetVariableByType("Alternating Stress");
                IDataVariable varRs_t = dataSetTotal.GetVariableByType("Reversals to Failure, 2N");
                IDataVariable varSa_t = dataSetTotal.GetVariableByType("Strain Amplitude");

                // Only the strength coefficient is read in Pa. The ductility coefficient and both
                // exponents are read with an empty unit string.
                double coeffStreng = GetVariableValue(strainLifeParameters,
                    "Strength Coefficient", 0, unit);
                double coeffDuctility = GetVariableValue(strainLifeParameters,
                    "Ductility Coefficient", 0, strValue);
                double exponentStreng = GetVariableValue(strainLifeParameters,
                    "Strength Exponent", 0, strValue);
                double exponentDuctility = GetVariableValue(strainLifeParameters,
                    "Ductility Exponent", 0, strValue);

                // Working values: x1_e is the elastic strain, y1_e is 2N, y2_e is the plastic
                // strain and y2_t is the total strain.
                double x1_e = 0;
                double y1_e = 0;
                double y2_e = 0;
                double y2_t = 0;

                // (M.2) Begin batch updates
                (varEa as Variable).BeginBatchUpdate();                 // 18
                (varRs as Variable).BeginBatchUpdate();                 // 18
                (varSa_e as Variable).BeginBatchUpdate();               // 18
                (varEa_p as Variable).BeginBatchUpdate();               // 18
                (varRs_p as Variable).BeginBatchUpdate();               // 18
                (varSa_p as Variable).BeginBatchUpdate();               // 18
                (varEa_t as Variable).BeginBatchUpdate();               // 18
                (varRs_t as Variable).BeginBatchUpdate();               // 18
                (varSa_t as Variable).BeginBatchUpdate();               // 18
                (dataSetElastic as VariableTable).BeginBatchUpdate();   // 18
                (dataSetPlastic as VariableTable).BeginBatchUpdate();   // 18
                (dataSetTotal as VariableTable).BeginBatchUpdate();     // 18

                // The old rows are cleared inside the batch, so the 31 new rows replace them
                // rather than being appended to them.
                CleanVariableTable(dataSetElastic);
                CleanVariableTable(dataSetPlastic);
                CleanVariableTable(dataSetTotal);

                // Alternating Stress, Reversals to Failure 2N, Strain Amplitude
                for (int i = 0; i <= 30; i += 1)
                {
                    // i runs from 0 to 30, giving 31 rows, three per decade, with 2N going from
                    // 10^0 = 1 to 10^10. For example, i = 3 gives 2N = 10.
                    y1_e = System.Math.Pow(10, i / 3.0);
                    // Elastic strain is the strength coefficient over E, times 2N raised to the
                    // strength exponent. With a coefficient of 1000e6 Pa, E = 200e9 and an
                    // exponent of -0.1, at 2N = 10^10 this gives 0.005 × 0.1 = 0.0005.
                    x1_e = coeffStreng / youngsModulus * System.Math.Pow(y1_e, exponentStreng);
                    // Alternating Stress is written as 0 on every row of all three tables; only 2N
                    // and the strain amplitude vary.
                    SetVariableValue(varEa, 0, unit);
                    SetVariableValue(varRs, y1_e, strValue);
                    SetVariableValue(varSa_e, x1_e, strValue);
                    // Plastic strain is the ductility coefficient times 2N raised to the ductility
                    // exponent. For example, 0.5 × 10^-0.6 ≈ 0.126 at 2N = 10.
                    y2_e = coeffDuctility * System.Math.Pow(y1_e, exponentDuctility);
                    SetVariableValue(varEa_p, 0, unit);
                    SetVariableValue(varRs_p, y1_e, strValue);
                    SetVariableValue(varSa_p, y2_e, strValue);
                    // Each loop pass writes one row to each table at the same 2N, so row k of
                    // Total is the sum of row k of Elastic and row k of Plastic.
                    y2_t = x1_e + y2_e;
                    SetVariableValue(varEa_t, 0, unit);
                    SetVariableValue(varRs_t, y1_e, strValue);
                    SetVariableValue(varSa_t, y2_t, strValue);
                }

                // (M.3) End batch updates
                (varEa as Variable).EndBatchUpdate();                   // 18
                (varRs as Variable).EndBatchUpdate();                   // 18
                (varSa_e as Variable).EndBatchUpdate();                 // 18
                (varEa_p as Variable).EndBatchUpdate();                 // 18
                (varRs_p as Variable).EndBatchUpdate();                 // 18
                (varSa_p as Variable).EndBatchUpdate();                 // 18
                (varEa_t as Variable).EndBatchUpdate();                 // 18
                (varRs_t as Variable).EndBatchUpdate();                 // 18
                (varSa_t as Variable).EndBatchUpdate();                 // 18
                (dataSetElastic as VariableTable).EndBatchUpdate();     // 18
                (dataSetPlastic as VariableTable).EndBatchUpdate();     // 18
                (dataSetTotal as VariableTable).EndBatchUpdate();       // 18

                // 18f: rev13-b39d: End of fix (with ChartDataFile bug over on 44t example)
                (chartableData as MaterialPropertyClass).EndBatchUpdate();        // 18
            }
            else if ((youngsModulus > 0) && (displayCurveType == "Cyclic Stress-Strain"))
            {
                (chartableData as MaterialPropertyClass).BeginBatchUpdate();        // 18
                // Marks the registered object as a cyclic stress-strain curve; the fill below uses
                // only table index 0.
                chartableData.DefinitionMethod = "Cyclic Stress-Strain";            // 18c
                IVariableTable dataSet = chartableData.MaterialPropertyDatas.Get(0);

                // REV 15: Added this code (The "Type" needs to be set before setting the value to the unit...
                //         so find the variable here):
                unit = "Pa";
                string strValue = string.Empty;
                // Despite the variable names, varSa holds Strain and varEa holds Stress.
                IDataVariable varSa = dataSet.GetVariableByType("Strain");
                IDataVariable varEa = dataSet.GetVariableByType("Stress");

                (varSa as Variable).BeginBatchUpdate();                 // 18
                (varEa as Variable).BeginBatchUpdate();                 // 18
                (dataSet as VariableTable).BeginBatchUpdate();          // 18

                // The table is cleared before the coefficients are read; the whole fill stays
                // inside the batch.
                CleanVariableTable(dataSet);
                // The cyclic strength coefficient is read in Pa and the hardening exponent with an
                // empty unit string.
                double cyclicStrength = GetVariableValue(strainLifeParameters,
                    "Cyclic Strength Coefficient", 0, unit);
                double cyclicStrain = GetVariableValue(strainLifeParameters,
                    "Cyclic Strain Hardening Exponent", 0, strValue);

                double yValue;
                // The curve is split into 50 equal stress steps.
                const int DIVIDER = 50;
                double xValue = 0;
                // Set initial values to 0
                SetVariableValue(varEa, xValue, unit);
                // The origin row (0, 0) is always written first, so when either coefficient is
                // zero the table holds only that single row.
                SetVariableValue(varSa, 0, strValue);
                // The guard keeps xValue / cyclicStrength and 1 / cyclicStrain from dividing by
                // zero.
                if ((cyclicStrength != 0) && (cyclicStrain != 0))
                {
                    for (int i = 1; i <= DIVIDER; i++)          // 19
                    {
                        // Stress steps evenly from K'/50 up to K' itself. For example, with K' =
                        // 1000e6 Pa, i = 25 gives 500e6 Pa.
                        xValue = cyclicStrength * 1 / DIVIDER * i;
                        // Total strain is the elastic part σ/E plus the plastic part
                        // (σ/K')^(1/n'). With σ = 500e6 Pa, E = 200e9 and n' = 0.2, this is 0.0025
                        // + 0.5^5 = 0.03375. At i = 50 the plastic part is exactly 1.
                        yValue = xValue / youngsModulus
                            + Math.Pow(xValue / cyclicStrength, 1 / cyclicStrain);
                        SetVariableValue(varSa, yValue, strValue);
                        SetVariableValue(varEa, xValue, unit);
                    }
                }

                // (M__) End batch updates
                (varSa as Variable).EndBatchUpdate();                  // 18
                (varEa as Variable).EndBatchUpdate();                  // 18
                (dataSet as VariableTable).EndBatchUpdate();           // 18
                (chartableData as MaterialPropertyClass).EndBatchUpdate();        // 18
            }
            // Returned whichever branch ran. When neither filled, this is the registered object as
            // built from the template.
            return chartableData as ITabularData;                 // REV 15
        }

        // **********************************************************************
        /// <summary>
        /// Sets the chart.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sourceKey">The source key.</param>
        // **********************************************************************
        public override DataReference UpdateChartReference(IFullContext context,
            SourceKey sourceKey)
        {
            // Retrieve registry object from context
            GraphGeneratorRegistry registry =
                GraphingManager.Instance.GetRegistry(sourceKey);

            // Retrieve the source (material) data:
            IMaterialPropertyData owner =
                context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            // When the source data does not bind, the chart reference is returned without any axis
            // change.
            if (owner == null) return registry.Chart;

            string displayCurveType;
            try
            {
                // Uses the same qualifier fallback as the data builders, so the axis scaling
                // matches the curve that was drawn.
                displayCurveType = owner.QualifierColl.GetByName("Display Curve Type").Qualification;
            }
            catch
            {
                displayCurveType = "Strain-Life";
            }

            // Locks are suspended only for the axis property commands; disposing the helper at the
            // end of the using block ends the suspension, even if a command throws.
            using (LockHelper.SuspendLocks(context))    // REV 18b
            {
                // The strain-life curves span 2N from 1 to 10^10, and their power-law terms plot
                // as straight lines when both axes are logarithmic.
                if (displayCurveType == "Strain-Life")
                {
                    // Get the x-axis reference
                    object xAxis = GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "XAxis");
                    // If the chart has no axis of this name, the query gives null and that axis is
                    // left as it is.
                    if (xAxis != null)
                        SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)xAxis,
                            "Logarithmic", true);

                    // Get the y-axis reference
                    object yAxis = GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "YAxis");
                    if (yAxis != null)
                        SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)yAxis,
                            "Logarithmic", true);
                }
                else
                {
                    // Get the x-axis reference
                    object xAxis = GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "XAxis");
                    // Other curve types set both axes explicitly to linear, which also undoes
                    // logarithmic axes left from an earlier Strain-Life display.
                    if (xAxis != null)
                        SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)xAxis,
                            "Logarithmic", false);

                    // Get the y-axis reference
                    object yAxis = GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "YAxis");
                    if (yAxis != null)
                        SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)yAxis,
                            "Logarithmic", false);
                }
            }

            // Both branches return the same registry chart reference; only its axis properties
            // change.
            return registry.Chart;
        }
    }
}
