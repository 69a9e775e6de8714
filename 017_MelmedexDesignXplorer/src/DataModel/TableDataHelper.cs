using Melviren.ComponentSystem;
using Melviren.TabularData.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.ParameterManager;
using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    internal class SortableTableRow : ISortableEntity
    {
        private readonly object[] _values;
        private readonly int _originalIndex;

        public SortableTableRow(int originalIndex, object[] values)
        {
            _originalIndex = originalIndex;
            _values = values;
        }

        public int Count
        {
            get 
            {
                return _values.GetLength(0);
            }
        }

        public object this[int index]
        {
            get 
            {
                return _values[index];
            }
        }

        public int OriginalIndex
        {
            get 
            { 
                return _originalIndex; 
            }
        }
    }

    #region SortableDesignPointComparer

    /// <summary>
    /// Provides the comparison 'engine' for design point sorting.
    /// </summary>
    internal class SortableDesignPointComparer : IComparer<ISortableEntity>
    {
        private readonly List<bool> _ascending;

        public SortableDesignPointComparer(List<bool> ascending)
        {
            _ascending = ascending;
        }

        #region IComparer<ISortableEntity> Members

        /// <summary>
        /// Compares the two supplied sortable instances.
        /// </summary>
        /// <param name="x">The first instance.</param>
        /// <param name="y">The second instance.</param>
        /// <returns>An integer that compares the values.</returns>
        /// <remarks>If a comparison differentiator is detected, the remaining columns will not be observed.</remarks>
        public int Compare(ISortableEntity x, ISortableEntity y)
        {
            // Both rows must have the same column count and _ascending must have at least that
            // many entries.
            for (int index = 0; index < x.Count; ++index)
            {
                object xValue = x[index];
                object yValue = y[index];

                int diff = 0;

                // Null and empty values count as equal to each other and sort before any other
                // value.
                if (xValue == null || string.IsNullOrEmpty(xValue.ToString()))
                {
                    diff = (yValue == null || string.IsNullOrEmpty(yValue.ToString())) ? 0 : -1;
                }
                else if (yValue == null || string.IsNullOrEmpty(yValue.ToString()))
                {
                    diff = 1;
                }
                else
                {
                    IComparable comparableX = xValue as IComparable;
                    IComparable comparableY = yValue as IComparable;
                    // Values that are not both comparable count as equal in this column and
                    // comparison moves on.
                    if (comparableX != null && comparableY != null)
                    {
                        diff = comparableX.CompareTo(comparableY);
                    }
                }

                if (diff != 0)
                {
                    // if this sort order indicator is false the virtual difference is now
                    // reversed and we thus have a comparison differentiator
                    if (_ascending[index])
                    {
                        return diff;
                    }
                    else
                    {
                        return -diff;
                    }
                }
            }

            // Ties fall back to the original row index, which makes the sort stable.
            return x.OriginalIndex.CompareTo(y.OriginalIndex);
        }

        #endregion
    }

    #endregion

    #region SortableDesignSet

    /// <summary>
    /// Represents a design set that can be compared to another instance.
    /// </summary>
    internal class SortableDesignSet : SortableTableRow
    {
        /// <summary>
        /// Initializes a new instance of the SortableDesignSet class.
        /// </summary>
        /// <param name="designSet">The design set that is to be 'wrapped'.</param>
        /// <param name="originalIndex">The original index.</param>
        /// <param name="values">The list of sortable values for this instance.</param>
        public SortableDesignSet(Utils.IDesignSet designSet, int originalIndex, object[] values)
            :base(originalIndex, values)
        {
            DesignSet = designSet;
        }

        /// <summary>
        /// Gets the design set for this instance.
        /// </summary>
        public Melmedex.DesignXplorer.Utils.IDesignSet DesignSet { get; private set; }
    }

    #endregion
}
