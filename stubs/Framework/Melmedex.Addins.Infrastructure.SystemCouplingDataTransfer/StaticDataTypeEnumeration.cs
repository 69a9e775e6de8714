// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    /// <summary>The file formats a static data participant reads its data from.</summary>
    public enum StaticDataTypeEnumeration
    {
        AXDT
    }
}
