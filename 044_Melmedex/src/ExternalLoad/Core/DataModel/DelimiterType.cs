namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The character type to be used to separate the columns delimited format file data
    /// </summary>
    public enum DelimiterType
    {
        /// <summary>
        /// Comma is 0 and UserDefined is 4. Appending a new member keeps the existing values.
        /// </summary>
        Comma,
        Semicolon,
        Space,
        Tab,
        UserDefined
    }
}
