// Stand-in of the host's interop type (not in the code base); members written from the classes that implement it and their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;

namespace Melviren.ComponentSystem
{
    public partial interface IListCpp : ICollectionCpp
    {
        int Add(object p_item);
        void Clear();
        bool Contains(object p_item);
        int IndexOf(object p_item);
        void Insert(int p_idx, object p_item);
        void Remove(object p_item);
        void RemoveAt(int p_idx);
        object this[int p_idx] { get; }
    }
}
