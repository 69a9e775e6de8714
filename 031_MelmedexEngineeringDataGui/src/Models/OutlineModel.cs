/*
 * Backs a table view that outlines the materials of one engineering-data container, which is
 * handled as a project container, the favorite-items container or a library. The Container setter
 * resolves the EDContainer and two type flags. GetColumns, GetCellData, SetCellValue and
 * AdjustSavedUIState branch on those flags to pick the layout, the cell contents and the edit
 * commands. GetRows must run before cells are requested, because it rebuilds _materialRefs and the
 * row offsets that cell, edit and drag-and-drop lookups use. Event handlers swap Container or
 * notify observers, and a static cache of loaded source materials feeds the link-status icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;
using Melmedex.EngineeringData.DataProvider;
using StandardDataEvent = Melmedex.Core.Events.StandardDataEvent;
using TypedValue = Melmedex.EngineeringData.Core.IDatum;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Outline of Materials or Sources table model
    /// </summary>
    public class OutlineModel : TableModel
    {
        /// <summary>
        /// Remembers which layout (PROJ_CONTAINER 0, FAV_CONTAINER 1 or LIB_CONTAINER 2) the last
        /// AdjustSavedUIState call applied. It is static, so it is shared by every OutlineModel
        /// instance. It lets a layout switch read the Source and Description widths from the column
        /// positions of the previous layout before writing them to the new one.
        /// </summary>
        static int _lastContainerType = 0;

        #region Constants
        // Project Container columns
        private const int NAME_COLUMN = 0;
        /// <summary>
        /// Column indexes for the project-container layout. Index 0 (NAME_COLUMN) is the name
        /// column in all three layouts, and the remaining indexes are also positions in the saved
        /// width, resizable and autosize lists used by AdjustSavedUIState.
        /// </summary>
        private const int PROJ_COLOR_COLUMN = 1;
        private const int PROJ_SUPPRESSED_COLUMN = 2;
        private const int PROJ_SOURCE_COLUMN = 3;
        private const int PROJ_DESC_COLUMN = 4;

        // Library columns
        private const int LIB_ADDTO_COLUMN = 1;
        /// <summary>
        /// The library and favorites layouts share index 1 (add-to-project button) and index 2
        /// (in-project marker). The library layout then has source at 3 and description at 4.
        /// </summary>
        private const int LIB_INPROJ_COLUMN = 2;
        private const int LIB_SOURCE_COLUMN = 3;
        private const int LIB_DESC_COLUMN = 4;

        // Favorites columns
        private const int FAV_DEFAULT_COLUMN = 3;
        /// <summary>
        /// The favorites layout inserts a default-material column at 3, which pushes source and
        /// description to 4 and 5. That makes it the only six-column layout.
        /// </summary>
        private const int FAV_SOURCE_COLUMN = 4;
        private const int FAV_DESC_COLUMN = 5;

        #region Common columns
        /// <summary>
        /// Fixed width given to the icon-only columns (color, suppress, add, in-project, default).
        /// The saved width list mixes this value with fractional widths such as 0.5f and 0.45f.
        /// </summary>
        private const int ICON_COLUMN_WIDTH = 28;
        #endregion

        // Container Type 
        private const int PROJ_CONTAINER = 0;
        /// <summary>
        /// Codes stored in _lastContainerType only. Nothing else in this class compares against
        /// them.
        /// </summary>
        private const int FAV_CONTAINER = 1;
        private const int LIB_CONTAINER = 2;
        #endregion

        #region Class Members

        #region Columns
        /// <summary>
        /// Column definitions for the three layouts, static and built together on the first
        /// GetColumns call, then shared by all instances.
        /// </summary>
        protected static List<Melmedex.Utilities.Table.Column> _columns = null;
        protected static List<Melmedex.Utilities.Table.Column> _columnsForLib = null;
        protected static List<Melmedex.Utilities.Table.Column> _columnsForFavorite = null;
        #endregion Columns

        #region Rows
        /// <summary>
        /// Material references for the current container, replaced on each GetRows call. A table
        /// row r holding a material maps to _materialRefs[r - _materialRowStartIndex]; for
        /// favorites the same offset also indexes _favItems.
        /// </summary>
        protected List<DataReference> _materialRefs;
        /// <summary>
        /// GetRows resets these to -1. _materialRowStartIndex becomes the index of the first
        /// material row only when a live container is shown, and _newMaterialRow becomes the index
        /// of the trailing "new material" row only when that row is added. -1 therefore means "no
        /// such rows", and GetCellData tests _materialRowStartIndex &gt; 0 for that reason.
        /// </summary>
        protected int _materialRowStartIndex = -1;
        protected int _loadRowStartIndex = -1;
        protected int _newMaterialRow = -1;
        #endregion Rows

        #region Container Properties
        /// <summary>
        /// The resolved EDContainer for _containerRef, or null when there is no live reference. It
        /// is kept in step with _containerRef by the Container setter.
        /// </summary>
        protected EDContainer _container;
        protected DataContainerReference _containerRef;
        /// <summary>
        /// Type flags derived in the Container setter from the project's container type string.
        /// Both false means the container is treated as a library, or there is no container at all.
        /// </summary>
        protected bool _isFavoriteItemsContainer;
        protected bool _isProjectContainer;
        /// <summary>
        /// Static snapshot of the favorite items, shared across instances. It is rebuilt lazily in
        /// GetRows when null, and set to null after favorites are reloaded or on a FavoriteChanged
        /// event.
        /// </summary>
        protected static List<ItemRecord> _favItems;
        protected DataView _view;
        #endregion Container Properties

        #region Materials Caching
        /// <summary>
        /// Cache keyed by data source string. Each SourceStatus holds the materials last read from
        /// that source, the token of the read (lastRead) and the time of last use
        /// (lastStatusAccess). CleanMaterialSourceCache drops entries not used for ten minutes.
        /// </summary>
        private static Dictionary<string, SourceStatus> _DictSourceStatus = new Dictionary<string, SourceStatus>();
        #endregion Materials Caching


        #region model
        /// <summary>
        /// When ASimInformation.EngDataContainer is set, the add-to-project and in-project columns
        /// and the name header use that container. Otherwise they use the container selected in
        /// ContainersTableModel.
        /// </summary>
        private ASImInfo _ASimInformation = new ASImInfo();
        public ASImInfo ASimInformation
        {
            get { return _ASimInformation; }
        }
        #endregion
        #endregion Class Members

        /// <summary>
        /// Assigns through the Container property so that _container and the type flags are
        /// resolved immediately, and observers are notified if a view is already attached.
        /// </summary>
        public OutlineModel(DataContainerReference container)
        {
            Container = container;
        }
        /// <summary>
        /// A null workspace falls back to the custom data of the current workspace.
        /// </summary>
        internal static OutlineModel Instance(Workspace workspace)
        {
            return workspace == null ? Workspace.GetCurrentCustomData<OutlineModel>() : workspace.GetCustomData<OutlineModel>();
        }

        /// <summary>
        /// Registers the model as custom data of the workspace, so that Instance(workspace) can
        /// find it later.
        /// </summary>
        internal static void SetInstance(Workspace workspace, OutlineModel model)
        {
            workspace.AttachCustomData(model);
        }

        /// <summary>
        /// Container shown in the outline
        /// </summary>
        public DataContainerReference Container
        {
            // Reading Container has a side effect. When the stored reference is no longer alive,
            // it is reset through the setter, which clears the type flags and refreshes an
            // attached view before null is returned.
            get
            {
                if (_containerRef != null && !_containerRef.IsAlive)
                {
                    // clear the container reference whenever engingeering data container is no longer reachable.
                    // especially when the engineering data is hosted by ProjectSchematic and openning/closing them 
                    // constantly, the container reference could be a dead one and the table need to change to global first.
                    Container = null;
                }

                return _containerRef;
            }
            set
            {
                // Skips the update only when the reference is unchanged and it either is null or
                // still resolves to the same EDContainer object. The same reference with a
                // different resolved object re-runs the resolution below.
                if (_containerRef == value && (value == null || object.ReferenceEquals(_container, Util.GetEDContainer(CurrentContext.AsQueryContext.Project, value, false))))
                    return;
                _containerRef = value;
                
                if (_containerRef != null && _containerRef.IsAlive)
                {
                    // Both flags compare the container type string exactly. Any other type,
                    // including an unknown one, leaves both false, and the model then uses the
                    // library layout and cell builders.
                    _container = Util.GetEDContainer(CurrentContext.AsQueryContext.Project, _containerRef, false);
                    _isFavoriteItemsContainer = (CurrentContext.AsQueryContext.Project.GetContainerType(_containerRef) == "ignore:Engineering Data Favorite Items Container");
                    _isProjectContainer = (CurrentContext.AsQueryContext.Project.GetContainerType(_containerRef) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data");
                }
                else
                {
                    _container = null;
                    _isFavoriteItemsContainer = false;
                    _isProjectContainer = false;
                }

                // Notifies only when the attached view actually shows this model. UPDATE and
                // SORTINVALID are sent first, and TriggerUpdate then sends one more UPDATE.
                if (View != null && object.ReferenceEquals(((Melmedex.UI.Views.TableView)View).TableModel, this))
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                    NotifyObservers(TableModelEvent.SORTINVALID);

                    TriggerUpdate();
                }
            }
        }
        /// <summary>
        /// Set by SetCellValue after a new material is created. AdjustSavedUIState reads it to
        /// focus the new material row, then resets it.
        /// </summary>
        internal bool NewMaterialCreated
        {
            get { return _newMaterialCreated; }
            set { _newMaterialCreated = value; }
        }
        /// <summary>
        /// Name of a material to select. GetRows stores the first row whose display name matches in
        /// _selectedMaterialTag and then clears this value and SelectedMaterialTransferId.
        /// </summary>
        internal string SelectedMaterialName
        {
            get { return _selectedMaterialName; }
            set { _selectedMaterialName = value; }
        }
        /// <summary>
        /// Transfer ID of a material to select. GetRows checks it before SelectedMaterialName.
        /// AdjustSavedUIState also compares it with the string form of new Guid() to focus the new
        /// material row.
        /// </summary>
        internal string SelectedMaterialTransferId
        {
            get { return _selectedMaterialTransferId; }
            set { _selectedMaterialTransferId = value; }
        }
        /// <summary>
        /// View currently attached to the model
        /// </summary>
        /// <remarks>
        /// This property is not public since there is no way to specify one view to a model
        /// a view is created by passing a model to its constructor 
        /// </remarks>
        protected internal DataView View
        {
            get { return _view; }
            set
            {
                // Assigns only when a different instance is given. Setting the view does not
                // notify observers.
                if (!object.ReferenceEquals(_view, value))
                {
                    _view = value;
                }
            }
        }

        /// <summary>
        /// The three static lists are built together on the first call. On that same call, if the
        /// preference for alphabetical order is on and no sort is set, SortedColumns is set to "0"
        /// (the name column). Later calls only choose a list: favorites are checked first, then
        /// project, and anything else, including no container, gets the library list.
        /// </summary>
        public override List<Melmedex.Utilities.Table.Column> GetColumns()
        {
            if (_columns == null)
            {
                _columns = new List<Melmedex.Utilities.Table.Column>(5);
                _columns.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(NAME_COLUMN)), NAME_COLUMN));
                _columns[0].Style = Melmedex.Utilities.Table.Column.ColumnStyle.TEXT;
                _columns[0].IsSortable = true;
                _columns[0].SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.Alphanumeric;
                _columns[0].Filter = Melmedex.Utilities.Table.Column.ColumnFilter.AUTOFILTER;
                _columns.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(PROJ_COLOR_COLUMN)), PROJ_COLOR_COLUMN));
                _columns.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(PROJ_SUPPRESSED_COLUMN)), PROJ_SUPPRESSED_COLUMN));
                _columns.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(PROJ_SOURCE_COLUMN)), PROJ_SOURCE_COLUMN));
                _columns.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(PROJ_DESC_COLUMN)), PROJ_DESC_COLUMN));

                _columnsForLib = new List<Melmedex.Utilities.Table.Column>(5);
                _columnsForLib.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(NAME_COLUMN)), NAME_COLUMN));
                _columnsForLib[0].IsSortable = true;
                _columnsForLib[0].SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.Alphanumeric;
                _columnsForLib[0].Filter = Melmedex.Utilities.Table.Column.ColumnFilter.AUTOFILTER;
                _columnsForLib.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(LIB_ADDTO_COLUMN)), LIB_ADDTO_COLUMN));
                _columnsForLib.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(LIB_INPROJ_COLUMN)), LIB_INPROJ_COLUMN));
                _columnsForLib.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(LIB_SOURCE_COLUMN)), LIB_SOURCE_COLUMN));
                _columnsForLib.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(LIB_DESC_COLUMN)), LIB_DESC_COLUMN));

                _columnsForFavorite = new List<Melmedex.Utilities.Table.Column>(5);
                _columnsForFavorite.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(NAME_COLUMN)), NAME_COLUMN));
                _columnsForFavorite[0].IsSortable = true;
                _columnsForFavorite[0].SortingMethod = Melmedex.Utilities.Table.Column.ColumnSortingMethod.Alphanumeric;
                _columnsForFavorite[0].Filter = Melmedex.Utilities.Table.Column.ColumnFilter.AUTOFILTER;
                _columnsForFavorite.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(LIB_ADDTO_COLUMN)), LIB_ADDTO_COLUMN));
                _columnsForFavorite.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(LIB_INPROJ_COLUMN)), LIB_INPROJ_COLUMN));
                _columnsForFavorite.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(FAV_DEFAULT_COLUMN)), FAV_DEFAULT_COLUMN));
                _columnsForFavorite.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(FAV_SOURCE_COLUMN)), FAV_SOURCE_COLUMN));
                _columnsForFavorite.Add(new Melmedex.Utilities.Table.Column((Melmedex.UI.IDManager.GetAlphabeticLabelFromIndex(FAV_DESC_COLUMN)), FAV_DESC_COLUMN));

                if (Melmedex.EngineeringData.Core.Preference.Instance.ShowMaterialsInAlphabetOrder)
                {
                    if (string.IsNullOrEmpty(SortedColumns))
                    {
                        SortedColumns = NAME_COLUMN.ToString();
                    }
                }
            }
            if (_isFavoriteItemsContainer)
                return _columnsForFavorite;
            else if (_isProjectContainer)
                return _columns;
            else
                return _columnsForLib;
        }

        #region GetRows
        /// <summary>
        /// The project label is built from the coordinate and container label held by
        /// ContainersTableModel. A library uses the display name of its LibraryManager record, and
        /// a missing record or no container gives the no-data text.
        /// </summary>
        public override string Label
        {
            get
            {
                if (_isProjectContainer)
                    return Locale.OutlineOfProjectContainer(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);
                else if (_isFavoriteItemsContainer)
                    return Locale.FavoriteSources;
                else if (_containerRef != null)
                {
                    LibraryRecord record = Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetRecord(_containerRef);
                    return record != null ? record.DisplayName : Melmedex.UI.Views.View.NoData;
                }
                else
                    return Melmedex.UI.Views.View.NoData;
            }
            set
            {
                base.Label = value;
            }
        }

        /// <summary>
        /// Builds the header row (index 0), one row per material and an optional trailing "new
        /// material" row. It also resets and re-derives the offsets that GetCellData, SetCellValue,
        /// OnEditButtonClick and the drag-and-drop handlers use. Rows carry only an index; cell
        /// contents come later from GetCellData.
        /// </summary>
        public override List<Melmedex.Utilities.Table.Row> GetRows()
        {
            List<Melmedex.Utilities.Table.Row> rows = new List<Melmedex.Utilities.Table.Row>();
            _materialRowStartIndex = -1;
            _loadRowStartIndex = -1;
            _newMaterialRow = -1;
            int index = 0;
            // index++ yields 0 for the row id and leaves index at 1, so index - 1 is also 0.
            // Material rows use the same idiom, so each row's id string equals its index.
            Melmedex.Utilities.Table.Row headerRow = new Melmedex.Utilities.Table.Row(index++.ToString(), index - 1);
            headerRow.Style = Melmedex.Utilities.Table.Row.RowStyle.HEADER;
            rows.Add(headerRow);

            // Replaced even when there is no container, so later range checks see an empty list
            // rather than references from a previous container.
            _materialRefs = new List<DataReference>();
            if (_container != null && _containerRef.IsAlive)
            {
                if (_isFavoriteItemsContainer)
                {
                    // load the records
                    if (!_container.Populated)
                    {
                        LoadFavoriteItems.InvokeAndWait(CurrentContext.AsCommandContext);
                        _favItems = null;
                    }

                    if (_favItems == null)
                    {
                        _favItems = new List<ItemRecord>();
                        _favItems.AddRange(Melmedex.EngineeringData.Commands.Addin.Favorite.Materials);
                    }

                    foreach (ItemRecord item in _favItems)
                    {
                        // AssociatedItem can be null for a favorite whose material is not found.
                        // The row is still added, and CreateFavoriteItemCell shows it read-only
                        // with a not-found suffix.
                        _materialRefs.Add(item.AssociatedItem);
                    }
                }
                else
                {
                    // The container read lock covers both the Count read used for capacity and the
                    // enumeration, so both see the same material set.
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, _containerRef))
                    {
                        _materialRefs.Capacity = _container.Library.GetMaterials().Count;
                        foreach (IMaterial material in _container.Library.GetMaterials())
                        {
                            _materialRefs.Add(Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(material));
                        }
                    }
                }

                foreach (DataReference matRef in _materialRefs)
                {
                    // A pending selection is resolved against the rows as they are listed. The
                    // transfer ID takes precedence over the name. The first match stores the
                    // reference and clears both criteria, so no later row can match. Dead or null
                    // references are skipped for matching but still get a row.
                    if (!string.IsNullOrEmpty(SelectedMaterialTransferId))
                    {
                        if (matRef != null && matRef.IsAlive)
                        {
                            IMaterial mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(matRef);
                            if (SelectedMaterialTransferId == mat.DataTransferID)
                            {
                                _selectedMaterialTag = matRef;
                                SelectedMaterialTransferId = string.Empty;
                                SelectedMaterialName = string.Empty;
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(SelectedMaterialName))
                    {
                        if (matRef != null && matRef.IsAlive)
                        {
                            IMaterial mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(matRef);
                            if (SelectedMaterialName == mat.DisplayName)
                            {
                                _selectedMaterialTag = matRef;
                                SelectedMaterialTransferId = string.Empty;
                                SelectedMaterialName = string.Empty;
                            }
                        }
                    }

                    rows.Add(new Melmedex.Utilities.Table.Row(index++.ToString(), index - 1));
                }
                // With a header at 0 and, for example, 3 materials, index ends at 4 and the start
                // index is 4 - 3 = 1. Materials then occupy rows 1 to 3.
                _materialRowStartIndex = index - _materialRefs.Count;
            }

            #region Mark the row for new material creation
            bool alphabeticalOrder = Melmedex.EngineeringData.Core.Preference.Instance.ShowMaterialsInAlphabetOrder;
            // The "new material" row is added only for a live, editable container. For a project
            // container it is also withheld while EditEngineeringData.IsViewingSlaveEDCell is
            // true. For example, with 3 materials and an editable library, _newMaterialRow is 4.
            if (_containerRef != null && _containerRef.IsAlive && Util.IsEDContainerEditable(CurrentContext.AsQueryContext, _containerRef))
            {
                if (!Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, _containerRef) || !EditEngineeringData.IsViewingSlaveEDCell)
                {
                    _newMaterialRow = index;
                    rows.Add(new Melmedex.Utilities.Table.Row(index++) { Style = Melmedex.Utilities.Table.Row.RowStyle.NEW });
                }
            }
            #endregion Mark the row for new material creation
            return rows;
        }
        #endregion GetRows

        /// <summary>
        /// Only the name column offers the auto filter; every other column index returns NONE.
        /// </summary>
        public override Melmedex.Utilities.Table.Column.ColumnFilter FilterOption(int columnIndex)
        {
            if (columnIndex == NAME_COLUMN)
                return Melmedex.Utilities.Table.Column.ColumnFilter.AUTOFILTER;
            else
                return Melmedex.Utilities.Table.Column.ColumnFilter.NONE;
        }

        /// <summary>
        /// Dispatches each cell by row: row 0 builds a header cell, _newMaterialRow builds an
        /// editable name prompt, and rows inside the material range go to the cell builder for the
        /// current container type. Any other row, or an unhandled column, returns null.
        /// </summary>
        public override TableCellInfo GetCellData(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
        {
            int rowIndex = row.Index;
            int colIndex = column.Index;

            TableCellInfo cellInfo = null;

            if (rowIndex == 0)
            {         // header
                cellInfo = CreateHeaderCell(colIndex);
            }
            else
            {
                // the row that representing the creation of a new material
                if (rowIndex == _newMaterialRow)
                {
                    switch (colIndex)
                    {
                        case NAME_COLUMN:
                            // The new-material name cell is a read-write string whose display text
                            // is a prompt and whose edit text starts empty. Committing a value
                            // reaches SetCellValue, which creates the material.
                            StringSpec spec = new StringSpec();
                            spec.Access = SpecAccess.READWRITE;
                            spec.Group = Locale.LocalizeString(EngineeringDataType.Material.ToString());
                            cellInfo = new TableCellInfo(spec, Locale.PromptNewMaterialName);
                            cellInfo.EditText = string.Empty;
                            break;
                        default:
                            cellInfo = Util.EmptyReadonlyCell;
                            break;
                    }
                }
                else if (_materialRowStartIndex > 0 && rowIndex >= _materialRowStartIndex && rowIndex < _materialRowStartIndex + _materialRefs.Count)
                {
                    DataReference matRef = _materialRefs[rowIndex - _materialRowStartIndex];
                    if (_isProjectContainer)
                    {
                        cellInfo = CreateProjectContainerCell(matRef, colIndex);
                    }
                    else if (_isFavoriteItemsContainer)
                    {
                        // The favorite item is taken from _favItems at the same offset as the
                        // reference, because GetRows filled _materialRefs from _favItems in the
                        // same order.
                        cellInfo = CreateFavoriteItemCell(_favItems[row.Index - _materialRowStartIndex], matRef, colIndex);
                    }
                    else
                    {
                        cellInfo = CreateLibraryContainerCell(matRef, colIndex);
                    }
                }
            }
            return cellInfo;
        }

        /// <summary>
        /// Create the cell for the column header
        /// </summary>
        /// <param name="colIndex">Index of the column</param>
        /// <returns>The cell inf for the column header</returns>
        protected TableCellInfo CreateHeaderCell(int colIndex)
        {
            TableCellInfo cell = null;

            if (colIndex == NAME_COLUMN)         // name column
            {
                if (_container == null)
                {
                    cell = new TableCellInfo(string.Empty, true);
                }
                else if (_isFavoriteItemsContainer)
                {
                    cell = new TableCellInfo(Locale.ContentsOfColumn + " " + Locale.FavoriteSources, true);
                }
                else if (_isProjectContainer)
                {
                    // A project header uses ASimInformation's label when its EngDataContainer is
                    // set. Otherwise it uses the container label held by ContainersTableModel.
                    if (ASimInformation.EngDataContainer == null)
                        cell = new TableCellInfo((Locale.ContentsOfColumn + ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic), true);
                    else
                        cell = new TableCellInfo((Locale.ContentsOfColumn + ASimInformation.Label), true);
                }
                else
                {
                    cell = new TableCellInfo((Locale.ContentsOfColumn + Locale.LocalizeString(_container.DisplayName)), true);
                }
            }
            else
            {
                if (_isProjectContainer)
                {
                    switch (colIndex)
                    {
                        case PROJ_COLOR_COLUMN:
                            // Icon-only headers carry an empty text, an image from Addin.Images
                            // and the column's meaning as a tooltip.
                            cell = new TableCellInfo(string.Empty, true) { Image = Addin.Images["ColorWheel16x16"], ToolTipText = Locale.ColorColumn };
                            break;
                        case PROJ_DESC_COLUMN:
                            cell = new TableCellInfo(Locale.DescriptionColumn, true);
                            break;
                        case PROJ_SOURCE_COLUMN:
                            cell = new TableCellInfo(Locale.SourceColumn, true);
                            break;
                        case PROJ_SUPPRESSED_COLUMN:
                            cell = new TableCellInfo(string.Empty, true);
                            cell.Image = Addin.Images["Suppress16x16"];
                            cell.ToolTipText = Locale.SuppressionColumn;
                            break;
                        default:
                            break;
                    }
                }
                else if (_isFavoriteItemsContainer)
                {
                    switch (colIndex)
                    {
                        case FAV_DESC_COLUMN:
                            cell = new TableCellInfo(Locale.DescriptionColumn, true);
                            break;
                        case FAV_SOURCE_COLUMN:
                            cell = new TableCellInfo(Locale.SourceColumn, true);
                            break;
                        case LIB_ADDTO_COLUMN:
                            cell = new TableCellInfo(string.Empty, true);
                            cell.DisplayText = Locale.InProjectColumn;
                            cell.ColSpan = 2;
                            break;
                        case FAV_DEFAULT_COLUMN:
                            cell = new TableCellInfo(string.Empty, true);
                            cell.Image = Addin.Images["DefaultMaterial16x16"];
                            cell.ToolTipText = Locale.DefaultMaterialForNewContainerColumn;
                            break;
                        default:
                            break;
                    }
                }
                else  // Library is active container
                {
                    switch (colIndex)
                    {
                        case LIB_DESC_COLUMN:
                            cell = new TableCellInfo(Locale.DescriptionColumn, true);
                            break;
                        case LIB_SOURCE_COLUMN:
                            cell = new TableCellInfo(Locale.SourceColumn, true);
                            break;
                        case LIB_ADDTO_COLUMN:
                            cell = new TableCellInfo(string.Empty, true);
                            cell.DisplayText = Locale.InProjectColumn;
                            cell.ColSpan = 2;
                            break;
                    }
                }
            }
            return cell;
        }

        /// <summary>
        /// Create the cell for the column for the project container
        /// </summary>
        /// <param name="matRef">Material data reference</param>
        /// <param name="colIndex">Index of the column</param>
        /// <returns>The cell information</returns>
        protected TableCellInfo CreateProjectContainerCell(DataReference matRef, int colIndex)
        {
            MaterialDataObject matObj = (matRef != null) ? CurrentContext.AsQueryContext.Project.Bind<MaterialDataObject>(matRef) : null;
            IMaterial mat = (matObj != null) ? matObj.AdaptedObject : null;
            TableCellInfo cellInfo = null;
            switch (colIndex)
            {
                case NAME_COLUMN:
                    DataReferenceSpec spec = new DataReferenceSpec();
                    spec.Access = SpecAccess.READWRITE;
                    // Each editable project cell starts read-write and is downgraded to read-only
                    // while a slave engineering-data cell is being viewed, or when the container
                    // is not editable.
                    if (EditEngineeringData.IsViewingSlaveEDCell)
                        spec.Access = SpecAccess.READONLY;
                    if (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false)
                        spec.Access = SpecAccess.READONLY;

                    spec.Group = Locale.LocalizeString(EngineeringDataType.Material.ToString());
                    cellInfo = new TableCellInfo(spec, (mat == null) ? (string.Empty) : mat.DisplayName);
                    // Tag must hold the reference before UpdateNodeImage runs, because that method
                    // reads the material from cellInfo.Tag.
                    cellInfo.Tag = matRef;
                    if (mat != null)
                    {
                        // The tooltip lists the display name, then the part before "<<" of each
                        // ">>"-separated glossary entry, one per line. For example, "a<<x>>b<<y"
                        // splits into "a<<x" and "b<<y", giving a tooltip of "Name", "a" and "b"
                        // on three lines.
                        if (mat.Glossary.Length > 0)
                        {
                            string sToolTip = mat.DisplayName;
                            string[] gLines = mat.Glossary.Split(new string[] { ">>" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string gLine in gLines)
                            {
                                sToolTip += "\n";
                                sToolTip += gLine.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries)[0];
                            }
                            cellInfo.ToolTipText = sToolTip;
                        }

                    }
                    // Suppressed materials are shown with struck-out text in the name column, as
                    // well as by the check state of the suppression column.
                    if (matObj != null && matObj.Suppressed)
                        cellInfo.FontStrikeOut = true;

                    UpdateNodeImage(cellInfo);
                    break;
                case PROJ_COLOR_COLUMN:
                    IVariableTable colorGroup;
                    TypedValue redTypedValue, greenTypedValue, blueTypedValue;
                    Melmedex.Utilities.Color cellColor;
                    // Reads datum 0 of the Red, Green and Blue variables in the Color data of the
                    // Appearance property. If any component is negative, the standard read-write
                    // cell color is used. Any exception on this path, for example a missing
                    // property or a null material, gives the next color from MaterialColorHandler
                    // instead.
                    try
                    {
                        IMaterialProperty materialAppearanceProperty = mat.GetPropertyByType("Appearance");
                        colorGroup = materialAppearanceProperty.GetMaterialPropertyDataByType("Color", string.Empty, string.Empty);
                        IDataVariable redVariable = colorGroup.GetVariableByType("Red");
                        IDataVariable greenVariable = colorGroup.GetVariableByType("Green");
                        IDataVariable blueVariable = colorGroup.GetVariableByType("Blue");
                        redTypedValue = redVariable.GetDatum(0, false);
                        greenTypedValue = greenVariable.GetDatum(0, false);
                        blueTypedValue = blueVariable.GetDatum(0, false);
                        int intR = (int)redTypedValue.Value;
                        int intG = (int)greenTypedValue.Value;
                        int intB = (int)blueTypedValue.Value;
                        if (intR >= 0 && intG >= 0 && intB >= 0)
                        {
                            cellColor = new Melmedex.Utilities.Color()
                            {
                                Red = (byte)redTypedValue.Value,
                                Green = (byte)greenTypedValue.Value,
                                Blue = (byte)blueTypedValue.Value
                            };
                        }
                        else cellColor = TableView.ReadWriteCellColor;
                    }
                    catch (Exception)
                    {
                        cellColor = Melmedex.EngineeringData.Core.MaterialColorHandler.Instance().NextColor();
                    }

                    RgbColorSpec cSpec = new RgbColorSpec();
                    cSpec.Access = SpecAccess.READWRITE;
                    if (EditEngineeringData.IsViewingSlaveEDCell)
                        cSpec.Access = SpecAccess.READONLY;                    
                    if (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false)
                        cSpec.Access = SpecAccess.READONLY;

                    // The last argument marks the color cell read-only under the same conditions
                    // that set the spec to READONLY above.
                    cellInfo = new TableCellInfo(cSpec, cellColor, Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false || EditEngineeringData.IsViewingSlaveEDCell);
                    break;
                case PROJ_DESC_COLUMN:
                    cellInfo = new TableCellInfo((mat != null) ? Locale.LocalizeString(mat.Description) : string.Empty, (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false) || EditEngineeringData.IsViewingSlaveEDCell);
                    cellInfo.Tag = matRef;
                    break;
                case PROJ_SOURCE_COLUMN:
                    string uniqueSource = null;
                    if ((mat != null) && !string.IsNullOrEmpty(mat.UniqueSource(CurrentContext.AsQueryContext)))
                    {
                        // The cell shows the unique ID parsed from the material's source string,
                        // with a shortened path as its tooltip. That tooltip is replaced below
                        // when a link-status icon is found.
                        string fileName = DataProviderManager.GetUniqueIDFromDataSourceStr(mat.UniqueSource(CurrentContext.AsQueryContext));
                        cellInfo = new TableCellInfo(fileName, true);
                        cellInfo.Tag = matRef;
                        cellInfo.WordWrap = false;
                        cellInfo.ToolTipText = CollapsePath(fileName);
                        uniqueSource = mat.UniqueSource(CurrentContext.AsQueryContext);
                    }
                    else
                    {
                        cellInfo = Util.NewEmptyReadOnlyCell(matRef);
                    }

                    // The link-status icon and its tooltip come from GetSourceIconForMaterial. A
                    // null or empty icon key leaves the cell without an image.
                    if (!string.IsNullOrEmpty(uniqueSource))
                    {
                        string tooltipText = string.Empty;
                        string iconKey = GetSourceIconForMaterial(matRef, uniqueSource, out tooltipText);
                        if (!string.IsNullOrEmpty(iconKey))
                        {
                            cellInfo.Image = Addin.Images[iconKey];
                            cellInfo.ToolTipText = tooltipText;
                        }
                    }

                    cellInfo.BackColor = TableView.ReadWriteCellColor;
                    break;
                case PROJ_SUPPRESSED_COLUMN:
                    BooleanSpec sSpec = new BooleanSpec();
                    sSpec.Access = SpecAccess.READWRITE;
                    if (EditEngineeringData.IsViewingSlaveEDCell)
                        sSpec.Access = SpecAccess.READONLY;                    
                    if (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false)
                        sSpec.Access = SpecAccess.READONLY;

                    // The value is bool.ToString(), that is "True" or "False". SetCellValue turns
                    // it back into a bool with bool.Parse when the check box is edited.
                    cellInfo = new TableCellInfo(sSpec, (matObj == null) ? false.ToString() : matObj.Suppressed.ToString());
                    if (matObj != null && matObj.Suppressed == true)
                    {
                        cellInfo.ToolTipText = Locale.SuppressedCell;
                    }
                    else
                    {
                        cellInfo.ToolTipText = Locale.UnsuppressedCell;
                    }
                    cellInfo.BackColor = TableView.ReadWriteCellColor;
                    cellInfo.Tag = matRef;
                    break;
                default:
                    break;
            }
            return cellInfo;
        }

        /// <summary>
        /// Shortens a backslash path to its first and last parts for tooltips. Empty segments are
        /// dropped, and fewer than three parts returns the input unchanged. For example,
        /// "C:\a\b\file.xml" splits into C:, a, b and file.xml and becomes "C:\...\file.xml", while
        /// "C:\file.xml" stays as it is.
        /// </summary>
        private string CollapsePath(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath)) return fullPath;
            string[] larr = fullPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            if (larr.Length < 3)
                return fullPath;
            else
                return string.Concat(larr[0], "\\...\\", larr.Last());
        }

        /// <summary>
        /// Create the cell for the column for the favorite items container
        /// </summary>
        /// <param name="item">The favorite item</param>
        /// <param name="matRef">Material reference</param>
        /// <param name="colIndex">Index of the column</param>
        /// <returns>The cell information</returns>
        protected TableCellInfo CreateFavoriteItemCell(ItemRecord item, DataReference matRef, int colIndex)
        {
            MaterialDataObject matObj = (matRef != null) ? CurrentContext.AsQueryContext.Project.Bind<MaterialDataObject>(matRef) : null;
            IMaterial mat = (matObj != null) ? matObj.AdaptedObject : null;
            TableCellInfo cellInfo = null;
            switch (colIndex)
            {
                case NAME_COLUMN:
                    DataReferenceSpec spec = new DataReferenceSpec();
                    // for favorite container, only allow edit from local, not from upstream
                    spec.Access = (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container)) ? (SpecAccess.READWRITE) : (SpecAccess.READONLY);
                    spec.Group = Locale.LocalizeString(EngineeringDataType.Material.ToString());
                    if(item.AssociatedItem == null)
                    {
                        spec.Access = SpecAccess.READONLY;
                        cellInfo = new TableCellInfo(spec, item.Name + " [" + Locale.NotFoundFavoriteItem + "]");
                        cellInfo.Tag = item;
                    }
                    else
                    {
                        cellInfo = new TableCellInfo(spec, Locale.LocalizeString(item.Name));
                        cellInfo.Tag = matRef;
                    }

                    if (item.IsDefault)
                    {
                        cellInfo.Image = Addin.Images[item.IsUserItem ? "Material24x16" : "Material24x16"];
                    }
                    else
                    {
                        cellInfo.Image = Addin.Images[item.IsUserItem ? "Material24x16" : "Material24x16"];
                    }
                    break;
                case LIB_ADDTO_COLUMN:
                    // show the add icon
                    cellInfo = new TableCellInfo(string.Empty, true);
                    // While a slave engineering-data cell is being viewed, the add button is
                    // replaced by an empty read-only cell.
                    if (EditEngineeringData.IsViewingSlaveEDCell)
                        cellInfo = Util.NewEmptyReadOnlyCell(matRef);
                    else
                    {
                        cellInfo.ShowEditButton = true;
                        cellInfo.ButtonImage = Addin.Images["Add12x12"];
                        cellInfo.ToolTipText = Locale.AddToProject(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);
                        cellInfo.Tag = matRef;
                        cellInfo.BackColor = TableView.ReadWriteCellColor;
                    }
                    break;
                case LIB_INPROJ_COLUMN:
                    // show the icon if the item has been added to the target container
                    cellInfo = new TableCellInfo(string.Empty, true);
                    cellInfo.Tag = matRef;

                    // The in-project marker is set when any material in the container selected in
                    // ContainersTableModel has the same non-empty unique source as the favorite
                    // (exact comparison) and a NameInSource equal to the favorite's display name.
                    // The first match ends the search. With no match, the tooltip reports that the
                    // item is not used.
                    EDContainer targetContainer = Melmedex.EngineeringData.Commands.Util.GetEDContainer(CurrentContext.AsQueryContext, ContainersTableModel.Instance(this.View.Workspace).Container, false);
                    foreach (IMaterial projMat in targetContainer.Library.GetMaterials())
                    {
                        if (!string.IsNullOrEmpty(projMat.UniqueSource(CurrentContext.AsQueryContext)) &&
                            item.Source == projMat.UniqueSource(CurrentContext.AsQueryContext) && projMat.NameInSource == item.DisplayName)
                        {
                            cellInfo.Image = Addin.Images["EngData16x16"];
                            cellInfo.ToolTipText = Locale.UsedInProject(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);
                            break;
                        }
                    }

                    if (cellInfo.Image == null)
                        cellInfo.ToolTipText = Locale.NotUsedInProject(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);

                    cellInfo.BackColor = TableView.ReadWriteCellColor;

                    break;
                case FAV_DEFAULT_COLUMN:
                    // show whether the item is used as default
                    cellInfo = new TableCellInfo(item.IsDefault, EditEngineeringData.IsViewingSlaveEDCell);
                    cellInfo.Tag = matRef;
                    cellInfo.ToolTipText = Locale.DefaultMaterialForNewContainerCell;
                    cellInfo.BackColor = TableView.ReadWriteCellColor;
                    break;
                case FAV_SOURCE_COLUMN:
                    // When LibraryManager knows the favorite's source, the cell text is the unique
                    // ID parsed from it, and the record's DataSourceAsString is used for the icon.
                    // Otherwise the raw source string is shown. In this layout
                    // GetSourceIconForMaterial returns the in-sync icon straight away.
                    LibraryRecord libRecord = Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetRecord(item.Source);
                    string uniqueSource = item.Source;
                    if (libRecord != null)
                    {
                        cellInfo = new TableCellInfo(DataProviderManager.GetUniqueIDFromDataSourceStr(uniqueSource), true);
                        cellInfo.Tag = matRef;
                        cellInfo.WordWrap = false;

                        uniqueSource = libRecord.DataSourceAsString;
                    }
                    else
                    {
                        cellInfo = new TableCellInfo(uniqueSource, true);
                        cellInfo.Tag = matRef;
                    }

                    if (!string.IsNullOrEmpty(uniqueSource))
                    {
                        string tooltipText = "";
                        string iconKey = GetSourceIconForMaterial(matRef, uniqueSource, out tooltipText);
                        if (!string.IsNullOrEmpty(iconKey))
                        {
                            cellInfo.Image = Addin.Images[iconKey];
                            cellInfo.ToolTipText = tooltipText;
                        }
                    }

                    cellInfo.BackColor = TableView.ReadWriteCellColor;
                    break;
                case FAV_DESC_COLUMN:
                    // The favorite's description is read-only when the container is not editable.
                    cellInfo = new TableCellInfo((mat == null) ? (string.Empty) : (mat.Description), Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false);
                    cellInfo.Tag = matRef;
                    break;
                default:
                    break;
            }
            return cellInfo;
        }

        /// <summary>
        /// Create the cell for ths column fro the library container
        /// </summary>
        /// <param name="matRef">Material reference</param>
        /// <param name="colIndex">Index of the column</param>
        /// <returns>The cell information</returns>
        protected TableCellInfo CreateLibraryContainerCell(DataReference matRef, int colIndex)
        {
            MaterialDataObject matObj = (matRef != null) ? CurrentContext.AsQueryContext.Project.Bind<MaterialDataObject>(matRef) : null;
            IMaterial mat = (matObj != null) ? matObj.AdaptedObject : null;
            TableCellInfo cellInfo = null;
            switch (colIndex)
            {
                case NAME_COLUMN:
                    DataReferenceSpec spec = new DataReferenceSpec();
                    spec.Access = (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container)) ? (SpecAccess.READWRITE) : (SpecAccess.READONLY);
                    spec.Group = Locale.LocalizeString(EngineeringDataType.Material.ToString());
                    cellInfo = new TableCellInfo(spec, Locale.LocalizeString(mat.DisplayName));
                    cellInfo.Tag = matRef;
                    // Same glossary tooltip format as in the project layout: the display name
                    // followed by the text before "<<" of each ">>"-separated entry.
                    if (mat.Glossary.Length > 0)
                    {
                        string sToolTip = mat.DisplayName;
                        string[] gLines = mat.Glossary.Split(new string[] { ">>" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string gLine in gLines)
                        {
                            sToolTip += "\n";
                            sToolTip += gLine.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries)[0];
                        }
                        cellInfo.ToolTipText = sToolTip;
                    }
                    UpdateNodeImage(cellInfo);
                    break;

                case LIB_ADDTO_COLUMN:
                    // show the add icon
                    cellInfo = new TableCellInfo(string.Empty, true);
                    // While a slave engineering-data cell is being viewed, the add button is
                    // replaced by an empty read-only cell. Clicking the button reaches
                    // OnEditButtonClick.
                    if (EditEngineeringData.IsViewingSlaveEDCell)
                        cellInfo = Util.NewEmptyReadOnlyCell(matRef);
                    else
                    {
                        cellInfo.ShowEditButton = true;
                        cellInfo.ButtonImage = Addin.Images["Add12x12"];
                        if(ASimInformation.EngDataContainer == null)
                            cellInfo.ToolTipText = Locale.AddToProject(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);
                        else
                            cellInfo.ToolTipText = Locale.AddToProject(string.Empty, ASimInformation.EngDataContainer.Name);
                        cellInfo.Tag = matRef;
                        cellInfo.BackColor = TableView.ReadWriteCellColor;
                    }
                    break;
                case LIB_INPROJ_COLUMN:
                    // show the icon if the item has been added to the target container
                    cellInfo = new TableCellInfo(string.Empty, true);
                    cellInfo.Tag = matRef;

                    EDContainer targetContainer = null;
                    if (ASimInformation.EngDataContainer == null)
                        targetContainer = Melmedex.EngineeringData.Commands.Util.GetEDContainer(CurrentContext.AsQueryContext, ContainersTableModel.Instance(this.View.Workspace).Container, false);
                    else
                        targetContainer = Melmedex.EngineeringData.Commands.Util.GetEDContainer(CurrentContext.AsQueryContext, ASimInformation.EngDataContainer.ContainerReference, false);

                    foreach (IMaterial projMat in targetContainer.Library.GetMaterials())
                    {
                        if (!string.IsNullOrEmpty(projMat.UniqueSource(CurrentContext.AsQueryContext)))
                        {
                            LibraryRecord record = Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetRecord(projMat.UniqueSource(CurrentContext.AsQueryContext));
                            // A target-container material counts as coming from this library when
                            // its unique source resolves to a LibraryManager record whose
                            // container reference equals _containerRef, and its NameInSource
                            // equals this material's display name. The first match sets the icon
                            // and ends the loop.
                            if (record != null && record.Container != null && ((DataObjectContainer)record.Container).ContainerReference == this._containerRef &&
                                projMat.NameInSource == mat.DisplayName)
                            {
                                cellInfo.Image = Addin.Images["EngData16x16"];
                                if(ASimInformation.EngDataContainer == null)
                                    cellInfo.ToolTipText = Locale.UsedInProject(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);
                                else
                                    cellInfo.ToolTipText = Locale.AddToProject(string.Empty, ASimInformation.EngDataContainer.Name);
                                break;
                            }
                        }
                    }

                    if (cellInfo.Image == null)
                    {
                        if (ASimInformation.EngDataContainer == null)
                            cellInfo.ToolTipText = Locale.NotUsedInProject(ContainersTableModel.Instance(this.View.Workspace).CoordinateInProjectSchematic, ContainersTableModel.Instance(this.View.Workspace).ContainerLabelInProjectSchematic);
                        else
                            cellInfo.ToolTipText = Locale.AddToProject(string.Empty, ASimInformation.EngDataContainer.Name);
                    }
                    cellInfo.BackColor = TableView.ReadWriteCellColor;

                    break;
                // Shows the unique ID parsed from the material's own source. A material without a
                // source gets an empty read-only cell and no icon.
                case LIB_SOURCE_COLUMN:
                    string source = null;
                    if (mat != null && !string.IsNullOrEmpty(mat.UniqueSource(CurrentContext.AsQueryContext)))
                    {
                        LibraryRecord record =
                        Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetRecord(mat.UniqueSource(CurrentContext.AsQueryContext));
                        cellInfo = new TableCellInfo(DataProviderManager.GetUniqueIDFromDataSourceStr(mat.UniqueSource(CurrentContext.AsQueryContext)), true);
                        cellInfo.Tag = matRef;
                        cellInfo.WordWrap = false;
                        source = mat.UniqueSource(CurrentContext.AsQueryContext);
                    }
                    else
                    {
                        LibraryRecord record =
                        Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetRecord(_container);
                        cellInfo = Util.NewEmptyReadOnlyCell(matRef);
                    }

                    if (!string.IsNullOrEmpty(source))
                    {
                        string tooltipText = "";
                        string iconKey = GetSourceIconForMaterial(matRef, source, out tooltipText);
                        if (!string.IsNullOrEmpty(iconKey))
                        {
                            cellInfo.Image = Addin.Images[iconKey];
                            cellInfo.ToolTipText = tooltipText;
                        }
                    }

                    cellInfo.BackColor = TableView.ReadWriteCellColor;
                    break;
                case LIB_DESC_COLUMN:
                    cellInfo = new TableCellInfo((mat == null) ? (string.Empty) : (Locale.LocalizeString(mat.Description)), Util.IsEDContainerEditable(CurrentContext.AsQueryContext, this.Container) == false);
                    cellInfo.Tag = matRef;
                    break;
                default:
                    break;
            }
            return cellInfo;
        }

        /// <summary>
        /// Sets the material icon on a name cell whose Tag is a DataReference of type "Material";
        /// any other tag is left alone. An attention overlay is merged onto the icon when
        /// GetMaterialState reports anything other than CS_UPTODATE.
        /// </summary>
        protected void UpdateNodeImage(TableCellInfo cell)
        {
            DataReference dr = cell.Tag as DataReference;
            if (dr == null)
                return;

            switch (dr.Type)
            {
                case "Material":
                    {
                        Melmedex.UI.Toolkit.Image matImage = null;
                        IMaterial mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(dr);

                        // check whether it is a user default material
                        if (!string.IsNullOrEmpty(mat.UniqueSource(CurrentContext.AsQueryContext)))
                        {
                            // The default-materials list is read while holding
                            // FavoriteManager.ClassLock. The lockTaken pattern releases the lock
                            // in finally only if Monitor.Enter actually acquired it, even if the
                            // loop throws.
                            bool lockTaken = false;
                            try
                            {
                                Monitor.Enter(FavoriteManager.ClassLock, ref lockTaken);
                                foreach (ItemRecord item in Melmedex.EngineeringData.Commands.Addin.Favorite.DefaultMaterials)
                                {
                                    // A default material matches on the source string compared
                                    // case-insensitively and on the exact item name against
                                    // NameInSource.
                                    if (string.Compare(mat.UniqueSource(CurrentContext.AsQueryContext), item.Source, true) == 0 && item.Name == mat.NameInSource)     // check for match
                                    {
                                        matImage = Addin.Images["Material24x16"];
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                if (lockTaken)
                                {
                                    Monitor.Exit(FavoriteManager.ClassLock);
                                }
                            }
                        }

                        if (matImage == null)
                        {
                            matImage = Addin.Images["Material24x16"];
                        }

                        // now get the annotations and stack them up

                        // object states
                        EnumState matState = GetMaterialState.InvokeAndWait(CurrentContext.AsQueryContext, dr);
                        if (matState != EnumState.CS_UPTODATE)                  // attention required
                        {
                            Melmedex.UI.Toolkit.Image ar = Addin.Images["AttentionRequired24x16"];
                            if (ar != null)
                            {
                                matImage = Melmedex.UI.Toolkit.Image.CreateMergedImage(matImage, ar);
                            }
                        }
                        cell.Image = matImage;
                    }
                    break;
            }
        }

        #region Sources Icon
        /// <summary>
        /// Returns the icon key for a material's link to its data source and sets the tooltip
        /// through the out parameter. The key is "LinkEqual16x16" when in sync, "LinkNotEqual16x16"
        /// when changed and "LinkNotFound16x16" when the source or material is missing. It returns
        /// null when the reference does not bind. For favorites it returns the in-sync key at once,
        /// without binding or reading any source.
        /// </summary>
        private string GetSourceIconForMaterial(DataReference materialRef, string librarySource, out string tooltipText)
        {
            tooltipText = Locale.SourceInSync(CollapsePath(DataProviderManager.GetUniqueIDFromDataSourceStr(librarySource)));

            if (_isFavoriteItemsContainer)
                return "LinkEqual16x16";

            string matIconKey = "LinkEqual16x16";
            bool sourceExist = false;
            bool matExistInSorce = false;
            bool sameContent = false;
            IMaterial mat = CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(materialRef);
            if (mat == null)
                return null;

            // source exists
            string sourceStr = mat.UniqueSource(CurrentContext.AsQueryContext);
            // The material's own unique source takes precedence. The librarySource argument is
            // used only when the material has none.
            if (string.IsNullOrEmpty(sourceStr) && !string.IsNullOrEmpty(librarySource))
            {
                sourceStr = librarySource;
            }

            // update the last access time
            SourceStatus sourceStatus = null;
            // A cache hit has its access time refreshed here, even if the source turns out not to
            // exist, so CleanMaterialSourceCache keeps the entry for another ten minutes.
            _DictSourceStatus.TryGetValue(sourceStr, out sourceStatus);
            if (sourceStatus != null)
                sourceStatus.lastStatusAccess = DateTime.Now;

            IMaterial sourceMat = null;

            sourceExist = DataProviderManager.DataSourceExists(sourceStr);
            if (sourceExist)
            {
                Melmedex.EngineeringData.DataProvider.Interfaces.IDataSource source = DataProviderManager.CreateDataSource(sourceStr);
                IMaterialColl materials = new MaterialCollClass();
                // check last change time
                if (sourceStatus == null || (sourceStatus != null && source.DataItem.HasChanged(sourceStatus.lastRead)))
                {
                    // The source is re-read when it has no cache entry or its data item reports a
                    // change since the stored lastRead token. The result replaces the cached
                    // materials and token. Otherwise the cached collection is reused, so repeated
                    // cell paints do not reload the file.
                    Melmedex.EngineeringData.Core.IReaderWriterItf reader = DataProviderManager.GetDataSourceReader();
                    reader.Load(sourceStr, (Object)materials, (string)null, false, Melmedex.EngineeringData.Commands.Addin.MasterMaterial);
                    if (sourceStatus == null)
                    {
                        sourceStatus = new SourceStatus();
                    }

                    // update the last read time
                    sourceStatus.lastRead = source.DataItem.LastUpdateToken;
                    sourceStatus.materialsInSource = materials;
                    // update the last access time
                    sourceStatus.lastStatusAccess = DateTime.Now;
                    _DictSourceStatus[sourceStr] = sourceStatus;
                }
                else if (sourceStatus != null)
                {
                    materials = sourceStatus.materialsInSource;
                }

                // The source material is matched by NameInSource. sameContent here only means that
                // a match exists with a non-empty display name. The content comparison itself is
                // mat.EqualsTo(sourceMat) below.
                sourceMat = materials.GetByName(mat.NameInSource);
                if (sourceMat != null)
                {
                    sameContent = (string.IsNullOrEmpty(sourceMat.DisplayName) == false);
                }
                else
                {
                    sameContent = false;
                }
            }

            matExistInSorce = mat.EqualsTo(sourceMat);
            tooltipText = Locale.SourceInSync(CollapsePath(DataProviderManager.GetUniqueIDFromDataSourceStr(sourceStr)));

            // A found source with a matching material stays "LinkEqual16x16" unless all three
            // hold: the material differs from the source copy, GetLastState returns false, and the
            // last change type is not ED_NOCHANGE. In that case it becomes "LinkNotEqual16x16". A
            // missing source or missing material gives "LinkNotFound16x16".
            if (sourceExist && (sameContent != false))        // the source exists and the material with the same name/type exists
            {
                EnumEDChangedType lastChangeType;
                string changeSource;
                if (!matExistInSorce && !mat.GetLastState(out lastChangeType, out changeSource) && lastChangeType != EnumEDChangedType.ED_NOCHANGE)
                {
                    matIconKey = "LinkNotEqual16x16";
                    tooltipText = Locale.SourceOutOfSync(CollapsePath(DataProviderManager.GetUniqueIDFromDataSourceStr(sourceStr)));
                }
            }
            else      // source or material not there
            {
                matIconKey = "LinkNotFound16x16";
                tooltipText = Locale.SourceDoesNotExist(CollapsePath(DataProviderManager.GetUniqueIDFromDataSourceStr(sourceStr)));
            }
            return matIconKey;
        }
        #endregion Sources Icon

        /// <summary>
        /// Applies an edited cell value and returns whether the row was handled. Material rows
        /// return true even for columns with no case. Rows outside the new-material and material
        /// ranges return false. Each change is made through a command invoked synchronously, not by
        /// changing the material directly.
        /// </summary>
        public override bool SetCellValue(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string value)
        {
            if (row.Index == this._newMaterialRow)
            {
                switch (column.Index)
                {
                    case NAME_COLUMN:
                        if (!string.IsNullOrEmpty(value))
                        {
                            // Creates the material in the shown container and sets
                            // _newMaterialCreated, so that AdjustSavedUIState focuses the new row
                            // on the next UI state adjustment. An empty name is rejected with
                            // false. Any column other than the name column throws
                            // ArgumentException.
                            Commands.CreateMaterial.InvokeAndWait(CurrentContext.AsCommandContext, this._containerRef, value);
                            this._newMaterialCreated = true;
                        }
                        else
                            return false;
                        break;
                    default:
                        throw new ArgumentException("Incorrect column: " + column.Index);
                }
            }
            else if (row.Index >= _materialRowStartIndex && row.Index < _materialRowStartIndex + _materialRefs.Count)
            {
                DataReference rowEntity = _materialRefs[row.Index - _materialRowStartIndex];
                // Only non-null references of type "Material" are edited. Anything else returns
                // false before any command runs.
                if (rowEntity == null || rowEntity.Type != "Material")
                    return false;
                if (_isProjectContainer)
                {
                    switch (column.Index)
                    {
                        case NAME_COLUMN:
                            if (!string.IsNullOrEmpty(value))
                            {
                                string oldName;
                                // The current name is read under a container read lock, and the
                                // rename command runs only when the value differs, so an unchanged
                                // edit issues no command.
                                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, rowEntity.Container))
                                {
                                    IMaterial mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(rowEntity);
                                    oldName = mat.DisplayName;
                                }
                                if (oldName != value)
                                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, "DisplayName", value);
                            }
                            break;
                        case PROJ_COLOR_COLUMN:
                            // The color arrives as space-separated integers. For example, "255 128
                            // 0" parses to red 255, green 128 and blue 0 for SetMaterialColor.
                            // int.Parse throws on text that is not a number.
                            string[] arrayColorString = (value.Split(new string[] { " " }, StringSplitOptions.None));
                            List<int> rgb = arrayColorString.Select(stringColor => int.Parse(stringColor)).ToList<int>();
                            SetMaterialColor.InvokeAndWait(rowEntity, rgb[0], rgb[1], rgb[2]);
                            break;
                        case PROJ_DESC_COLUMN:
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, "Description", value);
                            break;
                        case PROJ_SUPPRESSED_COLUMN:
                            // bool.Parse accepts "True" or "False" in any letter case, matching
                            // the text produced by the suppression cell.
                            bool isSuppressed = bool.Parse(value);
                            SetSuppression.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, isSuppressed);
                            break;
                        default:
                            break;
                    }
                }
                else if (_isFavoriteItemsContainer)
                {
                    switch (column.Index)
                    {
                        case FAV_DESC_COLUMN:
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, "Description", value);
                            break;
                        case NAME_COLUMN:
                            if (!string.IsNullOrEmpty(value))
                            {
                                string oldName;
                                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, rowEntity.Container))
                                {
                                    IMaterial mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(rowEntity);
                                    // The old name is localized because the favorites name cell
                                    // displays the localized name. Comparing localized with
                                    // localized avoids renaming when the displayed text is
                                    // committed unchanged.
                                    oldName = Locale.LocalizeString(mat.DisplayName);
                                }
                                if (oldName != value)
                                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, "DisplayName", value);
                            }
                            break;
                        case FAV_DEFAULT_COLUMN:
                            // Toggles whether the favorite is a project default. Each call passes
                            // the item name, the unique ID, company and provider name parsed from
                            // the item's source, and the data type name. A reference with no
                            // favorite record does nothing, and an unmapped entity type returns
                            // false.
                            ItemRecord itemRecord = Melmedex.EngineeringData.Commands.Addin.Favorite.GetItem(rowEntity);
                            if (itemRecord == null)
                                break;

                            EngineeringDataType dataType = EngineeringDataType.Material;
                            switch (rowEntity.Type)
                            {
                                case "Material":
                                    dataType = EngineeringDataType.Material;
                                    break;
                                case "Load":
                                    dataType = EngineeringDataType.Load;
                                    break;
                                case "BeamSection":
                                    dataType = EngineeringDataType.BeamSection;
                                    break;
                                default:
                                    return false;
                            }

                            if (itemRecord.IsDefault)
                            {
                                RemoveFromProjectDefaults.InvokeAndWait(CurrentContext.AsCommandContext, itemRecord.Name, DataProviderManager.GetUniqueIDFromDataSourceStr(itemRecord.Source),
                                    DataProviderManager.GetCompanyFromSourceString(itemRecord.Source), DataProviderManager.GetProviderNameFromSourceString(itemRecord.Source), dataType.ToString());
                            }
                            else
                            {
                                AddToProjectDefaults.InvokeAndWait(CurrentContext.AsCommandContext, itemRecord.Name, DataProviderManager.GetUniqueIDFromDataSourceStr(itemRecord.Source),
                                    DataProviderManager.GetCompanyFromSourceString(itemRecord.Source), DataProviderManager.GetProviderNameFromSourceString(itemRecord.Source), dataType.ToString());
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (column.Index)
                    {
                        case NAME_COLUMN:
                            if (!string.IsNullOrEmpty(value))
                            {
                                string oldName;
                                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, rowEntity.Container))
                                {
                                    IMaterial mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(rowEntity);
                                    oldName = mat.DisplayName;
                                }
                                if (oldName != value)
                                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, "DisplayName", value);
                            }
                            break;
                        case LIB_DESC_COLUMN:
                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, rowEntity, "Description", value);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Handles the add-to-project button. The row's material is read again from its source into
        /// the target container with ReadMaterial, and the cell text is returned unchanged. A null
        /// reference does nothing. Adding is refused with a message box while the material's own
        /// container is editable.
        /// </summary>
        public override string OnEditButtonClick(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string value)
        {
            DataReference rowEntity = _materialRefs[row.Index - _materialRowStartIndex];
            if (rowEntity == null)
                return value;

            if (Util.IsEDContainerEditable(CurrentContext.AsQueryContext, rowEntity.Container))
            {
                MessageBox.Show(UIManager.Instance.MainWindow.Window, Locale.CannotAddToProjectWhileLibraryInEditMode, Locale.InvalidOperation, MessageBoxType.OK, MessageBoxButtons.OK);
                return value;
            }

            IMaterial mat = CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(rowEntity);
            DataContainerReference targetEDContainerRef = null;
            // The target is ASimInformation's container when it is set. Otherwise it is the
            // container currently selected in ContainersTableModel.
            if (ASimInformation.EngDataContainer == null)
                targetEDContainerRef = ContainersTableModel.Instance(this.View.Workspace).Container;
            else
                targetEDContainerRef = ASimInformation.EngDataContainer.ContainerReference;

            ReadMaterial.InvokeAndWait(CurrentContext.AsCommandContext, targetEDContainerRef, mat.NameInSource, DataProviderManager.GetUniqueIDFromDataSourceStr(mat.UniqueSource(CurrentContext.AsCommandContext)),
                DataProviderManager.GetCompanyFromSourceString(mat.UniqueSource(CurrentContext.AsCommandContext)), DataProviderManager.GetProviderNameFromSourceString(mat.UniqueSource(CurrentContext.AsCommandContext)));

            TriggerCellChange();
            return value;
        }

        #region Model signals handler
        public override void OnActivated(View view, bool explicitelyActivated)
        {
            base.OnActivated(view, explicitelyActivated);

            // Runs only for a visible project container. If any upstream container has changed,
            // the user is asked once per activation whether to read the changes, and Yes runs
            // RefreshCommand on the shown container.
            if (_isProjectContainer && View != null && View.Control.Visible && Container != null)         // Project EDContainer, and visible
            {
                Output<SourceContainerDictionary> unrefreshedSourcedContainerDict = new Output<SourceContainerDictionary>();
                GetModifiedUpstreamContainersQuery.InvokeAndWait(CurrentContext.AsQueryContext, Container, unrefreshedSourcedContainerDict);
                    SourceContainerDictionary dict = unrefreshedSourcedContainerDict.Get();

                if (dict.Count > 0)    // there is out-of-sync data sources
                {
                    DialogResult result = MessageBox.Show(UIManager.Instance.MainWindow.Window, Locale.ReadChangedUpstreamData, Locale.MELMEDEXWorkbench, MessageBoxType.Question, MessageBoxButtons.YesNo);    // ask
                    if (result == DialogResult.Yes)
                    {
                        RefreshCommand.InvokeAndWait(CurrentContext.AsCommandContext, Container);
                    }
                }
            }
        }

        public override void OnDeactivated(View view, bool explicitelyDeactivated)
        {
            base.OnDeactivated(view, explicitelyDeactivated);
        }
        #endregion Model signals handler

        #region Drag N Drop
        /// <summary>
        /// Accepts a drag that carries a toolbox material property or a custom model; the custom
        /// model sets the Link effect. Any other payload is handled by the base model. Whether the
        /// drop is really allowed is decided per row in OnDragMove.
        /// </summary>
        public override bool OnDragEnter(DragEventArgs args, View view, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
        {
            Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty prop = args.Data.GetData(typeof(Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty)) as Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty;
            if (prop != null)
                return true;

            CustomModelTag customModel = args.Data.GetData(typeof(CustomModelTag)) as CustomModelTag;
            if (customModel != null)
            {
                args.Effect = DragDropEffects.Link;
                return true;
            }

            return base.OnDragEnter(args, view, row, column);
        }

        /// <summary>
        /// Sets the drag effect for the row under the cursor. The header and the new-material row
        /// refuse. Material rows accept a payload only when the material is not suppressed for
        /// editing and the container is editable. A project container additionally refuses while a
        /// slave cell is being viewed. For other rows with a supported payload the effect is left
        /// unchanged.
        /// </summary>
        public override void OnDragMove(DragEventArgs args, View view, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
        {
            if (row == null || column == null)
                return;

            if (row.Index == 0 || row.Index == _newMaterialRow)
            {
                args.Effect = DragDropEffects.None;
                return;
            }

            //
            // the DND is only valid when dragging onto a valid material while
            // the container is in edit mode
            //

            CustomModelTag customModel = args.Data.GetData(typeof(CustomModelTag)) as CustomModelTag;
            Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty newProp = args.Data.GetData(typeof(Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty)) as Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty;
            if (newProp != null || customModel != null)
            {
                if (row.Index >= _materialRowStartIndex && row.Index < _materialRowStartIndex + _materialRefs.Count)
                {
                    DataReference material = _materialRefs[row.Index - _materialRowStartIndex];
                    if (material == null || material.Type != "Material")
                    {
                        args.Effect = DragDropEffects.None;
                        return;
                    }

                    bool suppressed = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, material);
                    if (suppressed || Util.IsEDContainerEditable(CurrentContext.AsQueryContext, _containerRef) == false || (_isProjectContainer && EditEngineeringData.IsViewingSlaveEDCell))
                    {   // not editing?
                        args.Effect = DragDropEffects.None;
                        return;
                    }

                    if (customModel != null)
                    {
                        args.Effect = DragDropEffects.Link;
                        return;
                    }

                    IMaterial mat;
                    IMaterialProperty matProp;
                    // A property payload is refused when the material already has that property
                    // type. The exception is when the definition-method preference is on and the
                    // property has no table for the dragged method and behavior. A material
                    // without the property accepts the payload.
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, material.Container))
                    {
                        mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(material);
                        matProp = mat.MaterialProperties.GetByType(newProp.Name);
                        // if the material already contains the property, only allow the dnd for a definition method it does not have yet
                        if (matProp != null)
                        {
                            if (Preference.Instance.UseDefinitionMethodInName && !Util.PropertyHasTableWithDeportment(matProp, newProp.Method, newProp.Behavior))
                                args.Effect = DragDropEffects.Link;
                            else
                                args.Effect = DragDropEffects.None;
                        }
                        else
                            args.Effect = DragDropEffects.Link;
                    }

                    return;
                }
            }
            else
                base.OnDragMove(args, view, row, column);
        }

        /// <summary>
        /// Performs the drop as a named view operation that runs under the material container's
        /// read lock. A property payload creates a material property from the toolbox entry, and a
        /// custom model payload creates the model. The two checks are independent, so a payload
        /// carrying both runs both.
        /// </summary>
        public override void OnDragDrop(DragEventArgs args, View view, Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column)
        {
            Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty prop = args.Data.GetData(typeof(Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty)) as Melmedex.EngineeringData.Commands.Deportment.ToolboxMaterialProperty;
            if (prop != null)
            {
                if (row.Index >= _materialRowStartIndex && row.Index < _materialRowStartIndex + _materialRefs.Count)
                {
                    DataReference entity = _materialRefs[row.Index - _materialRowStartIndex];
                    if (entity == null || entity.Type != "Material")
                        return;
                    view.InvokeOperation(Locale.IncludePropertyGroup, new View.OperationDelegate(delegate
                    {
                        using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, entity.Container))
                        {
                            CreateMaterialPropertyFromToolbox.DoCreateMaterialProperty(view, entity, prop);
                        }
                    }));
                }
            }

            CustomModelTag customModel = args.Data.GetData(typeof(CustomModelTag)) as CustomModelTag;
            if (customModel != null && (row.Index >= _materialRowStartIndex && row.Index < _materialRowStartIndex + _materialRefs.Count))
            {
                DataReference entity = _materialRefs[row.Index - _materialRowStartIndex];
                view.InvokeOperation(Locale.IncludeCustomModel, new View.OperationDelegate(delegate
                {
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, entity.Container))
                    {
                       GUI.Operations.CreateCustomModel.CreateModel(view, entity, customModel.Model);
                    }
                }));
            }
        }
        #endregion Drag N Drop

        /// <summary>
        /// Seeds default column settings on the first refresh, restores the focused cell, and fixes
        /// icon column widths for the current layout. When the layout changes, the Source and
        /// Description widths are carried from the previous layout's column positions to the new
        /// ones. The base method runs first and supplies the saved lists.
        /// </summary>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            base.AdjustSavedUIState(view, forModelHook);

            TableViewUIState dataState = this.UIState as TableViewUIState;
            List<float> columnWidth = dataState.ColumnWidth;
            List<bool> columnResizable = dataState.ColumnResizable;
            List<GridViewAutoSizeMode> columnAutoSizeMode = dataState.ColumnAutoSizeMode;
            if (this.UIState.InitRefresh == true)
            {
                // Six defaults are seeded because the favorites layout, the widest, has six
                // columns. The same lists are then indexed by whichever layout is current.
                if (columnWidth.Count == 0)
                {
                    columnWidth.Add(0.5f);
                    columnWidth.Add(ICON_COLUMN_WIDTH);    // enough for the color icon
                    columnWidth.Add(ICON_COLUMN_WIDTH);    // enough for the suppress icon
                    columnWidth.Add(0.05f);
                    columnWidth.Add(0.45f);
                    columnWidth.Add(0);
                }
                if (columnResizable.Count == 0)
                {
                    columnResizable.Add(true);
                    columnResizable.Add(false);
                    columnResizable.Add(true);
                    columnResizable.Add(true);
                    columnResizable.Add(true);
                    columnResizable.Add(true);
                }
                if (columnAutoSizeMode.Count == 0)
                {
                    columnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                    columnAutoSizeMode.Add(GridViewAutoSizeMode.None);  // color column is not autosizable
                    columnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                    columnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);
                    columnAutoSizeMode.Add(GridViewAutoSizeMode.None);
                    columnAutoSizeMode.Add(GridViewAutoSizeMode.None);
                }
            }

            // mark the cell as focused
            if (_containerRef != null)
            {
                // Focus priority: a just-created material first, then a material selected by
                // GetRows, then the new-material row when the transfer ID equals the string form
                // of new Guid(). Otherwise the cell remembered for this container is used. Failing
                // that, the first material row (1, 0) is focused and remembered.
                if (this._newMaterialCreated)
                {
                    dataState.SetFocusedCell(this._newMaterialRow - 1, 0, null, null);
                    this._newMaterialCreated = false;
                }
                else if (this._selectedMaterialTag != null)  // highlight cell based on mat tag
                {
                    IMaterial mat;
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, this._selectedMaterialTag.Container))
                    {
                        mat = CurrentContext.AsQueryContext.Project.Bind<IMaterial>(this._selectedMaterialTag);
                        dataState.SetFocusedCell(-1, dataState.SelectedCell.Y, this._selectedMaterialTag, mat.DisplayName);
                    }
                    this._selectedMaterialTag = null;
                }
                else if (_selectedMaterialTransferId == new Guid().ToString())
                {
                    dataState.SetFocusedCell(this._newMaterialRow, 0, null, null);
                    _selectedMaterialTransferId = string.Empty;
                }
                else
                {
                    if (this._selectedCell.ContainsKey(this._containerRef))
                    {
                        dataState.SetFocusedCell(this._selectedCell[this._containerRef].X, this._selectedCell[this._containerRef].Y, null, string.Empty);
                    }
                    else
                    {
                        if (_materialRefs.Count > 0)
                        {
                            this._selectedCell[this._containerRef] = new Point(1, 0);
                            dataState.SetFocusedCell(1, 0, this._materialRefs[0], null);
                        }
                    }
                }
            }

            TableView tView = view as TableView;
            GridView gview = null;
            if(tView != null)
                gview = tView.GridView;

            if (gview != null)
                gview.Columns[0].MinimumWidth = 50;

            float matSourceWidth = 0.05f;
            float defaultSourceWidth = 0.45f;
            // Widths are read only when ASimInformation has no container. For example, after the
            // favorites layout they come from indexes 4 and 5. Switching to the project layout
            // then writes them to project indexes 3 and 4, so the source and description widths
            // follow the user across layouts.
            if (ASimInformation.EngDataContainer == null)
            {
                if (_lastContainerType == FAV_CONTAINER)
                {
                    matSourceWidth = columnWidth[FAV_SOURCE_COLUMN];
                    defaultSourceWidth = columnWidth[FAV_DESC_COLUMN];
                }
                else if (_lastContainerType == PROJ_CONTAINER)
                {
                    matSourceWidth = columnWidth[PROJ_SOURCE_COLUMN];
                    defaultSourceWidth = columnWidth[PROJ_DESC_COLUMN];
                }
                else if (_lastContainerType == LIB_CONTAINER)
                {
                    matSourceWidth = columnWidth[LIB_SOURCE_COLUMN];
                    defaultSourceWidth = columnWidth[LIB_DESC_COLUMN];
                }
            }

            if (_isFavoriteItemsContainer)
            {
                // Widths are carried only on a real layout switch. On the first refresh, or when
                // the previous layout was also favorites, the saved widths are kept.
                if (this.UIState.InitRefresh == true || _lastContainerType == FAV_CONTAINER)
                {
                }
                else
                {
                    columnWidth[FAV_SOURCE_COLUMN] = matSourceWidth;
                    columnWidth[FAV_DESC_COLUMN] = defaultSourceWidth;
                }

                columnWidth[LIB_ADDTO_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[LIB_ADDTO_COLUMN] = false;
                columnAutoSizeMode[LIB_ADDTO_COLUMN] = GridViewAutoSizeMode.None;

                columnWidth[LIB_INPROJ_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[LIB_INPROJ_COLUMN] = false;
                columnAutoSizeMode[LIB_INPROJ_COLUMN] = GridViewAutoSizeMode.None;

                columnWidth[FAV_DEFAULT_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[FAV_DEFAULT_COLUMN] = false;
                columnAutoSizeMode[FAV_DEFAULT_COLUMN] = GridViewAutoSizeMode.None;

                columnResizable[FAV_SOURCE_COLUMN] = true;
                columnAutoSizeMode[FAV_SOURCE_COLUMN] = GridViewAutoSizeMode.Fill;

                columnResizable[FAV_DESC_COLUMN] = true;
                columnAutoSizeMode[FAV_DESC_COLUMN] = GridViewAutoSizeMode.Fill;

                _lastContainerType = FAV_CONTAINER;

                if (gview != null)
                {
                    gview.Columns[FAV_SOURCE_COLUMN].MinimumWidth = 30;
                    gview.Columns[FAV_DESC_COLUMN].MinimumWidth = 50;
                }
            }
            else if (_isProjectContainer)
            {
                if (this.UIState.InitRefresh == true || _lastContainerType == PROJ_CONTAINER)
                {
                }
                else
                {
                    columnWidth[PROJ_SOURCE_COLUMN] = matSourceWidth;
                    columnWidth[PROJ_DESC_COLUMN] = defaultSourceWidth;
                }

                // color column is not resizable
                columnWidth[PROJ_COLOR_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[PROJ_COLOR_COLUMN] = false;
                columnAutoSizeMode[PROJ_COLOR_COLUMN] = GridViewAutoSizeMode.None;

                columnWidth[PROJ_SUPPRESSED_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[PROJ_SUPPRESSED_COLUMN] = false;
                columnAutoSizeMode[PROJ_SUPPRESSED_COLUMN] = GridViewAutoSizeMode.None;

                columnResizable[PROJ_SOURCE_COLUMN] = true;
                columnAutoSizeMode[PROJ_SOURCE_COLUMN] = GridViewAutoSizeMode.Fill;

                columnResizable[PROJ_DESC_COLUMN] = true;
                columnAutoSizeMode[PROJ_DESC_COLUMN] = GridViewAutoSizeMode.Fill;

                if (gview != null)
                {
                    gview.Columns[PROJ_SOURCE_COLUMN].MinimumWidth = 35;
                    gview.Columns[PROJ_DESC_COLUMN].MinimumWidth = 50;
                }

                _lastContainerType = PROJ_CONTAINER;
            }
            else
            {
                // The library layout also takes the carried widths whenever ASimInformation has a
                // container. In that case the widths were not read above, so the defaults 0.05 and
                // 0.45 are applied.
                if ((this.UIState.InitRefresh == false && _lastContainerType != LIB_CONTAINER) || ASimInformation.EngDataContainer != null)
                {
                    columnWidth[LIB_SOURCE_COLUMN] = matSourceWidth;
                    columnWidth[LIB_DESC_COLUMN] = defaultSourceWidth;
                }

                columnWidth[LIB_ADDTO_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[LIB_ADDTO_COLUMN] = false;
                columnAutoSizeMode[LIB_ADDTO_COLUMN] = GridViewAutoSizeMode.None;

                columnWidth[LIB_INPROJ_COLUMN] = ICON_COLUMN_WIDTH;
                columnResizable[LIB_INPROJ_COLUMN] = false;
                columnAutoSizeMode[LIB_INPROJ_COLUMN] = GridViewAutoSizeMode.None;

                columnResizable[LIB_SOURCE_COLUMN] = true;
                columnAutoSizeMode[LIB_SOURCE_COLUMN] = GridViewAutoSizeMode.Fill;

                columnResizable[LIB_DESC_COLUMN] = true;
                columnAutoSizeMode[LIB_DESC_COLUMN] = GridViewAutoSizeMode.Fill;

                _lastContainerType = LIB_CONTAINER;

                if (gview != null)
                {
                    gview.Columns[LIB_SOURCE_COLUMN].MinimumWidth = 30;
                    gview.Columns[LIB_DESC_COLUMN].MinimumWidth = 50;
                }
            }
        }

        #region Event Handling
        //
        // Event handlers operate on ProjectSDK events not GUI interals
        //

        /// <summary>
        /// called to handle a workspace page change
        /// </summary>
        public void ActiveViewChanged(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // When a data view becomes active while this model's view shows this model, the detail
            // model is pointed at the single selected material. Any other selection clears it.
            ActiveViewChangedEvent evt = e.EventInformation as ActiveViewChangedEvent;

            if (evt == null)
                return;

            bool toolboxViewActive = (evt.OldView.Name == "Toolbox");

            if (View == null)
            {
                return;
            }
            if (evt.NewView is DataView && object.ReferenceEquals(((TableView)View).TableModel, this))
            {
                DataReference matRef = evt.NewView.GetSingleUISelection<DataReference>();
                if (matRef != null && matRef.Type == "Material")
                {
                    // When the material view gets selected the Detail View should change to point to this material
                    DetailModel.Instance(evt.NewView.Workspace).EntityReference = matRef;
                }
                else
                {
                    DetailModel.Instance(evt.NewView.Workspace).EntityReference = null;
                }
            }
        }



        /// <summary>
        /// called when an event is needed to be handle briefly
        /// </summary>
        /// <param name="e"></param>
        public void EntityEvent(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Only standard data events for engineering-data containers are handled. With no
            // container but a view attached, the model adopts the container selected in
            // ContainersTableModel and returns; the setter refreshes the view.
            StandardDataEvent stdDataEvent;
            if (!Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(e.EventInformation, out stdDataEvent, true))
                return;

            if (Container == null && View != null)
            {
                Container = ContainersTableModel.Instance(View.Workspace).Container;
                return;
            }

            // Deletions, modifications or creations that include a Material of the shown container
            // trigger a single update, however many such entities the event lists.
            if (stdDataEvent.Name == "EntitiesDeleted" || stdDataEvent.Name == "EntityModified" || stdDataEvent.Name == "EntitiesCreated")
            {
                var entityRefs = stdDataEvent.GetDataEntities();
                foreach (var entityRef in entityRefs)
                {
                    if (entityRef.Type == "Material" && Container == entityRef.Container)
                    {
                        TriggerUpdate();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// called when an container is deleted
        /// the outline should go back to global container, if it is showing the deleted container
        /// </summary>
        /// <param name="e"></param>
        public void ContainerDeleted(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // The deleted container is matched by name. When it is the shown one, its remembered
            // cell is dropped and the outline clears to no container. The setter notifies the
            // view, and TriggerUpdate then sends another UPDATE.
            StandardDataEvent stdDataEvent = e.EventInformation as StandardDataEvent;
            if (stdDataEvent == null)
                return;

            if (Container == null)
                return;

            // get access to the name or array of string [name, uniqueId]
            ProtectedContainerAccessor selected = stdDataEvent.GetData("Container") as ProtectedContainerAccessor;
            if (Container.Name == selected.GetName())
            {
                if (_selectedCell.ContainsKey(Container))
                    _selectedCell.Remove(Container);
                Container = null;
                TriggerUpdate();
            }
        }

        /// <summary>
        /// Called when a fairly general internal event is triggered, like selection
        /// </summary>
        /// <param name="eventInfo"></param>
        public void InternalEvents(Melmedex.Core.Events.IEvent eventInfo)
        {
            // A selection in the "Resource Filter" view of the same workspace picks the first
            // engineering-data container in the selection, else the first openable library. The
            // result is assigned even when null, which clears the outline. The source cache is
            // pruned on every internal event, whatever its topic.
            if (eventInfo.Topic == "SELECTION")
            {
                UISelectionEvent uiSelectionEvent = eventInfo as UISelectionEvent;
                if (uiSelectionEvent != null && _view != null)
                {
                    if (uiSelectionEvent != null && uiSelectionEvent.View.Name == "Resource Filter" && object.ReferenceEquals(uiSelectionEvent.View.Workspace, _view.Workspace))
                    {
                        DataContainerReference selectedContainer = OnContainerSelected(uiSelectionEvent.GetSelection<DataContainerReference>().Items);
                        if (selectedContainer == null && uiSelectionEvent.ContainsSelection<LibraryRecord>())
                        {
                            selectedContainer = OnLibrarySelected(uiSelectionEvent.GetSelection<LibraryRecord>().Items);
                        }
                        Container = selectedContainer;
                    }

                    UpdateLabel(uiSelectionEvent);
                }
            }

            StandardDataEvent stdDataEvent;
            if (eventInfo.Topic == "Data" && Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(eventInfo, out stdDataEvent, true))
            {
                UpdateView(stdDataEvent);
            }

            CleanMaterialSourceCache();
        }

        /// <summary>
        /// Acts only when the selection came from this model's own view. The selected coordinate is
        /// remembered per container in _selectedCell, so switching back restores it. The detail tab
        /// label uses the one-based row number, for example ViewRowIndex 0 becomes "1".
        /// </summary>
        private void UpdateLabel(UISelectionEvent uiSelectionEvent)
        {
            OutlineModel.Coordinate coordinate = default(OutlineModel.Coordinate);
            Melmedex.UI.Views.View view = uiSelectionEvent.View;

            if (uiSelectionEvent.GetSelection<Coordinate>().Count > 0)
                coordinate = uiSelectionEvent.GetSelection<Coordinate>()[0];

            if ((coordinate != null) && (View != null && object.ReferenceEquals(View.Workspace, view.Workspace) && object.ReferenceEquals(view, View) && object.ReferenceEquals(((TableView)View).TableModel, this)))
            {
                if (this._containerRef != null)
                    this._selectedCell[this._containerRef] = new Melmedex.UI.Toolkit.Drawing.Point(coordinate.Row, coordinate.Column);

                if (DetailModel.Instance(view.Workspace).View != null)
                    DetailModel.Instance(view.Workspace).Label = Locale.PropertyViewTabText((coordinate.ViewRowIndex + 1).ToString());     // update the property view label
                else
                    DetailModel.Instance(view.Workspace).Label = Melmedex.UI.Views.View.NoData;                                                      // update the property view label
            }
        }

        /// <summary>
        /// The cells are refreshed when properties of the shown container change, matched by name.
        /// A favorites change drops the static snapshot and updates, but only while favorites are
        /// shown. A filter toggle only requests an update.
        /// </summary>
        private void UpdateView(StandardDataEvent stdDataEvent)
        {            
            if (Container == null)          // nothing to update
                return;

            if (stdDataEvent.Name == "EngineeringData::ContainerPropertyModified")
            {
                if (Container.Name == stdDataEvent.Source)
                {
                    TriggerCellChange();
                }
            }
            else if(stdDataEvent.Name == "EngineeringData:FavoriteChanged")
            {
                if (_isFavoriteItemsContainer)
                {
                    _favItems = null;
                    TriggerUpdate();
                }
            }
            else if (stdDataEvent.Name == "EngineeringData::EnableFilterChanged")
            {
                NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Keys are collected first and removed in a second loop, because a Dictionary cannot be
        /// modified while it is being enumerated. For example, an entry last used eleven minutes
        /// ago is removed, and one used nine minutes ago is kept.
        /// </summary>
        private void CleanMaterialSourceCache()
        {
            List<string> cleanIndice = new List<string>();
            foreach (var item in _DictSourceStatus)
            {
                if (item.Value.lastStatusAccess < DateTime.Now - TimeSpan.FromMinutes(10))      // an older one
                    cleanIndice.Add(item.Key);
            }
            foreach (string str in cleanIndice)
            {
                _DictSourceStatus.Remove(str);          // clean it up
            }
        }
        /// <summary>
        /// Returns the first selected container that is an engineering-data container, or null when
        /// none is.
        /// </summary>
        private DataContainerReference OnContainerSelected(IEnumerable<DataContainerReference> dcContainerSelection)
        {
            DataContainerReference containerSelection = null;

            foreach (DataContainerReference dc in dcContainerSelection)
            {
                if (Melmedex.EngineeringData.Commands.Util.IsEDContainer(CurrentContext.AsQueryContext, dc))
                {
                    containerSelection = dc;
                    break;
                }
            }
            return containerSelection;
        }

        /// <summary>
        /// Returns the container of the first library that is already populated, or that can be
        /// opened from an existing data source. If opening leaves the library without a container,
        /// the search moves on. For a library whose source no longer exists, the user is asked
        /// whether to remove it, and the search continues either way. Returns null when nothing
        /// qualifies.
        /// </summary>
        private DataContainerReference OnLibrarySelected(IEnumerable<LibraryRecord> libSelection)
        {
            DataContainerReference containerSelection = null;

            foreach (LibraryRecord lib in libSelection)
            {
                if (lib.IsContainerPopulated)
                {
                    containerSelection = lib.Container.ContainerReference;
                    break;
                }
                else
                {
                    string sUri = lib.DataSourceAsString;
                    string sLibName = lib.DisplayName;
                    if (DataProviderManager.DataSourceExists(sUri))
                    {
                        OpenLibrary.InvokeAndWait(CurrentContext.AsCommandContext, sLibName, DataProviderManager.GetUniqueIDFromDataSourceStr(sUri),
                            DataProviderManager.GetCompanyFromSourceString(sUri), DataProviderManager.GetProviderNameFromSourceString(sUri));
                        if (lib.Container == null)
                            continue;

                        containerSelection = lib.Container.ContainerReference;
                        break;
                    }
                    else
                    {
                        if (MessageBox.Show(null, Locale.RemoveNotExistLibrary(lib.DisplayName), Locale.ErrorDialogTitle, MessageBoxType.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Util.RemoveLibrary(CurrentContext.AsCommandContext, lib);
                        }
                    }
                }
            }

            return containerSelection;
        }
        #endregion

        #region Updating

        /// <summary>
        /// Both helpers send the same UPDATE notification to the observing views.
        /// </summary>
        internal void TriggerUpdate()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }
        internal void TriggerCellChange()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }
        #endregion Updating

        #region Inner Classes

        /// <summary>
        /// Orders two references by Name only when both are of type "Material", using
        /// string.CompareTo, which compares by the current culture. Different types, or types other
        /// than Material, compare as equal (0).
        /// </summary>
        internal class Comparer : IComparer<DataReference>
        {
            internal static Comparer _instance = new Comparer();
            internal static Comparer Instance { get { return _instance; } }

            public int Compare(DataReference x, DataReference y)
            {
                if (x.Type != y.Type)
                    return 0;
                else if (x.Type == "Material")
                    return (x.Name.CompareTo(y.Name));
                return 0;
            }
        }

        /// <summary>
        /// Orders favorite items by DisplayName with the culture-sensitive string.CompareTo.
        /// </summary>
        internal class FavItemComparer : IComparer<ItemRecord>
        {
            internal static FavItemComparer _instance = new FavItemComparer();
            internal static FavItemComparer Instance { get { return _instance; } }

            public int Compare(ItemRecord x, ItemRecord y)
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }
        }

        #endregion Inner Classes

        #region Properties for selected refresh of the model

        /// <summary>
        /// State for restoring focus after a rebuild. _newMaterialCreated and _selectedMaterialTag
        /// are each consumed once by AdjustSavedUIState, and _selectedMaterialTag is set by GetRows
        /// from a pending name or transfer ID.
        /// </summary>
        private bool _newMaterialCreated;
        private DataReference _selectedMaterialTag;
        private string _selectedMaterialName = string.Empty;
        private string _selectedMaterialTransferId = string.Empty;

        // stores the selected cell for each table that the outline represents
        private Dictionary<DataContainerReference, Point> _selectedCell = new Dictionary<DataContainerReference, Point>();
        #endregion

    }

}
