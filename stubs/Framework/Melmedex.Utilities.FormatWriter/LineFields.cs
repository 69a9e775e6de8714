// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Utilities.FormatWriter
{
    /// <summary>The fields of one line of a delimited file.</summary>
    public partial class LineFields : List<object>
    {
        public LineFields() { }

        public LineFields(int capacity) : base(capacity) { }

        public LineFields(IEnumerable<object> fields) : base(fields ?? new object[0]) { }

        public LineFields(params object[] fields) : base(fields ?? new object[0]) { }
    }
}
