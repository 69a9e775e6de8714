/*
 * Marks an enum property and journals it as a qualified enum member.
 */
using Melmedex.ACT.Interfaces.Post;
using System;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class EnumConverterAttribute : PropertyConverterAttribute
    {
        public EnumConverterAttribute(int dispId, Type enumType) : base("Enum", enumType, dispId) { }

        public override string ConvertToPythonJournalString(string variableName, object value)
        {
            // ValueType.Name gives the enum type's simple name, and the value's text gives the
            // member name, so Color.Red becomes "v = Color.Red".
            return variableName + " = " + ValueType.Name + "." + value;
        }

    }
}
