// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's update).
namespace Melmedex.Core.Commands
{
    /// <summary>Where a resumed operation may run.</summary>
    [System.Flags]
    public enum OpClass
    {
        None = 0,
        RemoteCompatible = 0x1,
        IsolateOperationToProcess = 0x2
    }
}
