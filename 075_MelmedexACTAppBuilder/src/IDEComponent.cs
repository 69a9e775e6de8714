/*
 * Holds a settable IDEEntity reference and carries no other state.
 */
namespace Melmedex.ACT.AppBuilder
{
    public class IDEComponent
    {
        public IDEEntity Entity { get; set; }
    }
}
