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
    public partial interface IDataVariable : IVariable
    {
        uint ID { get; }
        int InitialOccurrences { get; set; }
        int MinOccurrences { get; set; }
        int MaxOccurrences { get; set; }
        string AppendFormat { get; set; }
        IVariableTable Owner { get; set; }
        String Glossary { get; set; }
        bool IsOptional { get; set; }
        string QuantityType { get; set; }
        /// <summary>
        /// Scale is a plain number while Offset is an IDatum, so the offset carries its own unit.
        /// The two bounds below are IDatum values in the same way.
        /// </summary>
        double Scale { get; set; }
        IDatum Offset { get; set; }
        double ParameterValue { get; set; }
        bool Dependent { get; set; }
        IDatum LowerBound { get; set; }
        IDatum UpperBound { get; set; }
        IDatumColl DatumColl { get; set; }
        bool IsValid { get; }
        int MinEntries { get; set; }
        int MaxEntries { get; set; }
        /// <summary>
        /// AddDatum returns the new datum. InsertDatum takes an int index, whereas GetDatum,
        /// SetDatum and the typed accessors take uint indexes.
        /// </summary>
        IDatum AddDatum();
        void InsertDatum(int index, IDatum value);
        /// <summary>
        /// Leaving out sortedIndex passes false. IVariableTable.GetRow and RemoveRows use the same
        /// default.
        /// </summary>
        IDatum GetDatum(uint index, bool sortedIndex = false);
        /// <summary>
        /// With unit and sortedIndex left out, this is the same call DatumExtensions.SetDatum
        /// makes: SetDatum(index, value, null, false).
        /// </summary>
        void SetDatum(uint index, double value, string unit = null, bool sortedIndex = false);
        double MaxValue { get; }
        double MinValue { get; }
        bool HasValue(double value, string unit);
        IDatumColl UniqueData { get; }
        /// <summary>
        /// DatumExists and ValueDuplicated take a value, its unit and a uniqueSet number. HasValue
        /// takes only the value and unit.
        /// </summary>
        bool DatumExists(double value, string unit, uint uniqueSet);
        bool ValueDuplicated(double value, string unit, uint uniqueSet);
        /// <summary>
        /// Both in-place operations take their operand together with a unit, so the number always
        /// comes with the unit it is written in.
        /// </summary>
        void MultEqual(double value, string unit);
        void PlusEqual(double value, string unit);
        void Clone(IDataVariable anotherVariable);
        bool IsDatumValid(uint index);
        Melviren.TabularData.Dimensions DataDimension { get; }
        Melviren.TabularData.DatamType DataType { get; }
        string Name { get; set; }
        Melviren.TabularData.IQualifierIter QualifierList { get; }
        string Quantity { get; }
        string Unit { get; set; }
        Melviren.TabularData.IVariableDataIter Iterator { get; }
        IQualifierColl QualifierColl { get; set; }
        IQualifierColl HiddenQualifierColl { get; set; }
        /// <summary>
        /// Unlike IDatum.GetConvertedDatum, this takes a datum index and no quantity type. A call
        /// without the last argument passes useOffsetAndScale as true.
        /// </summary>
        IDatum GetConvertedDatum(uint index, string unitOrSystem, bool useOffsetAndScale = true);
        /// <summary>
        /// Count() is a method returning uint, and it is separate from the int Size property
        /// further down.
        /// </summary>
        uint Count();
        IQualifier GetQualifierByName(string nameOfQualifier);
        string GetQualifierActiveOptionByName(string nameOfQualifier);
        bool EqualsTo(IDataVariable DataVariableObj);
        /// <summary>
        /// Besides the bool result, it reports a status and its text through the out parameters.
        /// IDatum, IVariableColl, IVariableTable and IVariableTableColl declare the same signature.
        /// </summary>
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
        string TypeName { get; set; }
        string DefaultUnits { get; set; }
        /// <summary>
        /// Each typed setter takes a uint index and one value. SetUnit and SetQuantityType work per
        /// index, apart from the variable-wide Unit and QuantityType properties above.
        /// </summary>
        void SetBooleanData(uint index, bool data);
        void SetDoubleData(uint index, double data);
        void SetFloatData(uint index, float data);
        void SetIntegerData(uint index, int data);
        void SetQuantityType(uint index, string quantity);
        void SetStringData(uint index, string data);
        void SetUnit(uint index, string unit);
        void SetUnsignedIntegerData(uint index, uint data);
        void SetDataList(uint index, Melviren.ComponentSystem.IListCpp dataList);
        void AddQualifier(Melviren.TabularData.IQualifier qualifier);
        void RemoveQualifier(String p_qname);
        void ChangeQualifier(string p_qname, string p_newQualification);
        /// <summary>
        /// SetDependent exists alongside the Dependent property, which has its own setter.
        /// </summary>
        void SetDependent(bool dependent);
        int Size { get; }
        /// <summary>
        /// The typed getters mirror the setters by uint index. GetAsRowIter and GetItem return
        /// their result through out parameters instead.
        /// </summary>
        bool GetAsBoolean(uint index);
        double GetAsDouble(uint index);
        float GetAsFloat(uint index);
        int GetAsInteger(uint index);
        void GetAsRowIter(uint index, out Melviren.TabularData.IVariableDataRowIter p_iter);
        string GetAsString(uint index);
        uint GetAsUnsignedInteger(uint index);
        void GetItem(uint index, out object p_item);
        string GetUnit(uint index);
    }
}
