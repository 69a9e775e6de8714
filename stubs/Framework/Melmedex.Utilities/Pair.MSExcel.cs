// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>Makes pairs with their types inferred.</summary>
    public static partial class Pair
    {
        public static Pair<TFirst, TSecond> Make<TFirst, TSecond>(TFirst first, TSecond second) { return new Pair<TFirst, TSecond>(first, second); }
    }
}
