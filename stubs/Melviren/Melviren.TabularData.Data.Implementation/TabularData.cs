// Stand-in of the host's Melviren.TabularData.Data.Implementation.TabularData (not in the code base), written
// from its callers: plain in-memory tabular data, a list of sheets each holding named columns of values.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.EngineeringData.Core;

namespace Melviren.TabularData.Data.Implementation
{
    public partial class TabularData : ITabularDataWrite
    {
        protected readonly List<Sheet> _sheets = new List<Sheet>();
        private readonly IQualifierColl _qualifiers = new QualifierCollClass();

        public string Name { get; set; }
        public string Description { get; set; }

        public ISheetInfoIter GetSheetInfoIter()
        {
            return new Iter<ISheetInfo>(_sheets.Cast<ISheetInfo>().ToList());
        }

        public IVariableDataIter GetVariableDataIter(ISheetInfo p_sheet, IVariableInfo p_var)
        {
            Sheet sheet = Find(p_sheet);
            Column column = sheet?.Columns.FirstOrDefault(c => c.Name == p_var.Name);
            return column == null ? null : new Iter<string>(column.Values);
        }

        public IVariableInfoIter GetVariableInfoIter(ISheetInfo p_sheet)
        {
            Sheet sheet = Find(p_sheet);
            return sheet == null ? null : new Iter<IVariableInfo>(sheet.Columns.Cast<IVariableInfo>().ToList());
        }

        public ISheet AddSheet(string name, IQualifierIter p_qualifiers)
        {
            Sheet sheet = new Sheet { Name = name, Qualifiers = QualifierCollHelper.CreateQualifierColl(p_qualifiers) };
            _sheets.Add(sheet);
            return sheet;
        }

        public ISheet GetSheet(ISheetInfo p_sheetinfo)
        {
            return Find(p_sheetinfo);
        }

        public void RemoveSheet(ISheetInfo p_sheetinfo)
        {
            _sheets.Remove(Find(p_sheetinfo));
        }

        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheetinfo)
        {
            return Find(p_sheetinfo)?.Columns.FirstOrDefault();
        }

        public void SetName(string p_name) { Name = p_name; }
        public void SetDescription(string p_desc) { Description = p_desc; }
        public void AddQualifier(IQualifier qualifier) { _qualifiers.Add(qualifier); }
        public void ChangeQualifier(string p_qname, string p_newQualification) { _qualifiers.GetByName(p_qname).Qualification = p_newQualification; }
        public void RemoveQualifier(string p_qname) { _qualifiers.Remove(_qualifiers.GetByName(p_qname)); }

        protected Sheet Find(ISheetInfo info)
        {
            return info == null ? null : (info as Sheet) ?? _sheets.FirstOrDefault(s => s.Name == info.Name);
        }

        /// <summary>A sheet: named columns of values kept as text.</summary>
        public class Sheet : ISheet
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public IQualifierColl Qualifiers = new QualifierCollClass();
            public IQualifierIter QualifierList { get { return Qualifiers.Iterator; } }
            public readonly List<Column> Columns = new List<Column>();

            public void ChangeQualifier(string p_qname, string p_newQualification)
            {
            }

            public IVariable GetVariable(IVariableInfo p_variableinfo)
            {
                return Columns.FirstOrDefault(c => c.Name == p_variableinfo.Name);
            }

            /// <summary>Adds a column with an empty value in each row.</summary>
            public IVariable AddVariable(string name, IQualifierIter p_qualifiers)
            {
                Column column = new Column { Name = name };
                column.Values.AddRange(new string[Columns.Count == 0 ? 0 : Columns[0].Values.Count]);
                Columns.Add(column);
                return column;
            }

            /// <summary>Inserts an empty row at index, or appends it where index is negative.</summary>
            public void AddRow(int index)
            {
                foreach (Column column in Columns)
                    column.Values.Insert(index < 0 || index > column.Values.Count ? column.Values.Count : index, null);
            }
        }

        /// <summary>A column: its values kept as text. A column of a filtered sheet writes each value into the source's
        /// column at its row there too.</summary>
        public class Column : IVariable
        {
            public string Name { get; set; }
            public IQualifierIter QualifierList { get { return null; } }
            public bool Dependent { get; private set; }
            public string Unit { get { return null; } }
            public string QuantityType { get { return null; } }
            public DatamType DataType { get { return DatamType.String; } }
            public readonly List<string> Values = new List<string>();
            internal IVariable Source;
            internal readonly List<int> SourceRows = new List<int>();

            public void SetDependent(bool dependent) { Dependent = dependent; }
            public void SetDoubleData(uint index, double data) { SetStringData(index, data.ToString("R", CultureInfo.InvariantCulture)); }

            public void SetStringData(uint index, string data)
            {
                Values[(int)index] = data;
                if (Source != null) Source.SetStringData((uint)SourceRows[(int)index], data);
            }
        }

        /// <summary>Iterates a list: sheets, columns or the values of a column.</summary>
        internal class Iter<T> : ISheetInfoIter, IVariableInfoIter, IVariableDataIter
        {
            private readonly List<T> _items;
            private int _pos = -1;
            internal Iter(List<T> items) { _items = items; }
            public bool MoveNext() { return ++_pos < _items.Count; }
            public void Reset() { _pos = -1; }
            object IVariableDataIter.Current { get { return _items[_pos]; } }
            ISheetInfo ISheetInfoIter.Current { get { return (ISheetInfo)_items[_pos]; } }
            IVariableInfo IVariableInfoIter.Current { get { return (IVariableInfo)_items[_pos]; } }
            public string GetAsString() { return _items[_pos] as string; }
            public double GetAsDouble() { return double.Parse(GetAsString(), System.Globalization.CultureInfo.InvariantCulture); }
            public float GetAsFloat() { return (float)GetAsDouble(); }
            public bool GetAsBoolean() { return bool.Parse(GetAsString()); }
            public int GetAsInteger() { return (int)GetAsDouble(); }
            public uint GetAsUnsignedInteger() { return (uint)GetAsDouble(); }
            public bool IsUndefinedValue() { return string.IsNullOrEmpty(GetAsString()); }
            public string GetUnit() { return string.Empty; }
            public void GetAsRowIter(out IVariableDataRowIter p_iter) { p_iter = null; }
        }
    }
}
