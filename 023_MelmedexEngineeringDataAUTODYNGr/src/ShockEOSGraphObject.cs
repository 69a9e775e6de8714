/*
 * Builds a shock-velocity versus particle-velocity chart for a shock equation of state.
 * UpdateChartedProperty first asks the virtual GetExtraVar for a second constant pair S2 and C2,
 * which a derived class supplies; a true return stops the update. It then reads S1 and C1, and
 * reads the quadratic S2 only when the charted table's definition method is Linear. It writes 100
 * particle velocities with Us 1 = C1 + S1·Up + S2q·Up². When S2 and C2 are both positive it also
 * writes the straight line S2·Up + C2 into the Us 2 column.
 */
using System;
using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a graph object for shock EOS material property.</summary>
    public class ShockEOSGraphObject : AUTODYNGraphObject2
    {
        /// <summary> Create an instance of the ShockEOSGraphObject class. </summary>
        public ShockEOSGraphObject()
        {
            _name = "Shock EOS Chart";
            _title = "Shock EOS";
            _xAxisLabel = "Particle Velocity";
            _yAxisLabel = "Shock Velocity";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty newChartedProperty)
        {
            IVariableTable vsdList = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable var = vsdList.Variables.AddNew("Particle Velocity Up", false, "Velocity");
            var.DefaultUnits = _velocitySystemUnit;
            var = vsdList.Variables.AddNew("Shock Velocity Us 1", true, "Velocity");
            var.DefaultUnits = _velocitySystemUnit;
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey,
            IMaterialProperty chartedProperty)
        {
            IVariableTable materialData = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            IVariableTable chartedVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            IDataVariable particleVelocityVar = null, shockVelocity1Var = null, shockVelocity2Var = null;

            particleVelocityVar = chartedVarTable.GetVariableByType("Particle Velocity Up");
            shockVelocity1Var = chartedVarTable.GetVariableByType("Shock Velocity Us 1");
            shockVelocity2Var = chartedVarTable.GetVariableByType("Shock Velocity Us 2");

            double s1 = 0.0, quadraticS2 = 0.0, c1 = 0.0, s2 = 0.0, c2 = 0.0, gamma = 0.0;
            bool useGammaZero = false;

            // The out values are used only when this returns false. The base version throws, so
            // each concrete subclass overrides it.
            bool exitValue = GetExtraVar(materialData, out s2, out c2);
            if (exitValue)
                return;

            // The second curve is drawn only when both constants are positive. The Us 2 column is
            // added only by the Bilinear subclass, and an override that leaves the constants at 0
            // never touches it.
            useGammaZero = s2 > 0.0 && c2 > 0.0;

            // Extract Data
            try
            {
                s1 = GetVariableValue(materialData, "Parameter S1", _unitSystem);

                c1 = GetVariableValue(materialData, "Parameter C1", _unitSystem);

                if (chartedVarTable.DefinitionMethod == "Linear")
                    quadraticS2 = GetVariableValue(materialData, "Parameter Quadratic S2", _unitSystem);
            }
            catch (Exception) { return; }

            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

            uint NumberPointsToCreate = 100;
            // Default range is 0 to 100 · 120 = 12000 in _velocitySystemUnit, which gives a step
            // of 120.
            double viMin = 0.0, us1 = 0.0, us2 = 0.0, viMax = NumberPointsToCreate * 120;

            // Override the X range if the registry does not have default ranges.
            if (!registry.UserRanges.HasDefaultXRanges)
            {
                viMin = registry.UserRanges.xMin;
                viMax = registry.UserRanges.xMax;
            }

            double interval = (viMax - viMin) / NumberPointsToCreate;

            chartedVarTable.AddRows(NumberPointsToCreate);

            for (uint i = 0; i < NumberPointsToCreate; ++i)
            {
                // Set the viMin value.
                particleVelocityVar.SetDatum(i, viMin, _velocitySystemUnit, false);

                if (useGammaZero)
                {
                    gamma = s2 * viMin + c2;
                    shockVelocity2Var.SetDatum(i, gamma, _velocitySystemUnit, false);
                }

                // For example, at Up = 120 this gives Us 1 = C1 + 120·S1 + 14400·S2q.
                us1 = s1 * viMin + quadraticS2 * viMin * viMin + c1;
                shockVelocity1Var.SetDatum(i, us1, _velocitySystemUnit, false);
                viMin += interval;
            }
        }

        protected virtual bool GetExtraVar(IVariableTable srcPropData, out double s2, out double c2)
        {
            throw new NotImplementedException("Must be override by a derived class");
        }
    }
}
