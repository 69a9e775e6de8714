/*
 * Describes a named entry within a renderer whose kind comes from EntryTypeEnum and which can hold
 * nested entries, forming a tree reachable by name.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public interface IEntry : INamed
    {
        [PublishedAttribute]
        EntryTypeEnum EntryType
        {
            get;
        }

        [PublishedAttribute]
        string Caption
        {
            get;
        }

        /// <summary>
        /// Visible, Enabled and Checked are the only settable members; name, type and caption are
        /// read-only.
        /// </summary>
        [PublishedAttribute]
        bool Visible { get; set; }

        [PublishedAttribute]
        bool Enabled { get; set; }

        [PublishedAttribute]
        bool Checked { get; set; }

        [PublishedAttribute]
        INamedCollection<IEntry> Entries
        {
            get;
        }
    }
}
