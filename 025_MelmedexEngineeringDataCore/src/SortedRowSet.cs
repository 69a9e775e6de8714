/*
 * Presents the rows of a variable table in sorted order without moving the table's data, by
 * keeping a list of sort items that map sorted positions to original row indices. A row set covers
 * the range from _iStart to _iEnd of that list. Sorting is lazy: each read triggers DoSort when
 * the set is unsorted, and setting OrderBy clears both the sorted flag and the cached groups.
 * Group splits the sorted range into runs of equal order-by values, and each run becomes a child
 * SortedRowSet that shares the parent's sort-item list by reference.
 */
using Melmedex.Core.Units;
using System.Collections.Generic;
using TabularData = Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    public class SortedRowSet : ISortedVariableTable
    {
        protected IVariableTable _table;
        protected List<string> _orderBy = new List<string>();
        protected UniqueSetCollection _uniqueSet;
        protected bool _isSorted;
        protected int _iStart;
        protected int _iEnd = -1;
        /// <summary>
        /// Each item pairs an original row index with the order-by values for that row. A sorted
        /// position maps to a table row through this list.
        /// </summary>
        protected List<Util.SortItem> _sortedItems = new List<Util.SortItem>();

        //creates starting sorted item list/datum list
        internal SortedRowSet(IVariableTable table)
        {
            _table = table;
            int rowCount = _table.RowsCount;
            for (int i = 0; i < rowCount; i++)
            {
                // Items start with no values and in table order, so the identity mapping holds
                // until DoSort fills values and reorders the items.
                _sortedItems.Add(new Util.SortItem(0, i));
            }
            // For an empty table this is -1, which makes Count zero.
            _iEnd = rowCount - 1;
        }
        //for unique sets
        internal SortedRowSet(IVariableTable table, int start, int end,
            IEnumerable<string> orderBy, List<Util.SortItem> sortedItems)
        {
            _table = table;
            _iStart = start;
            _iEnd = end;
            _orderBy.AddRange(orderBy);
            // The list is shared with the parent so the child needs no copy. If the child later
            // sorts itself, DoSort replaces only the child's own reference, so the parent and its
            // sibling sets keep the old list.
            _sortedItems = sortedItems; //we want a reference here
            _isSorted = true;
        }
        protected int StartIndex
        {
            get
            {
                return _iStart;
            }
            set
            {
                _iStart = value;
            }
        }
        protected int EndIndex
        {
            get
            {
                return _iEnd;
            }
            set
            {
                // The value -1 means the last row of the table.
                _iEnd = value == -1 ? _table.RowsCount - 1 : value;
            }
        }
        public int Count
        {
            get
            {
                // The range is inclusive: with start 3 and end 5, Count is 3.
                return _iEnd - _iStart + 1;
            }
        }
        public IDatumColl GetRow(int index)
        {
            if (!_isSorted)
                DoSort();

            // Callers pass an index relative to this set. Adding the range start turns it into a
            // position in the shared list.
            index += _iStart;
            return _table.GetRow((uint)_sortedItems[index].originalIndex, false);
        }
        public IDatum GetDatum(int index, string variableName, string unitOrSystem)
        {
            if (!_isSorted)
                DoSort();

            index += _iStart;
            IDataVariable var = _table.GetVariableByType(variableName);
            return var.GetConvertedDatum((uint)_sortedItems[index].originalIndex, unitOrSystem, true);
        }
        public TabularData.IVariableDataIter GetIterator(string variableName)
        {
            if (!_isSorted)
                DoSort();

            IDataVariable var = _table.GetVariableByType(variableName);
            // The iterator gets the shared list and this set's bounds, so it walks only this
            // range.
            return new SortedVariableIterator(var, _sortedItems, _iStart, _iEnd);
        }
        public ISortedTableColl UniqueSet
        {
            get
            {
                if (_uniqueSet != null)
                    return _uniqueSet;

                // The groups are built once and cached. The OrderBy setter clears the cache.
                _uniqueSet = Group();
                return _uniqueSet;
            }
        }
        public string OrderBy
        {
            get
            {
                string o = "";
                foreach (string order in _orderBy)
                {
                    o += order + "::";
                }
                // The trailing "::" is removed. For the list [Temp, Pressure] the string
                // "Temp::Pressure::" becomes "Temp::Pressure".
                if (_orderBy.Count > 0)
                    return o.Substring(0, o.Length - 2);
                return o;
            }
            set
            {
                // This compares against the stored form, which has no suffixes. A value such as
                // "Temp+" therefore differs from "Temp" and still resets the sort.
                if (OrderBy == value)
                    return;

                _orderBy.Clear();
                if (!string.IsNullOrEmpty(value))
                {
                    string[] orderBy = value.Split(new string[] { "::" }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string order in orderBy)
                    {
                        // A trailing + or - is removed and not stored anywhere. Both "Temp-" and
                        // "Temp+" order by Temp in the same way.
                        if (order.EndsWith("+"))
                        {
                            _orderBy.Add(order.Substring(0, order.Length - 1));
                        }
                        else if (order.EndsWith("-"))
                        {
                            _orderBy.Add(order.Substring(0, order.Length - 1));
                        }
                        else
                        {
                            //this is to support the old format
                            _orderBy.Add(order);
                        }
                    }
                }
                IsSorted = false;
                _uniqueSet = null;
            }
        }
        protected bool IsSorted
        {
            get
            {
                return _isSorted;
            }
            set
            {
                _isSorted = value;
            }
        }
        protected void DoSort()
        {
            //we need the following things:
            //list -> original index and basevalue
            int varIndex, varCount;
            // With no explicit order, the set sorts by the first Independents.Count variables of
            // the table. It also adds the primary independent if that is not already in the list.
            // These defaults are written into _orderBy, so OrderBy reports them afterwards.
            if (_orderBy.Count == 0)
            {
                for (varIndex = 0; varIndex < _table.Independents.Count; varIndex++)
                {
                    _orderBy.Add(_table.Variables.Get(varIndex).TypeName);
                }
                if (_table.PrimaryIndependent != null && !_orderBy.Contains(_table.PrimaryIndependent.TypeName))
                {
                    _orderBy.Add(_table.PrimaryIndependent.TypeName);
                }
            }
            if (_orderBy.Count == 0)
            {
                // When there is nothing to order by, the current mapping stays as it is. The sort
                // items keep zero values, so Group puts the whole range in one group.
                IsSorted = true;
                return;
            }
            List<Util.SortItem> sortedItems = new List<Util.SortItem>();
            List<string> units = new List<string>(new string[_orderBy.Count]);
            varCount = _orderBy.Count;
            // Only this set's range is sorted, so a child set re-sorts just its own rows.
            for (int rowIndex = _iStart; rowIndex <= _iEnd; rowIndex++)
            {
                int originalIndex = _sortedItems[rowIndex].originalIndex;
                Util.SortItem currSort = new Util.SortItem(varCount, originalIndex);
                sortedItems.Add(currSort);

                for (varIndex = 0; varIndex < varCount; varIndex++)
                {
                    IDataVariable var = _table.GetVariableByType(_orderBy[varIndex]);
                    if (var != null)
                    {
                        // The first row's unit becomes the reference unit for each variable. Later
                        // rows are converted into it, so the values compare in one unit.
                        if (rowIndex == _iStart)
                        {
                            //first row so store unit in table
                            IDatum datum = var.GetDatum((uint)originalIndex, false);
                            currSort.values[varIndex] = datum.Value;
                            units[varIndex] = datum.Unit;
                        }
                        else
                        {
                            currSort.values[varIndex]
                                = var.GetDatum((uint)originalIndex, false).GetConvertedDatum(units[varIndex], var.QuantityType).Value;
                        }
                    }
                }
            }
            // The new list holds only this range. That is why the range is rebased below, to 0
            // through count minus 1.
            Util.QSort(sortedItems);
            _sortedItems = sortedItems;
            IsSorted = true;
            _iStart = 0;
            _iEnd = _sortedItems.Count - 1;
        }
        protected UniqueSetCollection Group()
        {
            if (!_isSorted)
            {
                DoSort();
            }
            UniqueSetCollection us = new UniqueSetCollection();
            // An empty set yields an empty collection, which avoids reading _sortedItems[_iStart].
            if (Count == 0)
                return us;

            int varIndex, groupStart;
            int varCount = _orderBy.Count;
            groupStart = _iStart;
            Util.SortItem previousItem = _sortedItems[groupStart];
            for (int rowIndex = _iStart + 1; rowIndex <= _iEnd; rowIndex++)
            {
                Util.SortItem currItem = _sortedItems[rowIndex];
                //start on group
                bool updateGroup = true;
                //using the first varCount parameters in the item
                for (varIndex = 0; varIndex < varCount; varIndex++)
                {
                    // Adjacent items belong to the same group only if all of their order-by values
                    // match under DBL_Equal.
                    if (!Util.DBL_Equal(previousItem.values[varIndex], currItem.values[varIndex])) //if any of them differ
                    {
                        //we want to set the state appropriately
                        updateGroup = false;
                        break;
                    }
                }
                //must take last value
                if (!updateGroup)
                {
                    //add new row to list
                    SortedRowSet subRowSet = new SortedRowSet(this._table, groupStart, rowIndex - 1, _orderBy, _sortedItems);
                    us.UniqueSet.Add(subRowSet);
                    groupStart = rowIndex;
                }
                previousItem = currItem;
            }
            // The last run is closed after the loop, so a range with no differences produces a
            // single group.
            SortedRowSet newRowSet = new SortedRowSet(this._table, groupStart, _iEnd, _orderBy, _sortedItems);
            us.UniqueSet.Add(newRowSet);
            return us;
        }
        public int GetOriginalIndex(int sortedInex)
        {
            if (!_isSorted)
                DoSort();

            sortedInex += _iStart;
            // This returns the table row behind a sorted position relative to this set.
            return _sortedItems[sortedInex].originalIndex;
        }
    }
}
