// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>A spec of a number type, which compares values of its type.</summary>
    public partial class NumberSpec<T> : DataSpec where T : struct, IComparable<T>
    {
        public NumberSpec() : base(typeof(T)) { }

        public T? Min { get; set; }
        public T? Max { get; set; }

        protected int Compare(T a, T b)
        {
            return a.CompareTo(b);
        }
    }
}
