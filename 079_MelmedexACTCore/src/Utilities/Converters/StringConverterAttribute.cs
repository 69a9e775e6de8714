using System;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    /// <summary>
    /// Wraps the value in double quotes, escaping quotes, backslashes and line breaks in it.
    /// </summary>
    public class StringConverterAttribute : GenericConverterAttribute
    {
        public StringConverterAttribute(int dispId) : base(dispId, typeof(string)) { }
        public override string ConvertToPythonJournalString(string variableName, System.Object value)
        {
            string text = (value + "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r");
            return variableName + " = \"" + text + "\"";
        }
    }
}
