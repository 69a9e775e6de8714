/*
 * Holds shared constants: an internal enum naming kinds of table and variable changes, and public
 * names and default values for scale and offset converters and framework objects.
 */
using System;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Members carry no explicit values, so each takes its declaration position starting at zero.
    /// </summary>
    internal enum DataChangedType
    {
        ctVariableAdded,
        ctVariableRemoved,
        ctTableCleared,
        ctRowAdded,
        ctRowRemoved,
        ctDatumChanged,
        ctTableResized,
        ctTableReset,
        ctTableChanged,
    }

    public static class EDConstHelper
    {
        // Converter strings
        public const string NAME_SCALE = "Scale";
        public const string NAME_OFFSET = "Offset";
        public const double VALUE_SCALE_DEFAULT = 1;
        public const double VALUE_OFFSET_DEFAULT = 0;

        public const string NAME_FRWK_COMMANDCONTEXT = "CommandContext";
        public const string NAME_FRWK_PROPERTY = "Property";
        public const string NAME_FRWK_ENTITY = "Entity";
        public const string NAME_FRKW_PARAMETER = "Parameter";
        
    }

}
