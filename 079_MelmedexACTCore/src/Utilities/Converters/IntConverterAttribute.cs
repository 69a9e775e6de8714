/*
 * Marks an int property and uses the generic invariant-culture journal format.
 */
namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class IntConverterAttribute : GenericConverterAttribute
    {
        public IntConverterAttribute(int dispId) : base(dispId, typeof(int)) { }
    }
}
