namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The different section name of an APDL external data (AXDT)
    /// </summary>
    public enum AXDTSection
    {
        /// <summary>
        /// Name is 0 and FaceData is 3. Reordering the members changes these values.
        /// </summary>
        Name,
        Data,
        Faces,
        FaceData
    }
}
