using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Fluent.Data
{
    /// <summary>
    /// How a meshing (TGrid) cell imports CAD: the tessellation ("CFD surface mesh" or "CAD faceting") and
    /// its sizes. The constants name its properties, as the applicability evaluator reads them.
    /// </summary>
    [DataEntity(TypeName)]
    public class TGridCADImportOptions : DataObject
    {
        public const string TypeName = "TGridCADImportOptions";
        public const string UnitsTypeName = "Units";
        public const string FeatureAngleTypeName = "FeatureAngle";
        public const string TR_ToleranceTypeName = "TR_Tolerance";
        public const string TR_MaxTypeName = "TR_Max";
        public const string CT_MinTypeName = "CT_Min";
        public const string CT_MaxTypeName = "CT_Max";
        public const string CT_AngleTypeName = "CT_Angle";
        public const string CT_EdgeProximityTypeName = "CT_EdgeProximity";
        public const string CT_CellsPerGapTypeName = "CT_CellsPerGap";
        public const string CT_SaveSizeFieldTypeName = "CT_SaveSizeField";
        public const string CT_UseSizeFieldFileTypeName = "CT_UseSizeFieldFile";
        public const string CT_SizeFieldFileNameTypeName = "CT_SizeFieldFileName";
        public const string CT_SizeFieldFileLocTypeName = "CT_SizeFieldFileLoc";

        public TGridCADImportOptions(DataObjectContainer container) : base(TypeName, container)
        {
            TessellationOption = "CAD faceting";
            CT_SizeFieldFileName = "";
        }

        [Spec(Usage = SpecUsage.Local)]
        public string TessellationOption { get; set; }

        /// <summary>The CAD source the options are for; the group their properties show under.</summary>
        public string SourceName { get; set; }

        /// <summary>Set once the warning about the options was shown, so it shows once.</summary>
        public bool MessagePoppedUp { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool CT_EdgeProximity { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool CT_SaveSizeField { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public double CT_Min { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public double CT_Max { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool CT_UseSizeFieldFile { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public string CT_SizeFieldFileName { get; set; }
    }
}
