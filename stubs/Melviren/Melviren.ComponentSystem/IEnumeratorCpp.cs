// Stand-in of the host's Melviren.ComponentSystem interop type (not in the code base); written from its callers.
using System.Collections;

namespace Melviren.ComponentSystem
{
    public partial interface IEnumeratorCpp : IEnumerator, System.IDisposable
    {
    }
}
