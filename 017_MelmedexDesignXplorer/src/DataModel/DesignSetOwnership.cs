namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Owner kind of a design set.
    /// </summary>
    public enum DesignSetOwnership
    {
        /// <summary>
        /// Implicit values: PointDataObject is 0 and UnmanagedMetaModel is 1.
        /// </summary>
        PointDataObject,
        UnmanagedMetaModel
    }
}
