// Missing from the first commit: members written from the classes that implement it and their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Material
{
    public partial interface IMaterialColl : ICollectionCpp
    {
        IMaterial GetByLookUp(string schematicId, string fileId, string matId);
        IMaterial AddNew();
        IMaterial GetByName(string name);
        IMaterialColl GetAllByName(string name);
        string GetUniqueName(string name);
        /// <summary>
        /// Passing a null material only removes the type's current default; a non-null one is also
        /// added to the collection if it is not already there.
        /// </summary>
        void SetDefault(string Type, IMaterial Material);
        IMaterial GetDefault(string Type);
        Boolean EqualsTo(IMaterialColl MaterialCollObj);
        /// <summary>
        /// The returned flag is true when the status code is a multiple of 100, and the status
        /// reflects only the most recent EqualsTo call.
        /// </summary>
        Boolean GetLastState(out EnumEDChangedType Status, out String StatusText);
        void Add(IMaterial item);
        Boolean Contains(IMaterial item);
        IMaterial Get(int index);
        void Remove(IMaterial item);
    }
}
