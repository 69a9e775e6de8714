/*
 * Marks a Melmedex.Core.Units.Quantity property, stores a quantity name, and journals the value as
 * a Quantity constructor call.
 */
using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class QuantityConverterAttribute : PropertyConverterAttribute
    {
        public string QuantityName { get; private set; }
        public QuantityConverterAttribute(int dispId, string quantityName) : base("Quantity", typeof(Melmedex.Core.Units.Quantity), dispId) { QuantityName = quantityName; }

        /// <summary>
        /// Converts to a Python journal string.
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string ConvertToPythonJournalString(string variableName, object value)
        {
            // The value's string form goes inside the quotes as it is. A value that prints as 10
            // [mm] gives x = Quantity("10 [mm]").
            return variableName + " = Quantity(\"" + value + "\")";
        }

    }
}
