/*
 * Base for entities that own a list of items and print the item IDs in fixed-width rows.
 */
using System.CodeDom;
using System.Collections.Generic;
using System.Globalization;

namespace LSDynaSolverExtension.FEM
{
    public abstract class Component : DatabaseEntity
    {
        public abstract List<DatabaseEntity> Items { get; }
        /// <summary>
        /// Right-aligns each ID in ten columns, eight per line: ten items give rows of eight and
        /// two, and no items give an empty string.
        /// </summary>
        internal string writeItems()
        {
            var result = "";
            var count = 0;
            foreach (var item in Items)
            {
                result += item.ID.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                count += 10;
                if (count % 80 == 0)
                    result += "\n";
            }
            if (count % 80 != 0)
                result += "\n";
            return result;
        }
    }
}
