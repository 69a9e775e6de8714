
namespace Melmedex.EngineeringData.LayeredSection.Base
{
    // <summary>
    // Describes from what side should be laminates sorted.
    // Value does not impact model calculations,
    // It's only to sort laminates
    // </summary>
    public enum Layup
    {
        /// <summary>
        /// Only the sort order of laminates depends on this value.
        /// </summary>
        TopDown,
        BottomUp
    }
}
