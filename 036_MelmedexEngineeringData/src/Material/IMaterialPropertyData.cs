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
    public partial interface IMaterialPropertyData : IVariableTable
    {
        /// <summary>
        /// Every argument may be omitted and then arrives as null.
        /// </summary>
        IDataVariable CreateVariable(string name = null, IEnumerable<string> qualifiers = null, Type type = null);
        /// <summary>
        /// begin and end are unsigned, so a negative row index cannot be passed; sortedIndex is
        /// false unless given.
        /// </summary>
        void RemoveRows(uint begin, uint end, bool sortedIndex = false);
        void AddVariable(IDataVariable variable, bool isDependent);
        void Clone(IVariableTable anotherVarTable);
        IMaterialVariable GetMaterialVariableByType(string type);
        bool EqualsTo(IMaterialPropertyData PropertyDataObj);
        /// <summary>
        /// Unlike the other GetLastState methods, this one takes status and text by ref, so callers
        /// must assign both before calling.
        /// </summary>
        bool GetLastState(ref EnumEDChangedType c, ref string d);
        bool HasConsistentReferenceUnits(string SolverUnitSystem);
    }
}
