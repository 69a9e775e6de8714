// Stand-in of the CAD-integration COM interop assemblies (outside code, see README), written from their callers.
namespace Melmedex.Common.Interop.MelvirenCoreObjects
{
    /// <summary>A COM collection of strings, indexed from 1.</summary>
    public interface IMelvirenBSTRColl
    {
        uint Count { get; }
        string this[uint index] { get; }
    }

    /// <summary>A COM collection of unsigned integers, indexed from 1.</summary>
    public interface IMelvirenUINTColl
    {
        uint Count { get; }
        uint this[uint index] { get; }
    }
}
