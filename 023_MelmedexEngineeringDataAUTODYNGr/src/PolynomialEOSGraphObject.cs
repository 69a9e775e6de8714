/*
 * Builds a pressure-versus-compression chart for a polynomial equation of state.
 * FillChartedMaterialProperty clones the source property data and adds Pressure and Compression
 * columns. UpdateChartedProperty later reads the A1–A3, B0, B1, T1 and T2 parameters, takes a
 * density from a Density dependency table, and fills those columns. Each sampled compression
 * produces three rows, at specific internal energies 0, 1e6 and 2e6, so three curves are
 * interleaved in one table. Both methods find the columns by the same type strings, so renaming
 * one side means renaming the other.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a graph object for AUTODYN polynomial EOS.</summary>
    [DependsOnProperty("Density")]
    [ImportGraphData("Polynomial EOS")]
    public class PolynomialEOSGraphObject : AUTODYNGraphObject2
    {
        #region Constructors

        /// <summary> Create an instance of the PolynomialEOSGraphObject graph class. </summary>
        public PolynomialEOSGraphObject()
        {
            _name = "Polynomial EOS Chart";
            _title = "Polynomial EOS";
            _xAxisLabel = "Compression";
            _yAxisLabel = "Pressure";
        }

        #endregion

        #region Private Methods

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty newChartedProperty)
        {
            // UpdateChartedProperty looks these two columns up by exactly these type strings and
            // writes to them directly.
            IVariableTable vsdList = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable var = vsdList.Variables.AddNew("Pressure", true, "Pressure");
            var.DefaultUnits = _pressureSystemUnit;
            var = vsdList.Variables.AddNew("Compression", false, "");
            var.DefaultUnits = "";
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            // If any parameter fails to read, the method returns before rows are added, so these
            // zero starting values never reach the chart.
            double a1 = 0.0, a2 = 0.0, a3 = 0.0, b0 = 0.0, b1 = 0.0, t1 = 0.0, t2 = 0.0;
            // This 7.8 is always replaced before use, because the method returns below unless a
            // density is read from the dependency table.
            double density = 7.8;
            IVariableTable materialData = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            IVariableTable chartedVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            IDataVariable pressureVar = null, compressionVar = null;

            pressureVar = chartedVarTable.GetVariableByType("Pressure");
            compressionVar = chartedVarTable.GetVariableByType("Compression");

            // Extract Data
            try
            {
                a1 = GetVariableValue(materialData, "Parameter A1", _unitSystem);
                a2 = GetVariableValue(materialData, "Parameter A2", _unitSystem);
                a3 = GetVariableValue(materialData, "Parameter A3", _unitSystem);

                b0 = GetVariableValue(materialData, "Parameter B0", _unitSystem);
                b1 = GetVariableValue(materialData, "Parameter B1", _unitSystem);

                t1 = GetVariableValue(materialData, "Parameter T1", _unitSystem);
                t2 = GetVariableValue(materialData, "Parameter T2", _unitSystem);
            }
            catch (Exception) { return; }

            // Specific internal energy for each of the three curves: iField is 0, cOne is 1e6 and
            // cTwo is 2e6.
            double iField = 0.0, cOne = 1e6, cTwo = 2e6;
            double enr = 0.0, ent = 0.0, ene = 0.0;

            // This table's variables will hold the density's value that we use to render the graph
            bool isDepFound = false;
            // The density comes from a Density dependency whose property data exists and is not
            // suppressed, and whose Density column holds at least one value. The first value,
            // converted to _unitSystem, is used.
            IVariableTable densityDependencyTable = AUTODYNUtils.GetDependencyVariableTable(context, materialData, "Density", "Density", "", String.Empty);
            if (densityDependencyTable != null)
            {
                DataReference densityDependencyPropertyData = Addin.GetPropertyDataDataReference(densityDependencyTable);
                if (densityDependencyPropertyData != null &&
                    !Commands.Util.IsEntitySuppressed(context, densityDependencyPropertyData, true))
                {
                    IDataVariable densityDependencyVariable = densityDependencyTable.GetVariableByType("Density");
                    if (densityDependencyVariable != null && densityDependencyVariable.Count() >= 1)
                    {
                        IDatum densityDatum = densityDependencyVariable.GetConvertedDatum(0, _unitSystem, true);
                        if (densityDatum != null)
                        {
                            density = densityDatum.Value;
                            isDepFound = true;
                        }
                    }
                }
            }

            // Can't find the required dependent property so exit.
            if (!isDepFound)
                return;

            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

            uint NumberPointsToCreate = 69;
            // Default compression range runs from -0.1 to 69 * 0.05 = 3.45.
            double compMin = -0.1, compMax = NumberPointsToCreate * 0.05;

            // Override the X range if the registry does not have default ranges.
            if (!registry.UserRanges.HasDefaultXRanges)
            {
                compMin = registry.UserRanges.xMin;
                compMax = registry.UserRanges.xMax;
            }

            // With the defaults the step is (3.45 - (-0.1)) / 69 ≈ 0.0514. The loop starts at
            // compMin and runs 69 times, so the last sample is compMax minus one step (about
            // 3.399), and compMax itself is not plotted.
            double compInterval = (compMax - compMin) / NumberPointsToCreate;

            // Three rows per compression value, 207 in all, one per energy curve.
            chartedVarTable.AddRows(NumberPointsToCreate * 3);

            for (uint i = 0; i < NumberPointsToCreate; ++i)
            {
                // Negative compression
                if (compMin < 0)
                {
                    // Below zero compression the pressure is T1·μ + T2·μ² + B0·ρ·e; the A terms
                    // and B1 are not used. Here compMin is the running sample, not the fixed range
                    // start.
                    enr = t1 * compMin + t2 * Math.Pow(compMin, 2) + (b0 * density * iField);
                    ent = t1 * compMin + t2 * Math.Pow(compMin, 2) + (b0 * density * cOne);
                    ene = t1 * compMin + t2 * Math.Pow(compMin, 2) + (b0 * density * cTwo);
                }
                // Positive compression
                else
                {
                    // At zero or positive compression the pressure is A1·μ + A2·μ² + A3·μ³ + (B0 +
                    // B1·μ)·ρ·e. For example, at μ = 0 the three curves give 0, B0·ρ·1e6 and
                    // B0·ρ·2e6.
                    enr = a1 * compMin + a2 * Math.Pow(compMin, 2);
                    enr += a3 * Math.Pow(compMin, 3) + (b0 + b1 * compMin) * density * iField;

                    ent = a1 * compMin + a2 * Math.Pow(compMin, 2);
                    ent += a3 * Math.Pow(compMin, 3) + (b0 + b1 * compMin) * density * cOne;

                    ene = a1 * compMin + a2 * Math.Pow(compMin, 2);
                    ene += a3 * Math.Pow(compMin, 3) + (b0 + b1 * compMin) * density * cTwo;
                }

                // Set the values
                compressionVar.SetDatum(i * 3, compMin, "", false);
                // Each point writes three consecutive rows starting at i * 3, one for each energy
                // level.
                compressionVar.SetDatum(i * 3 + 1, compMin, "", false);
                compressionVar.SetDatum(i * 3 + 2, compMin, "", false);

                // Pressures are written in _pressureSystemUnit, the same unit set as the column's
                // DefaultUnits when the table was filled.
                pressureVar.SetDatum(i * 3, enr, _pressureSystemUnit, false);
                pressureVar.SetDatum(i * 3 + 1, ent, _pressureSystemUnit, false);
                pressureVar.SetDatum(i * 3 + 2, ene, _pressureSystemUnit, false);

                // Next point
                compMin += compInterval;
            }
        }
        #endregion
    }
}
