using System;
using System.Collections.Generic;
using Melmedex.UI.Views;
using Melmedex.Utilities.Table;
using Melviren.TabularData;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.UI.Workspaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Events;
using Melmedex.UI.Toolkit;
using Melmedex.EngineeringData.Utilities;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melviren.ComponentSystem;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.Core.Units;

using IDataVariable = Melmedex.EngineeringData.Core.IDataVariable;
using Locale = Melmedex.EngineeringData.Gui.Locale;

namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Options TableView
    /// </summary>
    internal class OptionsTableModel : UI.Views.TableModel
    {
        #region Constructor

        /// <summary>
        /// Options TableModel
        /// </summary>
        public OptionsTableModel()
        {
            // The provider will always be based on the current stored variable.
            _cellProvider = (row, column) => Provider(_properties[column].Name, row);
            // Providers are cached per variable, qualifier name and row, so each cell reuses its
            // editor until the variable changes.
            _cellProviderCache = new Dictionary<Tuple<IDataVariable, String, int>, DataProviderFactory>();
        }

        #endregion    // Constructor

        /// <summary>
        /// Model name
        /// </summary>
        public const String EdFieldVariableTableModelName = "Options Table for Engineering Data";

        #region Variable

        /// <summary>
        /// Variable
        /// </summary>
        public OptionsVariableClass Variable
        {
            set
            {
                // Setting the variable rebuilds the column list from its qualifiers; null clears
                // both.
                if (!Object.ReferenceEquals(_variable, value))
                {
                    _cellProviderCache.Clear();
                }
                _variable = value;
                if (_variable == null)
                {
                    _properties = null;
                }
                else
                {
                    _properties = new List<IQualifier>();
                    foreach (IQualifier qualifier in _variable.QualifierColl)
                    {
                        _properties.Add(qualifier);
                    }
                }
            }
        }

        #endregion    // Variable


        #region Getters and Setters

        internal static OptionsTableModel Instance(Workspace workspace)
        {
            return workspace.GetCustomData<OptionsTableModel>();
        }

        /// <summary>
        /// sets the OptionsTableModel instance to the workspace
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="model"></param>
        internal static void SetInstance(Workspace workspace, OptionsTableModel model)
        {
            workspace.AttachCustomData(model);
            model._workspace = workspace;
        }

        #endregion    // Getters and Setters

        #region Implement EdEditFieldVariableModel

        /// <summary>
        /// Implement TableView model Label
        /// </summary>
        public override String Label
        {
            get
            {
                PropertyView view;
                UI.Toolkit.GridView gridView;

                // DetailModel.Instance is taken from _workspace, so SetInstance must run before
                // Label is read.
                view = DetailModel.Instance(_workspace).View;
                if ((view == null) || (_variable == null))
                {
                    return View.NoData;
                }
                gridView = view.GridView;

                if (gridView.SelectedCells.Count > 0)
                {
                    UI.Coordinate location;
                    location = new UI.Coordinate();
                    // The shown row number is one-based while the column stays zero-based.
                    location.Row = gridView.SelectedCells[0].StartRowIndex + 1;
                    location.Column = gridView.SelectedCells[0].StartColumnIndex;
                    return Locale.TableOfDetail(location.Row.ToString(), "")
                        + DetailModel.Instance(view.Workspace).SelectedCellDisplayText;
                }

                return View.NoData;
            }
        }

        /// <summary>
        /// "Properties" and "Values" as Options rows
        /// </summary>
        /// <returns></returns>
        public override List<Row> GetRows()
        {
            if (_variable != null)
            {
                List<Row> rows = new List<Row>();
                // Row 0 shows the qualifier names in bold and row 1 shows their values; the
                // factory picks the header provider for row 0.
                rows.Add(new Row(null, 0, Row.RowStyle.BOLD));
                rows.Add(new Row(null, 1));
                return rows;
            }
            else return null;
        }
        /// <summary>
        /// Columns to display the Property lists
        /// </summary>
        /// <returns></returns>
        public override List<Column> GetColumns()
        {
            // _properties follows _variable only through the setter; InternalEvents clears
            // _variable directly and leaves _properties behind.
            if (_variable != null && _variable.QualifierColl != null)
            {
                return Enumerable.Range(0, _properties.Count)
                    .Select(i => new Column(i))
                    .ToList();
            }
            else return null;
        }

        /// <summary>
        /// Gets the cell display data for label models only.
        /// </summary>
        /// <param name="row"> the row of the cell </param>
        /// <param name="column"> the column of the cell </param>
        /// <returns></returns>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            var cellInfo = _cellProvider(row.Index, column.Index).GetCellInfo();

            return cellInfo;
        }

        /// <summary>
        /// Sets the value for a given cell
        /// </summary>
        /// <param name="row">the row of the cell</param>
        /// <param name="column">the column of the cell</param>
        /// <param name="value">the cell value to set</param>
        /// <returns>true if successful, false otherwise</returns>
        public override Boolean SetCellValue(Row row, Column column, string value)
        {
            // The views are notified even when the write fails, so the grid always reloads from
            // the data.
            var writeValueSuccess = _cellProvider(row.Index, column.Index).SetValue(value);

            NotifyObservers(ViewModelEvent.UPDATE);

            return writeValueSuccess;
        }

        /// <summary>
        /// Internal event method, called when receives any events binded to the model itself.
        /// </summary>
        /// <param name="eventInfo">event info</param>
        public void InternalEvents(IEvent eventInfo)
        {
            UI.UISelectionEvent selectionEvent = eventInfo as UI.UISelectionEvent;
            if (selectionEvent == null)
            {
                return;
            }

            // Clear the variable when the detail view loses its selection
            if (selectionEvent.View.Name == "Property" &&
                Object.ReferenceEquals(Instance(selectionEvent.View.Workspace), this))
            {
                View view = selectionEvent.View;

                // The variable is cleared only when the property view has no SelectionTag and is
                // still showing the DetailModel.
                if (!selectionEvent.ContainsSelection<SelectionTag>() &&
                    ((view as TableView).TableModel) == DetailModel.Instance(view.Workspace))
                {
                    // Bypasses the setter, so _properties keeps the old qualifiers, but GetRows
                    // and GetColumns return null while _variable is null.
                    _variable = null;
                    NotifyObservers(ViewModelEvent.UPDATE);
                    return;
                }
            }
            // Refresh after being modified from the Options table
            if (selectionEvent.ContainsSelection<SelectionTag>())
            {
                // Any Options selection in the event triggers a refresh, from whichever view it
                // came.
                if (selectionEvent.GetSelection<SelectionTag>().Cast<SelectionTag>().Any(selectionTag =>
                    selectionTag.SelectionType == SelectionTag.ESelectionType.Options))
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        #endregion

        #region Figiures

        private OptionDataProvider Provider(string property, int row)
        {
            // The key holds the variable reference, so a new variable gets new providers; the
            // Variable setter drops the old entries.
            var key = new Tuple<IDataVariable, String, int>(_variable, property, row);
            DataProviderFactory factory;
            if (_cellProviderCache.TryGetValue(key, out factory))
            {
                return factory.Provider;
            }
            else
            {
                _cellProviderCache[key] = factory = new DataProviderFactory(_variable, property, row);
                return factory.Provider;
            }
        }

        #endregion

        #region Data Members

        private Workspace _workspace = null;
        private readonly Func<int, int, OptionDataProvider> _cellProvider;
        private readonly Dictionary<Tuple<IDataVariable, String, int>, DataProviderFactory> _cellProviderCache;
        private List<IQualifier> _properties;

        /// <summary>
        /// Variable being edited
        /// </summary>
        private OptionsVariableClass _variable = null;

        #endregion // Data Members
    }
}
