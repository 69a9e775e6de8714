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
    public partial interface IMaterialPropertyColl : ICollectionCpp
    {
        /// <summary>
        /// IMaterial.MaterialProperties exposes a material's properties through this interface
        /// without a setter, so the set changes through AddNew, Add and Remove rather than by
        /// replacing the collection.
        /// </summary>
        IMaterialProperty AddNew();
        IMaterialProperty GetByType(string type);
        IMaterialProperty GetByQualifier(string typeName, IQualifierColl qualifierColl, bool bSparseLookUp, bool bIgnoreOptionQualifiers);
        /// <summary>
        /// This overload narrows the type lookup by a definition method; the single-argument
        /// GetByType takes the type alone.
        /// </summary>
        IMaterialProperty GetByType(string typeName, string definitionMethod);
        IMaterialProperty GetByName(string name);
        bool EqualsTo(IMaterialPropertyColl PropertyCollObj);
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
        void Add(IMaterialProperty item);
        bool Contains(IMaterialProperty item);
        IMaterialProperty Get(int index);
        void Remove(IMaterialProperty item);
    }
}
