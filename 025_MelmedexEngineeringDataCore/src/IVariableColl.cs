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
    public partial interface IVariableColl : ICollectionCpp
    {
        IVariableTable Owner { get; set; }
        bool EqualsTo(IVariableColl VariableCollObj);
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
        /// <summary>
        /// quantityType defaults to null, so AddNew(name, isDependent) passes no quantity type. The
        /// parameterless AddNew is a separate overload.
        /// </summary>
        IDataVariable AddNew(string name, bool IsDependent, string quantityType = null);
        IDataVariable AddNew();
        /// <summary>
        /// There are three GetByType lookups: by type name alone, by type name together with a
        /// qualifier collection, or by a source variable. All three return a single IDataVariable.
        /// </summary>
        IDataVariable GetByType(string type);
        IDataVariable GetByType(string type, IQualifierColl qualifierColl);
        IDataVariable GetByType(IDataVariable srcVar);
        IDataVariable GetByName(string name);
        IVariableInfoIter Iterator { get; }
        void Add(IDataVariable item);
        bool Contains(IDataVariable item);
        /// <summary>
        /// Get takes an int index, while IDataVariable's accessors take uint.
        /// </summary>
        IDataVariable Get(int index);
        void Remove(IDataVariable item);
    }
}
