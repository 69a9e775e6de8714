// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    /// <summary>The topology of a coupling region.</summary>
    public enum TopologyType
    {
        Point,
        Curve,
        Surface,
        Volume,
        FaceType = Surface
    }
}
