/*
 * Supplies the rows, cells, edits and drag-and-drop behaviour for a four-column table of
 * engineering-data sources. The table has a header row, a favorites row, one row per library
 * record and a trailing row for adding a library. GetRows computes the row indices that
 * GetCellData, SetCellValue, the button handler and the drag handlers compare against, so it has
 * to run before they do. The library list and its cached cells are built lazily by
 * FillLibraryCells. The hooks discard them by setting _libraries to null when events report
 * changed systems, saved or loaded data, favorites or deleted containers, then notify observers so
 * the next GetRows or AdjustSavedUIState rebuilds them. Edits run library commands and publish
 * events that come back through InternalEvents, and AdjustSavedUIState points the OutlineModel at
 * the selected row's container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities.Table;
using Point = Melmedex.UI.Toolkit.Drawing.Point;
using AddToFavorite = Melmedex.EngineeringData.Gui.Operations.AddToFavorite;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Implements the Model of the Engineering Data container view. 
    /// </summary>
    public class ContainersTableModel : Melmedex.UI.Views.TableModel
    {
        #region Constructors / Destructors
        /// <summary>
        /// Starts with no container, so Label reports no data and the library list stays null until
        /// the first GetRows or AdjustSavedUIState call fills it.
        /// </summary>
        public ContainersTableModel() : base()
        {
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Looks the model up as custom data stored under an empty key: in the current workspace
        /// when workspace is null, otherwise in the given workspace. The model is found only after
        /// SetInstance has attached it there.
        /// </summary>
        internal static ContainersTableModel Instance(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<ContainersTableModel>(string.Empty);
            }
            else
            {
                return workspace.GetCustomData<ContainersTableModel>(string.Empty);
            }
        }

        /// <summary>
        /// Attaches the model to the workspace so that later Instance calls for that workspace
        /// return it; workspace is dereferenced, so it must not be null.
        /// </summary>
        internal static void SetInstance(Workspace workspace, ContainersTableModel model)
        {
            workspace.AttachCustomData<ContainersTableModel>(model);
        }

        /// <summary>
        /// Static, so the cached writer names are shared by every model instance and kept once
        /// WriterFormatColl has filled them.
        /// </summary>
        static internal List<string> _WriterFormatColl = new List<string>();

        /// <summary>
        /// Returns the names of installed library writers whose ShowInUI flag is set. The query
        /// runs only while the cache is empty, so if no writer qualifies it runs again on every
        /// call. Callers use Contains on the result to decide whether an open library's format can
        /// be saved in place.
        /// </summary>
        internal static List<string> WriterFormatColl()
        {
            if (_WriterFormatColl.Count == 0)
            {
                // Also saves list for future calls, will likley not change between calls.
                List<ReaderWriterDescription> inputs = PersistenceUtil.GetInstalledWriters(EngineeringDataType.library);

                foreach (ReaderWriterDescription rw in inputs)
                {

                    // Only wants those that the UI shows them 
                    if (rw.ShowInUI)
                    {
                        _WriterFormatColl.Add(rw.Name);

                    }
                }
            }
            return _WriterFormatColl;
        }
        #endregion

        #region Fields
      
        #endregion

        #region Constants
        /// <summary>
        /// Column indices used by every cell switch and as the second index of _libCells; they
        /// match the indexes 0 to 3 that GetColumns assigns.
        /// </summary>
        private const int NAME_COLUMN = 0;
        private const int EDIT_COLUMN = 1;         
		private const int LOCATION_COLUMN = 2; 
		private const int DESC_COLUMN = 3;

        #endregion

        #region Variables
        /// <summary>
        /// Built once by GetColumns and then reused.
        /// </summary>
        protected List<Column> _columns;
        /// <summary>
        /// Null means stale: FillLibraryCells rebuilds the list only from null, and the event hooks
        /// set it to null to force a rebuild.
        /// </summary>
        protected List<LibraryRecord> _libraries;
        /// <summary>
        /// Indexed [library index, column] in parallel with _libraries. GetCellData returns these
        /// same objects, so changes it makes to their access persist between calls.
        /// </summary>
        protected TableCellInfo[,] _libCells;
        /// <summary>
        /// Resolved from _projectContainerRef in the Container setter, and cleared when the
        /// reference becomes null.
        /// </summary>
        protected EDContainer _projectContainer;
        protected DataContainerReference _projectContainerRef;
        protected string _psCellText = string.Empty;
        protected string _psCellImage = string.Empty;
        protected string _coord = string.Empty;
        protected string _systemIndex = string.Empty;
        protected string _systemNames = string.Empty;
        protected DataContainerReference _selectedContainer;

        #region Row and Column Indices
        /// <summary>
        /// Recomputed by every GetRows call, with -1 meaning the row is absent. With n libraries
        /// the favorites row is 1, libraries take rows 2 to n+1 and the new-library row is n+2; the
        /// library start stays -1 when n is 0.
        /// </summary>
        private int _projectContainerRow = -1;
        private int _libraryContainerRow = -1;
        private int _favMaterialRow = -1;
        private int _newLibraryRow = -1;

        #endregion

        /// <summary>
        /// Set after a library is created or added, and cleared once AdjustSavedUIState has moved
        /// focus to it.
        /// </summary>
        private string _LibNameToSelect = string.Empty; // This tells the view which cell to place the cursor on when model refreshes
        #endregion

        #region Public Methods
        #endregion

        #region Protected/Private Methods
        internal DataContainerReference Container
        {
            // Returns the reference without touching the cached EDContainer or the library list.
            get { return _projectContainerRef; }
            set
            {
                // Reassigning the same reference only refreshes the label; the cached libraries
                // and the outline container are left as they are.
                if (_projectContainerRef == value)
                {
                    // Refresh display as a direct result of user action.
                    UpdateContainerLabelInProjectSchematic();
                    return;
                }
                // Captured before the assignment, because afterwards the old reference is gone; it
                // records whether the outline shows this model's container so the outline can
                // follow the change.
                bool wasMeasurementSelected = OutlineModel.Instance(null) != null && OutlineModel.Instance(null).Container == _projectContainerRef;

                _projectContainerRef = value;

                if (_projectContainerRef != null)
                {
                    // Drops the library list so that it is rebuilt, because the CAD libraries
                    // listed are chosen by the associated container.
                    _libraries = null;
                    _projectContainer = Melmedex.EngineeringData.Commands.Util.GetEDContainer(Melmedex.Core.Commands.CurrentContext.AsQueryContext, _projectContainerRef, false);
                }
                else
                {
                    _projectContainer = null;
                    _psCellImage = string.Empty;
                }

                // Runs for both a new and a null reference, so the label is emptied when the
                // container is cleared.
                UpdateContainerLabelInProjectSchematic();
                //update data container in Material Model Outline tree
                if (wasMeasurementSelected)
                {
                    // The outline follows the new value, including null, only when it was showing
                    // the previous container.
                    OutlineModel.Instance(null).Container = value;
                }
            }
        }

        /// <summary>
        /// Sets the label to the display text of the first component linked to the container, read
        /// under a read lock on that component's container. The label is empty when there is no
        /// container or no linked component.
        /// </summary>
        private void UpdateContainerLabelInProjectSchematic()
        {
            if (_projectContainerRef == null)
            {
                this.ContainerLabelInProjectSchematic = string.Empty;
                return;
            }

            // The last argument is false here, while the description cell passes true for the same
            // query.
            ReadOnlyCollection<DataReference> componentRefs = GetComponentsForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, _projectContainerRef, false);
            if (componentRefs.Count > 0)
            {
                using (LockHelper.ContainerReadLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, componentRefs[0].Container))
                {
                    ComponentEntity component = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ComponentEntity>(componentRefs[0]);
                    this.ContainerLabelInProjectSchematic = component.DisplayText;
                }
            }
            else
            {
                this.ContainerLabelInProjectSchematic = string.Empty;
            }
        }


        /// <summary>
        /// Plain backing properties: setting them does not notify observers, so new values appear
        /// only on the next cell query.
        /// </summary>
        internal string ContainerLabelInProjectSchematic
		{
			get { return _psCellText; }
			set 
			{
				_psCellText = value;
			}
		}

        internal string ContainerImageInProjectSchematic
        {
            get { return _psCellImage; }
            set
            {
                _psCellImage = value;
            }
        }

        internal string CoordinateInProjectSchematic
        {
            get { return _coord; }
            set
            {
                _coord = value;
            }
        }

        internal string SystemIndexInProjectSchematic
        {
            get { return _systemIndex; }
            set
            {
                _systemIndex = value;
            }
        }

        internal string SystemNamesInProjectSchematic
        {
            get { return _systemNames; }
            set
            {
                _systemNames = value;
            }
        }


        #endregion

        #region Overriden Methods
        /// <see cref="Melmedex.UI.Views.TableModel.Label"/>
    
        public override string Label
        {
            // Without a container the label is View.NoData; otherwise it is a single space rather
            // than an empty string.
            get
            {
                if (_projectContainerRef == null)
                {
                    return View.NoData;
                }
                else
                {
                    return " ";
                }
            }
            set
            {
                // The setter stores through the base class, but the getter above ignores that
                // stored value.
                base.Label = value;
            }
        }
        /// <see cref="Melmedex.UI.Views.ViewModel.GetColumns"/>
        public override List<Column> GetColumns()
        {
            // Created on the first call only, with alphabetic labels for indexes 0 to 3; only the
            // first column is given left-aligned text.
            if (_columns == null)
            {
                _columns = new List<Column>();
                
                _columns.Add(new Column(IDManager.GetAlphabeticLabelFromIndex(0), 0));
                _columns[0].Style = Column.ColumnStyle.TEXTLEFT;
                _columns.Add(new Column(IDManager.GetAlphabeticLabelFromIndex(1), 1));
                _columns.Add(new Column(IDManager.GetAlphabeticLabelFromIndex(2), 2));
                _columns.Add(new Column(IDManager.GetAlphabeticLabelFromIndex(3), 3));
            }
            return _columns;
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.GetRows"/>
        public override List<Row> GetRows()
        {
            // Builds the row list and, as a side effect, sets the row indices used by every other
            // handler.
            List<Row> rows = new List<Row>();

			int row = 0; // use own counter so that we control the actual order, rather than count lists
			Row rd = new Row(row++);
            // Every index is reset first, so a row that no longer exists cannot keep an index from
            // the previous layout.
            _projectContainerRow = -1;
            _libraryContainerRow = -1;
            _favMaterialRow = -1;
            _newLibraryRow = -1;
            rd.Style = Row.RowStyle.TEXTLEFT;
			rows.Add(rd);
			// The favorites row always sits directly under the header at index 1.
			_favMaterialRow = row;
			rows.Add(new Row(row.ToString(), row++)); // Favorite Materials

            // Rebuilds a stale list here because both the number of library rows and the _libCells
            // cache depend on it.
            if (_libraries == null)
            {
                FillLibraryCells();
            }
			foreach (LibraryRecord record in _libraries)
			{
				rows.Add(new Row(row.ToString(),row++));
			}
			// Example: with two libraries the counter is 4 after the loop, so the first library
			// row is 4 - 2 = 2; with none, the start index stays -1.
			if (_libraries.Count > 0)
			{
				_libraryContainerRow = row-_libraries.Count;
			}
			// The new-library row is always last and read-write, so the user can type a name into
			// it.
			_newLibraryRow = row;
			rd = new Row(row.ToString(),row++);
			rd.Style = Row.RowStyle.READWRITE;

			rows.Add(rd);
            return rows;
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.GetCellData"/>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            int rowIndex = row.Index;
            int colIndex = column.Index;
            
            TableCellInfo cell = null;
            // Row 0 holds the column captions, and its edit column shows an icon with a tooltip
            // instead of text.
            if (rowIndex == 0)
            {
                switch (colIndex)
                {
                    case NAME_COLUMN:
                        cell = new TableCellInfo(Locale.DataLocationColumn, true);
                        break;
                    case EDIT_COLUMN:
                        cell = new TableCellInfo(string.Empty, true);
                        cell.Image = Addin.Images["Edit16x16"];
                        cell.ToolTipText = Locale.BeginwLibraryEdit;
                        break;
                    case LOCATION_COLUMN:
						cell = new TableCellInfo(Locale.PathColumn, true);
                        break;
                    case DESC_COLUMN:
                        cell = new TableCellInfo(Locale.DescriptionColumn, true);
                        break;
                }
            }
            else if (rowIndex == _projectContainerRow)
            {
                // Cells for the project container row; each cell's Tag is set to the container
                // reference after the switch.
                switch (colIndex)
                {
                    case NAME_COLUMN: // Names
                        if (!string.IsNullOrEmpty(ContainerLabelInProjectSchematic))
                        {
                            // Prefers the schematic component label and falls back to the
                            // container name; _projectContainer must be set for the fallback.
                            cell = new TableCellInfo(ContainerLabelInProjectSchematic, EditEngineeringData.IsViewingSlaveEDCell);
                        }
                        else
                        {
                            cell = new TableCellInfo(_projectContainer.Name, EditEngineeringData.IsViewingSlaveEDCell);
                        }
                        cell.Image = Addin.Images["EngData16x16"];
                        break;
                    case EDIT_COLUMN:
                        cell = Util.NewEmptyReadOnlyCell(_projectContainerRef);
                        cell.BackColor = TableView.ReadWriteCellColor;
                        break;
                    case DESC_COLUMN:
                        // Assumes the container has at least one component, since element 0 is
                        // read directly, and reads the system under a read lock on its container.
                        ReadOnlyCollection<DataReference> component = GetComponentsForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, _projectContainerRef, true);
                        DataReference systemRef = GetSystemForComponentQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, component[0]);
                        using (LockHelper.ContainerReadLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, systemRef.Container))
                        {
                            SystemEntity systemEntity = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<SystemEntity>(systemRef);
                            string filterText = Locale.ProjectContainerDescriptionNoFilter;
                            // With the filter preference off, the no-filter text is shown. With it
                            // on, a system with header text gets the stored _systemNames, and any
                            // other system gets the index and display text joined by a colon, e.g.
                            // index 2 and name Static give "2:Static".
                            if (Melmedex.EngineeringData.Core.Preference.Instance.EnableFilterForAnalysisSystem)
                            {
                                if (systemEntity.HeaderText != null)
                                {
                                    filterText = Locale.ProjectContainerDescriptionFiltered(_systemNames);
                                }
                                else
                                {
                                    filterText = Locale.ProjectContainerDescription(_systemIndex + ":" + systemEntity.DisplayText);
                                }
                            }
                            cell = new TableCellInfo(filterText, true);
                            cell.BackColor = TableView.ReadWriteCellColor;

                        }
                        break;
                    case LOCATION_COLUMN:
                        cell = new TableCellInfo(CoordinateInProjectSchematic, true);
                        cell.BackColor = TableView.ReadWriteCellColor;
                        break;
                }
                // Runs after the switch, so the column index must be 0 to 3 or cell would still be
                // null here.
                cell.Tag = _projectContainerRef;
            }
			else if (rowIndex == _favMaterialRow)
			{
				// Favorite materials "container" goes here
				switch (colIndex)
				{
					// Favorites row cells all carry the favorites container reference as their
					// Tag.
					case NAME_COLUMN:
						cell = new TableCellInfo(Locale.FavoriteSources, true);
						cell.Image = Addin.Images["Favorites16x16"];
						break;
					case EDIT_COLUMN:
						cell = Util.NewEmptyReadOnlyCell(null);
						break;
					case DESC_COLUMN:
						cell = new TableCellInfo(Locale.FavoriteMaterialsDescription, true);
						break;
					case LOCATION_COLUMN:
						cell = new TableCellInfo(string.Empty, true);
						break;
				}
				cell.BackColor = TableView.ReadWriteCellColor;
                cell.Tag = Melmedex.EngineeringData.Commands.Addin.Favorite.ContainerReference;
			}
			else if (rowIndex == _newLibraryRow)
			{
				switch (colIndex)
				{
					// An editable name cell with empty edit text shows Locale.NewLibrary; a typed
					// name reaches SetCellValue in NAME_COLUMN.
					case NAME_COLUMN:
						cell = new TableCellInfo(Locale.NewLibrary, false);
						cell.EditText = string.Empty;
						break;
					case EDIT_COLUMN:
					case DESC_COLUMN:
						cell = Util.NewEmptyReadOnlyCell(null);
						cell.BackColor = TableView.ReadWriteCellColor;
						break;
					// The browse button on this cell is handled by OnEditButtonClick.
					case LOCATION_COLUMN:
						cell = new TableCellInfo(string.Empty, true);
						cell.ShowEditButton = true;
						cell.ButtonImage = Addin.Images["Browse12x12"];
						cell.ButtonToolTip = Locale.AddDataSourceFromFile;
						cell.BackColor = TableView.ReadWriteCellColor;
						break;
				}
				// Tagged with a plain string rather than a data reference.
				cell.Tag = "NewLibrary";
			}
            else if (rowIndex >= _libraryContainerRow)
			{
				// This test has to follow the new-library test, because that row index is also at
				// or above the library start. Example: row 3 with libraries starting at row 2
				// returns the cached cell of library 1.
				cell = _libCells[rowIndex-_libraryContainerRow, colIndex];
				if (_libraries != null && (rowIndex - _libraryContainerRow) < _libraries.Count)
                {
                    LibraryRecord library = _libraries[(rowIndex - _libraryContainerRow)];
					if (colIndex != EDIT_COLUMN) // edit cell (checkbox) is always read/write access, other columns may be readonly if in edit mode
					{
						// Name, location and description cells become writable only while the
						// library's container is open and in edit mode.
						if ((library.Container != null) && library.Container.InEditeMode)
						{
							cell.Spec.Access = SpecAccess.READWRITE;
						}
						else
						{
							cell.Spec.Access = SpecAccess.READONLY;
						}
					}
				}
                else
                {
                    // Any row past the end of the list is forced read-only.
                    cell.Spec.Access = SpecAccess.READONLY;
                }
			}
            return cell;
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.SetCellValue"/>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Returns true when an edit was applied; rows and columns not handled below fall
            // through to false.
            int rowIndex = row.Index;
            ReadOnlyCollection<DataReference> refs;            
            // Project row: an empty value is rejected, and otherwise the first linked component is
            // renamed and the label is updated without re-querying.
            if (rowIndex == _projectContainerRow)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }
                //Change the component name in the schematic as well
                refs = GetComponentsForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, _projectContainerRef, false);
                RenameComponentCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, refs[0], value);
                ContainerLabelInProjectSchematic = value;

                return true;
            }
			else if (rowIndex == _newLibraryRow)
			{
				// we're creating a new library, value is the filename for the new library
				string tempname = string.Empty, dataSourcePath = string.Empty;
				switch (column.Index)
				{
					// The typed value becomes the library's display name, and the file comes from
					// a dialog; the writer name returned in tempname is not used here.
					case NAME_COLUMN:
						if (string.IsNullOrEmpty(value))
						{
							return false;
						}
						string fileName = Util.SelectFile(Melmedex.Core.Commands.CurrentContext.AsQueryContext, true, out tempname);
						if (!string.IsNullOrEmpty(fileName))
						{
							// Built from the chosen file so that the record registered by
							// CreateLibrary can be found by its source string afterwards.
							dataSourcePath = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(fileName, true);
							if (Commands.CreateLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, value, fileName, null) != null)
							{
								// since we just created a non-CAD library, assume user wants to edit it
								LibraryRecord newLibrary = Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetRecord(dataSourcePath);
								newLibrary.Container.InEditeMode = true;
								// Remembered so that AdjustSavedUIState focuses the new row on the
								// next refresh.
								_LibNameToSelect = newLibrary.DisplayName;
								return true; // return value indicates success
							}
						}
						break;
					// The value must be a path to an existing file, as sent by the browse button.
					// The library name is the file name without extension, e.g. C:\data\steel.xml
					// becomes steel; a missing file falls through and the method returns false.
					case LOCATION_COLUMN:
						if (System.IO.File.Exists(value))
						{
							_LibNameToSelect = Path.GetFileNameWithoutExtension(value);
							
							Util.AddLibrary(Melmedex.Core.Commands.CurrentContext.AsCommandContext, _LibNameToSelect, value, "MELMEDEX", "Disk", null);
							return true;
						}
						break;
				}
			}
            else if (rowIndex >= _libraryContainerRow)
			{
				// Library row: the index relative to the first library row selects the record,
				// e.g. row 4 with a start of 2 selects record 2.
				if (_libraries == null)
				{
					return false;
				}
				LibraryRecord library = _libraries[rowIndex-_libraryContainerRow];

				if (library == null)
				{
					return false;
				}
				LibraryRecord record = library;
				switch (column.Index)
				{
					case NAME_COLUMN:
						// need to reopen container and refresh 
						record = LibraryManager.Instance.ChangeRecordDisplayName(Melmedex.Core.Commands.CurrentContext.AsQueryContext, record, value);
						break;
					// Toggles edit mode. A closed library is opened first, and the method returns
					// false when its source is missing or opening leaves no container.
					case EDIT_COLUMN:
						EDContainer edContainer = record.Container;
						if (edContainer == null)
						{
                            if (DataProviderManager.DataSourceExists(record.DataSourceAsString))
                            {
                                string displayName = record.DisplayName;

                                string dataSourceStr = record.DataSourceAsString;
                                OpenLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, displayName, DataProviderManager.GetUniqueIDFromDataSourceStr(dataSourceStr), DataProviderManager.GetCompanyFromSourceString(dataSourceStr), DataProviderManager.GetProviderNameFromSourceString(dataSourceStr));
                                edContainer = record.Container;
                                if (edContainer == null)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
						}
						else
						{
							// Leaving edit mode with unsaved changes asks the user. Yes saves and
							// No reloads from the source, each only if the source still exists,
							// while Cancel returns before anything is toggled.
							if (edContainer.InEditeMode && record.Dirty)
							{
								// check if we want to save
								switch (MessageBox.Show(null, Locale.SaveChangedContainer, Locale.PromptForSave, MessageBoxType.Question, MessageBoxButtons.YesNoCancel))
								{
									case DialogResult.Yes:
										// save the container
                                        if (DataProviderManager.DataSourceExists(edContainer.Source))
                                        {
                                            SaveLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, edContainer.ContainerReference);
                                        }
										break;
									case DialogResult.No:
                                        if (DataProviderManager.DataSourceExists(edContainer.Source))
                                        {
                                            RefreshLibraryFromSource.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, edContainer.ContainerReference);
                                        }
										break;
                                    case DialogResult.Cancel:
										return false;
								}
							}
						}
						// Whatever the answer, edit mode flips and the dirty flag clears; the
						// published event makes InternalEvents discard the library list and notify
						// observers.
						edContainer.InEditeMode = !edContainer.InEditeMode;
						record.Dirty = false;
						EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData::ContainerPropertyModified", edContainer.ContainerReference.Name, edContainer.ContainerReference);
                        if (Melmedex.Core.Commands.CurrentContext.IsCommandContext)
                        {
                            evt.AddData("CommandContext", Melmedex.Core.Commands.CurrentContext.AsCommandContext);
                        }
                        Melmedex.UI.UIManager.Instance.EventManager.PublishAndWait(evt);
						break;
					case DESC_COLUMN:
						// Returns the record from ChangeRecordDescription; after the switch only
						// the event below and the return value follow.
						record = LibraryManager.Instance.ChangeRecordDescription(Melmedex.Core.Commands.CurrentContext.AsQueryContext, record, value);
						break;
					case LOCATION_COLUMN:
						// Splits at the first '@' only. Example: "MatML31@C:\out.xml" yields two
						// parts, and a value without '@' yields one.
						string[] vals = value.Split(new char[] { '@' }, 2);
						string outputWriter = string.Empty, outputPath = string.Empty;
						string currentFileSourceString = string.Empty; // Source string associated with current library before changes are made
						// The prefix is treated as a writer only if an installed Material writer
						// has exactly that name; otherwise the whole value stays the path, so a
						// path containing '@' is kept intact.
						if (vals.Length == 2 && PersistenceUtil.GetInstalledWriters(EngineeringDataType.Material).Exists(rw => rw.Name == vals[0]))
						{
							outputWriter = vals[0];
							outputPath = vals[1];
						}
						else // Path will never be empty, but may not point to a valid location
						{
							outputPath = value;
						}

						if (string.IsNullOrEmpty(outputWriter))
						{
							if (string.IsNullOrEmpty(record.SourceFormat))
							{
								outputWriter = "MatML31";
							}
							else
							{
								outputWriter = record.SourceFormat;
							}
						}

                        string fileName = outputPath;
                        // Normalizes the path: a data-source string is turned into a file path and
                        // kept as the source string, while a plain path gets a new source string
                        // built for it.
                        if (DataProviderManager.IsValidDataSourcePath(outputPath))
                        {
                            // If user passed in a valid source string, we should keep it consistent (so convert it to an absolute path and back again)
                            fileName = DataProviderManager.DiskUtil.GetFullFilePathForDataSource(outputPath);
                            currentFileSourceString = outputPath;
                        }
                        else
                        {
                            // If user passed in a regular path, create a valid source string for it
                            fileName = outputPath;
                            currentFileSourceString = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(outputPath, true);
                        }

						// An open library is saved in place when the target resolves to its
						// current source, and saved to the given file otherwise.
						if (record.Container != null) // Opened library container ==> save container
						{
                            if (currentFileSourceString == record.DataSourceAsString)
                            {
                                SaveLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, record.Container.ContainerReference);
                            }
                            else
                            {
                                SaveLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, record.Container.ContainerReference, fileName);
                            }
                        }
						// Closed CAD library (or library that can only be closed) path given: Convert to CAD library with new path, reference existing CAD component
						else if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(record.DataSourceAsString))
						{
                            // A closed disk library is opened and then saved the same way; if its
                            // source no longer exists nothing is saved, but the refresh below
                            // still runs.
                            if (DataProviderManager.DataSourceExists(record.DataSourceAsString))
                            {
                                string displayName = record.DisplayName;
                                string dataSourceStr = record.DataSourceAsString;
                                OpenLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, displayName, DataProviderManager.GetUniqueIDFromDataSourceStr(dataSourceStr), DataProviderManager.GetCompanyFromSourceString(dataSourceStr), DataProviderManager.GetProviderNameFromSourceString(dataSourceStr));
                                edContainer = record.Container;
                                if (edContainer == null)
                                {
                                    return false;
                                }
                                if (currentFileSourceString == dataSourceStr)
                                {
                                    SaveLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, record.Container.ContainerReference);
                                }
                                else
                                {
                                    SaveLibrary.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, record.Container.ContainerReference, fileName);

                                }
                            }
						}
                        else 
                        {
                            // Libraries that are neither open nor from the disk provider raise an
                            // exception to the caller.
                            throw new Exception("Unable to save library because not associated with a local file");
                        }

						// The record is fetched again by the target source string, so the events
						// below carry the library's new location.
						TriggerUpdate();
                        // Remake library record so that the library record in the GUI has the most up to date information
						record = LibraryManager.Instance.GetRecord(currentFileSourceString);
						OutlineModel.Instance(null).NotifyObservers(ViewModelEvent.UPDATE);
						EDAStandardDataEvent evt2 = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", record.DataSourceAsString, record.Container.ContainerReference);
						UIManager.Instance.EventManager.PublishAndWait(evt2);
						break;
				};

				// After any library-row edit, FavoriteChanged is published for the project
				// container, and InternalEvents answers that name by discarding the list and
				// updating.
				EDAStandardDataEvent wevt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", _projectContainerRef);
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.EventManager.PublishAndWait(wevt);
				return true;
			}
            // The header and favorites rows take no edits.
            return false;
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.OnEditButtonClick"/>
        public override string OnEditButtonClick(Row row, Column column, string value)
        {


            // Always returns an empty string; any change happens through SetCellValue.
            string tempname = string.Empty;
            string outfile = value;
            if (row.Index == _newLibraryRow)
            {
                // The new-library row opens a dialog and accepts only a different, existing file,
                // which SetCellValue then adds as a library under the clicked column.
                outfile = Util.SelectFile(Melmedex.Core.Commands.CurrentContext.AsQueryContext, false, out tempname);
                // Check if we have a new name and if the file exists
                if (!value.Equals(outfile, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(outfile))
                {
                    SetCellValue(row, column, outfile);
                    // Refreshes right away, because the LOCATION branch for this row does not
                    // notify observers itself.
                    TriggerUpdate();
                }
            }
            else if (row.Index >= _libraryContainerRow)
            {
                // Assumes the row is a library row; the index relative to the first library row
                // selects the record.
                LibraryRecord record = _libraries[row.Index - _libraryContainerRow];
                if (record == null)
                {
                    return string.Empty;
                }

                // While the library is being edited in a format from WriterFormatColl, the button
                // targets the current source, so the save happens in place. Otherwise a dialog
                // chooses the target and may return a writer name in tempname.
                if (record.Container != null && record.Container.InEditeMode && (WriterFormatColl().Contains(record.Container.Format)))
                {
                    outfile = record.Container.Source;
                }
                else
                {
                    // want user select file name and maybe type of file writer
                    outfile = Util.SelectFile(Melmedex.Core.Commands.CurrentContext.AsQueryContext, true, out tempname);
                }

                // A cancelled dialog (empty result) or an unchanged path leaves the library alone.
                if (!string.IsNullOrEmpty(outfile) && !value.Equals(outfile, StringComparison.OrdinalIgnoreCase))
                {
                    if (string.IsNullOrEmpty(tempname))
                    {
                        SetCellValue(row, column, outfile);
                    }
                    else
                    {
                        // The combined writer@path form is split again by the LOCATION branch of
                        // SetCellValue.
                        SetCellValue(row, column, tempname + "@" + outfile);
                    }
                }
            }
            return string.Empty;
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.OnDragEnter"/>
        public override bool OnDragEnter(DragEventArgs args, View view, Row row, Column column)
        {
            // Only data references of type Material can be dragged onto this table.
            DataReference reference = args.Data.GetData(typeof(DataReference)) as DataReference;
            if (reference != null && reference.Type == "Material")
            {
                return true;
            }

            return false;
        }

        public override void OnDragMove(DragEventArgs args, View view, Row row, Column column)
        {
            int index = row.Index;

            // The header and new-library rows never accept a drop.
            if (index == 0 || index == _newLibraryRow)
            {
                args.Effect = DragDropEffects.None;
            }
            else if (index == _favMaterialRow)
            {
              DataReference favMaterialRef = args.Data.GetData(typeof(DataReference)) as DataReference;
              // The favorites row offers a link only when AddToFavorite accepts the dragged
              // reference.
              if (AddToFavorite.IsAcceptableAsFavorite(Melmedex.Core.Commands.CurrentContext.AsQueryContext, favMaterialRef))
              {
                args.Effect = DragDropEffects.Link;
              }
              else
              {
                args.Effect = DragDropEffects.None;
              }
            }

            else if (index == _projectContainerRow)
            {
                // The project row refuses drops while a slave cell is being viewed. Otherwise it
                // offers Move only for a reference from another container that is not editable.
                if (EditEngineeringData.IsViewingSlaveEDCell)
                {
                    args.Effect = DragDropEffects.None;
                }
                else
                {
                    DataReference matReference = args.Data.GetData(typeof(DataReference)) as DataReference;
                    if (matReference != null && matReference.Container != _projectContainerRef && !Util.IsEDContainerEditable(Melmedex.Core.Commands.CurrentContext.AsQueryContext, matReference.Container))
                    {
                        args.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        args.Effect = DragDropEffects.None;
                    }
                }

            }
            else
            {
                DataReference reference = args.Data.GetData(typeof(DataReference)) as DataReference;
                if (reference == null)
                {
                    args.Effect = DragDropEffects.None;
                }
                else
                {
                    // A library row offers Move only if its container is populated, open and
                    // editable, and the dragged Material comes from a different container that is
                    // not editable.
                    LibraryRecord record = _libraries[index - _libraryContainerRow];
                    if (record == null || !record.IsContainerPopulated || record.Container == null || reference.Type != "Material" || // only allow Material drag and drop
                        reference.Container == record.Container.ContainerReference || !Util.IsEDContainerEditable(Melmedex.Core.Commands.CurrentContext.AsQueryContext, record.Container.ContainerReference) ||
                        Util.IsEDContainerEditable(Melmedex.Core.Commands.CurrentContext.AsQueryContext, reference.Container))
                    {
                        args.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        args.Effect = DragDropEffects.Move;
                    }
                }
            }
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.OnDragDrop"/>
        public override void OnDragDrop(DragEventArgs args, View view, Row row, Column column)
        {
            int index = row.Index;
            // The favorites row adds the dragged reference to favorites directly.
            if (index == _favMaterialRow)
            {
                DataReference favMaterialRef = args.Data.GetData(typeof(DataReference)) as DataReference;
              AddToFavorite.DoAddToFavorite(Melmedex.Core.Commands.CurrentContext.AsCommandContext, favMaterialRef);
            }
            else if (index == _projectContainerRow)
            {
                DataReference entity = args.Data.GetData(typeof(DataReference)) as DataReference;

                // The project-row drop runs as a view operation: it binds the dragged material and
                // reads it into the project container using its source name and the unique ID,
                // company and provider taken from its source string, then refreshes the outline.
                view.InvokeOperation(Locale.AddToProject(CoordinateInProjectSchematic, ContainerLabelInProjectSchematic), delegate
                {
                    IMaterial material = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(entity);
                    ReadMaterial.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, _projectContainerRef, material.NameInSource, DataProviderManager.GetUniqueIDFromDataSourceStr(material.UniqueSource(Melmedex.Core.Commands.CurrentContext.AsCommandContext)), DataProviderManager.GetCompanyFromSourceString(material.UniqueSource(Melmedex.Core.Commands.CurrentContext.AsCommandContext)), DataProviderManager.GetProviderNameFromSourceString(material.UniqueSource(Melmedex.Core.Commands.CurrentContext.AsCommandContext)));
                    OutlineModel.Instance(view.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
                });
            }
            else
            {
                // On any other row the dragged entity is duplicated into that row's library
                // container.
                DataReference entity = args.Data.GetData(typeof(DataReference)) as DataReference;
                if (entity == null)
                {
                    return;
                }
                LibraryRecord record = _libraries[index - _libraryContainerRow];
                Commands.DuplicateMaterial.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, entity, record.Container.ContainerReference);
            }
        }

        /// <summary>
        /// Exposes the pending name that AdjustSavedUIState focuses and then clears.
        /// </summary>
        internal string LibaryToSelect
        {
            get { return _LibNameToSelect; }
            set { _LibNameToSelect = value; }
        }

        /// <see cref="Melmedex.UI.Views.ViewModel.AdjustSavedUIState"/>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            if (_libraries == null) // if instance has been replaced, this model's Libraries need to be refreshed
            {
                FillLibraryCells();
            }

            // The cast assumes the saved state is table state; the InitRefresh branch below
            // dereferences it.
            TableViewUIState state = this.UIState as TableViewUIState;

            // On the first refresh each column layout list is filled only when it is empty, one
            // entry per column in column order, so a layout the user saved is kept.
            if (this.UIState.InitRefresh)
            {
                List<float> width = state.ColumnWidth;
                if (width.Count == 0)
                {
                    width.Add(0.43f);
                    width.Add(22);
                    width.Add(0.14f);
                    width.Add(0.43f);
                }
                List<bool> resizable = state.ColumnResizable;
                if (resizable.Count == 0)
                {
                    resizable.Add(true);
                    resizable.Add(false);
                    resizable.Add(true);
                    resizable.Add(true);
                }
                List<GridViewAutoSizeMode> auto = state.ColumnAutoSizeMode;
                if (auto.Count == 0)
                {
                    auto.Add(GridViewAutoSizeMode.DisplayedCells);
                    auto.Add(GridViewAutoSizeMode.None);
                    auto.Add(GridViewAutoSizeMode.DisplayedCells);
                    auto.Add(GridViewAutoSizeMode.DisplayedCells);
                }
                // Initial focus goes to row 1, column 0, the favorites name cell.
                state.SetFocusedCell(1, 0, null, string.Empty);
            }
            else
            {
                // On later refreshes the selected row decides which container the outline shows:
                // the project container, the favorites container or a library's container.
                Point item = state.SelectedCell;
                if (item.X >= 0)
                {
					DataContainerReference container = null;
					if (state.SelectedCell.X == _projectContainerRow)
					{
						container = Container;
					}
					else if (state.SelectedCell.X == _favMaterialRow)
					{
					container = Melmedex.EngineeringData.Commands.Addin.Favorite.ContainerReference;
					}
					else if (state.SelectedCell.X >= _libraryContainerRow)
					{
						// The count check also rejects the new-library row. Example: with two
						// libraries starting at row 2, row 4 gives 2 > 2, which is false, so the
						// outline container becomes null.
						if (_libraries.Count > (state.SelectedCell.X - _libraryContainerRow))
						{
							LibraryRecord library = _libraries[state.SelectedCell.X - _libraryContainerRow];
							if (library.Container == null)
							{
								// A closed library gets its container created here so that the
								// outline has something to display.
								library.CreateContainer(Melmedex.Core.Commands.CurrentContext.AsQueryContext, null);
							}
							if (library.Container != null)
							{
								container = library.Container.ContainerReference;
							}
						}
					}
					OutlineModel.Instance(view.Workspace).Container = container;
                }
            }
			// Focuses the first library whose display name matches, then clears the name whether
			// or not a match was found, so the request applies only once.
			if (!string.IsNullOrEmpty(_LibNameToSelect))
			{
				for (int i = 0; i < _libraries.Count; i++)
				{
					LibraryRecord record = _libraries[i];
					if (record.DisplayName == _LibNameToSelect)
					{
						state.SetFocusedCell(i+_libraryContainerRow, 0, null, _LibNameToSelect);
                        break;
					}
				}
				_LibNameToSelect = string.Empty;
			}
        }


        protected void FillLibraryCells()
        {
            // Returns at once when the list is already built; callers force a rebuild by nulling
            // _libraries first.
            if (_libraries != null)
            {
                return;
            }
            _libraries = new List<LibraryRecord>();
			bool locked = false;
			try
			{
				// Enter takes the flag by reference and exit runs only if the lock was taken, so a
				// failed Enter never leads to an unmatched Exit.
				System.Threading.Monitor.Enter(LibraryManager.Instance.ClassLock, ref locked);
				// CAD libraries associated with the project container come first, followed by the
				// sorted normal libraries; this order is the row order.
				IEnumerable<LibraryRecord> allLibs = Melmedex.EngineeringData.Commands.Addin.LibraryManager.GetCADLibrariesByAssociatedContainer(_projectContainerRef);
				foreach (LibraryRecord library in allLibs)
				{
					// Skips libraries whose source is already loaded as a project container and
					// those whose data source no longer exists.
					if (!alreadyLoadedInProject(library) && DataProviderManager.DataSourceExists(library.DataSourceAsString))
					{
                        _libraries.Add(library);
					}
				}
			    IEnumerable<LibraryRecord> normalLibs = Melmedex.EngineeringData.Commands.Addin.LibraryManager.NormalLibrariesSorted;
				foreach (LibraryRecord library in normalLibs)
				{
					if (!alreadyLoadedInProject(library) && DataProviderManager.DataSourceExists(library.DataSourceAsString))
					{
                        _libraries.Add(library);
					}
				}
			}
			finally
			{
				if (locked)
					System.Threading.Monitor.Exit(LibraryManager.Instance.ClassLock);
			}
            _libCells = new TableCellInfo[_libraries.Count, DESC_COLUMN + 1]; // DESC_COLUMN is the last column; further columns must come after it and raise this size

            for (int i = 0; i < _libraries.Count; i++)
            {
                LibraryRecord record = _libraries[i];
                _libCells[i, NAME_COLUMN] = new TableCellInfo(Locale.LocalizeString(record.DisplayName), false);
                _libCells[i, NAME_COLUMN].Image = Addin.Images[record.IsUserRecord ? "EngDataLibrary16x16" : "EngDataLibrary16x16"];
				_libCells[i, NAME_COLUMN].BackColor = TableView.ReadWriteCellColor;
                // The edit cell holds a checkbox value: the container's edit mode, or false for a
                // closed library.
                if (record.Container == null)
                {
                    _libCells[i, EDIT_COLUMN] = new TableCellInfo(false, false);
                }
                else
                {
                    _libCells[i, EDIT_COLUMN] = new TableCellInfo(record.Container.InEditeMode, false);
                }
                //cell edit button is readonly if source is readonly
                if (record.IsSourceReadOnly)
                {
                    // A read-only source replaces the checkbox with an empty read-only cell, but
                    // the tooltip is still set on the replacement.
                    _libCells[i, EDIT_COLUMN] = Util.NewEmptyReadOnlyCell(null);
                }
                _libCells[i, EDIT_COLUMN].ToolTipText = Locale.BeginwLibraryEdit;
                _libCells[i, LOCATION_COLUMN] = new TableCellInfo(string.Empty, false);
                // The tooltip shows the unique ID taken from the library's source string.
                _libCells[i, LOCATION_COLUMN].ToolTipText = DataProviderManager.GetUniqueIDFromDataSourceStr(record.DataSourceAsString);
                _libCells[i, LOCATION_COLUMN].ShowEditButton = true;
                // The button shows Save for a library being edited in a listed writer format, Save
                // As when the record allows it, and otherwise has no image.
                if ((record.Container != null) && record.Container.InEditeMode && (WriterFormatColl().Contains(record.Container.Format)))
                {
					_libCells[i, LOCATION_COLUMN].ButtonImage = Addin.Images["save12x12"];
                    _libCells[i, LOCATION_COLUMN].ButtonToolTip = Locale.SaveItem(DataProviderManager.GetUniqueIDFromDataSourceStr(record.DataSourceAsString));
                }
                else if (record.AllowSaveAs) // library with source that people can write to
                {
                    _libCells[i, LOCATION_COLUMN].ButtonImage = Addin.Images["SaveAs12x12"];
					_libCells[i, LOCATION_COLUMN].ButtonToolTip = Locale.SaveItemAs(DataProviderManager.GetUniqueIDFromDataSourceStr(record.DataSourceAsString));
                }
				// else - don't show edit button, as this file is read only or this file type can't be saved
                _libCells[i, LOCATION_COLUMN].BackColor = TableView.ReadWriteCellColor;

				string desc = string.Empty;
				// CAD libraries get a generated description naming the schematic coordinates of
				// the model they came from.
				if (record.IsCADLibrary)
				{
					// generate description from the relevant system, show which CAD coordinate the library is associated with
					StringBuilder sb = new StringBuilder();
					sb.Append(Locale.CADMaterialsCameFromModel);
					View modelView = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
					// The parent directory of the library's file is matched to a system, e.g. a
					// file at proj/SYS-1/lib.xml matches the system whose
					// UniqueSystemDirectoryName is SYS-1.
					DirectoryInfo systemDataDirInfo = System.IO.Directory.GetParent(DataProviderManager.GetUniqueIDFromDataSourceStr(record.DataSourceAsString));
					DataReference compSysref = null;
					DataContainerReference cadContainer = null;
					DataContainerReference schematicContainer = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
					IEnumerable<DataReference> results = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(Melmedex.Core.Commands.CurrentContext.AsQueryContext, schematicContainer, "System");
					// The loop does not stop at a match, so when several systems match, the last
					// one wins.
					foreach (DataReference compSysRef in results)
					{
						using (LockHelper.ContainerReadLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, compSysRef.Container))
						{
                            string uniqueSystemDirectoryName = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetProperty(compSysRef, "UniqueSystemDirectoryName") as string;
							if (uniqueSystemDirectoryName == systemDataDirInfo.Name)
							{
								compSysref = compSysRef;
							}
						}
					}
					if (compSysref != null && modelView != null)
					{
						using (LockHelper.ContainerReadLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, compSysref.Container))
						{
                            IEnumerable<DataReference> connected = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetProperty(compSysref, "Components") as IEnumerable<DataReference>;
							// The break ends the loop at the first connected component whose
							// container is a simulation model; each container is read under its
							// own read lock.
							foreach (DataReference component in connected)
							{
								// Check connected components. The first connected simulation model component is the coordinate.
								DataContainerReference containerRef = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetProperty(component, "DataContainer") as DataContainerReference;
								using (LockHelper.ContainerReadLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, containerRef))
								{
                                    if (Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerType(containerRef) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                                    {
										cadContainer = containerRef;
										break;
									}
								}
							}
							// Appends the coordinate labels of that container joined by commas;
							// when there is no match, only the leading text remains.
							if (cadContainer != null && modelView.CoordinateMap.ContainsKey(cadContainer))
							{
								List<string> coordinateMaps = new List<string>();
								foreach (Melmedex.UI.Coordinate coord in modelView.CoordinateMap[cadContainer])
								{
									coordinateMaps.Add(IDManager.GetAlphabeticLabelFromCoordinate(coord));
								}
								sb.Append(string.Join(", ", coordinateMaps.ToArray()));
							}
						}								
					}
					desc = sb.ToString();
				}
				else
				{
					// Other libraries show their stored description, passed through localization.
					desc = Locale.LocalizeString(record.Description);
				}

                _libCells[i, DESC_COLUMN] = new TableCellInfo(desc, false);
                _libCells[i, DESC_COLUMN].BackColor = TableView.ReadWriteCellColor;

                // Every cell in the row carries the library record as its Tag.
                for (int j = 0; j <= DESC_COLUMN; j++)
                {
                    _libCells[i, j].Tag = record;
                }
            }
        }


      protected bool alreadyLoadedInProject(LibraryRecord library)
      {
        // True when any Engineering Data container in the project has a source string equal to the
        // library's, compared as exact strings.
        foreach (DataContainerReference containerRef in Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
        {
          EDContainer container = Util.GetEDContainer(Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project, containerRef, false);
          if (container.Source == library.DataSourceAsString)
            return true;
        }
        return false;
      }

        internal int GetContainerRowIndex(DataContainerReference container)
        {
            // Returns the stored row index plus one: the project row index plus one, or the
            // library start plus the list position plus one. Example: libraries starting at row 2,
            // third library (i = 2) gives 5; the result is -1 when nothing matches.
            if (_projectContainer.ContainerReference == container)
            {
                return _projectContainerRow + 1;
            }

            for (int i = 0; i < _libraries.Count; i++)
            {
                if (_libraries[i].Container != null && _libraries[i].Container.ContainerReference == container)
                {
					return _libraryContainerRow + i + 1;
                }
            }

            return -1;
        }

		internal TableView GetContainerListView(View view)
		{
			// Returns null when the workspace's Resource Filter view is missing or is not a table
			// view.
			return view.Workspace.GetView("Resource Filter") as TableView;
		}

        #region Hooks

        public void ProjectReplaced()
        {
            // Assigns the field directly, bypassing the setter, so the cached container, the label
            // and the outline are not updated here.
            if (Melmedex.EngineeringData.Commands.Addin.HasInitialized)
            {
                _projectContainerRef = null;
            }
        }

        public void ContainerDeleted(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // Ignores deletions while no container is set.
            if (Container == null)
            {
                return;
            }

            StandardDataEvent evt = e.EventInformation as StandardDataEvent;
            ProtectedContainerAccessor accessor = evt.GetData("Container") as ProtectedContainerAccessor;
            // Deleting the current container clears the libraries and goes through the setter,
            // which empties the label and the cached EDContainer before the view updates.
            if (Container.Name == accessor.GetName())
            {
                _libraries = null;
                Container = null;
                TriggerUpdate();
            }
            else if (accessor.GetContainerType() == "ignore:Engineering Data Favorite Library")
            {
				// Deleting the favorites library only forces a rebuild of the list.
				_libraries = null;
				TriggerUpdate();
            }
        }

        public void EntityModified(Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            if (Container == null)
            {
                return;
            }

            StandardDataEvent evt = e.EventInformation as StandardDataEvent;
            // Any modified System entity forces a rebuild, because CAD descriptions depend on
            // systems; each such reference sends its own update.
            foreach (DataReference reference in evt.GetDataEntities())
            {
                if (reference.Type == "System")
                {
                    _libraries = null;
                    TriggerUpdate();
                }
            }
        }

        public void InternalEvents(Melmedex.Core.Events.IEvent eventInfo)
        {
            StandardEvent eventSystem = eventInfo as StandardEvent;
            // A modified registered file that is the file of a listed CAD library forces a
            // rebuild.
            if (eventSystem != null && Container != null && _libraries != null && eventSystem.Name == "RegisteredFileModified")
            {
                DataReference fileRef = eventSystem.GetData("FileRef") as DataReference;
                if (fileRef != null)
                {
                    // foreach evaluates the list once, so setting the field to null inside the
                    // loop does not stop the iteration.
                    foreach (LibraryRecord currentRecord in _libraries)
                    {
                        if (currentRecord.IsCADLibrary && currentRecord.FileReference == fileRef)
                        {
                            _libraries = null;
                            TriggerUpdate();
                        }
                    }
                }
            }

            StandardDataEvent evt = eventInfo as StandardDataEvent;
            if (evt != null)
            {
                if (Container == null)
                {
                    return;
                }
                // Published by the edit-mode toggle in SetCellValue; the rows are rebuilt so the
                // checkbox and cell access reflect the new mode.
                if (evt.Name == "EngineeringData::ContainerPropertyModified")
                {
                    //force the rows to be redone
                    _libraries = null;
                    TriggerCellChange();
                }
                else if (evt.Name == "Data Loaded" || 
                    evt.Name == "Data Saved" ||
                    evt.Name == "EngineeringData:FavoriteChanged")
                {
                    _libraries = null;
                    TriggerUpdate();
                }
                else if (evt.Name == "EngineeringData::EnableFilterChanged")
                {
                    // Only refreshes, since the filter preference changes description text and not
                    // the cached library list.
                    TriggerUpdate();
                }
            }
        }
        #endregion


        #endregion

        /// <summary>
        /// TriggerUpdate and TriggerCellChange both send the same UPDATE event to observers.
        /// </summary>
        internal void TriggerUpdate()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }
        internal void TriggerCellChange()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }

    }
}
