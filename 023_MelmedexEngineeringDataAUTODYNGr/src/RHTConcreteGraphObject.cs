/*
 * Builds an RHT concrete strength chart that plots intact and fracture strength against pressure.
 * FillChartedMaterialProperty clones the source data and adds Pressure, Fracture Strength and
 * Intact Strength columns. UpdateChartedProperty reads the RHT constants from the source property
 * data. It then derives the tensile and shear strengths and the pressure at which intact strength
 * is zero, and writes 100 evenly spaced pressures with both strengths for each. It returns without
 * writing rows when the charted property, source key, bound data or charted table is null, or when
 * any constant fails to read.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a RHT Concrete Strength graph object.</summary>
    [ImportGraphData("RHT Concrete Strength")]
    public class RHTConcreteGraphObject : AUTODYNGraphObject2
    {
        /// <summary> Create an instance of the RHTConcreteGraphObject graph class. </summary>
        public RHTConcreteGraphObject()
        {
            _name = "RHT Concrete Chart";
            _title = "RHT Concrete Strength";
            _xAxisLabel = "Pressure";
            _yAxisLabel = "Strength";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty newChartedProperty)
        {
            IVariableTable vsdList = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable var = vsdList.Variables.AddNew("Pressure", false, "Pressure");
            var.DefaultUnits = _pressureSystemUnit;
            var = vsdList.Variables.AddNew("Fracture Strength", true, "");
            var.DefaultUnits = "";
            var = vsdList.Variables.AddNew("Intact Strength", true, "");
            var.DefaultUnits = "";
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty chartedProperty)
        {
            if (chartedProperty == null || sourceKey == null)
                return;

            IMaterialPropertyData materialData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (materialData == null)
                return;

            IVariableTable chartVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            if (chartVarTable == null)
                return;

            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

            #region Get Pre-requisite variables

            // These starting values are never plotted, because a read failure in the try block
            // below returns from the method.
            double hardeningSlope = 0.0, hugoniotElasticLimit = 0.0,
                shearModulusReduction = 1.0, residualShearStrengthFraction = 1.0, intactCompressiveStrength = 1.0,
                tensileStrengthRatio = 0.0, shearStrengthRatio = 0.0, failureSurfaceA = 1.0,
                failureSurfaceN = 1.0, tensionCompressionMeridianRatio = 0.0, fractureStrengthB = 0.0,
                fractureSurfaceM = 0.0, transition = 0.0, strainRateExponentAlpha = 0.0, strainRateExponentDelta = 0.0,
                minFractionToFailure = 0.0, fractureStrengthSmax = 0.0, damageConstantD1 = 0.0, damageConstantD2 = 0.0;

            IDataVariable pressureStrength = null, fractureStrengthVar = null, intactStrengthVar = null;

            fractureStrengthVar = chartVarTable.GetVariableByType("Fracture Strength");
            intactStrengthVar = chartVarTable.GetVariableByType("Intact Strength");
            pressureStrength = chartVarTable.GetVariableByType("Pressure");

            try
            {
                intactCompressiveStrength = GetVariableValue(materialData, "Compressive Strength fc", _unitSystem);
                tensileStrengthRatio = GetVariableValue(materialData, "Tensile Strength ft/fc", _unitSystem);
                shearStrengthRatio = GetVariableValue(materialData, "Shear Strength fs/fc", _unitSystem);
                failureSurfaceA = GetVariableValue(materialData, "Intact Failure Surface Constant A", _unitSystem);
                failureSurfaceN = GetVariableValue(materialData, "Intact Failure Surface Exponent n", _unitSystem);
                tensionCompressionMeridianRatio = GetVariableValue(materialData, "Tension/Compression Meridian Ratio Q2.0", _unitSystem);
                transition = GetVariableValue(materialData, "Brittle to Ductile Transition BQ", _unitSystem);
                hardeningSlope = GetVariableValue(materialData, "Hardening Slope", _unitSystem);
                hugoniotElasticLimit = GetVariableValue(materialData, "Elastic Strength/ft", _unitSystem);
                shearModulusReduction = GetVariableValue(materialData, "Elastic Strength/fc", _unitSystem);
                fractureStrengthB = GetVariableValue(materialData, "Fracture Strength Constant B", _unitSystem);
                fractureSurfaceM = GetVariableValue(materialData, "Fracture Strength Exponent m", _unitSystem);
                strainRateExponentAlpha = GetVariableValue(materialData, "Compressive Strain Rate Exponent " + Greek.lower_alpha, _unitSystem);
                strainRateExponentDelta = GetVariableValue(materialData, "Tensile Strain Rate Exponent " + Greek.lower_delta, _unitSystem);
                fractureStrengthSmax = GetVariableValue(materialData, "Maximum Fracture Strength Ratio SFMAX", _unitSystem);
                damageConstantD1 = GetVariableValue(materialData, "Damage Constant D1", _unitSystem);
                damageConstantD2 = GetVariableValue(materialData, "Damage Constant D2", _unitSystem);
                minFractionToFailure = GetVariableValue(materialData, "Minimum Strain to Failure", _unitSystem);
                residualShearStrengthFraction = GetVariableValue(materialData, "Residual Shear Modulus Fraction", _unitSystem);
            }
            catch (Exception) { return; }

            #endregion

            #region Set up intermediate variables

            // Calculate some intermediate parameters
            double failureStrength = tensileStrengthRatio * intactCompressiveStrength;
            // shearStrength is the absolute fs = (fs/fc)·fc, just as failureStrength above is the
            // absolute ft.
            double shearStrength = shearStrengthRatio * intactCompressiveStrength;
            // Offset for the high-pressure branch, 1/3 - (1/A)^(1/n). It makes fc·A·(p/fc -
            // etaMinusOne)^n equal fc exactly at p = fc/3, where that branch takes over.
            double etaMinusOne = (1.0 / 3.0) - Math.Pow(1.0 / failureSurfaceA, 1.0 / failureSurfaceN);
            // pr is the negative pressure at which intact strength is zero. For example, ft/fc =
            // 0.1, fs/fc = 0.18 and fc = 35 give ft = 3.5, fs = 6.3 and pr = -3.5 · (6.3 / 2.8 /
            // 3) = -2.625.
            double pr = -failureStrength * (shearStrength / (shearStrength - failureStrength) / 3);

            // These slopes make the three intact pieces meet. In the example, si2 = 3 · 2.8 / 3.5
            // = 2.4 and 2.4 · (0 - (-2.625)) = 6.3 = fs at zero pressure. Likewise fs + si1 · fc/3
            // = fc at the hand-over to the high-pressure piece.
            double si1 = 3 * (1.0 - shearStrengthRatio);
            double si2 = 3 * (shearStrength - failureStrength) / failureStrength;

            #endregion

            double tempStrength = 0.0, tempPressure = pr;


            // By default pressures run from pr up to 100 · 5.0 = 500. A user range replaces both
            // ends, so the curve may then start away from pr.
            uint NumberPointsToCreate = 100;
            double pressureMax = NumberPointsToCreate * 5.00;
            double minStrainRatio, maxStrainRatio;

            // Override the X range if the registry does not have default ranges.
            if (!registry.UserRanges.HasDefaultXRanges)
            {
                tempPressure = registry.UserRanges.xMin;
                pressureMax = registry.UserRanges.xMax;
            }

            // There are 100 samples starting at the lower bound; the last is pressureMax minus one
            // interval, so the upper bound itself is not written.
            double interval = (pressureMax - tempPressure) / NumberPointsToCreate;

            chartVarTable.AddRows(NumberPointsToCreate);

            double[] intactStrengthArray = new double[NumberPointsToCreate];
            double[] fractureStrengthArray = new double[NumberPointsToCreate];

            // tempPressure advances in the for clause, only after both strengths for the current
            // row are written.
            for (uint i = 0; i < NumberPointsToCreate; ++i, tempPressure += interval)
            {
                // Set the pressure value.
                pressureStrength.SetDatum(i, tempPressure, _pressureSystemUnit, false);

                // Use a intermediate value to determine the intact strength of the material
                if (tempPressure <= 0.0)
                    tempStrength = si2 * (tempPressure - pr);
                else
                    if (tempPressure < (intactCompressiveStrength / 3.0))
                        tempStrength = shearStrength + si1 * tempPressure;
                    else
                        tempStrength = intactCompressiveStrength * failureSurfaceA * Math.Pow(tempPressure / intactCompressiveStrength - etaMinusOne, failureSurfaceN);

                // Set the intact strength
                intactStrengthArray[i] = tempStrength;
                // Strengths are written with an empty unit string, while the pressure column uses
                // _pressureSystemUnit.
                intactStrengthVar.SetDatum(i, tempStrength, "", false);


                // Fracture strength is fc·B·(p/fc)^m. Negative pressures are clamped to 0 first,
                // so for positive m the fracture curve is zero wherever p ≤ 0.
                minStrainRatio = intactCompressiveStrength * fractureStrengthB * Math.Pow(Math.Max(tempPressure / intactCompressiveStrength, 0.0), fractureSurfaceM);
                // The cap is SFMAX·fc; taking the minimum keeps the fracture curve flat once
                // fc·B·(p/fc)^m passes it.
                maxStrainRatio = fractureStrengthSmax * intactCompressiveStrength;

                tempStrength = Math.Min(minStrainRatio, maxStrainRatio);

                // Set the fracture strength
                fractureStrengthArray[i] = tempStrength;
                fractureStrengthVar.SetDatum(i, tempStrength, "", false);
            }
        }
    }
}
