/*
 * Sets up a Johnson-Holmquist chart of strength against pressure. The abstract class fixes the
 * titles and builds a three-column table of pressure plus fracture and intact strength. It
 * declares dependencies on shear and bulk modulus, the polynomial EOS and isotropic elasticity,
 * and does not itself fill any rows.
 */
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    [DependsOnProperty("Shear Modulus")]
    [DependsOnProperty("Bulk Modulus")]
    [DependsOnProperty("Polynomial EOS")]
    [DependsOnProperty("Elasticity", "", "Isotropic", "")]
    public abstract class JohnsonHolmquistGraphObject : AUTODYNGraphObject2
    {
        public JohnsonHolmquistGraphObject()
            : base()
        {
            _name = "Johnson-Holmquist Chart";
            _title = "Johnson-Holmquist";
            _xAxisLabel = "Pressure";
            _yAxisLabel = "Strength";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable vt = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);

            IDataVariable iterations = vt.Variables.AddNew("Pressure", false, "Pressure");
            iterations.DefaultUnits = _pressureSystemUnit;
            // Both strength columns get an empty quantity and empty units, so their values carry
            // no unit, unlike pressure.
            iterations = vt.Variables.AddNew("Fracture Strength", true, string.Empty);
            iterations.DefaultUnits = string.Empty;
            iterations = vt.Variables.AddNew("Intact Strength", true, string.Empty);
            iterations.DefaultUnits = string.Empty;
        } // FillChartedMaterialProperty
    } // class JohnsonHolmquistGraphObject
}
