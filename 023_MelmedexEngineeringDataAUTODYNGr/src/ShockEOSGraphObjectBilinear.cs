/*
 * Specialises the shock EOS chart for the Bilinear definition. It adds a Us 2 column after the
 * base columns and reads S2 and C2 from the source data, so the base update can draw the second
 * line.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a graph object for Shock EOS Bilinear fit</summary>
    [ImportGraphData("Shock EOS", "Bilinear", "")]
    public class ShockEOSGraphObjectBilinear : ShockEOSGraphObject
    {
        /// <summary> Create an instance of the ShockEOSGraphObjectBilinear class. </summary>
        public ShockEOSGraphObjectBilinear()
        {

        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey,
           IMaterialProperty newChartedProperty)
        {
            // The base call creates and fills the charted table, so table 0 fetched next is that
            // same table, and it receives the extra column.
            base.FillChartedMaterialProperty(context, sourceKey, newChartedProperty);
            IVariableTable vsdList = newChartedProperty.MaterialPropertyDatas.Get(0);
            IDataVariable var = vsdList.Variables.AddNew("Shock Velocity Us 2", true, "Velocity");
            var.DefaultUnits = _velocitySystemUnit;
        }

        protected override bool GetExtraVar(IVariableTable srcPropData, out double s2, out double c2)
        {
            s2 = 0.0;
            c2 = 0.0;

            // Extract Data
            try
            {
                // A failed read of either constant returns true, which makes the base update stop
                // before writing any rows.
                s2 = GetVariableValue(srcPropData, "Parameter S2", _unitSystem);
                c2 = GetVariableValue(srcPropData, "Parameter C2", _unitSystem);
            }
            catch (Exception) { return true; }

            return false;
        }
    }
}
