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
    public partial interface IVariableTable : ISheet, ISheetIndexedInfo
    {
        IDataVariable CreateVariable(string name = null, IEnumerable<string> qualifiers = null, Type type = null);
        bool EqualsTo(IVariableTable VariableTableObj);
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
        int InitialOccurrences { get; set; }
        int MinOccurrences { get; set; }
        int MaxOccurrences { get; set; }
        int MaxRows { get; }
        bool IsValid { get; }
        string Description { get; set; }
        bool CanParameterize { get; set; }
        string TypeName { get; set; }
        string DefinitionMethod { get; set; }
        string Behavior { get; set; }
        string AppendFormat { get; set; }
        string DefinitionAffix { get; set; }
        String Glossary { get; set; }
        bool IsUnderDefined { get; }
        bool Suppressed { get; set; }
        void GetGraphInformation(out double begin, out double end, out ushort points);
        void SetGraphInformation(double begin, double end, ushort points);
        IDatum GetInterpolatedDatum(double primaryValue, string primaryUnitOrSystem, string variableType, string variableUnitOrSystem);
        int RowsCount { get; }
        IVariableColl AllVariables { get; }
        IVariableColl Variables { get; }
        IVariableColl OptionsVariables { get; }
        IVariableColl Independents { get; }
        IVariableColl Dependents { get; }
        IDataVariable PrimaryIndependent { get; }
        void SetPrimaryIndependent(string typeName);
        void GetUniqueSets();
        void Clone(IVariableTable anotherTable);
        void AddVariable(IDataVariable variable, bool isDependent);
        IDataVariable GetVariableByType(string type);
        void Remove(uint index);
        void RemoveVariable(IDataVariable variable);
        void RemoveAll();
        IDatumColl GetRow(uint index, bool sortedIndex = false);
        void AddRow(IDatumColl datumColl);
        void InsertRow(int index, IDatumColl datumColl);
        bool IsComplete { get; set; }
        void AddRows(uint rowCount);
        void RemoveRows(uint begin, uint end, bool sortedIndex = false);
        void RemoveRow(IDatumColl independentValues);
        void Sort(string name);
        void BeingDetached();
        ISortedVariableTable GetSortedRowSet(string orderBy);
        IQualifierColl QualifierColl { get; set; }
        IQualifierColl HiddenQualifierColl { get; set; }
        IQualifier GetQualifierByName(string nameOfQualifier);
        IQualifierColl GetQualifierByRegex(Regex nameExpression);
        string GetQualifierActiveOptionByName(string nameOfQualifier);
        void resizeTable(IDataVariable var);
        String Name { get; set; }
        IQualifierIter QualifierList { get; }
        string DisplayName { get; set; }
        void AddRow(int index);
        IVariable AddVariable(string name, IQualifierIter p_qualifiers);
        IVariable GetVariable(IVariableInfo p_variableinfo);
        void RemoveRow(uint index);
        void RemoveVariable(IVariableInfo p_variableinfo);
        void AddQualifier(IQualifier qualifier);
        void RemoveQualifier(string p_qname);
        void ChangeQualifier(string p_qname, string p_newQualification);
        int Height { get; }
        int Width { get; }
    }
}
