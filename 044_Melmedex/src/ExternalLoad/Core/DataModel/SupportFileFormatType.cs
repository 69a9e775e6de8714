namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The type of the supporting file format type for an external load input file
    /// </summary>
    public enum SupportFileFormatType
    {
        /// <summary>
        /// Info is the only member, with the value 0.
        /// </summary>
        Info
    }
}
