// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    /// <summary>The unit systems a coupling participant states its data in.</summary>
    public enum UnitSystemType
    {
        MKSKelvin
    }
}
