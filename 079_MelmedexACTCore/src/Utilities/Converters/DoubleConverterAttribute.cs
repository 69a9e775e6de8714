/*
 * Marks a double property and uses the generic invariant-culture journal format.
 */
namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class DoubleConverterAttribute : GenericConverterAttribute
    {
        public DoubleConverterAttribute(int dispId) : base(dispId, typeof(double)) { }
    }
}
