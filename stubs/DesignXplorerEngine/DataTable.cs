// Stand-in of the native engine's data table (see Engine.cs): rows of values by column, the columns the parameters of
// the set it was initialised with (inputs, then outputs) and the rows the design sets of the list it was given (their values read from them).
// A table is kept by the session it is made in, under an ID of its own (saved and resumed with it, see SessionMgr).
using System;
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
    [Serializable]
    public class DXDataTable : IDXDataTable, IExportableObject, Melmedex.DesignXplorer.ObjectManager.IPersistentObject
    {
        public DXDataTable() { SessionMgr.InUse?.Tables.Add(this); }
        /// <summary>The table's ID in its session (017 saves it and finds the table again by it).</summary>
        public string PersistentID { get; } = "DataTable." + Guid.NewGuid();
        private readonly List<string> _rows = new List<string>();
        private readonly List<string> _columns = new List<string>();
        private readonly List<object[]> _values = new List<object[]>();

        public void Init(object pData, int iFilter, IParameterSetItf pParameterSet)
        {
            Clear();
            InitialObject = pData;
            _parameterSet = pParameterSet;
            // The inputs' columns, then the outputs' (017 indexes a table's columns so).
            for (int output = 0; output < 2; output++)
                for (int i = 0; pParameterSet != null && i < pParameterSet.Count; i++)
                    if ((pParameterSet[i].Access == ParameterAccess.eOutput) == (output == 1)) _columns.Add(pParameterSet[i].ID);
            if (pData is IListCpp sets)
                for (int i = 0; i < sets.Count; i++)
                {
                    IDesignSet set = (IDesignSet)sets[i];
                    _rows.Add(set.ID);
                    _values.Add(_columns.Select(set.GetParameterValue).ToArray());
                    _sets.Add(set);
                }
        }

        /// <summary>The design points of the rows of a table of design points (a row added to it is a new one, of the
        /// manual group, in the model it was filled for: a response surface's refinement point).</summary>
        private readonly List<IDesignSet> _sets = new List<IDesignSet>();
        private IParameterSetItf _parameterSet;
        internal MetaModel Owner { get; set; }
        /// <summary>The group of the design point a row added to the table makes (a verification points table's: hard).</summary>
        internal enumDesignGroupType NewRowGroup { get; set; } = enumDesignGroupType.eDGTCustom;

        /// <summary>A row's design point's update order, its "Update Order" column.</summary>
        private const string UpdateOrderColumn = "Update Order";
        private IDesignSet SetOf(int row) => row < _sets.Count ? _sets[row] : null;
        /// <summary>Rows of values by name, the columns named (a goodness of fit's measures by output).</summary>
        internal void Init(IEnumerable<string> rows, IEnumerable<string> columns, IEnumerable<object[]> values)
        {
            Clear();
            _rows.AddRange(rows);
            _columns.AddRange(columns);
            _values.AddRange(values);
        }
        public int DimRow => _rows.Count;
        public int DimCol => _columns.Count;
        private int Row(object idxOrId) => idxOrId is string s ? _rows.IndexOf(s) : System.Convert.ToInt32(idxOrId);
        private int Col(object idxOrId) => idxOrId is string s ? _columns.IndexOf(s) : System.Convert.ToInt32(idxOrId);
        public string get_NameRow(object lRowIndex0BasedOrId) => _rows[Row(lRowIndex0BasedOrId)];
        public void put_NameRow(object lRowIndex0BasedOrId, string pVal) => _rows[Row(lRowIndex0BasedOrId)] = pVal;
        public string get_NameCol(object lColIndex0BasedOrId) => _columns[Col(lColIndex0BasedOrId)];
        public void put_NameCol(object lColIndex0BasedOrId, string pVal) => _columns[Col(lColIndex0BasedOrId)] = pVal;
        public object get_Value(object lRowIndex0BasedOrId, object lColIndex0BasedOrId) =>
            UpdateOrderColumn.Equals(lColIndex0BasedOrId) && SetOf(Row(lRowIndex0BasedOrId)) != null ? SetOf(Row(lRowIndex0BasedOrId)).UpdateOrder
            : _values[Row(lRowIndex0BasedOrId)][Col(lColIndex0BasedOrId)] ?? double.NaN;
        /// <summary>A value of a row of a design point is that design point's too.</summary>
        public void put_Value(object lRowIndex0BasedOrId, object lColIndex0BasedOrId, object pVal)
        {
            IDesignSet set = SetOf(Row(lRowIndex0BasedOrId));
            if (UpdateOrderColumn.Equals(lColIndex0BasedOrId) && set != null)
            {
                set.UpdateOrder = System.Convert.ToDouble(pVal);
                return;
            }
            _values[Row(lRowIndex0BasedOrId)][Col(lColIndex0BasedOrId)] = pVal;
            set?.SetParameterValue(_columns[Col(lColIndex0BasedOrId)], pVal);
            // An output typed into an editable row: the row is solved once each of its outputs has a value (as 017's import).
            if (set != null && set.OutputValuesEditable && _parameterSet?[_columns[Col(lColIndex0BasedOrId)]]?.Access == ParameterAccess.eOutput)
            {
                set.DirectOutputsSolved = set.AllEditableOutputValuesSet;
                // The model is fitted again with the typed value (as after a row added or removed).
                if (Owner != null) Owner.SolveStatus = Melmedex.DesignXplorer.MetaModelManager.enumMMSolveStatus.eMMNOT_SOLVED;
            }
        }
        public object this[object lRowIndex0BasedOrId, object lColIndex0BasedOrId]
        {
            get => get_Value(lRowIndex0BasedOrId, lColIndex0BasedOrId);
            set => put_Value(lRowIndex0BasedOrId, lColIndex0BasedOrId, value);
        }
        public DXValueIndexer Value => new DXValueIndexer(i => get_Value(i[0], i[1]), (i, v) => put_Value(i[0], i[1], v));
        public string Name { get; set; }
        public object InitialObject { get; private set; }
        public void AddRow(bool bPullOutputsFromCache)
        {
            IDesignSet set = Owner == null ? null : Owner.InsertManualPoint(_parameterSet, NewRowGroup);
            _rows.Add(set?.ID ?? _rows.Count.ToString());
            _values.Add(new object[_columns.Count]);
            if (set != null) _sets.Add(set);
        }
        /// <summary>The design point of a row removed from a table of design points goes with it: the model is not solved
        /// again until its next run (as for a row added, see MetaModel.InsertManualPoint).</summary>
        public void RemoveRow(int lRowIndex)
        {
            if (Owner != null && SetOf(lRowIndex) != null)
            {
                ((Melmedex.DesignXplorer.SessionManager.IDXContext)Owner.Context).DesignSetManager.RemoveDesignSet(null, SetOf(lRowIndex));
                Owner.SolveStatus = Melmedex.DesignXplorer.MetaModelManager.enumMMSolveStatus.eMMNOT_SOLVED;
            }
            _rows.RemoveAt(lRowIndex);
            _values.RemoveAt(lRowIndex);
            if (lRowIndex < _sets.Count) _sets.RemoveAt(lRowIndex);
        }
        public bool IsReadOnly { get; set; }
        public void Clear()
        {
            _rows.Clear();
            _columns.Clear();
            _values.Clear();
            _sets.Clear();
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
            other._sets.AddRange(_sets);
            other._parameterSet = _parameterSet;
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
