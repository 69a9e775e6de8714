/*
 * Switches a file data property to another coordinate system type and brings its Y columns' units
 * in line with the new type. ExecuteCommand compares the stored type with the requested one and,
 * only on a change, writes the new type and then runs ChangeYCoordinateUnit. That helper reads the
 * type back from the context, so the write must come first. It gives Y columns the file's length
 * unit for Cartesian and an angle unit for Cylindrical.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Core.DataModel;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the CoordinateSystem type in the FileDataProperty
    /// </summary>
    [Command("SetCoordinateSystemType", Namespace = "ExternalLoad", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetCoordinateSystemType")]
    public partial class SetCoordinateSystemType : CommandHelper
    {
        /// <summary>FileDataProperty to be modified</summary>
        [Parameter]
        public DataReference FileDataProperty;

        /// <summary>New Coordinate System Type for the FileDataProperty</summary>
        [Parameter]
        public CoordinateSystemType Type;

        public override void ExecuteCommand(IFullContext context)
        {
            if (FileDataProperty == null)
                throw new System.ArgumentException("FileDataProperty is null");

            var prevtype = context.GetProperty<CoordinateSystemType>(FileDataProperty, "CoordinateSystemType");
            // When the requested type equals the stored one nothing is written, so existing column
            // units stay as they are.
            if (prevtype != Type)
            {
                context.SetProperty(FileDataProperty, "CoordinateSystemType", Type);
                ChangeYCoordinateUnit(context);
            }

        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        private void ChangeYCoordinateUnit(IFullContext context)
        {
            if (FileDataProperty != null)
            {
                var dataReferences = context.GetProperty<List<DataReference>>(FileDataProperty, "ColumnsData");
                // Read back after ExecuteCommand has stored the new value, so this is the
                // requested type.
                var coordType = context.GetProperty<CoordinateSystemType>(FileDataProperty, "CoordinateSystemType");
                foreach (DataReference dataReference in dataReferences)
                {
                    var dataType = context.GetProperty<string>(dataReference, "DataType");
                    if (dataType == "Y Coordinate")
                    {
                        // A Cartesian Y is a length, so it copies the file-level LengthUnit; with
                        // LengthUnit "mm", every Y column's Unit becomes "mm".
                        if (coordType == CoordinateSystemType.Cartesian)
                        {
                            var xunit = context.GetProperty<string>(FileDataProperty, "LengthUnit");
                            context.SetProperty(dataReference, "Unit", xunit);
                        }
                        else if (coordType == CoordinateSystemType.Cylindrical)
                        {
                            // A Cylindrical Y holds an angle, so the unit comes from the add-in's
                            // lookup for "Angle". Any other type leaves Y units unchanged, and X
                            // and Z columns are never touched.
                            var anglunit = Addin.GetUnitForUnitSystem("Angle", null);
                            context.SetProperty(dataReference, "Unit", anglunit);
                        }

                    }
                }
            }
        }
    }
}
