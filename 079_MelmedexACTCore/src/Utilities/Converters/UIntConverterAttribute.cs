/*
 * Marks a uint property and uses the generic invariant-culture journal format.
 */
using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    public class UIntConverterAttribute : GenericConverterAttribute
    {
        public UIntConverterAttribute(int dispId) : base(dispId, typeof(uint)) { }
    }

}
