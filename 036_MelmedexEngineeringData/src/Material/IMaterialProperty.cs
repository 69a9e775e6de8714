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
    public partial interface IMaterialProperty : ITabularData
    {
        uint ID { get; set; }
        /// <summary>
        /// MaterialPropertyClass.ActiveMaterialPropertyData passes this value to
        /// GetMaterialPropertyDataByType, so changing it changes which table that property returns.
        /// </summary>
        string TypeName { get; set; }
        string Glossary { get; set; }
        string Description { get; set; }
        string DefinitionMethod { get; set; }
        string Behavior { get; set; }
        string Domain { get; }
        string Target { get; set; }
        IVariableTableColl MaterialPropertyDatas { get; }
        object MutuallyExclusive { get; }
        IMaterialPropertyData IncludePropertyData(IMaterial masterMaterial, string propertyName, string propertyDataName, string definitionMethod, string behavior);
        /// <summary>
        /// Omitted definitionMethod and behavior arguments arrive as empty strings;
        /// ActiveMaterialPropertyData relies on that by passing only the type.
        /// </summary>
        IMaterialPropertyData GetMaterialPropertyDataByType(string type, string definitionMethod = "", string behavior = "");
        /// <summary>
        /// The qualifier collection may be omitted, in which case it arrives as null.
        /// </summary>
        IMaterialPropertyData GetMaterialPropertyDataByQualifier(string type, IQualifierColl qualifierColl = null);
        /// <summary>
        /// Unlike GetMaterialPropertyDataByQualifier, the qualifier collection here has no default
        /// and must be passed.
        /// </summary>
        IMaterialPropertyData GetMaterialPropertyDataByQualifierWithoutOptions(string type, IQualifierColl qualifierColl);
        void Clone(IMaterialProperty anotherProperty);
        bool EqualsTo(IMaterialProperty PropertyObj);
        /// <summary>
        /// Returns its status and text through out parameters, so callers need not initialize them;
        /// IMaterialPropertyData's version takes them by ref instead.
        /// </summary>
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
        /// <summary>
        /// QualifierColl and HiddenQualifierColl are both settable, so a caller can replace either
        /// qualifier collection as a whole rather than editing it.
        /// </summary>
        IQualifierColl QualifierColl { get; set; }
        IQualifierColl HiddenQualifierColl { get; set; }
        IQualifier GetQualifierByName(string nameOfQualifier);
        string GetQualifierActiveOptionByName(string nameOfQualifier);
        /// <summary>
        /// The dependency members work as a group: DependencyCount and GetDependency walk the
        /// dependencies by index, while GetDependencyByName looks one up by type name.
        /// </summary>
        void AddDependency(IMaterialProperty dependency);
        void RemoveDependency(IMaterialProperty dependency);
        int DependencyCount { get; }
        IMaterialProperty GetDependency(int index);
        IMaterialProperty GetDependencyByName(string typeName);
        bool Suppressed { get; set; }
        ISheetInfoIter GetSheetInfoIter();
        IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var);
        IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet);
        /// <summary>
        /// Name is settable here and also through SetName; likewise Description has SetDescription.
        /// </summary>
        string Name { get; set; }
        ISheet AddSheet(string name, IQualifierIter p_qualifiers);
        ISheet GetSheet(ISheetInfo p_sheetinfo);
        void RemoveSheet(ISheetInfo p_sheetinfo);
        IVariableDataColl GetVariableDataColl(ISheetIndexedInfo p_sheetinfo, IVariableIndexedInfo p_var);
        IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheetinfo);
        void SetDescription(string p_desc);
        void SetName(string p_name);
        void AddQualifier(IQualifier qualifier);
        void ChangeQualifier(string p_qname, string p_newQualification);
        IQualifierIter QualifierList { get; }
        void RemoveQualifier(string p_qname);
        ITabularData FilterSheet(ISheetInfo p_sheet, string filter);
        ITabularData GetUniqueData(ISheetInfo p_sheet);
    }
}
