
/*
 * Enumerates three symmetry choices, None, Even and Odd, with no further behaviour.
 */
namespace Melmedex.EngineeringData.LayeredSection.Base
{
    public enum Symmetry
    {
        None,
        Even,
        Odd
    }
}
