// Stand-in of the native engine's data table (see Engine.cs): rows of values by column, the columns the parameters of
// the set it was initialised with and the rows the design sets of the list it was given (their values read from them).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("8c7ccf8f-c24e-4b69-8acf-661e0d19f190")]
    public class DXDataTable : IDXDataTable, IExportableObject
    {
        private readonly List<string> _rows = new List<string>();
        private readonly List<string> _columns = new List<string>();
        private readonly List<object[]> _values = new List<object[]>();

        public void Init(object pData, int iFilter, IParameterSetItf pParameterSet)
        {
            Clear();
            InitialObject = pData;
            for (int i = 0; pParameterSet != null && i < pParameterSet.Count; i++) _columns.Add(pParameterSet[i].ID);
            if (pData is IListCpp sets)
                for (int i = 0; i < sets.Count; i++)
                {
                    IDesignSet set = (IDesignSet)sets[i];
                    _rows.Add(set.ID);
                    _values.Add(_columns.Select(set.GetParameterValue).ToArray());
                }
        }
        public int DimRow => _rows.Count;
        public int DimCol => _columns.Count;
        private int Row(object idxOrId) => idxOrId is string s ? _rows.IndexOf(s) : System.Convert.ToInt32(idxOrId);
        private int Col(object idxOrId) => idxOrId is string s ? _columns.IndexOf(s) : System.Convert.ToInt32(idxOrId);
        public string get_NameRow(object lRowIndex0BasedOrId) => _rows[Row(lRowIndex0BasedOrId)];
        public void put_NameRow(object lRowIndex0BasedOrId, string pVal) => _rows[Row(lRowIndex0BasedOrId)] = pVal;
        public string get_NameCol(object lColIndex0BasedOrId) => _columns[Col(lColIndex0BasedOrId)];
        public void put_NameCol(object lColIndex0BasedOrId, string pVal) => _columns[Col(lColIndex0BasedOrId)] = pVal;
        /// <summary>A cell's value; a row of a design set also has its update order, under "Update Order" (not a column).</summary>
        public object get_Value(object lRowIndex0BasedOrId, object lColIndex0BasedOrId) =>
            UpdateOrderOf(lColIndex0BasedOrId) ? ((IDesignSet)((IListCpp)InitialObject)[Row(lRowIndex0BasedOrId)]).UpdateOrder
            : _values[Row(lRowIndex0BasedOrId)][Col(lColIndex0BasedOrId)];
        public void put_Value(object lRowIndex0BasedOrId, object lColIndex0BasedOrId, object pVal)
        {
            if (UpdateOrderOf(lColIndex0BasedOrId)) ((IDesignSet)((IListCpp)InitialObject)[Row(lRowIndex0BasedOrId)]).UpdateOrder = System.Convert.ToDouble(pVal);
            else _values[Row(lRowIndex0BasedOrId)][Col(lColIndex0BasedOrId)] = pVal;
        }
        private bool UpdateOrderOf(object column) => column as string == "Update Order" && !_columns.Contains("Update Order") && InitialObject is IListCpp;
        public object this[object lRowIndex0BasedOrId, object lColIndex0BasedOrId]
        {
            get => get_Value(lRowIndex0BasedOrId, lColIndex0BasedOrId);
            set => put_Value(lRowIndex0BasedOrId, lColIndex0BasedOrId, value);
        }
        public DXIndexer<object> Value => new DXIndexer<object>(i => get_Value(i[0], i[1]), (i, v) => put_Value(i[0], i[1], v));
        public string Name { get; set; }
        public object InitialObject { get; private set; }
        public void AddRow(bool bPullOutputsFromCache)
        {
            _rows.Add(_rows.Count.ToString());
            _values.Add(new object[_columns.Count]);
        }
        public void RemoveRow(int lRowIndex)
        {
            _rows.RemoveAt(lRowIndex);
            _values.RemoveAt(lRowIndex);
        }
        public bool IsReadOnly { get; set; }
        public void Clear()
        {
            _rows.Clear();
            _columns.Clear();
            _values.Clear();
            InitialObject = null;
        }
        public void CopyTo(IDXDataTable pOther)
        {
            DXDataTable other = (DXDataTable)pOther;
            other.Clear();
            other.InitialObject = InitialObject;
            other._rows.AddRange(_rows);
            other._columns.AddRange(_columns);
            other._values.AddRange(_values.Select(v => (object[])v.Clone()));
        }
        public string get_RowId(int lRowIndex0Based) => _rows[lRowIndex0Based];
        public string get_ColumnId(int lColIndex0Based) => _columns[lColIndex0Based];
        public void Save(object pUnk) => throw Unused();
        public void Resume(object pUnk) => throw Unused();
        public IListCpp RowNames() => List(_rows);
        public IListCpp ColumnNames() => List(_columns);
        public IListCpp DataArray() => List(_values.Select(List));
        private static IListCpp List<T>(IEnumerable<T> items)
        {
            VariantColl list = new VariantColl();
            foreach (T i in items) list.Add(i);
            return list;
        }
        public bool CanExport => true;
    }
}
