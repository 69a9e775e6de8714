using System;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// An indexed property of an engine object (matrix.Value[i, j, k], matrix.UBound[dim]) as 017 reads and
    /// writes it: each access goes through the object's get_ and put_ methods.
    /// </summary>
    public class DXIndexer<TValue>
    {
        private readonly Func<object[], TValue> _get;
        private readonly Action<object[], TValue> _put;

        public DXIndexer(Func<object[], TValue> get, Action<object[], TValue> put)
        {
            _get = get;
            _put = put;
        }

        public TValue this[params object[] indices]
        {
            get { return _get(indices); }
            set { _put(indices, value); }
        }
    }

    /// <summary>
    /// A matrix's UBound[dim]. A type of no type arguments: Mono's COM interop gives null for a generic one, and a
    /// matrix made with new (through MiniCom) is reached through COM.
    /// </summary>
    public sealed class DXBoundIndexer : DXIndexer<int>
    {
        public DXBoundIndexer(Func<object[], int> get)
            : base(get, (index, value) => { throw new NotSupportedException("UBound[...] is read-only."); })
        {
        }
    }

    /// <summary>A data table's Value[row, column], of no type arguments for the same reason.</summary>
    public sealed class DXValueIndexer : DXIndexer<object>
    {
        public DXValueIndexer(Func<object[], object> get, Action<object[], object> put) : base(get, put) { }
    }
}
