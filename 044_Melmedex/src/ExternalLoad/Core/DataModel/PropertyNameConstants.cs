/*
 * Holds the string names of the External Load data classes' properties, with one static class per
 * data class, so code that reads or sets those properties by name shares one spelling. The fields
 * are const, so each value is copied into every assembly that uses it at compile time. A changed
 * value reaches another assembly only once that assembly is rebuilt.
 */
namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The property names of ExternalLoadData.
    /// </summary>
    public static class ExternalLoadDataConstants
    {
        public const string FilesDataPropertyName = "FilesData";
    }

    /// <summary>
    /// The property names of ExternalLoadFileData.
    /// </summary>
    public static class FileDataConstants
    {
        public const string MasterPropertyName = "Master";
        public const string FilePropertyName = "File";
        /// <summary>
        /// The value ends in "Property", unlike the constant's name, so the property is found under
        /// "FileDataProperty", not "FileData".
        /// </summary>
        public const string FileDataPropertyName = "FileDataProperty";
    }

    /// <summary>
    /// The property names of ExternalLoadFileDataProperty.
    /// </summary>
    public static class FileDataPropertyConstants
    {
        public const string FileIdentifierPropertyName = "FileIdentifier";
        public const string FormatTypePropertyName = "FormatType";
        public const string FormatStringPropertyName = "FormatString";
        public const string DelimiterTypePropertyName = "DelimiterType";
        public const string DelimiterCharacterPropertyName = "DelimiterCharacter";
        public const string LengthUnitPropertyName = "LengthUnit";
        /// <summary>
        /// Each origin axis, X, Y and Z, has its own unit property.
        /// </summary>
        public const string OriginXUnitPropertyName = "OriginXUnit";
        public const string OriginYUnitPropertyName = "OriginYUnit";
        public const string OriginZUnitPropertyName = "OriginZUnit";
        /// <summary>
        /// There are three angle units, for the XY, YZ and ZX planes; the third is spelled ZX, not
        /// XZ.
        /// </summary>
        public const string ThetaXYUnitPropertyName = "ThetaXYUnit";
        public const string ThetaYZUnitPropertyName = "ThetaYZUnit";
        public const string ThetaZXUnitPropertyName = "ThetaZXUnit";
        public const string ScaleXPropertyName = "ScaleX";
        /// <summary>
        /// Each scale axis has three properties: the value, a Valid flag and a ToolTip. Y and Z
        /// below follow the same pattern.
        /// </summary>
        public const string ScaleXValidPropertyName = "ScaleXValid";
        public const string ScaleXToolTipPropertyName = "ScaleXToolTip";
        public const string ScaleYPropertyName = "ScaleY";
        public const string ScaleYValidPropertyName = "ScaleYValid";
        public const string ScaleYToolTipPropertyName = "ScaleYToolTip";
        public const string ScaleZPropertyName = "ScaleZ";
        public const string ScaleZValidPropertyName = "ScaleZValid";
        public const string ScaleZToolTipPropertyName = "ScaleZToolTip";
        public const string DimensionsPropertyName = "Dimensions";
        public const string ColumnsDataPropertyName = "ColumnsData";
        /// <summary>
        /// CoordinateSystemType sits with the per-file properties, next to the origin and angle
        /// units.
        /// </summary>
        public const string CoordinateSystemTypePropertyName = "CoordinateSystemType";
    }

    /// <summary>
    /// The property names of ExternalLoadColumnData.
    /// </summary>
    public static class ColumnDataConstants
    {
        public const string IdentifierPropertyName = "Identifier";
        public const string DataTypePropertyName = "DataType";
        public const string UnitPropertyName = "Unit";
    }
}
