// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    /// <summary>The unit systems a coupling participant states its data in.</summary>
    public enum UnitSystemType
    {
        MKSKelvin,
        // The mechanical editor's unit systems (063 converts them to the coupling's names).
        Unknown,
        MMKS,
        CGS,
        NMM,
        MIBFT,
        MIBPS,
        TONNEMMSE,
        DAT,
        UMKS,
        cmks,
        MCMKS,
        BFT,
        BIN,
        BSAE
    }
}
