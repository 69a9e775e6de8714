/*
 * Charts Johnson-Cook yield stress against plastic strain at strain rates of 1, 100 and 1000 per
 * second. The abstract base builds the table and computes the rows. The two derived classes add no
 * code and differ only in their ImportGraphData attributes, so both draw the same chart.
 * UpdateChartedProperty reads the constants first, then fills 101 rows over a default or user-set
 * strain range.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    public abstract class JohnsonCookGraphObject : AUTODYNGraphObject2
    {
        public JohnsonCookGraphObject()
            : base()
        {
            _name = "Johnson-Cook Chart";
            _title = "Johnson-Cook Strength";
            _xAxisLabel = "Plastic Strain";
            _yAxisLabel = "Yield Stress";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable vt = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);

            // Column names are the lookup keys UpdateChartedProperty uses, so both must change
            // together.
            IDataVariable iterations = vt.Variables.AddNew("Plastic Strain", false, "Strain");
            iterations.DefaultUnits = _strainSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress 1/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress 100/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress 1000/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            // Get Johnson-Cook constants
            IVariableTable mpd = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);

            double initialYieldSts;
            double hardeningConstantB;
            double hardeningExponentN;
            double strRateCnstD;
            double meltingTemp;
            double refStrainRate;
            double thermalSoftExpM;

            // Seven constants are read, each at index 0 of its source column; any failed read
            // returns before the charted table is touched, leaving it without rows.
            try
            {
                initialYieldSts = GetVariableValue(mpd, "Initial Yield Stress", 0, _unitSystem);
                hardeningConstantB = GetVariableValue(mpd, "Hardening Constant", 0, _unitSystem);
                hardeningExponentN = GetVariableValue(mpd, "Hardening Exponent", 0, _unitSystem);
                strRateCnstD = GetVariableValue(mpd, "Strain Rate Constant", 0, _unitSystem);
                meltingTemp = GetVariableValue(mpd, "Melting Temperature", 0, _unitSystem);
                refStrainRate = GetVariableValue(mpd, "Reference Strain Rate (/sec)", 0, _unitSystem);
                thermalSoftExpM = GetVariableValue(mpd, "Thermal Softening Exponent", 0, _unitSystem);
            }
            catch (System.Exception)
            {
                return;
            }

            // Table 0 of the charted property is the one FillChartedMaterialProperty created and
            // named.
            IVariableTable vt = chartedProperty.MaterialPropertyDatas.Get(0);

            IDataVariable varPlasticStrain = null;
            IDataVariable varYieldSts1s = null; ;
            IDataVariable varYieldSts100s = null;
            IDataVariable varYieldSts1000s = null;

            varPlasticStrain = vt.GetVariableByType("Plastic Strain");
            varYieldSts1s = vt.GetVariableByType("Yield Stress 1/s");
            varYieldSts100s = vt.GetVariableByType("Yield Stress 100/s");
            varYieldSts1000s = vt.GetVariableByType("Yield Stress 1000/s");

            GraphGeneratorRegistry graphRegistry = GraphingManager.Instance.GetRegistry(sourceKey);
            double plasticStrain = 0;
            const uint iterations = 100;
            // Default strain range is 0 to 100 × 0.001 = 0.1 with a step of 0.001; a user range
            // replaces both ends and the step becomes range / 100.
            double plasticStrainMx = iterations * 0.001;
            if (!graphRegistry.UserRanges.HasDefaultXRanges)
            {
                plasticStrain = graphRegistry.UserRanges.xMin;
                plasticStrainMx = graphRegistry.UserRanges.xMax;
            }

            double plasticStrainInc = (plasticStrainMx - plasticStrain) / iterations;
            double baseStrength = 0;

            // 101 rows because the loop includes both i = 0 and i = 100.
            vt.AddRows(iterations + 1);

            for (uint i = 0; i <= iterations; ++i)
            {
                varPlasticStrain.SetDatum(i, plasticStrain, "", false);
                // Base strength A + B·ε^n, shared by the three rate columns.
                baseStrength = initialYieldSts + hardeningConstantB * System.Math.Pow(plasticStrain, hardeningExponentN);
                // Rate factor 1 + C·log10(rate / reference rate), with the ratio held at no less
                // than 1 so rates below the reference give factor 1. With reference rate 1 and C =
                // 0.01, 100/s gives 1 + 0.01 × 2 = 1.02 and 1000/s gives 1.03. With reference rate
                // 1000, all three columns equal the base strength.
                varYieldSts1s.SetDatum(i, baseStrength * (1 + strRateCnstD * Math.Log10(Math.Max(1 / refStrainRate, 1))), _pressureSystemUnit, false);
                varYieldSts100s.SetDatum(i, baseStrength * (1 + strRateCnstD * Math.Log10(Math.Max(100 / refStrainRate, 1))), _pressureSystemUnit, false);
                varYieldSts1000s.SetDatum(i, baseStrength * (1 + strRateCnstD * Math.Log10(Math.Max(1000 / refStrainRate, 1))), _pressureSystemUnit, false);
                plasticStrain += plasticStrainInc;
            }
        }
    }

    /// <summary>
    /// Has no members of its own and differs from JohnsonCookNoneGraphObject only in its attribute
    /// string.
    /// </summary>
    [ImportGraphData("Johnson Cook Strength", "", "", "Strain Rate Correction::First-Order::First-Order,,None")]
    public class JohnsonCookFirstOrderGraphObject : JohnsonCookGraphObject
    {
        public JohnsonCookFirstOrderGraphObject()
            : base()
        {
        }
    }

    [ImportGraphData("Johnson Cook Strength", "", "", "Strain Rate Correction::None::First-Order,,None")]
    public class JohnsonCookNoneGraphObject : JohnsonCookGraphObject
    {
        public JohnsonCookNoneGraphObject()
            : base()
        {
        }
    }
}
