// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Utilities.FormatWriter
{
    /// <summary>The fields of a comment line: written after the comment mark.</summary>
    public class CommentedLineFields : LineFields
    {
        public CommentedLineFields() { }

        public CommentedLineFields(int capacity) : base(capacity) { }

        public CommentedLineFields(IEnumerable<object> fields) : base(fields) { }

        public CommentedLineFields(params object[] fields) : base(fields) { }
    }
}
