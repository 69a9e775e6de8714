/*
 * Enumerates three numbered slots plus a zero-valued "no slot" value.
 */
namespace Melmedex.EngineeringData.DataProvider
{
    public enum DPMImportGuiSlot
    {
        None,
        /// <summary>
        /// NotSet aliases None, so both equal zero and compare equal.
        /// </summary>
        NotSet = None,
        Slot1,
        Slot2,
        Slot3
    }
}
