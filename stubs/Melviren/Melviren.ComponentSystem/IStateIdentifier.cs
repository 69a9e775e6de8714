// Stand-in of the host's Melviren.ComponentSystem interop type (not in the code base); written from its callers (039).

namespace Melviren.ComponentSystem
{
    /// <summary>A plug-in that tells the state of the objects it supports (loaded by name from EngineeringData.config).</summary>
    public partial interface IStateIdentifier
    {
        IState CheckState(object edObject, out bool isSupported);
    }
}
