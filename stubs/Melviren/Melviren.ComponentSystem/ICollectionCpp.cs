// Stand-in of the host's Melviren.ComponentSystem interop type (not in the code base); written from its callers.

namespace Melviren.ComponentSystem
{
    /// <summary>A counted collection that hands out an enumerator.</summary>
    public partial interface ICollectionCpp
    {
        int Count { get; }
        IEnumeratorCpp GetEnumerator();
    }
}
