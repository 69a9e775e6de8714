/*
 * Presents a goodness-of-fit result as a read-only grid for a table view. Assigning GoodnessOfFit
 * resets all state, binds the referenced object and takes its model reference. It then rebuilds
 * the grid through SetData and subscribes to data events for the model container, the
 * predicted-vs-observed scatter chart and each of that chart's output variables. SetData turns the
 * nested row lists from GoodnessOfFitTableHelper into a header row, rows opened by group headers,
 * and value cells, all kept in a two-dimensional array that GetCellData indexes by row and column.
 * An EntityModified event rebuilds the grid and tells the view to update, and Dispose drops the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Core.Events;
using Melmedex.Utilities.Table;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Row and column Index values double as positions in _cells, so GetRows, GetColumns and
    /// GetCellData must stay consistent with what SetData builds.
    /// </summary>
    internal class GoodnessOfFitTableModel : TableModel, IDXTableModel, IEventObserver, IDisposable
    {
        public GoodnessOfFitTableModel()
        {
            _groupBy = 0;
        }

        /// <summary>
        /// Assigning the current reference again does nothing; any other reference rebuilds the
        /// grid and replaces every subscription, because ClearData and Unsubscribe run first.
        /// </summary>
        public DataReference GoodnessOfFit
        {
            get { return _gofRef; }
            set
            {
                if (value == _gofRef)
                {
                    return;
                }

                // ClearData also nulls _metaModelRef, so a model from the previous object never
                // carries over; it is restored below only when the new object has one, and without
                // it SetData returns early, leaving _rows, _columns and _cells null.
                ClearData();
                UIManager.Instance.EventManager.Unsubscribe(this);

                _gofRef = value;
            GoodnessOfFitDataObject gof = CurrentContext.AsQueryContext.Project.Bind<GoodnessOfFitDataObject>(_gofRef);
                if (gof.Model != null)
                {
                    _metaModelRef = gof.Model;
                }

                SetData();
            
            // This dereferences _metaModelRef, so it is skipped when the bound object carries no model.
            if (_metaModelRef != null)
            {
                UIManager.Instance.EventManager.SubscribeData(this, _metaModelRef.Type, _metaModelRef.Container.Name, null);
            }

            UIManager.Instance.EventManager.SubscribeData(this, gof.ScatterChart.Type, gof.ScatterChart.Container.Name, gof.ScatterChart.Name);

            PredictedvsObservedScatterChartDataObject chartDataObj = CurrentContext.AsQueryContext.Project.TryBind<PredictedvsObservedScatterChartDataObject>(gof.ScatterChart);

            // Output_Variables is enumerated as key/value pairs, and only the value references are
            // subscribed.
            foreach (var outputVarParam in chartDataObj.Output_Variables)
            {
                UIManager.Instance.EventManager.SubscribeData(this, outputVarParam.Value.Type, outputVarParam.Value.Container.Name, outputVarParam.Value.Name);
            }

            }
        }

        /// <summary>
        /// Assigning a different reference empties the grid and drops all subscriptions; ClearData
        /// nulls _metaModelRef, so the getter returns null until GoodnessOfFit is assigned again.
        /// </summary>
        public DataReference MetaModel
        {
            get { return _metaModelRef; }
            set
            {
                if (value == _metaModelRef)
                {
                    return;
                }

                ClearData();
                UIManager.Instance.EventManager.Unsubscribe(this);
            }
        }
        
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            // Positions come straight from the Index values that SetData gave each Row and Column.
            return _cells[row.Index, column.Index];
        }

        public override List<Column> GetColumns()
        {
            return _columns;
        }

        public override List<Row> GetRows()
        {
            return _rows;
        }

        public override string Label
        {
            get { return _tabText; }
            set { _tabText = value; }
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Every edit is rejected, which keeps the grid read-only.
            return false;
        }

        private void ClearData()
        {
            _gofRef = null;
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
        }

        /// <summary>
        /// Rebuilds the grid only when both references are set, reading the table rows from
        /// GoodnessOfFitTableHelper for the bound object.
        /// </summary>
        private void SetData()
        {
            if (_gofRef == null || _metaModelRef == null)
            {
                return;
            }

            IQueryContext context = CurrentContext.AsQueryContext;
            GoodnessOfFitDataObject GoodnessOfFitNode = context.Project.Bind<GoodnessOfFitDataObject>(_gofRef);
            if (GoodnessOfFitNode == null) return;
            List<object> rows = GoodnessOfFitTableHelper.GetTableRowsList(context, GoodnessOfFitNode, true);

            // A missing or empty result becomes a 1x1 grid whose single cell shows the localized
            // "No data" message.
            if (rows == null || rows.Count() == 0)
            {
                _rows = new List<Row>(1) { new Row("0", 0) };
                _columns = new List<Column>(1) { new Column("", 0) };
                _cells = new TableCellInfo[1, 1];
                _cells[0, 0] = new TableCellInfo(Melmedex.Core.Locale.Message.Format("No data"), true);
                return;
            }

            //few observations: this models the whole table, which composed by all column calculations. First get all headers
            int rowsCount = rows.Count();
            // The first entry must be a list of Pair<string, DataReference> headers, and its
            // length fixes the column count; otherwise the method returns without touching the
            // fields.
            List<object> headers = rows[0] as List<object>;
            if (headers == null || headers.Count == 0)
            {
                return;
            }
            int columnsCount = headers.Count();
            // The array has one row per top-level entry in rows, the header entry included.
            _cells = new TableCellInfo[rowsCount, columnsCount];
            _columns = new List<Column>(columnsCount);

            for (int i = 0; i < columnsCount; i++)
            {
                _columns.Add(new Column("", i) { IsGroupable = false, IsSortable = false });
            }

            _rows = new List<Row>(rowsCount);
            int rowIndex = 0;
            _rows.Add(new Row(rowIndex.ToString(CultureInfo.InvariantCulture), rowIndex));

            //header
            int columnIndex = 0;

            //add header cell
            using (context.ContainerReadLock(_metaModelRef.Container))
            {
                    // Header cells are built under a read lock on the model's container.
                    foreach (Pair<string, DataReference> cell in headers)
                    {
                        _cells[rowIndex, columnIndex] = new TableCellInfo(cell.First, true);
                        // The header's DataReference is stored as Tag and later copied to every
                        // value cell in the same column.
                        _cells[rowIndex, columnIndex].Tag = cell.Second;
                        columnIndex++;
                    }
            }
            // change row style for the header
            _rows[0].Style = Row.RowStyle.HEADER;
                        
            //now rows
            for (int i = 1; i < rowsCount; i++)
            {
                // get the list of cell info for this row
                List<object> columnInfo = rows[i] as List<object>;
                if (columnInfo == null) continue;
                columnIndex = 0;
                // One StringSpec per input row is passed to every cell built from that row, and
                // the row's group header sets its Group.
                StringSpec format = new StringSpec() { Access = SpecAccess.NONE, Group = "none" };
                foreach (var cell in columnInfo)
                {
                    // Each cell is either a Pair<string, string> group header or a Pair<string,
                    // int?> value; anything else is skipped without advancing columnIndex.
                    var groupHeader = cell as Pair<string, string>;
                    var category = cell as Pair<string, int?>;
                    // for columns. the first cell in case of Pair. the whole row for a group
                    if (groupHeader != null) 
                    {
                        //setting cell groups, a group means an entire row
                        format.Group = groupHeader.First;
                        // A group header opens a new table row and fills column 0, so value cells
                        // start at column 1. Example: [("g1","Fit A"), ("0.98",4), ("0.02",null)]
                        // gives row 1 with "Fit A", then "0.98" with a rating image for 4, then
                        // "0.02".
                        rowIndex++;
                        _rows.Add(new Row(rowIndex.ToString(CultureInfo.InvariantCulture), rowIndex));
                        _cells[rowIndex, 0] = new TableCellInfo(format, groupHeader.Second);
                        columnIndex++;
                    }
                    else if (category != null)
                    {
                        _cells[rowIndex, columnIndex] = new TableCellInfo(format, category.First);
                        //this is used to sort contents. It is the same for the entire column
                        _cells[rowIndex, columnIndex].Tag = _cells[0, columnIndex].Tag;
                        //is the cell to be represented by a rating
                        if (category.Second.HasValue)
                        {
                            // A present second value is shown by ImageHelper as a rating image on
                            // the cell.
                            Singleton<ImageHelper>.Instance.SetRatingImage(_cells[rowIndex, columnIndex], Convert.ToInt32(category.Second));
                        }
                        columnIndex++;
                    }
                }
            }
        }

        #region IEventObserver
        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent dataEvent = eventInformation as StandardDataEvent;
            // Other event types and names are ignored, and any EntityModified rebuilds the whole
            // grid, not just the changed entity.
            if (dataEvent != null && dataEvent.Name == "EntityModified")
            {
                RefreshData();
            }
        }
        void IDisposable.Dispose()
        {
            // The null check lets disposal complete when no event manager is available.
            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Taken from the bound object's Model; it also supplies the container that is locked while
        /// header cells are built.
        /// </summary>
        DataReference _metaModelRef;
        DataReference _gofRef;

        /// <summary>
        /// Indexed [row, column] with row 0 holding headers; null until SetData succeeds and again
        /// after ClearData.
        /// </summary>
        TableCellInfo[,] _cells;
        List<Column> _columns;
        List<Row> _rows;
        string _tabText = string.Empty;
        #endregion

        public void RefreshData()
        {
            // SetData rebuilds without clearing first, so when it returns early the previous grid
            // stays in place.
            SetData();

            // Tell the view to update. It will call GetCellData to get the new display information
            NotifyObservers(ViewModelEvent.UPDATE);
        }
    }
}
