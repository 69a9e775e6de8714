/*
 * Presents the SelectableField data objects of a RomBuilder container as a two-column table. Row 0
 * holds the "Field name" and "Enabled" labels, and each following row holds one field's name and
 * enabled state. Assigning MetaModel drives everything: it clears the old table, drops event
 * subscriptions, accepts only a reference of type "RomBuilder", builds the cell grid under a
 * container read lock, and subscribes to that container's data events. EntityModified and
 * EntitiesDeleted events rebuild the grid and notify views. Edits flow back to the data objects
 * through the data reference stored in each cell's Tag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Graphics;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Table;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    internal class RomBuilderTableModel : TableModel, IDXTableModel, IEventObserver
    {
        private DataReference _metaModelRef;
        private TableCellInfo[,] _cells;
        private List<Column> _columns;
        private List<Row> _rows;

        public DataReference MetaModel
        {
            get
            {
                return _metaModelRef;
            }

            // The setter runs in a fixed order: compare, clear, unsubscribe, validate, then build
            // and subscribe. A null or non-RomBuilder value therefore leaves the model empty, with
            // rows, columns and cells null and no subscription.
            set
            {
                // Do nothing if this value D.R. is already set
                if (value == _metaModelRef)
                    return;

                // If we already have a set D.R. then clear it
                ClearData();

                // Unsubscribe from any events from the current model
                UIManager.Instance.EventManager.Unsubscribe(this);

                //Ensure that this is a D.R. to a Rom Builder DesignData
                if (value == null || value.Type != "RomBuilder")
                    return;

                _metaModelRef = value;
                SetData();
                //Subscribe to events related to the D.R.
                UIManager.Instance.EventManager.SubscribeData(this, null, _metaModelRef.Container.Name, null);
            }
        }

        public override TableCellInfo GetCellData(Row row, Column column)
        {
            // Row and column indexes map straight into the array built by SetData, where row 0 is
            // the header.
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
            get
            {
                return _tabText;
            }

            set
            {
                _tabText = value;
            }
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Row and column indexes select the same array entry that GetCellData returns.
            TableCellInfo cell = _cells[row.Index, column.Index];

            // Only data cells carry a DataReference in Tag; header cells have none, so editing
            // them returns false and changes nothing. The property name passed to the command is
            // the Label of the cell's DataSpec.
            DataReference dataRef = (DataReference)cell.Tag;
            DataSpec dataSpec = cell.Spec;

            if (dataRef != null)
            {
                SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, dataRef, dataSpec.Label, value);
                return true;
            }

            return false;
        }

        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            TabularView tabularView = view as TabularView;
            if ((tabularView != null) && (tabularView.GridView.RowCount > 0))
            {
                // Row 0 holds the header labels, so it is the row marked frozen whenever the grid
                // has any rows.
                tabularView.GridView.Rows[0].Frozen = true;
            }

            base.AdjustSavedUIState(view, forModelHook);
        }

        private void ClearData()
        {
            // With the reference dropped along with the arrays, SetData returns early until a new
            // valid MetaModel is assigned.
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
        }

        static readonly string _strFieldName;
        static readonly string _strEnabled;

        /// <summary>
        /// The header labels are formatted once for the type through Message.Format and shared by
        /// every instance.
        /// </summary>
        static RomBuilderTableModel()
        {
            _strFieldName = Message.Format("Field name");
            _strEnabled = Message.Format("Enabled");
        }

        private void SetData()
        {
            //We shouldn't be inside of this method without this field being set
            if (_metaModelRef == null)
                return;

            //Get correct D.O. from D.R. across whole Model
            IQueryContext queryCtxt = CurrentContext.AsQueryContext;

            // The read lock on the container covers binding the model and reading all fields. The
            // using block releases it even if building the grid throws.
            using (IDisposable rLock = queryCtxt.ContainerReadLock(_metaModelRef.Container))
            {
                RomBuilderModelDataObject romBuilderRef = queryCtxt.Project.Bind<RomBuilderModelDataObject>(_metaModelRef);

                ReadOnlyCollection<DataObject> dos = romBuilderRef.Container.GetDataObjectsByType("SelectableField");

                // One header row plus one row per field, so three SelectableField objects give a 4
                // by 2 grid.
                int numRows = 1 + dos.Count;
                int numCols =  2;

                _columns = new List<Column>();
                for (int i = 0; i < numCols; i++)
                {
                    _columns.Add(new Column(string.Empty, i));
                }

                _rows = new List<Row>();
                for (int i = 0; i < numRows; i++)
                {
                    _rows.Add(new Row(string.Empty, i));
                }

                _cells = new TableCellInfo[numRows, numCols];

                _cells[0, 0] = new TableCellInfo(_strFieldName, true);
                _cells[0, 1] = new TableCellInfo(_strEnabled, true);

                // Data rows start at 1 because row 0 holds the header cells.
                int row = 1;

                //Now, create discreet cells (starting at second row) that contain the data
                foreach (DataObject dataObj in dos)
                {
                    SelectableFieldDataObject selectableField = dataObj as SelectableFieldDataObject;

                    DataSpec memberSpec = selectableField.TypeSpec.GetMember("FieldName");
                    _cells[row, 0] = new TableCellInfo(memberSpec, selectableField.FieldName);
                    // Both cells of a row carry the field's data reference, which SetCellValue
                    // uses to write an edited value back.
                    _cells[row, 0].Tag = selectableField.GetDataReference();

                    memberSpec = selectableField.TypeSpec.GetMember("Enabled");
                    // The enabled flag is shown as its ToString text.
                    _cells[row, 1] = new TableCellInfo(memberSpec, selectableField.Enabled.ToString(), false);
                    _cells[row, 1].Tag = selectableField.GetDataReference();

                    row++;
                }
            }
        }

        /// <summary>
        /// Events that are not a StandardDataEvent, or that have other names, are ignored. The
        /// subscription made in MetaModel is keyed by the bound container's name.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent sdEvent = eventInformation as StandardDataEvent;
            if (sdEvent != null)
            {
                //Only re-set data upon update event, delete event, etc
                if ((sdEvent.Name == "EntityModified") ||
                   (sdEvent.Name == "EntitiesDeleted"))
                {
                    RefreshData();
                }
            }
        }


        #region Public methods

        public void RefreshData()
        {
            // Rebuilds the whole grid rather than patching single cells, then raises
            // ViewModelEvent.UPDATE so views read rows, columns and cells again.
            SetData();
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        #endregion

        /// <summary>
        /// Backing store for Label, starting empty.
        /// </summary>
        private string _tabText = String.Empty;
    }
}
