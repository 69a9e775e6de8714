// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        public static Quantity Parse(string text) { return new Quantity(text); }
    }
}
