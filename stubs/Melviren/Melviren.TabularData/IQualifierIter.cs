// Stand-in of the host's interop type (not in the code base); members written from the classes that implement it and their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData
{
    public partial interface IQualifierIter
    {
        IQualifier Current { get; }
        bool MoveNext();
        void Reset();
    }
}
