// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    /// <summary>Templates by name; enumerating gives the templates themselves.</summary>
    public partial class TemplateRecords<T> : Dictionary<string, T>, IEnumerable<T>
    {
        public new IEnumerator<T> GetEnumerator() { return Values.GetEnumerator(); }

        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
