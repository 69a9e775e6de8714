/*
 * Holds the string vocabulary of SimProperty definitions: value types, the min, max, digit and
 * presentation attributes with their slider and selectapply values, the button caption attribute,
 * the three property kinds and the select-apply separator.
 */
namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    internal static class SimPropertyConstants
    {
        public const string FloatType = @"float";
        public const string IntegerType = @"integer";
        public const string BooleanType = @"boolean";
        public const string StringType = @"text";
        public const string SelectType = @"select";

        public const string Min = @"min";
        public const string Max = @"max";
        public const string MaxDigits = @"maxDigitsNumber";
        public const string Presentation = @"presentation";
        public const string SliderPresentation = @"slider";
        public const string SelectApplyPresentation = @"selectapply";

        public const string ButtonCaptionAttributeName = @"buttoncaption";

        /// <summary>
        /// SimPropertyFactory passes the same literals directly, so these must stay equal to them.
        /// </summary>
        public const string SimProperty = @"property";
        public const string SimPropertyGroup = @"propertygroup";
        public const string SimPropertyTable = @"propertytable";

        public const string SelectApplySeparator = @"::";
    }
}
