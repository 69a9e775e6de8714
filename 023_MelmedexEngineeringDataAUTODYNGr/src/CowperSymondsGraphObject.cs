/*
 * Builds a Cowper-Symonds strength chart: yield stress against plastic strain at four fixed strain
 * rates, computed from constants read off the source material property.
 * FillChartedMaterialProperty first clones the source data into a new table and adds one strain
 * column and four stress columns. UpdateChartedProperty later finds those columns by the same
 * names and fills them row by row. The strain axis runs over a default or user-set range from the
 * graph registry. The stress at each strain is the strain-hardening base strength scaled by a rate
 * factor.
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
    [ImportGraphData("Cowper Symonds Strength")]
    public class CowperSymondsGraphObject : AUTODYNGraphObject2
    {
        public CowperSymondsGraphObject() : base()
        {
            _name = "Cowper Symonds Chart";
            _title = "Cowper Symonds Strength";
            _xAxisLabel = "Plastic Strain";
            _yAxisLabel = "Yield Stress";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable vt = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);

            // These column names are the keys UpdateChartedProperty passes to GetVariableByType,
            // so a rename must be made in both places. Strain is added with no quantity and no
            // units.
            IDataVariable iterations = vt.Variables.AddNew("Plastic Strain", false, "");
            iterations.DefaultUnits = "";
            iterations = vt.Variables.AddNew("Yield Stress 1/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress 100/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress 10000/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress 1000000/s", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
        }

        /// <summary>
        /// Fills 401 rows of strain and yield stress. Returns without adding rows when any constant
        /// can't be read from the source data.
        /// </summary>
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            // update the prop data
            IDataVariable varPlasticStrain = null;
            IDataVariable varYieldSts1s = null; ;
            IDataVariable varYieldSts100s = null;
            IDataVariable varYieldSts10000s = null;
            IDataVariable varYieldSts1000000s = null;
            // Source table holding the five Cowper-Symonds constants; the charted table at index 0
            // is the one FillChartedMaterialProperty built.
            IVariableTable mpd = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);

            IVariableTable vt = chartedProperty.MaterialPropertyDatas.Get(0);

            varPlasticStrain = vt.GetVariableByType("Plastic Strain");
            varYieldSts1s = vt.GetVariableByType("Yield Stress 1/s");
            varYieldSts100s = vt.GetVariableByType("Yield Stress 100/s");
            varYieldSts10000s = vt.GetVariableByType("Yield Stress 10000/s");
            varYieldSts1000000s = vt.GetVariableByType("Yield Stress 1000000/s");

            double initialYieldSts = 0;
            double hardeningConstantB = 0;
            double hardeningExponentN = 0;
            double strRateCnstD = 0;
            double strRateCnstQ = 0;

            try
            {
                initialYieldSts = this.GetVariableValue(mpd, "Initial Yield Stress A", _unitSystem);
                hardeningConstantB = this.GetVariableValue(mpd, "Hardening Constant B", _unitSystem);
                hardeningExponentN = this.GetVariableValue(mpd, "Hardening Exponent n", _unitSystem);
                strRateCnstD = this.GetVariableValue(mpd, "Strain Rate Constant D", _unitSystem);
                strRateCnstQ = this.GetVariableValue(mpd, "Strain Rate Constant q", _unitSystem);
            }
            catch (System.Exception)
            {
                return;
            }

            uint iterations = 400;

            GraphGeneratorRegistry graphRegistry = GraphingManager.Instance.GetRegistry(sourceKey);
            double plasticStrain = 0;
            // Default range: 400 × 0.001 gives strain from 0 to 0.4, so the step is 0.001.
            double plasticStrainMx = iterations * .001;
            // User ranges replace both ends of the strain axis. The step is still range / 400, and
            // the last row is at xMax.
            if (!graphRegistry.UserRanges.HasDefaultXRanges)
            {
                plasticStrain = graphRegistry.UserRanges.xMin;
                plasticStrainMx = graphRegistry.UserRanges.xMax;
            }

            // With user ranges the divisor is still 400, so for example xMin 0.1 and xMax 0.5 give
            // a step of 0.001.
            double plasticStrainInc = (plasticStrainMx - plasticStrain) / iterations;
            double strRate1sec = 1;
            double strRate100sec = 100;
            double strRate10000sec = 10000;
            double strRate1000000sec = 1000000;
            double baseStrength = 0;

            // One more row than steps, since the loop runs i = 0 through 400 inclusive and writes
            // both ends.
            vt.AddRows(iterations + 1);

            // fill in the row data
            for (uint i = 0; i <= iterations; ++i)
            {
                varPlasticStrain.SetDatum(i, plasticStrain, "", false);
                // Base strength A + B·ε^n; at ε = 0 it equals A when n > 0.
                baseStrength = initialYieldSts + hardeningConstantB * Math.Pow(plasticStrain, hardeningExponentN);
                // Rate factor 1 + (rate/D)^(1/q). For example D = 100 and q = 2 at 10000/s give
                // 100^0.5 = 10, so that column holds eleven times the base strength. The factor
                // depends only on rate, so each column is the base curve scaled by a constant.
                varYieldSts1s.SetDatum(i, baseStrength * (1 + Math.Pow(strRate1sec / strRateCnstD, 1 / strRateCnstQ)), _pressureSystemUnit, false);
                varYieldSts100s.SetDatum(i, baseStrength * (1 + Math.Pow(strRate100sec / strRateCnstD, 1 / strRateCnstQ)), _pressureSystemUnit, false);
                varYieldSts10000s.SetDatum(i, baseStrength * (1 + Math.Pow(strRate10000sec / strRateCnstD, 1 / strRateCnstQ)), _pressureSystemUnit, false);
                varYieldSts1000000s.SetDatum(i, baseStrength * (1 + Math.Pow(strRate1000000sec / strRateCnstD, 1 / strRateCnstQ)), _pressureSystemUnit, false);
                plasticStrain += plasticStrainInc;
            }
        }
    }
}
