/*
 * Wraps either a string or a DataReference in a value that compares by content, so two tags match
 * only when both their string and their entity are equal.
 */
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    public class Tag
    {
        public string String { get; private set; }
        public DataReference Entity { get; private set; }
        public Tag(DataReference entity) { this.Entity = entity; }
        public Tag(string @string) { this.String = @string; }

        public override bool Equals(object obj)
        {
            Tag tag = obj as Tag;
            if (tag == null)
            {
                return false;
            }
            else
            {
                return (this.Equals(tag));
            }
        }

        protected bool Equals(Tag other)
        {
            // The static Equals forms treat two nulls as equal, so a string tag never equals an
            // entity tag.
            return string.Equals(this.String, other.String) && object.Equals(this.Entity, other.Entity);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null part hashes as zero, which keeps equal tags on equal hashes.
                return ((this.String != null ? this.String.GetHashCode() : 0) * 397) ^ (this.Entity != null ? this.Entity.GetHashCode() : 0);
            }
        }
    }
}
