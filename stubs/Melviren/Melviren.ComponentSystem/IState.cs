// Stand-in of the host's Melviren.ComponentSystem interop type (not in the code base); written from its callers.

using Melmedex.EngineeringData.Core;

namespace Melviren.ComponentSystem
{
    public partial interface IState
    {
        EnumState State { get; }
        string Message { get; }
    }
}
