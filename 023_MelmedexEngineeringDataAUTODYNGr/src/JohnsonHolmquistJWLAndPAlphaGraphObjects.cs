/*
 * Builds chart data for material-model graphs: strength against pressure in a continuous and a
 * segmented form, explosive JWL pressure against specific volume, and compaction density against
 * pressure, plus a small string-localizing helper. Each UpdateChartedProperty binds the source
 * property data from the source key and reads the model constants by name inside a try that
 * abandons the update on any exception. It then looks up linked properties such as bulk modulus,
 * shear modulus or density through dependency tables, skipping suppressed ones. Finally it appends
 * rows to the first variable table of the charted property and fills its columns, which
 * FillChartedMaterialProperty creates by the same names where that method is defined here. The x
 * range comes from the model constants unless the registry for the source key holds user x ranges,
 * which then replace both ends.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Locale;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Util = Melmedex.EngineeringData.Commands.Util;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.GraphGeneration;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary>
    /// Holds the continuous strength-curve calculation shared by the two failure-type variants
    /// below, which add nothing but their registration attribute.
    /// </summary>
    public abstract class JohnsonHolmquistGraphObjectContinuous : JohnsonHolmquistGraphObject
    {
        public JohnsonHolmquistGraphObjectContinuous():base()
        {
        }
        /// <summary>
        /// Writes 40 rows of pressure, intact strength and fracture strength. Bulk modulus is taken
        /// from a linked Bulk Modulus property, then Polynomial EOS parameter A1, then isotropic
        /// elasticity, and shear modulus from a linked Shear Modulus property, then elasticity. The
        /// first source that yields a value wins. If either modulus is still missing, the method
        /// returns without adding rows.
        /// </summary>
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            IMaterialPropertyData mpSourceData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData, null);
            // The chart columns live in the first property data of the charted property; without
            // it there is nowhere to write, so the method returns before reading anything.
            IVariableTable chartVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            if (chartVarTable == null)
            {
                return;
            }
            // Each constant starts at zero so that all of them are definitely assigned once the
            // try block either completes or returns.
            double HugoniotElasticLimit = 0, IntactStrengthConstantA = 0, IntactStrengthConstantN = 0, StrainRateConstant = 0; // input parameters
            double FractureStrengthConstantB = 0, FractureStregnthConstantM = 0, MaximumFractureStrengthRatio = 0; // input parameters
            double DamageConstantD1 = 0, DamageConstantD2 = 0, HydrodynamicTensileLimit = 0, BulkingConstant = 0; // input paramters
            double BulkModulus = 0, ShearModulus = 0; // input parameters
            double pressureVar = 0; // output Variables
            IDataVariable pressureDatumVariable = null, intactDatumVariable = null, fractureDatumVariable = null;
            // The three columns are found by type name, and the loop below writes to them
            // directly, so these names must match the columns of the chart table.
            fractureDatumVariable = chartVarTable.GetVariableByType("Fracture Strength");
            intactDatumVariable = chartVarTable.GetVariableByType("Intact Strength");
            pressureDatumVariable = chartVarTable.GetVariableByType("Pressure");
            // A failure reading any single constant ends the whole update, leaving the chart table
            // as it was.
            try
            {
                HugoniotElasticLimit = GetVariableValue(mpSourceData, "Hugoniot Elastic Limit HEL", 0, _unitSystem);
                IntactStrengthConstantA = GetVariableValue(mpSourceData, "Intact Strength Constant A", 0, _unitSystem);
                IntactStrengthConstantN = GetVariableValue(mpSourceData, "Intact Strength Exponent N", 0, _unitSystem);
                StrainRateConstant = GetVariableValue(mpSourceData, "Strain Rate Constant C", 0, _unitSystem);
                FractureStrengthConstantB = GetVariableValue(mpSourceData, "Fracture Strength Constant B", 0, _unitSystem);
                FractureStregnthConstantM = GetVariableValue(mpSourceData, "Fracture Strength Exponent m", 0, _unitSystem);
                MaximumFractureStrengthRatio = GetVariableValue(mpSourceData, "Maximum Fracture Strength Ratio SFMAX", 0, _unitSystem);
                DamageConstantD1 = GetVariableValue(mpSourceData, "Damage Constant D1", 0, _unitSystem);
                DamageConstantD2 = GetVariableValue(mpSourceData, "Damage Constant D2", 0, _unitSystem);
                HydrodynamicTensileLimit = GetVariableValue(mpSourceData, "Hydrodynamic Tensile Limit T", 0, _unitSystem);
                BulkingConstant = GetVariableValue(mpSourceData, "Bulking Constant B", 0, _unitSystem);
            }
            catch (System.Exception) { return; }
            // These flags record which modulus already has a value, so each later fallback fills
            // only what is still missing.
            Boolean foundBulkModulus = false;
            Boolean foundShearModulus = false;
            // First bulk modulus source: the first value of a linked Bulk Modulus property,
            // converted to the chart's unit system. It is used only when its data reference exists
            // and the property is not suppressed.
            IVariableTable depVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Bulk Modulus", "Bulk Modulus", "", string.Empty);
            if (depVarTable != null)
            {
                DataReference dr = Addin.GetPropertyDataDataReference(depVarTable);
                if (dr != null)
                {
                    Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                        dr, true);
                    if (!dependencyIsSuppressed)
                    {
                        IDataVariable BulkModulusVariable = depVarTable.GetVariableByType("Bulk Modulus");
                        if (BulkModulusVariable != null && BulkModulusVariable.Count() >= 1)
                        {
                            IDatum BulkModulusDatum = BulkModulusVariable.GetConvertedDatum(0, _unitSystem, true);
                            if (BulkModulusDatum != null)
                            {
                                BulkModulus = BulkModulusDatum.Value;
                                foundBulkModulus = true;
                            }
                        }
                    }
                }
            }

            // A missing, suppressed or empty Polynomial EOS leaves foundBulkModulus false, so the
            // elasticity fallback below is tried next.
            if (!foundBulkModulus)
            {
                // K = A1 // only solve if not already found
                depVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Polynomial EOS", "Polynomial EOS", "", string.Empty);
                if (depVarTable != null)
                {
                    DataReference dr = Addin.GetPropertyDataDataReference(depVarTable);
                    if (dr != null)
                    {
                        Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                             dr, true);
                        if (!dependencyIsSuppressed)
                        {
                            IDataVariable PolynomialA1Variable = depVarTable.GetVariableByType("Parameter A1");
                            if (PolynomialA1Variable != null && PolynomialA1Variable.Count() >= 1)
                            {
                                IDatum PolynomialA1Datum = PolynomialA1Variable.GetConvertedDatum(0, _unitSystem, true);
                                if (PolynomialA1Datum != null)
                                {
                                    BulkModulus = PolynomialA1Datum.Value;
                                    foundBulkModulus = true;
                                }
                            }
                        }
                    }
                }
            }
            // calculate shear modulus
            IVariableTable dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Shear Modulus", "Shear Modulus", "", string.Empty);
            // Shear modulus is looked up whatever the bulk modulus search found; it follows the
            // same suppressed-or-empty rules as the lookups above.
            if (dependencyVarTable != null)
            {
                DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                if (dr != null)
                {
                    Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                        dr, true);
                    if (!dependencyIsSuppressed)
                    {
                        IDataVariable ShearModulusVariable = dependencyVarTable.GetVariableByType("Shear Modulus");
                        if (ShearModulusVariable != null && ShearModulusVariable.Count() >= 1)
                        {
                            IDatum ShearModulusDatum = ShearModulusVariable.GetConvertedDatum(0, _unitSystem, true);
                            if (ShearModulusDatum != null)
                            {
                                ShearModulus = ShearModulusDatum.Value;
                                foundShearModulus = true;
                            }
                        }
                    }
                }
            }
            // Isotropic elasticity is the last source for both moduli. It is read only when at
            // least one is missing, and any value already found is kept.
            if (!foundBulkModulus || !foundShearModulus)
            {
                // calculate from isotropic elasticity
                dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Elasticity", "Elasticity", "", "Isotropic");
                if (dependencyVarTable != null)
                {
                    DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                    if (dr != null)
                    {
                        Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                             dr, true);
                        if (!dependencyIsSuppressed)
                        {
                            IDataVariable YoungsModulusVariable = dependencyVarTable.GetVariableByType("Young's Modulus");
                            IDataVariable PoissonsRatioVariable = dependencyVarTable.GetVariableByType("Poisson's Ratio");
                            if (YoungsModulusVariable != null && YoungsModulusVariable.Count() > 0)
                            {
                                IDatum YoungsModulusDatum = YoungsModulusVariable.GetConvertedDatum(0, _unitSystem, true);
                                IDatum PoissonsRatioDatum = PoissonsRatioVariable.GetConvertedDatum(0, _unitSystem, true);
                                if (PoissonsRatioDatum != null && YoungsModulusDatum != null)
                                {
                                    if (!foundBulkModulus)
                                    {
                                        // K = E / (3(1 - 2ν)); for example, E = 300 and ν = 0.25
                                        // give 300 / (3 × 0.5) = 200.
                                        BulkModulus = YoungsModulusDatum.Value / (3 * (1.0 - (2.0 * PoissonsRatioDatum.Value)));
                                        foundBulkModulus = true;
                                    }
                                    if (!foundShearModulus)
                                    {
                                        // G = E / (2(1 + ν)); for example, E = 300 and ν = 0.25
                                        // give 300 / 2.5 = 120.
                                        ShearModulus = YoungsModulusDatum.Value / (2 * (1 + PoissonsRatioDatum.Value));
                                        foundShearModulus = true;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // The HEL split below needs both moduli, so without them no rows are added.
            if (!foundBulkModulus || !foundShearModulus)
            {
                return;
            }
            // The registry for this source key supplies any user-set x range for the pressure
            // axis.
            GraphGeneratorRegistry reg = GraphingManager.Instance.GetRegistry( sourceKey );

            // By default pressure starts at T and ends at |10T|. The stride is (max - start) / 40
            // over 40 rows, so the last row falls one stride short of the max: for T = -0.15 the
            // stride is 0.04125 and the last pressure is 1.45875.
            uint RowCount = 40;
            pressureVar = HydrodynamicTensileLimit;
            double pressureMax = Math.Abs( HydrodynamicTensileLimit * 10);

            // A user x range replaces both the start and the end pressure.
            if (!reg.UserRanges.HasDefaultXRanges)
            {
                pressureVar = reg.UserRanges.xMin;
                pressureMax = reg.UserRanges.xMax;

            }
            double pressureStride = (pressureMax - pressureVar) / RowCount;

            // This is the pressure part of the HEL, HEL·K / (K + 4G/3); with HEL = 6, K = 200 and
            // G = 120 the denominator is 360, giving 3.333.
            double HELInGPa = HugoniotElasticLimit * BulkModulus / (BulkModulus + (4.0 * ShearModulus / 3.0));
            // T normalized by the HEL pressure is subtracted inside the intact power law, so the
            // intact curve's base is zero at P = T. With T = -0.15 and 3.333 this gives -0.045.
            double intactA1 = HydrodynamicTensileLimit / HELInGPa;

            // This is the strength part of the HEL, 2G·HEL / (K + 4G/3); with the same numbers it
            // gives 6 × 240 / 360 = 4.
            double YELInGPa = HugoniotElasticLimit * 2.0 * ShearModulus / (BulkModulus + (4.0 * ShearModulus / 3.0));

            // Rows are appended first; the loop then addresses them by index 0 to 39.
            chartVarTable.AddRows(RowCount);
            for (uint i = 0; i < RowCount; ++i)
            {
                pressureDatumVariable.SetDatum(i, pressureVar, _pressureSystemUnit, false);
                // Intact strength = YEL·A·(P/P_HEL - T/P_HEL)^N. With P = 1, A = 0.93 and N = 0.6
                // the base is 0.3 + 0.045 = 0.345, its power is 0.528, and the result is 1.964.
                // Math.Pow returns NaN for a negative base with a non-integer exponent, so
                // pressures below T give NaN.
                double intact = YELInGPa * IntactStrengthConstantA * Math.Pow(pressureVar / HELInGPa - intactA1, IntactStrengthConstantN);
                intactDatumVariable.SetDatum(i, intact, "", false);

                // Fracture strength is YEL·B·max(P/P_HEL, 0)^M, capped at SFMAX·YEL. Negative
                // pressures clamp the base to zero. With B = 0.31, M = 0.6 and P = 1 this gives
                // 0.602, below the cap of 0.8 when SFMAX = 0.2.
                double fracture = Math.Min(YELInGPa * FractureStrengthConstantB * Math.Pow(Math.Max(pressureVar / HELInGPa, 0), FractureStregnthConstantM), MaximumFractureStrengthRatio * YELInGPa);
                fractureDatumVariable.SetDatum(i, fracture, "", false);

                // Pressure advances by adding the stride each row, so row i holds start +
                // i·stride.
                pressureVar = pressureVar + pressureStride;
            }


        }

    }

    /// <summary>
    /// Registered for the gradual failure-type option; all chart behaviour is inherited from the
    /// continuous base.
    /// </summary>
    [ImportGraphData("Johnson-Holmquist Strength", "Continuous", "", "Failure Type::Gradual::Gradual,,Instantaneous")]
    public class JHContinuousGradualGraphObject : JohnsonHolmquistGraphObjectContinuous
    {
        public JHContinuousGradualGraphObject():base()
        {
        }
    }
    /// <summary>
    /// Registered for the instantaneous failure-type option; the curve is identical to the gradual
    /// variant.
    /// </summary>
    [ImportGraphData("Johnson-Holmquist Strength", "Continuous", "", "Failure Type::Instantaneous::Gradual,,Instantaneous")]
    public class JHContinuousInstantGraphObject : JohnsonHolmquistGraphObjectContinuous
    {
        public JHContinuousInstantGraphObject():base()
        {
        }
    }
    /// <summary>
    /// Charts the segmented strength model at five fixed pressures rather than sweeping a range.
    /// </summary>
    [ImportGraphData("Johnson-Holmquist Strength", "Segmented", "")]
    public class JohnsonHolmquistGraphObjectSegmented : JohnsonHolmquistGraphObject
    {
        public JohnsonHolmquistGraphObjectSegmented():base()
        {
        }
        /// <summary>
        /// Requires a bulk modulus (from a linked property or Polynomial EOS A1) and a linked shear
        /// modulus, with no elasticity fallback. If either is missing, it returns without adding
        /// rows. Otherwise it writes five rows of piecewise intact strength and capped fracture
        /// strength.
        /// </summary>
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            IMaterialPropertyData mpSourceData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData, null);
            IVariableTable chartVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            if (chartVarTable == null)
            {
                return;
            }
            // Five rows match the five entries of PressureArray below. The two characters are
            // formatted into the names of two constants.
            const int RowCount = 5;
            const char char_alpha = '\u03B1';
            const char char_beta = '\u03B2';

            double HugoniotElasticLimit = 0, IntactStrengthConstantS1 = 0, IntactStrengthConstantS2 = 0, StrainRateConstant = 0; // input parameters
            double MaximumFractureStrengthRatio = 0; // input parameters
            double DamageConstantEFMAX = 0, DamageConstantP3 = 0, HydrodynamicTensileLimit = 0;// input paramters
            IDataVariable pressureDatumVariable = null, intactDatumVariable = null, fractureDatumVariable = null;
            fractureDatumVariable = chartVarTable.GetVariableByType("Fracture Strength");
            intactDatumVariable = chartVarTable.GetVariableByType("Intact Strength");
            pressureDatumVariable = chartVarTable.GetVariableByType("Pressure");
            // As in the continuous chart, a failure reading any one constant ends the update.
            try
            {
                HugoniotElasticLimit = GetVariableValue(mpSourceData, "Hugoniot Elastic Limit HEL", 0, _unitSystem);
                IntactStrengthConstantS1 = GetVariableValue(mpSourceData, "Intact Strength Constant S1", 0, _unitSystem);
                // Reads whose values are discarded still run inside the try, so a failure on any
                // of them also ends the update.
                GetVariableValue(mpSourceData, "Intact Strength Constant P1", 0, _unitSystem);
                IntactStrengthConstantS2 = GetVariableValue(mpSourceData, "Intact Strength Constant S2", 0, _unitSystem);
                GetVariableValue(mpSourceData, "Intact Stregnth Constant P2", 0, _unitSystem);
                StrainRateConstant = GetVariableValue(mpSourceData, "Strain Rate Constant C", 0, _unitSystem);
                MaximumFractureStrengthRatio = GetVariableValue(mpSourceData, "Maximum Fracture Strength Ratio SFMAX", 0, _unitSystem);
                GetVariableValue(mpSourceData, string.Format("Failed Strength Constant {0}", char_alpha), 0, _unitSystem);
                DamageConstantEFMAX = GetVariableValue(mpSourceData, "Damage Constant EFMAX D1", 0, _unitSystem);
                DamageConstantP3 = GetVariableValue(mpSourceData, "Damage Constant P3 D2", 0, _unitSystem);
                HydrodynamicTensileLimit = GetVariableValue(mpSourceData, "Hydrodynamic Tensile Limit T", 0, _unitSystem);
                GetVariableValue(mpSourceData, string.Format("Bulking Constant {0}", char_beta), 0, _unitSystem);
            }
            catch (System.Exception) { return; }

            Boolean foundBulkModulus = false;
            IVariableTable dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Bulk Modulus", "Bulk Modulus", "", string.Empty);
            double K = 0;
            if (dependencyVarTable != null)
            {
                DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                if (dr != null)
                {
                    Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                        dr, true);
                    if (!dependencyIsSuppressed)
                    {
                        IDataVariable BulkModulusVariable = dependencyVarTable.GetVariableByType("Bulk Modulus");
                        if (BulkModulusVariable != null && BulkModulusVariable.Count() >= 1)
                        {
                            IDatum BulkModulusDatum = BulkModulusVariable.GetConvertedDatum(0, _unitSystem, true);
                            if (BulkModulusDatum != null)
                            {
                                K = BulkModulusDatum.Value;
                                foundBulkModulus = true;
                            }
                        }
                    }
                }
            }

            // The Polynomial EOS A1 value is used for K only when no unsuppressed linked Bulk
            // Modulus supplied one.
            if (!foundBulkModulus)
            {
                // K = A1 // only solve if not already found
                dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Polynomial EOS", "Polynomial EOS", "", string.Empty);
                if (dependencyVarTable != null)
                {
                    DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                    if (dr != null)
                    {
                        Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                            dr, true);
                        if (!dependencyIsSuppressed)
                        {
                            IDataVariable PolynomialA1Variable = dependencyVarTable.GetVariableByType("Parameter A1");
                            if (PolynomialA1Variable != null && PolynomialA1Variable.Count() >= 1)
                            {
                                IDatum PolynomialA1Datum = PolynomialA1Variable.GetConvertedDatum(0, _unitSystem, true);
                                if (PolynomialA1Datum != null)
                                {
                                    K = PolynomialA1Datum.Value;
                                    foundBulkModulus = true;
                                }
                            }
                        }
                    }
                }
            }

            // Without a bulk modulus from either source the chart stays empty.
            if (!foundBulkModulus)
            {
                return;
            }

            Boolean foundShearModulus = false;
            double G = 0;
            // calculate shear modulus
            dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Shear Modulus", "Shear Modulus", "", string.Empty);
            if (dependencyVarTable != null)
            {
                DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                if (dr != null)
                {
                    Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                        dr, true);
                    if (!dependencyIsSuppressed)
                    {
                        IDataVariable ShearModulusVariable = dependencyVarTable.GetVariableByType("Shear Modulus");
                        if (ShearModulusVariable != null && ShearModulusVariable.Count() >= 1)
                        {
                            IDatum ShearModulusDatum = ShearModulusVariable.GetConvertedDatum(0, _unitSystem, true);
                            if (ShearModulusDatum != null)
                            {
                                G = ShearModulusDatum.Value;
                                foundShearModulus = true;
                            }
                        }
                    }
                }
            }
            // Shear modulus comes only from a linked property here; a missing one leaves the chart
            // empty.
            if (!foundShearModulus)
            {
                return;
            }
            // The fixed pressures are written in the pressure system unit, one per row.
            chartVarTable.AddRows((uint)RowCount);
            double[] PressureArray = { -100, 0, 50, 200, 400 };
            for (uint i = 0; i < RowCount; ++i)
            {
                pressureDatumVariable.SetDatum(i, PressureArray[i], _pressureSystemUnit, false);
            }
            // Intact strength is 0 at -100 and rises linearly to S1 at 50, so the row at 0 holds
            // S1 × 100/150. For S1 = 2 that is 1.333. It then holds S2 at both 200 and 400.
            intactDatumVariable.SetDatum(0, 0, "", false);
            intactDatumVariable.SetDatum(1, IntactStrengthConstantS1 * (PressureArray[1] - PressureArray[0]) / (PressureArray[2] - PressureArray[0])
                , "", false);
            intactDatumVariable.SetDatum(2, IntactStrengthConstantS1, "", false);
            intactDatumVariable.SetDatum(3, IntactStrengthConstantS2, "", false);
            intactDatumVariable.SetDatum(4, IntactStrengthConstantS2, "", false);

            for (uint i = 0; i < RowCount; ++i)
            {
                // Fracture strength is EFMAX·P clamped between 0 and SFMAX·HEL. With EFMAX = 0.01,
                // SFMAX = 0.5 and HEL = 6 the cap is 3, so the pressures -100, 0, 50, 200 and 400
                // give 0, 0, 0.5, 2 and 3.
                fractureDatumVariable.SetDatum(i, Math.Min(Math.Max(0, DamageConstantEFMAX * PressureArray[i])
                    , MaximumFractureStrengthRatio * HugoniotElasticLimit), "", false);
            }

        }
    }

    /// <summary>
    /// Charts the three JWL pressure terms and their sum against specific volume, using the linked
    /// Density as the reference density.
    /// </summary>
    [ImportGraphData("Explosive JWL", "", "")]
    [DependsOnProperty("Density", "", "", "")]
    public class JWLEOSGraphObject : AUTODYNGraphObject2
    {
        /// <summary>
        /// Resolved once in the constructor from the unit system; both the column defaults and the
        /// written values use it.
        /// </summary>
        protected readonly string _specificVolumeUnit = string.Empty;

        /// <summary>
        /// In C# the base constructor runs before this body, so _unitSystem already holds the base
        /// class's value when the specific-volume unit is resolved.
        /// </summary>
        public JWLEOSGraphObject()
        {
            _name = "Explosive JWL Chart";
            _title = "Explosive JWL";
            _xAxisLabel = "1/Density";
            _yAxisLabel = "Pressure";
            _specificVolumeUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, "Specific Volume");
        }
        /// <summary>
        /// Creates the chart table from the source data and adds one independent "1/Density" column
        /// and four dependent pressure columns. UpdateChartedProperty later finds them by these
        /// same names.
        /// </summary>
        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable chartVarTable = this.CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable variable = chartVarTable.Variables.AddNew("1/Density", false, "Specific Volume");
            variable.DefaultUnits = _specificVolumeUnit;
            variable = chartVarTable.Variables.AddNew("P1", true, "Pressure");
            variable.DefaultUnits = _pressureSystemUnit;
            variable = chartVarTable.Variables.AddNew("P2", true, "Pressure");
            variable.DefaultUnits = _pressureSystemUnit;
            variable = chartVarTable.Variables.AddNew("P3", true, "Pressure");
            variable.DefaultUnits = _pressureSystemUnit;
            variable = chartVarTable.Variables.AddNew("P (Total)", true, "Pressure");
            variable.DefaultUnits = _pressureSystemUnit;
        }
        // Missing from the first commit, written like its neighbours' curve steps: with the relative volume
        // V = rho0 * v, P1 = A (1 - W / (R1 V)) e^(-R1 V), P2 = B (1 - W / (R2 V)) e^(-R2 V), P3 = W rho0 e / V
        // (e the C-J energy per unit mass), and their total.
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            // Unlike the strength charts, a missing source binding returns early here.
            IMaterialPropertyData mpSourceData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData, null);
            if (mpSourceData == null)
            {
                return;
            }
            IVariableTable chartVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            if (chartVarTable == null)
            {
                return;
            }
            // These lookups must match the names added in FillChartedMaterialProperty.
            IDataVariable specificVolumeVariable = chartVarTable.GetVariableByType("1/Density");
            IDataVariable p1Variable = chartVarTable.GetVariableByType("P1");
            IDataVariable p2Variable = chartVarTable.GetVariableByType("P2");
            IDataVariable p3Variable = chartVarTable.GetVariableByType("P3");
            IDataVariable totalVariable = chartVarTable.GetVariableByType("P (Total)");
            double A, B, R1, R2, W, E;
            // A failure reading any one JWL constant ends the update with the table unchanged.
            try
            {
                A = GetVariableValue(mpSourceData, "Parameter A", _unitSystem);
                B = GetVariableValue(mpSourceData, "Parameter B", _unitSystem);
                R1 = GetVariableValue(mpSourceData, "Parameter R1", _unitSystem);
                R2 = GetVariableValue(mpSourceData, "Parameter R2", _unitSystem);
                W = GetVariableValue(mpSourceData, "Parameter W", _unitSystem);
                E = GetVariableValue(mpSourceData, "C-J Energy / unit mass", _unitSystem);
            }
            catch (System.Exception) { return; }
            // The linked Density is the unreacted explosive's density rho0; without it there is no relative volume.
            double rho0 = 0;
            IVariableTable dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Density", "Density", "", string.Empty);
            if (dependencyVarTable != null)
            {
                DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                if (dr != null && !Util.IsEntitySuppressed(context, dr, true))
                {
                    IDataVariable densityVariable = dependencyVarTable.GetVariableByType("Density");
                    if (densityVariable != null && densityVariable.Count() >= 1)
                    {
                        IDatum densityDatum = densityVariable.GetConvertedDatum(0, _unitSystem, true);
                        if (densityDatum != null)
                        {
                            rho0 = densityDatum.Value;
                        }
                    }
                }
            }
            // A zero or unfound density leaves no reference volume, and it would also make the
            // default range below a division by zero.
            if (rho0 == 0)
            {
                return;
            }
            // By default the specific volume sweeps 0.5 to 10 times 1/rho0; a user x range (specific volume) replaces both ends.
            double vMin = 0.5 / rho0;
            // For example, rho0 = 1.6 gives a default sweep from 0.3125 to 6.25.
            double vMax = 10.0 / rho0;
            GraphGeneratorRegistry reg = GraphingManager.Instance.GetRegistry(sourceKey);
            if (!reg.UserRanges.HasDefaultXRanges)
            {
                vMin = reg.UserRanges.xMin;
                vMax = reg.UserRanges.xMax;
            }
            const uint RowCount = 100;
            // Dividing by RowCount - 1 makes the last row land exactly on vMax, unlike the other
            // charts here. For 0.3125 to 6.25 the stride is 0.05997.
            double vStride = (vMax - vMin) / (RowCount - 1);
            chartVarTable.AddRows(RowCount);
            for (uint i = 0; i < RowCount; ++i)
            {
                double v = vMin + i * vStride;
                // V is the relative volume, 0.5 at the first default row. A user range that
                // reaches v = 0 makes V zero, and the divisions below then give infinities or NaN
                // rather than throwing.
                double V = rho0 * v;
                // Example: A = 524, R1 = 4.2, W = 0.28 and V = 1 give 524 × 0.9333 × 0.015 = 7.33.
                double p1 = A * (1 - W / (R1 * V)) * Math.Exp(-R1 * V);
                double p2 = B * (1 - W / (R2 * V)) * Math.Exp(-R2 * V);
                // Multiplying the energy per unit mass by rho0 turns it into energy per unit
                // reference volume before dividing by V.
                double p3 = W * rho0 * E / V;
                specificVolumeVariable.SetDatum(i, v, _specificVolumeUnit, false);
                p1Variable.SetDatum(i, p1, _pressureSystemUnit, false);
                p2Variable.SetDatum(i, p2, _pressureSystemUnit, false);
                p3Variable.SetDatum(i, p3, _pressureSystemUnit, false);
                // The total column is the plain sum of the three terms for the same row.
                totalVariable.SetDatum(i, p1 + p2 + p3, _pressureSystemUnit, false);
            }
        }
    }

    /// <summary>
    /// Registered under the Miller option; it inherits the whole JWL chart without change.
    /// </summary>
    [ImportGraphData("Explosive JWL", "Miller", "")]
    [DependsOnProperty("Density", "", "", "")]
    public class JWLEOSMillerGraphObject : JWLEOSGraphObject
    {
        public JWLEOSMillerGraphObject():base()
        {
        }
    }
    /// <summary>
    /// Wraps Message.Format for chart and variable captions; the private constructor leaves only
    /// the static members usable.
    /// </summary>
    internal sealed class Locale
    {
        private Locale()
        {
        }

        /// <summary>
        /// For example, "a{b}" becomes "a{{b}}", which Message.Format returns as the literal "a{b}"
        /// instead of reading {b} as a placeholder.
        /// </summary>
        internal static string LocalizeString(string name)
        {
            // Braces in the name are escaped so they are not read as placeholders.
            return Message.Format(name.Replace("{", "{{").Replace("}", "}}"), EmptyArgArray);
        }

        /// <summary>
        /// Caption for the chart itself, formatted without brace escaping.
        /// </summary>
        internal static string AUTODYNChart
        {
            get
            {
                return Message.Format("Engineering Data Chart", EmptyArgArray);
            }
        }
        #region "Localized strings"
        /// <summary>
        /// The variable-name, table-name and definition-method helpers all pass straight through to
        /// LocalizeString, so they behave identically.
        /// </summary>
        internal static string GetDisplayVariableName(string name)
        {
            return LocalizeString(name);
        }

        internal static string GetDisplayVariableTableName(string name)
        {
            return LocalizeString(name);
        }
        internal static string GetDefinitionMethodName(string name)
        {
            return LocalizeString(name);
        }




        /// <summary>
        /// Runs each chart title and column caption through LocalizeString and discards the
        /// results. Repeated entries and variants with a trailing space are separate strings and
        /// are kept as they are.
        /// </summary>
        private static void LocalizeChartNames()
        {
            LocalizeString("Compaction EOS Chart");
            LocalizeString("Compaction EOS");
            LocalizeString("Pressure");
            LocalizeString("Density");
            LocalizeString("Soundspeed");
            LocalizeString("Bulk Modulus");
            LocalizeString("Cowper Symonds Chart");
            LocalizeString("Cowper Symonds Strength");
            LocalizeString("Plastic Strain");
            LocalizeString("Yield Stress");
            LocalizeString("Yield Stress 1/s");
            LocalizeString("Yield Stress 100/s");
            LocalizeString("Yield Stress 10000/s");
            LocalizeString("Yield Stress 1000000/s");
            LocalizeString("Crushable Foam Chart");
            LocalizeString("Maximum Principal Stress");
            LocalizeString("Volumetric Strain");
            LocalizeString("Drucker-Prager Chart");
            LocalizeString("Drucker-Prager Strength");
            LocalizeString("Pressure");
            LocalizeString("Yield Stress");
            LocalizeString("Johnson-Cook Chart");
            LocalizeString("Johnson-Cook Strength");
            LocalizeString("Plastic Strain");
            LocalizeString("Yield Stress");
            LocalizeString("Yield Stress 1/s");
            LocalizeString("Yield Stress 100/s");
            LocalizeString("Yield Stress 1000/s");
            LocalizeString("Johnson-Holmquist Chart");
            LocalizeString("Johnson-Holmquist");
            LocalizeString("Pressure ");
            LocalizeString("Strength");
            LocalizeString("Fracture Strength");
            LocalizeString("Intact Strength");
            LocalizeString("MO Granular Chart");
            LocalizeString("MO Granular");
            LocalizeString("Pressure ");
            LocalizeString("Yield Stress");
            LocalizeString("Density");
            LocalizeString("Shear Modulus");
            LocalizeString("P-alpha EOS Chart");
            LocalizeString("P-alpha EOS");
            LocalizeString("Pressure ");
            LocalizeString("Density");
            LocalizeString("Polynomial EOS Chart");
            LocalizeString("Polynomial EOS");
            LocalizeString("Pressure");
            LocalizeString("Compression");
            LocalizeString("RHT Concrete Chart");
            LocalizeString("RHT Concrete Strength");
            LocalizeString("Pressure");
            LocalizeString("Fracture Strength");
            LocalizeString("Intact Strength");
            LocalizeString("Strength");
            LocalizeString("Shock EOS Chart");
            LocalizeString("Shock EOS");
            LocalizeString("Particle Velocity Up");
            LocalizeString("Shock Velocity Us 1");
            LocalizeString("Shock Velocity Us 2");
            LocalizeString("Particle Velocity");
            LocalizeString("Shock Velocity");
            LocalizeString("Steinberg Guinan Chart");
            LocalizeString("Steinberg Guinan Strength");
            LocalizeString("Plastic Strain");
            LocalizeString("Yield Stress 300K");
            LocalizeString("Yield Stress 25MT");
            LocalizeString("Yield Stress 50MT");
            LocalizeString("Yield Stress 75MT");
            LocalizeString("Yield Stress");
            LocalizeString("Stochastic Failure Chart");
            LocalizeString("Stochastic Failure");
            LocalizeString("Failure Fraction");
            LocalizeString("Probability Of Failure");
            LocalizeString("Probability");
            LocalizeString("Zerilli Armstrong Chart");
            LocalizeString("Zerilli Armstrong Strength");
            LocalizeString("Plastic Strain");
            LocalizeString("Dependent Variable 1");
            LocalizeString("Dependent Variable 2");
            LocalizeString("Dependent Variable 3");
            LocalizeString("Dependent Variable 4");
            LocalizeString("Yield Stress");
        }

        /// <summary>
        /// A one-element argument array shared by every Message.Format call in this class. Being
        /// static readonly, it is created once before the class's static members are first used.
        /// </summary>
        private static readonly object[] EmptyArgArray = new object[1] { "" };
        #endregion
    }

    /// <summary>
    /// Charts the compaction curve as grain density against pressure between the initial and solid
    /// compaction pressures.
    /// </summary>
    [ImportGraphData("P-alpha EOS")]
    [DependsOnProperty("Density")]
    public class PAlphaEOSGraphObject : AUTODYNGraphObject2
    {
        public PAlphaEOSGraphObject()
        {
            _name = "P-alpha EOS Chart";
            _title = "P-alpha EOS";
            _xAxisLabel = "Density";
            _yAxisLabel = "Pressure";
        }
        /// <summary>
        /// Adds an independent Density column and a dependent Pressure column, matched by type name
        /// in UpdateChartedProperty.
        /// </summary>
        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable chartVarTable = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable variable = chartVarTable.Variables.AddNew("Density", false, "Density");
            variable.DefaultUnits = _densitySystemUnit;
            variable = chartVarTable.Variables.AddNew("Pressure", true, "Pressure");
            variable.DefaultUnits = _pressureSystemUnit;
        }
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sgKey, IMaterialProperty chartedProp)
        {
            IMaterialPropertyData mpSourceData = context.Project.TryBind<IMaterialPropertyData>(sgKey.SourceData, null);
            if (mpSourceData == null)
            {
                return;
            }
            IVariableTable chartVarTable = chartedProp.MaterialPropertyDatas.Get(0);
            if (chartVarTable == null)
            {
                return;
            }
            // Sources of P and rho
            GraphGeneratorRegistry reg = GraphingManager.Instance.GetRegistry( sgKey );
            // RhoS, PE, PS and n come from the source constants; rho is the linked density that
            // fixes the starting porosity.
            double RhoS = 0, PE = 0, PS = 0, n = 0; // source variables
            double rho = 0, PVar = 0, RhoVar = 0; // output Variables
            IDataVariable pressureDatumVariable = null, densityDatumVariable = null;
            pressureDatumVariable = chartVarTable.GetVariableByType("Pressure");
            densityDatumVariable = chartVarTable.GetVariableByType("Density");
            // The soundspeed read is discarded, but, like the others, a failure on it ends the
            // update.
            try
            {
                RhoS = GetVariableValue(mpSourceData, "Solid Density",_unitSystem);
                GetVariableValue(mpSourceData, "Porous Soundspeed", _unitSystem);
                PE = GetVariableValue(mpSourceData, "Initial Compaction Pressure Pe", _unitSystem);
                PS = GetVariableValue(mpSourceData, "Solid Compaction Pressure Ps", _unitSystem);
                n = GetVariableValue(mpSourceData, "Compaction Exponent n", _unitSystem);
            }
            catch (System.Exception) { return; }
            Boolean foundDensity = false;
            IVariableTable dependencyVarTable = AUTODYNUtils.GetDependencyVariableTable(context, mpSourceData, "Density", "Density", "", string.Empty);
            if (dependencyVarTable != null)
            {
                DataReference dr = Addin.GetPropertyDataDataReference(dependencyVarTable);
                if (dr != null)
                {
                    Boolean dependencyIsSuppressed = Util.IsEntitySuppressed(context,
                        dr, true);
                    if (!dependencyIsSuppressed)
                    {
                        IDataVariable densityVariable = dependencyVarTable.GetVariableByType("Density");
                        if (densityVariable != null && densityVariable.Count() >= 1)
                        {
                            IDatum densityDatum = densityVariable.GetConvertedDatum(0, _unitSystem, true);
                            if (densityDatum != null)
                            {
                                rho = densityDatum.Value;
                                foundDensity = true;
                            }
                        }
                    }
                }
            }
            // Without an unsuppressed linked Density there is no initial ratio, so no rows are
            // written.
            if (!foundDensity)
            {
                return;
            }
            //RhoG=RhoS/chi
            //chi=1+(RhoS/RhoG-1)*[(Ps-P)/(Ps-Pe)]^n
            double RhoMax = RhoS / rho;
            // The default sweep runs from Pe to Ps; a user x range replaces both ends.
            PVar = PE;
            double PMax = PS;
            if (!reg.UserRanges.HasDefaultXRanges)
            {
                PVar = reg.UserRanges.xMin;
                PMax = reg.UserRanges.xMax;

            }
            uint RowCount = 100;
            // The stride is the range divided by 100 over 100 rows, so the last row stops one
            // stride short of PMax. For Pe = 0.01 and Ps = 1 the stride is 0.0099 and the last
            // pressure is 0.9901.
            double PStride = (PMax - PVar) / RowCount;
            chartVarTable.AddRows(RowCount);
            for (uint i = 0; i < RowCount; ++i)
            {
                // At P = Pe, chi equals RhoMax, so the density is rho; as P nears Ps, chi tends to
                // 1 and the density tends to RhoS. With RhoMax = 1.3, a ratio of 0.5 and n = 3,
                // chi is 1.0375 and the density is 2.506. Pressures past Ps give a negative base,
                // and Math.Pow returns NaN for a non-integer n. Ps equal to Pe divides by zero.
                double chi = 1 + (RhoMax - 1) * Math.Pow((PS - PVar) / (PS - PE), n);
                double RhoGrain = RhoS / chi;
                RhoVar = RhoGrain;
                // Density goes into the first column and pressure into the second, each in its own
                // system unit.
                densityDatumVariable.SetDatum(i, RhoVar, _densitySystemUnit, false);
                pressureDatumVariable.SetDatum(i, PVar, _pressureSystemUnit, false);
                PVar = PVar + PStride;
            }
        }
    }

}
