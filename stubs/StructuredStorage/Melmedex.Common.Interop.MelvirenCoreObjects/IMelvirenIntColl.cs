// Stand-in of the host's core-object interop (see README): a collection of integers, indexed from 1.
namespace Melmedex.Common.Interop.MelvirenCoreObjects
{
    public partial interface IMelvirenIntColl
    {
        uint Count { get; }
        int this[uint index] { get; }
    }
}
