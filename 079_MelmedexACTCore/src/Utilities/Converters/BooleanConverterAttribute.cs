/*
 * Marks a bool property with a display id and writes it to a Python journal as a True or False
 * assignment.
 */
using Melmedex.ACT.Interfaces.Post;
using System;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class BooleanConverterAttribute : PropertyConverterAttribute
    {
        public string TrueValue { get; set; }
        public string FalseValue { get; set; }

        public BooleanConverterAttribute(int dispId, string tVal, string fVal) : base("Boolean", typeof(bool), dispId) { TrueValue = tVal; FalseValue = fVal; }

        public override string ConvertToPythonJournalString(string variableName, object value)
        {
            // The value must be a boxed bool, or the cast throws. For example, "x" with true gives
            // "x = True".
            string valueString = (bool)value ? "True" : "False";
            return variableName + " = " + valueString;
        }

    }
}
