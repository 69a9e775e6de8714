using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Enumeration of all possible types for an entry in a renderer.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public enum EntryTypeEnum
    {
        /// <summary>
        /// A clickable entry.
        /// </summary>
        [PublishedAttribute]
        Button,
        /// <summary>
        /// An entry that opens further entries.
        /// </summary>
        [PublishedAttribute]
        Dropdown,
        /// <summary>
        /// A visual divider with no action.
        /// </summary>
        [PublishedAttribute]
        Separator
    }
}
