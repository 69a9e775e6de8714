/*
 * Pairs an ordered callback with the workflow it belongs to, and sorts such pairs by the
 * callback's Order value.
 */
using Melmedex.ACT.WorkBench.Automation.Workflows;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Melmedex.ACT.WorkBench.Schematic
{
    internal class SchematicCallbackRecord
    {
        public Core.Callbacks.IOrderedCallback Callback { get; private set; }

        public Workflow Workflow { get; private set; }

        public SchematicCallbackRecord(Core.Callbacks.IOrderedCallback callback, Workflow workflow)
        {
            Callback = callback;
            Workflow = workflow;
        }
    }

    /// <summary>
    /// Ascending by Order: orders 1, 3, 2 sort as 1, 2, 3. Equal orders compare as 0, so List.Sort
    /// leaves their relative order unspecified.
    /// </summary>
    internal class SchematicCallbackRecordSorter : Comparer<SchematicCallbackRecord>
    {
        public override int Compare(SchematicCallbackRecord x, SchematicCallbackRecord y)
        {
            return x.Callback.Order.CompareTo(y.Callback.Order);
        }
    }
}
