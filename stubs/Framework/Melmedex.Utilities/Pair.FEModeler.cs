// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class Pair<TFirst, TSecond>
    {
        public Pair() { }
    }
}
