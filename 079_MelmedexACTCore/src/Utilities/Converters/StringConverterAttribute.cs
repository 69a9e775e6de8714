using System;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    /// <summary>
    /// Wraps the value in double quotes without escaping quotes or backslashes in it.
    /// </summary>
    public class StringConverterAttribute : GenericConverterAttribute
    {
        public StringConverterAttribute(int dispId) : base(dispId, typeof(string)) { }
        public override string ConvertToPythonJournalString(string variableName, System.Object value)
        {
            return variableName + " = \"" + value + "\"";
        }
    }
}
