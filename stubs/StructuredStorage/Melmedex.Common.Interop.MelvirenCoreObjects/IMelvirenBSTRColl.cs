// Stand-in of the host's core-object interop (see README): a collection of strings, indexed from 1.
namespace Melmedex.Common.Interop.MelvirenCoreObjects
{
    public partial interface IMelvirenBSTRColl
    {
        uint Count { get; }
        string this[uint index] { get; }
    }
}
