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
    public partial interface IQualifierColl : ICollectionCpp
    {
        IQualifier AddNew();
        void RemoveAt(int index);
        void RemoveAll();
        IQualifier GetByName(string nameOfQualifier);
        IQualifierColl GetByRegex(Regex nameExpression);
        void Add(IQualifier item);
        bool Contains(IQualifier item);
        IQualifier Get(int index);
        void Remove(IQualifier item);
        bool Equals2(object obj);
        bool EqualsWithoutOptions(object obj, bool bIgnoreQualifierWithOptions);
        IQualifierIter Iterator { get; }
    }
}
