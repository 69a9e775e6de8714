/*
 * Charts ideal-gas pressure against specific volume (1/density) around the material's density,
 * which is taken from the dependent Density property. The constructor resolves the specific-volume
 * unit for the unit system, and FillChartedMaterialProperty adds the specific-volume column and
 * two pressure columns. UpdateChartedProperty finds those columns by name and zeroes them. It then
 * fills row 0 with the point at the material's own density and rows 1 to 100 with the curve.
 * GetVariableStyles supplies two styles so the curve and that single point draw differently.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Util = Melmedex.EngineeringData.Commands.Util;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Graphics.Data;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    [ImportGraphData("Ideal Gas EOS")]
    [DependsOnProperty("Density")]
    class IdealGasEOSGraphObject : AUTODYNGraphObject2
    {
        /// <summary>
        /// Unit name for specific volume in _unitSystem; set once in the constructor and used both
        /// for the column's default units and for every value stored in it.
        /// </summary>
        protected readonly string _specificVolumeSystemUnit = string.Empty;

        public IdealGasEOSGraphObject()
            : base()
        {
            _name = "Ideal Gas EOS Chart";
            _title = "Ideal Gas EOS";
            _xAxisLabel = "1/Density";
            _yAxisLabel = "Pressure";
            _specificVolumeSystemUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, "Specific Volume");
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable vt = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);

            IDataVariable iterations = vt.Variables.AddNew("1/Density", false, "Specific Volume");
            iterations.DefaultUnits = _specificVolumeSystemUnit;
            iterations = vt.Variables.AddNew("Pressure", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Pressure @ user-defined Density", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
        }

        public override List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef)
        {
            IMaterialProperty chartedProperty = context.Project.TryBind<IMaterialProperty>(chartedDataRef);

            // Returns null, not an empty list, when the charted property cannot be bound or has no
            // data tables.
            if ((chartedProperty == null) || (chartedProperty.MaterialPropertyDatas.Count == 0))
                return null;

            List<VariableStyle> styles = new List<VariableStyle>();

            // Two styles are built: the first is a red line without markers, the second is green
            // triangle markers with no line and no interpolation, which suits a single point.
            for (int ii = 0; ii <= 1; ++ii)
            {
                VariableStyle style = VariableStyle.DefaultStyle.Clone;

                switch (ii)
                {
                    case 0:
                        style.LineColors.Add(VariableStyle.Colors.RED);
                        style.DotStyle = RenderStyle.DotStyles.None;
                        break;

                    case 1:
                        style.LineColors.Add(VariableStyle.Colors.GREEN);
                        style.LineStyle = RenderStyle.LineStyles.None;
                        style.DotStyle = RenderStyle.DotStyles.Triangle;
                        style.OutlineColors.Add(VariableStyle.Colors.GREEN);
                        style.ShowLinearInterpolation = false;
                        break;

                    default:
                        style.LineColors.Add(VariableStyle.Colors.RED);
                        style.DotStyle = RenderStyle.DotStyles.None;
                        break;
                }

                styles.Add(style);
            }

            return styles;
        }


        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProp)
        {
            IMaterialPropertyData srcProp = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);

            if (srcProp == null)
                return;


            IVariableTable chartedPd = chartedProp.MaterialPropertyDatas.Get(0);

            if (chartedPd == null)
                return;


            IDataVariable pressureVar = null;
            IDataVariable specificVolVar = null;
            IDataVariable userDefinedPressureVar = null;

            pressureVar = chartedPd.GetVariableByType("Pressure");
            specificVolVar = chartedPd.GetVariableByType("1/Density");
            userDefinedPressureVar = chartedPd.GetVariableByType("Pressure @ user-defined Density");

            if ((pressureVar == null) || (specificVolVar == null) || (userDefinedPressureVar == null))
                return;

            // Values are zeroed before any input is read, so each early return below leaves these
            // zeros in place.
            SetVariableValue(pressureVar, 0.0, _pressureSystemUnit);
            SetVariableValue(specificVolVar, 0.0, _specificVolumeSystemUnit);
            SetVariableValue(userDefinedPressureVar, 0.0, _pressureSystemUnit);

            double eosDensity = 0.0;
            bool hasEOSDensity = false;

            IVariableTable density = AUTODYNUtils.GetDependencyVariableTable(context, srcProp, "Density", 
                "Density", "", string.Empty);
            if (density != null)
            {
                DataReference densityRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(density);
                if (densityRef != null)
                {
                    bool suppressed = Util.IsEntitySuppressed(context, densityRef, true);
                    if (!suppressed)
                    {
                        IDataVariable densityVar = density.GetVariableByType("Density");

                        if ((densityVar != null) && (densityVar.Count() >= 1))
                        {
                            IDatum datum = null;
                            // A single density value is used as is; a table of several is
                            // interpolated at the source's Reference Temperature, which is read
                            // outside the try block further down.
                            if (densityVar.Count() == 1)
                            {
                                datum = densityVar.GetConvertedDatum(0, _unitSystem, true);
                            }
                            else
                            {
                                double refTemp = GetVariableValue(srcProp, "Reference Temperature", _unitSystem);
                                datum = density.GetInterpolatedDatum(refTemp, _unitSystem, "Density", _unitSystem);
                            }

                            if (datum != null)
                            {
                                eosDensity = datum.Value;
                                hasEOSDensity = true;
                            }
                        }
                    }
                }
            }

            // Without a nonzero density there is no reference point, and 1 / eosDensity below
            // would divide by zero.
            if (!hasEOSDensity || eosDensity==0.0)
                return;

            double gamma = 0.0;
            double refVolInternalEnergy = 0.0;

            try
            {
                gamma = GetVariableValue(srcProp, "Adiabatic Exponent γ", _unitSystem);
                refVolInternalEnergy = GetVariableValue(srcProp, "Specific Internal Energy", _unitSystem);
            }
            catch (Exception)
            {
                return;
            }
            // A zero internal energy would make every pressure (γ - 1) × ρ × 0 = 0.
            if (refVolInternalEnergy == 0)
                return;

            // Default density range is 0.2 to 5 times the reference density; with ρ = 1 the step
            // is (5 - 0.2) / 100 = 0.048.
            double density_min = eosDensity * 0.2;
            double density_max = eosDensity * 5.0;
            const uint iterations = 100;

            GraphGeneratorRegistry graphRegistry = GraphingManager.Instance.GetRegistry(sourceKey);
            if (!graphRegistry.UserRanges.HasDefaultXRanges)
            {
                // The user's x range is in specific volume, so its bounds are inverted to get the
                // density range.
                density_min = 1.0 / graphRegistry.UserRanges.xMax;
                // Example: specific volume 0.25 to 2 gives density 0.5 to 4; the bounds swap
                // because 1/x decreases as x grows.
                density_max = 1.0 / graphRegistry.UserRanges.xMin;
            }

            double density_inc = (density_max - density_min) / iterations;

            // One row for the reference point plus one per loop step.
            chartedPd.AddRows(iterations + 1);

            // Ideal-gas pressure p = (γ - 1) ρ e at the reference density: γ = 1.4, ρ = 1.225 and
            // e = 200000 give 0.4 × 1.225 × 200000 = 98000.
            double userDefinedPressure = (gamma - 1.0) * eosDensity * refVolInternalEnergy;

            // Row 0 holds the reference point in all three columns; this method writes no other
            // rows to the user-defined column.
            specificVolVar.SetDatum(0, 1 / eosDensity, _specificVolumeSystemUnit, false);
            userDefinedPressureVar.SetDatum(0, userDefinedPressure, _pressureSystemUnit, false);
            pressureVar.SetDatum(0, userDefinedPressure, _pressureSystemUnit, false);

            // set the row data
            for (uint i = 0; i < iterations; ++i)
            {
                // Rows 1 to 100 hold densities density_min + i × step, so with ρ = 1 they run 0.2,
                // 0.248, … 4.952. density_min itself is advanced as the running value.
                double pressureCalc = (gamma - 1.0) * density_min * refVolInternalEnergy;
                specificVolVar.SetDatum(i + 1, 1 / density_min, _specificVolumeSystemUnit, false);
                pressureVar.SetDatum(i + 1, pressureCalc, _pressureSystemUnit, false);
                density_min += density_inc;
            }
        }
    }
}
