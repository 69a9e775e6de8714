// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    /// <summary>How a coupling variable's values are given.</summary>
    public enum DataTypeEnumeration
    {
        Series,
        Static,
        System,
        Extensive
    }
}
