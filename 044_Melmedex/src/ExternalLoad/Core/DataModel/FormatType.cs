namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The format type of the external load input file data.
    /// </summary>
    public enum FormatType
    {
        // Do not change the order of the enum elements since they are saved to the project file.
        UserDefined,
        /// <summary>
        /// UserDefined is 0, Delimited is 1 and Cond is 10. New formats should go at the end so the
        /// saved values still match.
        /// </summary>
        Delimited,
        Cdb,
        Axdt,
        Tgz,
        Anf,
        Brd,
        Mcm,
        Sip,
        Bool,
        Cond
    }
}
