/*
 * Adapts plain IEnumerator sequences to the tabular-data iterator interfaces. SheetInfoIter and
 * VariableInfoIter reuse InfoIter<T>, which casts each current item to the element type.
 * VariableDataIter exposes each current value through typed getters; with a null enumerator it
 * behaves as an empty sequence, where MoveNext returns false and its getters return 0, false, an
 * empty string or null.
 */
using System;
using System.Collections;

using Melviren.TabularData;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Iterator Classes

    internal class SheetInfoIter : InfoIter<ISheetInfo>, ISheetInfoIter
    {
        public SheetInfoIter(IEnumerator iter)
            : base(iter)
        {
        }
    }

    internal class VariableInfoIter : InfoIter<IVariableInfo>, IVariableInfoIter
    {
        public VariableInfoIter(IEnumerator iter)
            : base(iter)
        {
        }
    }

    internal class VariableDataIter : IVariableDataIter
    {
        public VariableDataIter(IEnumerator iter, string unit)
        {
            _iter = iter;
            _unit = unit ?? string.Empty;
        }

        public int GetAsInteger()
        {
            // Convert.ToInt32 accepts any convertible value and rounds: a boxed 2.5 gives 2 and
            // 3.5 gives 4. The other numeric getters unbox directly and throw InvalidCastException
            // unless the boxed type matches exactly.
            return _iter == null ? 0 : Convert.ToInt32(_iter.Current);
        }

        public uint GetAsUnsignedInteger()
        {
            return _iter == null ? 0 : (uint)_iter.Current;
        }

        public bool GetAsBoolean()
        {
            return _iter != null && (bool)_iter.Current;
        }

        public float GetAsFloat()
        {
            return _iter == null ? 0 : (float)_iter.Current;
        }

        public double GetAsDouble()
        {
            return _iter == null ? 0 : (double)_iter.Current;
        }

        public string GetAsString()
        {
            if (_iter == null)
                return string.Empty;

            if (_iter.Current is double)
                return ((double)_iter.Current).ToString("R");

            return _iter.Current.ToString();
        }

        public void GetAsRowIter(out IVariableDataRowIter iter)
        {
            // Values are never row-structured here, so callers always get null.
            iter = null;
        }

        public string GetUnit()
        {
            return _unit;
        }

        public object Current
        {
            get { return _iter == null ? null : _iter.Current; }
        }

        public bool MoveNext()
        {
            return _iter != null && _iter.MoveNext();
        }

        public void Reset()
        {
            if (_iter != null)
                _iter.Reset();
        }

        public bool IsUndefinedValue()
        {
            return false;
        }

        #region Members

        private readonly IEnumerator _iter;
        private readonly string _unit = string.Empty;

        #endregion
    }

    /// <summary>
    /// Base interator class.
    /// </summary>
    internal class InfoIter<T>
    {
        private readonly IEnumerator _iter;

        protected InfoIter(IEnumerator iter)
        {
            _iter = iter;
        }

        public T Current
        {
            get { return (T)_iter.Current; }
        }

        public virtual bool MoveNext()
        {
            return _iter != null && _iter.MoveNext();
        }

        public void Reset()
        {
            if (_iter != null)
                _iter.Reset();
        }
    }

    #endregion
}
