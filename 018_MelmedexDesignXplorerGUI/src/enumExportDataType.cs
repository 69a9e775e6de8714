namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Identifies the kind of data being exported
    /// </summary>
    public enum enumExportDataType
    {
        /// <summary>
        /// Unknown is the default value of the enum, zero.
        /// </summary>
        Unknown,
        Table,
        Chart
    }
}
