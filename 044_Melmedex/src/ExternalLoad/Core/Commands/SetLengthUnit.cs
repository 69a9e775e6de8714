/*
 * Sets the length unit string on a file data property and, only when it differs from the stored
 * unit, pushes the same unit onto the property's coordinate columns. X and Z coordinate columns
 * always take the new unit, while Y coordinate columns take it only when the coordinate system
 * type is Cartesian. Columns of any other data type keep their unit.
 */
using System;
using System.Collections.Generic;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Core.Commands.Standard;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the Length Unit on the FileDataProperty
    /// </summary>
    [Command("SetLengthUnit", Exposure = ExposureLevel.Internal, Namespace = "ExternalLoad")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetLengthUnit")]
    public partial class SetLengthUnit : CommandHelper
    {
	    /// <summary>
	    /// FileDataProperty that needs to be modified
	    /// </summary>
        [Parameter]
        public DataReference FileDataProperty;
        /// <summary>
        /// New Length Unit for the FileDataProperty
        /// </summary>
        [Parameter]
        public string Unit;

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="context">Command Context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // A null property is rejected before any read, so the null check in
            // ChangeCooridnateUnits is always true when reached from here.
            if(FileDataProperty == null) throw new ArgumentException("FileDataProperty is null");
            string prevUnit = DataModelHelper.GetProperty<string>(context,FileDataProperty, "LengthUnit");
            // An unchanged unit, e.g. "mm" to "mm", skips both the write and the column pass, so
            // column units are left alone.
            if(prevUnit != Unit)
            {
                DataModelHelper.SetProperty<string>(context,FileDataProperty, "LengthUnit", Unit);
                // Columns are updated only after the property itself holds the new unit.
                ChangeCooridnateUnits(context);
            }
        }

        /// <summary>
        /// Validate Command Arguments
        /// </summary>
        /// <param name = "context">Command Context</param>
        public override void ValidateArguments(IFullContext context)
        {
        }

        private void ChangeCooridnateUnits(IFullContext context) {
            if(FileDataProperty != null) {
                 // ColumnsData and CoordinateSystemType are each read once, before the loop, and
                 // reused for every column.
                 var columnsData = DataModelHelper.GetProperty<List<DataReference>>(context,FileDataProperty, "ColumnsData");
                 var csType = DataModelHelper.GetProperty<CoordinateSystemType>(context,FileDataProperty, "CoordinateSystemType");
                    foreach(var column in columnsData) {
                        var dataType = DataModelHelper.GetProperty<string>(context, column, "DataType");
                        // Data types are matched by exact string; e.g. with Unit "m", an "X
                        // Coordinate" column becomes "m" under any coordinate system, while a "Y
                        // Coordinate" column changes only for Cartesian.
                        if(dataType == "X Coordinate" || dataType == "Z Coordinate") {
                         DataModelHelper.SetProperty<string>(context,column, "Unit", Unit);
                        } else if(dataType == "Y Coordinate" && csType == CoordinateSystemType.Cartesian) {
                             DataModelHelper.SetProperty<string>(context,column, "Unit", Unit);
                        }
                    }
            }
        }
    }
}
