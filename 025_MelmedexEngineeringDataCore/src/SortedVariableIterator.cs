/*
 * Iterates one variable's values in the order given by a shared list of sort items, within the
 * inclusive range from _start to _end. Each accessor reads the datum at the current position's
 * original row index, and most of them convert it with a null unit. The iterator starts one before
 * _start, so MoveNext must be called before reading anything. GetAsRowIter hands out a row
 * iterator whose items are single-position iterators over the same list.
 */
using global::System;
using TabularData = Melviren.TabularData;
using System.Collections.Generic;
using static Melmedex.EngineeringData.Core.Util;
using System.Diagnostics.Contracts;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    public class SortedVariableIterator : IVariableDataIter
    {
        internal List<SortItem> _sortedItems;
        internal int _start, _end;
        internal IDataVariable _variable;

        private int _position;

        internal SortedVariableIterator(IDataVariable var, List<SortItem> sortedItems, int start, int end)
        {
            _variable = var;
            _sortedItems = sortedItems;
            _start = start;

            // An end of -1 means the last index of the whole variable.
            if (end != -1)
                _end = end;
            else
                _end = (int)var.Count() - 1;

            // Placing the position one before the start makes the first MoveNext land on _start.
            _position = _start - 1;
        }

        /// <summary>
        /// Gets the Quantity object at the current position of the enumerator.
        /// </summary>
        public object Current
        {
            get
            {
                try
                {
                    IDatum dat = _variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true);
                    return new Melmedex.Core.Units.Quantity(dat.Value, dat.Unit);
                }
                catch (Exception)
                {
                    throw new InvalidOperationException();
                }
            }
        }
        public bool IsUndefinedValue()
        {
            try
            {
                // This reads the raw stored datum, not the converted one. It compares that value
                // relatively against the fixed constant.
                if (Melmedex.Math.Compare.EqualRelative(_variable.DatumColl.Get(_sortedItems[_position].originalIndex).Value, 7.888609052210118e-31))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
        }
        public double GetAsDouble()
        {
            try
            {
                return _variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true).Value;
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
        }
        public float GetAsFloat()
        {
            try
            {
                return (float)_variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true).Value;
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
        }
        public string GetAsString()
        {
            try
            {
                // The invariant culture keeps the decimal separator the same regardless of the
                // thread's culture.
                return _variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true).Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
        }
        public bool GetAsBoolean()
        {
            // Boolean reads always throw.
            throw new System.InvalidOperationException();
        }
        public int GetAsInteger()
        {
            try
            {
                // The cast truncates toward zero, so 2.9 gives 2.
                return (int)_variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true).Value;
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
        }
        public uint GetAsUnsignedInteger()
        {
            try
            {
                return (uint)_variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true).Value;
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
        }
        public string GetUnit()
        {
            // This call has no try block, so its errors reach the caller unchanged.
            return _variable.GetConvertedDatum((uint)_sortedItems[_position].originalIndex, null, true).Unit;
        }
        public bool MoveNext()
        {
            _position++;
            // The position keeps advancing past _end. Every later call returns false until Reset
            // is called.
            return _position <= _end;
        }
        public void Reset()
        {
            _position = _start - 1;
        }
        public void GetAsRowIter(out IVariableDataRowIter p_iter)
        {
            p_iter = new SortedVariableRowIterator(_variable, _sortedItems, _start, _end);
        }
        internal class SortedVariableRowIterator : Variable.VariableDataRowIterator
        {
            protected List<SortItem> _sortedItems;
            public SortedVariableRowIterator(IDataVariable var, List<SortItem> sortedItems, int start, int end)
                : base(var, start, end)
            {
                _sortedItems = sortedItems;
            }
            public override IVariableDataIter Current
            {
                get
                {
                    // Each row yields an iterator whose start and end are both the row iterator's
                    // current position. The caller must call MoveNext once on it before reading.
                    return new SortedVariableIterator(_variable, _sortedItems, _position, _position);
                }
            }
        }
    }
}
