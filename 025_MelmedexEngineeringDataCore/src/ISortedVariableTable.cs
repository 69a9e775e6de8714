// Missing from the first commit: members written from the classes that implement it and their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Core
{
    public partial interface ISortedVariableTable
    {
        int Count { get; }
        IDatumColl GetRow(int index);
        IDatum GetDatum(int index, string variableName, string unitOrSystem = null);
        Melviren.TabularData.IVariableDataIter GetIterator(string variableName);
        ISortedTableColl UniqueSet { get; }
        string OrderBy { get; set; }
        int GetOriginalIndex(int sortedInex);
    }
}
