using System;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    /// <summary>
    /// Base for scalar converters; the converter name is the CLR type name, e.g. "Int32".
    /// </summary>
    public abstract class GenericConverterAttribute : PropertyConverterAttribute
    {
        protected GenericConverterAttribute(int dispId, Type type) : base(type.Name, type, dispId) { }

        public override string ConvertToPythonJournalString(string variableName, object value)
        {
            // Formats with the invariant culture so numbers use a period as decimal separator.
            return variableName + " = " + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
