/*
 * Draws Drucker-Prager yield stress against pressure for three source forms, linear, Stassi and
 * piecewise, selected through the ImportGraphData attributes. The abstract base sets the labels
 * and builds a two-column table, pressure and yield stress, both in _pressureSystemUnit. Each
 * derived class overrides UpdateChartedProperty, looks those columns up by name and fills rows
 * from its own source data. Linear writes three points of a straight line, Stassi samples a
 * square-root curve over a pressure range, and piecewise copies the source table point by point.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    public abstract class DruckerPragerGraphObject : AUTODYNGraphObject2
    {
        public DruckerPragerGraphObject()
            : base()
        {
            _name = "Drucker-Prager Chart";
            _title = "Drucker-Prager Strength";
            _xAxisLabel = "Pressure";
            _yAxisLabel = "Yield Stress";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable vt = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);

            // These two names are what every derived UpdateChartedProperty looks up, so they must
            // stay in step.
            IDataVariable iterations = vt.Variables.AddNew("Pressure", false, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            iterations = vt.Variables.AddNew("Yield Stress", true, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
        }
    }

    // Derived classes
    [ImportGraphData("Drucker-Prager Strength", "Linear", "")]
    public class DruckerPragerGraphObjectLinear : DruckerPragerGraphObject
    {
        public DruckerPragerGraphObjectLinear()
            : base()
        {
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            double initYldStress;
            double angle;
            IDataVariable varPress = null;
            IDataVariable varStress = null;

            // get index of variables
            double slopeAngle;
            double pressToStress;
            double pressIntercept;
            double pressureHigh;
            IVariableTable mpd = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            IVariableTable vt = chartedProperty.MaterialPropertyDatas.Get(0);

            varStress = vt.GetVariableByType("Yield Stress");
            varPress = vt.GetVariableByType("Pressure");

            // If either constant cannot be read, the method returns before adding rows and leaves
            // the table empty.
            try
            {
                initYldStress = this.GetVariableValue(mpd, "Yield Stress (at Zero Pressure)", _unitSystem);
                angle = this.GetVariableValue(mpd, "Slope (degrees)", _unitSystem);
            }
            catch (System.Exception)
            {
                return;
            }

            // The slope is given in degrees, so it is converted to radians and turned into a
            // stress-per-pressure gradient. Dividing the zero-pressure yield stress by it gives
            // how far below zero pressure the line meets zero stress.
            slopeAngle = Math.Tan((angle * Math.PI) / 180.0);
            pressToStress = -initYldStress / slopeAngle;
            pressIntercept = pressToStress;

            // set the row data
            vt.AddRows(3);
            // Three points fix the line: the zero-stress intercept, the zero-pressure point and a
            // point at ten times Y0. With Y0 = 100 and 45 degrees the rows are (-100, 0), (0, 100)
            // and (900, 1000).
            varPress.SetDatum(0, pressToStress, _pressureSystemUnit, false);
            varStress.SetDatum(0, 0, _pressureSystemUnit, false);
            varPress.SetDatum(1, 0, _pressureSystemUnit, false);
            varStress.SetDatum(1, initYldStress, _pressureSystemUnit, false);
            // Pressure where the line reaches 10 × Y0: the rise 10 × Y0 divided by the gradient,
            // shifted by the negative intercept.
            pressureHigh = 10 * initYldStress / slopeAngle + pressToStress;
            varPress.SetDatum(2, pressureHigh, _pressureSystemUnit, false);
            varStress.SetDatum(2, 10 * initYldStress, _pressureSystemUnit, false);
        }
    }

    [ImportGraphData("Drucker-Prager Strength", "Stassi", "")]
    public class DruckerPragerGraphObjectStassi : DruckerPragerGraphObject
    {
        public DruckerPragerGraphObjectStassi()
            : base()
        {
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            double YCompressive;
            double YTensile;
            double factorK;
            double pressure;
            IDataVariable varPress = null;
            IDataVariable varStress = null;

            const uint iterations = 30;
            // Default upper pressure is 30 × 10 = 300 in _pressureSystemUnit.
            double pressureHigh = iterations * 10;

            // get prop data variables
            double yieldP = 0;
            double stress;
            IVariableTable mastHardeningProp = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            IVariableTable changedProp = chartedProperty.MaterialPropertyDatas.Get(0);
            varStress = changedProp.GetVariableByType("Yield Stress");
            varPress = changedProp.GetVariableByType("Pressure");

            try
            {
                YTensile = this.GetVariableValue(mastHardeningProp, "Yield Stress Uniaxial Tension Y0", _unitSystem);
                YCompressive = this.GetVariableValue(mastHardeningProp, "Yield Stress Uniaxial Compression", _unitSystem);
            }
            catch (System.Exception)
            {
                return;
            }

            // k is the compression-to-tension ratio, held at no less than 1. yieldP is the
            // pressure where the stress below drops to zero: with Yt = 100 and Yc = 200, k = 2 and
            // yieldP = 200 / (3 × -1) ≈ -66.7.
            factorK = Math.Max(YCompressive / YTensile, 1);
            yieldP = YTensile * factorK / (3 * (1 - factorK));
            GraphGeneratorRegistry graphRegistry = GraphingManager.Instance.GetRegistry(sourceKey);
            // With k = 1 there is no tension cut-off, so the range starts at 0.
            double pressLow = factorK > 1 ? yieldP : 0;
            // The pressure range is worked out here, and the loop below steps evenly across it.
            if (!graphRegistry.UserRanges.HasDefaultXRanges)
            {
                pressLow = graphRegistry.UserRanges.xMin;
                pressureHigh = graphRegistry.UserRanges.xMax;
            }

            double pressureInc = (pressureHigh - pressLow) / iterations;
            pressure = pressLow;

            changedProp.AddRows(iterations);

            // The loop writes 30 rows starting at pressLow and stepping by pressureInc, so the
            // last row lies one step below pressureHigh. In the example above the step is about
            // 12.2 and the last pressure about 287.8.
            for (uint i = 0; i < iterations; ++i)
            {
                varPress.SetDatum(i, pressure, _pressureSystemUnit, false);
                // At pressure 0 this gives sqrt(k) × Yt, about 141.4 in the example. With k = 1
                // the pressure term drops out and every row is Yt.
                stress = Math.Sqrt(YTensile * (factorK * YTensile + (factorK - 1) * 3 * pressure));
                varStress.SetDatum(i, stress, _pressureSystemUnit, false);
                pressure += pressureInc;
            }
        }
    }

    [ImportGraphData("Drucker-Prager Strength", "Piecewise", "")]
    public class DruckerPragerGraphObjectPiecewise : DruckerPragerGraphObject
    {
        public DruckerPragerGraphObjectPiecewise()
            : base()
        {
        }

        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            IDataVariable varPress = null;
            IDataVariable varStress = null;

            // get index of variables

            IVariableTable mastHardeningProp = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            IVariableTable changedProp = chartedProperty.MaterialPropertyDatas.Get(0);

            varStress = changedProp.GetVariableByType("Yield Stress");
            varPress = changedProp.GetVariableByType("Pressure");

            uint iterations = 0;

            IDataVariable pressureP = null;
            IDataVariable yieldY = null;

            pressureP = mastHardeningProp.GetVariableByType("Pressure P");
            if (pressureP != null)
            {
                pressureP.Count();
            }

            // The row count comes from the source Yield Stress Y column alone; when that column is
            // missing the count stays 0 and no rows are added.
            yieldY = mastHardeningProp.GetVariableByType("Yield Stress Y");
            if (yieldY != null)
            {
                iterations = yieldY.Count();
            }

            // set the row data
            changedProp.AddRows(iterations);
            for (uint i = 0; i < iterations; ++i)
            {
                // Values are read converted to _pressureSystemUnit and stored in that unit.
                double pressure = pressureP.GetConvertedDatum(i, _pressureSystemUnit, true).Value;
                varPress.SetDatum(i, pressure, _pressureSystemUnit, false);
                double stress = yieldY.GetConvertedDatum(i, _pressureSystemUnit, true).Value;
                varStress.SetDatum(i, stress, _pressureSystemUnit, false);
            }
        }
    }
}
