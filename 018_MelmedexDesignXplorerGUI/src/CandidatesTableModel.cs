/*
 * Drives the candidate points table of an optimization model, built on TableModel, whose rows,
 * columns and cell grid are refreshed through SetData when the MetaModel is assigned or
 * RefreshData runs. The view reads them through GetRows, GetColumns and GetCellData. Edits and
 * pastes come back through SetCellValue, SetRangeValue and ValidateNewValue, which turn text into
 * commands that create custom candidate points, rename them, change their parameter values or pick
 * the variation reference point, each followed by a refresh. Receive reacts to data, link and
 * relationship-visibility events by refreshing and by remapping the stored sort order around the
 * expression columns. DXPointTag ties a cell to a point and an output source and exports its
 * values for promotion, while CandidateObjective holds one parameter's goal, bounds and variation
 * direction.
 */
namespace Melmedex.DesignXplorer.GUI
{
	using System;
	using EventArgs = System.EventArgs;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using Melmedex.Core.Commands;
	using Melmedex.Core.Commands.Standard;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.Events;
	using Melmedex.Core.Locale;
	using Melmedex.Core.Units;
	using Melmedex.DesignXplorer.API.Optimization;
	using Melmedex.DesignXplorer.Commands;
	using Melmedex.DesignXplorer.DataModel;
	using Melmedex.DesignXplorer.GUI.GUIOperations;
	using Melmedex.ParameterManager.Models;
	using Melmedex.UI;
	using Melmedex.UI.Toolkit;
	using Melmedex.UI.Views;
	using Melmedex.Utilities;
	using Melmedex.Utilities.Collections;
	using Melmedex.Utilities.Table;

	partial class CandidatesTableModel : TableModel, IEventObserver, IPromoteRow, IDXTableModel, IDisposable
	{
		/// <summary>
		/// Separates entries in the SortedColumns string, as in "3+;5-".
		/// </summary>
		const char TableViewSortedColumnSeparator = ';';

		#region Data Model

		/// <summary>
		/// Null when no meta-model is shown or when the last assignment was rejected.
		/// </summary>
		private DataReference _metaModelRef = null;
		/// <summary>
		/// Indexed [row.Index, column.Index] and read by GetCellData, SetCellValue and
		/// GetParameterValues.
		/// </summary>
		private TableCellInfo[,] _cells = null;
		private List<Column> _columns = null;
		private List<Row> _rows = null;

		public CandidatesTableModel()
		{
			_reportImageManagerBase = new ReportImageManagerBase();
			_groupBy = -1;
		}

		/// <summary>
		/// Expected MetaModel.Type == "OptimizationModel"
		/// </summary>
		public DataReference MetaModel
		{
			get
			{
				return _metaModelRef;
			}

			set
			{
				// Reassigning the same reference does nothing, so it does not force a rebuild;
				// RefreshData does that.
				if (value == _metaModelRef)
					return;

				// Old data and subscriptions are dropped before the type check, so assigning null
				// or a non-OptimizationModel reference leaves the model empty with MetaModel null
				// rather than keeping the previous one.
				ClearData();

				UIManager.Instance.EventManager.Unsubscribe(this);
				_candidatesEventFilter = null;
				_linkEventFilter = null;
				_relationshipsVisibilityEventFilter = null;
				// Removing with a new delegate works because delegates compare equal by target and
				// method.
				if (_evalContainer != null)
					_evalContainer.CandidateVariationsCalculated -= new EventHandler(CandidateVariationsCalculatedDelegate);
				_evalContainer = null;

				if (value == null || value.Type != "OptimizationModel")
				{
					return;
				}

				_metaModelRef = value;

				SetData();
			}
		}

		/// <summary>
		/// Holds report image name and paths; Receive refetches them when report settings change.
		/// </summary>
		readonly ReportImageManagerBase _reportImageManagerBase;

		// _CR660185 : Fixed Designpoint_ReportImage column cell getting empty after deletion. Flag to decide whether to disable or enable button.
		private bool _showReportImage = true;
		
		bool _showParameterRelationships;
		/// <summary>
		/// Position and count that UpdateSortedColumns uses to shift sorted column indices when
		/// relationship columns are shown or hidden.
		/// </summary>
		int _parameterRelationshipsIndex = -1;
		int _nbExpression = 0;

		/// <summary>
		/// Updates the sorted columns.
		/// </summary>
		void UpdateSortedColumns(bool newVisibilityValue)
		{
			// Each entry is a column index with an optional + or - suffix; an entry without a
			// suffix parses directly and is written back with +.
			if (string.IsNullOrEmpty(SortedColumns))
				return;

			// expectedformat is [Index]+/-
			StringBuilder sortedColumnsBuilder = new StringBuilder();
			foreach (string columnInfo in SortedColumns.Split(TableViewSortedColumnSeparator))
			{
				string order = columnInfo.EndsWith("-", StringComparison.Ordinal) ? "-" : "+";
				int columnIndex;
				// int.TryParse rejects a trailing sign, so suffixed entries reach the second parse
				// with the last character dropped; a malformed entry throws there.
				if (!int.TryParse(columnInfo, out columnIndex))
					columnIndex = int.Parse(columnInfo.Substring(0, columnInfo.Length - 1), CultureInfo.InvariantCulture);

				// With _parameterRelationshipsIndex 4 and _nbExpression 2, hiding turns "5-;2+"
				// into "3-;2+", while showing turns "4+" into "6+"; an index equal to 4 shifts
				// only when showing.
				if (!newVisibilityValue)
				{
					if (columnIndex > _parameterRelationshipsIndex)
						columnIndex -= _nbExpression;
				}
				else
				{
					if (columnIndex >= _parameterRelationshipsIndex)
						columnIndex += _nbExpression;
				}
				sortedColumnsBuilder.AppendFormat("{0}{1}{2}", columnIndex.ToString(CultureInfo.InvariantCulture), order, TableViewSortedColumnSeparator);
			}

			// removes the last separator character
			if (sortedColumnsBuilder.Length > 0)
				sortedColumnsBuilder.Length = sortedColumnsBuilder.Length - 1;

			// Going through the overridden setter also notifies observers with UPDATE.
			SortedColumns = sortedColumnsBuilder.ToString();
		}
		#endregion
		
		#region ITableModel Members
		public override void OnIconButtonClick(Row row, Column column, TableCellInfo cellData)
		{
			IconTableCellInfo icon = cellData as IconTableCellInfo;

			// Cells of any other type ignore the click.
			if (icon != null)
				ReportImageDialog.PopupDialog(icon.IconCellID, icon.ToolTipText);
		}

		public override string OnEditButtonClick(Row row, Column column, string value)
		{
            // The edited text is returned unchanged; the button only starts LaunchExeFile.
            LaunchExeFile launcher=new LaunchExeFile();
            launcher.Start();
			return value;
		}
        #endregion

        #region private implementation

        /// <summary>
        /// Localized once; the table name is appended to Label.
        /// </summary>
        private static readonly string _candidatesTableName = Message.Format("Candidate Points");
		private static readonly string _parameterValueHeaderLabel = Message.Format("Parameter Value");
		private static readonly string _referenceVariationHeaderLabel = Message.Format("Variation from Reference");
		
		private static readonly string _reportImageLabel = Message.Format("Report Image");

		private CandidatesEventFilter _candidatesEventFilter;
		
		private DXLinkEventFilter _linkEventFilter;

		private DXRelationshipsVisibilityEventFilter _relationshipsVisibilityEventFilter;

		/// <summary>
		/// Leaves subscriptions alone; the MetaModel setter removes them right after calling this.
		/// </summary>
		private void ClearData()
		{
			_metaModelRef = null;
			_rows = null;
			_columns = null;
			_cells = null;
			_rowsCanBePromoted = null;
		}
		private EvaluationContainer _evalContainer;
		/// <summary>
		/// Refreshes when the evaluation container reports newly calculated candidate variations.
		/// </summary>
		private void CandidateVariationsCalculatedDelegate(Object sender, EventArgs e)
		{
			RefreshData();
		}

		/// <summary>
		/// Row indices that CanPromoteRow accepts.
		/// </summary>
		private List<int> _rowsCanBePromoted;

		public override TableCellInfo GetCellData(Row row, Column column)
		{
			// Valid only while the grid exists; after ClearData _cells is null and this throws.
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
			// A base label "X" gives "X , Candidate Points".
			get { return string.Format("{0} , {1}", base.Label, _candidatesTableName); }
		}

		static readonly StringSpec _roStringSpec = new StringSpec { Access = SpecAccess.ReadOnly };
		static readonly StringSpec _rwStringSpec = new StringSpec();
		static readonly RealSpec<double> _roRealSpec = new RealSpec<double> { Access = SpecAccess.ReadOnly };
		static readonly RealSpec<double> _rwRealSpec = new RealSpec<double>();
		static readonly Image _imagePost = Singleton<ImageHelper>.Instance["Post_16x16"];
		static readonly Image _imageApproved = Singleton<ImageHelper>.Instance["ApprovedStatusIcon"];


		public override bool SetCellValue(Row row, Column column, string value)
		{
			// The last row is the entry row: a value typed there creates a new custom candidate
			// point instead of editing an existing one.
			if (row.Index == _rows.Count - 1)
			{
				DataReference parameter = column.Tag as DataReference;
				if (parameter == null)
				{
					// A column without a parameter tag takes the value as the new point's name.
					CreateCustomCandidatePointCommand.InvokeAndWait(CurrentContext.AsCommandContext, _metaModelRef, value, null);
				}
				else
				{
					InputParameterDataObject adb = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(parameter);
					string newValue;
					// Text is converted by parameter nature: discrete keeps the text,
					// manufacturable continuous reads an integer level index ("2" becomes the
					// string of level 2), others parse as invariant doubles tagged with the
					// parameter's units; unparsable text throws out of this method.
					if (adb.Nature == InputParameterDataObject.enumParameterNature.Discrete)
					{
						newValue = Convert.ToString(value, CultureInfo.InvariantCulture);
					}
					else if (adb.Nature == InputParameterDataObject.enumParameterNature.Continuous && adb.UseManufacturableValues)
					{
						newValue = adb.GetLevelAsString(Convert.ToInt32(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					}
					else
					{
						double v = Convert.ToDouble(value, CultureInfo.InvariantCulture);
						Quantity q = new Quantity(v, adb.Units);
						newValue = q.ToString();
					}
					Dictionary<DataReference, string> parameterValues = new Dictionary<DataReference, string>(1) { { parameter, newValue } };
					CreateCustomCandidatePointCommand.InvokeAndWait(CurrentContext.AsCommandContext, _metaModelRef, string.Empty, parameterValues);
				}
				RefreshData();
				return true;
			}

			// if the target row is not the last one, then it does certainly not correspond to one of the 
			// autogenerated options (only exception: a candidate point previously created by this way, excluded
			// from computation but not deleted! In this very rare occasion, simply ignoring the GUI does not
			// have any serious consequence)

			DXPointTag pointTag = _cells[row.Index, column.Index].Tag as DXPointTag;

			if (pointTag != null)
			{
				// Column 0 picks the variation reference for the tag's output source; choosing the
				// point that already is the reference returns false.
				if (column.Index == 0)
				{
					// setting reference point
					PointDataObject pdo = CurrentContext.AsQueryContext.Project.TryBind<PointDataObject>(pointTag.Point);
					if (pdo.IsVariationReference(pointTag.Source))
					{
						return false;
					}
					else
					{
						SetVariationReferencePointInvoker.InvokeAndWait(CurrentContext.AsCommandContext, _metaModelRef, pointTag.Point, pointTag.Source);
						RefreshData();
						return true;
					}
				}
				else
				{
					// Only custom points are editable; edits to other columns of generated points
					// fall through to false.
					if (pointTag.Point.Type == "CustomCandidatePoint")
					{
						DataReference parameter = column.Tag as DataReference;
						if (parameter == null)
						{
							// A name column edit writes the DisplayText property.
							SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, pointTag.Point, "DisplayText", value);
							RefreshData();
							return true;
						}
						else
						{
							// downcasting intentionally removed to handle custom discrete input parameters
							InputParameterDataObject adb = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(parameter);
							string newValue;
							// Same conversion as for the entry row.
							if (adb.Nature == InputParameterDataObject.enumParameterNature.Discrete)
							{
								newValue = Convert.ToString(value, CultureInfo.InvariantCulture);
							}
							else if (adb.Nature == InputParameterDataObject.enumParameterNature.Continuous && adb.UseManufacturableValues)
							{
								newValue = adb.GetLevelAsString(Convert.ToInt32(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
							}
							else
							{
								double v = Convert.ToDouble(value, CultureInfo.InvariantCulture);
								Quantity q = new Quantity(v, adb.Units);
								newValue = q.ToString();
							}
							SetParameterInPointCommand.InvokeAndWait(CurrentContext.AsCommandContext, pointTag.Point, parameter, newValue);
							RefreshData();
							return true;
						}
					}
				}
			}

			return false;
		}

		public override bool SetRangeValue(Row row, Column column, string[,] values)
		{
			bool anyValueSet = false;
			// A column with no Tag rejects the whole paste.
			if (column.Tag == null)
				return false;

			try
			{
				int rowOffset = 0;
				// Rows whose cells are all null do not advance rowOffset, so later rows close the
				// gap: pasting [a],[null],[b] at row 5 writes a to row 5 and b to row 6.
				for (int r = 0; r < values.GetLength(0); r++)
				{
					bool rowIsEmpty = true;
					for (int c = 0; c < values.GetLength(1); c++)
					{
						if (values[r, c] != null)
						{
							rowIsEmpty = false;
							// Columns are taken from _columns starting at the target, so a block
							// wider than the remaining columns throws.
							if (SetCellValue(new Row(row.Index + rowOffset), _columns[column.Index + c], values[r, c]))
								anyValueSet = true;
						}
					}
					if (!rowIsEmpty)
						++rowOffset;
				}
			}
			catch (Exception ex)
			{
				// Any exception stops the paste and is only traced; cells already written stay,
				// and the return still reports them.
				TraceWriter.WriteLine(ex.ToString());
			}
			return anyValueSet;
		}
	

		protected override bool ValidateNewValue(Row row, Column column, object[,] values)
		{
			// Counts pasted rows holding any ExceptionalCellEdit other than OutOfRange.
			int invalidRows = 0;
			for (int r = 0; r < values.GetLength(0); r++)
			{
				bool rowIsInvalid = false;
				for (int c = 0; c < values.GetLength(1); c++)
				{
					ExceptionalCellEdit value = values[r, c] as ExceptionalCellEdit;
					if (value != null)
					{
						if (value.Exception == ExceptionalCellEdit.ExceptionType.OutOfRange)
						{
							// out of range candidate points are allowed but actual values are clipped
							value.ValueToCommit = value.UserInput;
						}
						else
						{
							// The first other error marks the row invalid; the rest of the row is
							// not checked since it gets cleared anyway.
							rowIsInvalid = true;
							break;
						}
					}
				}
				if (rowIsInvalid)
				{
					// Invalid rows are blanked: flagged edits commit nothing and plain values
					// become null.
					for (int c = 0; c < values.GetLength(1); c++)
					{
						ExceptionalCellEdit value = values[r, c] as ExceptionalCellEdit;
						if (value != null)
						{
							value.ValueToCommit = null;
						}
						else
						{
							values[r, c] = null;
						}
					}
					++invalidRows;
				}
			}
			// Three pasted rows with one unknown level give invalidRows 1; OK keeps the other two
			// rows, Cancel returns false and aborts the paste.
			if (invalidRows > 0)
			{
				string msg = Message.Format("The pasted data contain {0} rows with invalid data (e.g. values outside of the variation range of the input parameters, unknown level, etc). Click OK to paste only the valid rows, or CANCEL to abort the operation without pasting any data.", invalidRows);
				UI.Toolkit.DialogResult clicked = MessageBox.Show(UIManager.Instance.MainWindow.Window, msg, Message.Format("MELMEDEX DesignXplorer"), MessageBoxType.Warning, UI.Toolkit.MessageBoxButtons.OKCancel);
				return clicked == UI.Toolkit.DialogResult.OK;
			}
			else
			{
				return true;
			}
		}

		protected override void AdjustSavedUIState(View view, bool forModelHook)
		{
			TabularView tabularView = view as TabularView;
			if (tabularView != null)
            {
                // Both leading columns are refrozen only when at least two exist.
                if (tabularView.GridView.ColumnCount > 1)
                {
                    // the "frozen" property is not preserved 
                    tabularView.GridView.Columns[0].Frozen = true;
                    tabularView.GridView.Columns[1].Frozen = true;
                }
            }
            
			base.AdjustSavedUIState(view, forModelHook);
		}

		#region IEventObserver Members

		public void Receive(IEvent eventInformation)
		{
			StandardDataEvent dataEvent = eventInformation as StandardDataEvent;
			if (dataEvent != null)
			{
				if (dataEvent.Name == "EntitiesDeleted"
					|| dataEvent.Name == "AllEntitiesDeleted")
				{
					RefreshData();
				}
				else if (dataEvent.Name == "EntityModified")
				{
					ReadOnlyCollection<DataReference> entities = dataEvent.GetDataEntities();
					// For report setting changes the container is read under a read lock, image
					// names are refetched and _showReportImage turns false when the name is the
					// default; the table refreshes once after the loop whatever entity changed.
					foreach (DataReference entity in entities)
					{
						if (entity.Type == "DesignPointReportSetting")
						{
							DataObjectContainer proj;
							using (CurrentContext.AsQueryContext.ContainerReadLock(this.MetaModel.Container))
							{
								proj = CurrentContext.AsQueryContext.Project.GetContainerObject(this.MetaModel.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
							}
							_reportImageManagerBase.FetchReportImageNameAndPaths(proj);
							// _CR660185 : Fixed Designpoint_ReportImage column cell getting empty after deletion. Flag to decide whether to disable or enable button.
							_showReportImage = _reportImageManagerBase.ReportImageName != Melmedex.ParameterManager.Data.DesignPointReportSettingEntity.DefaultReportImageName;
						}
					}
					RefreshData();
				}
			}

			DXLinkUpdatedEvent linkUpdatedEvent = eventInformation as DXLinkUpdatedEvent;
			if (linkUpdatedEvent != null)
			{
				RefreshData();
			}

			DXRelationshipsVisibilityEvent relationshipsVisibilityEvent = eventInformation as DXRelationshipsVisibilityEvent;
			if (relationshipsVisibilityEvent != null)
			{
				_showParameterRelationships = relationshipsVisibilityEvent.Visible;
				// The remap reads _parameterRelationshipsIndex and _nbExpression as they stand, so
				// it runs after the refresh when showing and before it when hiding.
				if (_showParameterRelationships)
				{
					RefreshData();
					UpdateSortedColumns(_showParameterRelationships);
				}
				else
				{
					UpdateSortedColumns(_showParameterRelationships);
					RefreshData();
				}
			}
		}

		#endregion

		protected override string SortedColumns
		{
			// Only the setter is overridden; reads go to the base property.
			set
			{
				base.SortedColumns = value;
				this.NotifyObservers(ViewModelEvent.UPDATE);
			}
		}

		public void RefreshData()
		{
			// Calls SetData, then notifies views with UPDATE so they reread rows and cells.
			SetData();
			this.NotifyObservers(ViewModelEvent.UPDATE);
		}

        #endregion

        #region IPromoteDataFromRow

        public bool CanPromoteRow(int rowIndex)
        {
            // False before data is built and after ClearData.
            return _rowsCanBePromoted != null && _rowsCanBePromoted.Contains(rowIndex);
        }

        public IDictionary<DataReference, string> GetParameterValues(int rowIndex, bool inputsOnly)
        {
            // Reads the DXPointTag in column 1 of that row; a non-promotable row or a cell without
            // a tag yields an empty dictionary.
            if (CanPromoteRow(rowIndex) && rowIndex <= _rows.Count)
            {
                // Note: all rows will be promotable if concurrent mode, so Calculated is not to be used for CandidatesTableModel
                DXPointTag tag = _cells[rowIndex, 1].Tag as DXPointTag;
                if (tag != null)
                    return tag.GetParameterValues(inputsOnly);
            }
            return new Dictionary<DataReference, string>(0);
        }

        public DataReference GetSheetDataReference(int viewRowIndex)
        {
            // No row maps to a sheet, so every index yields null.
            return null;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Same teardown as the MetaModel setter but keeps the data, and tolerates a missing
        /// EventManager.
        /// </summary>
        void IDisposable.Dispose()
		{
			_candidatesEventFilter = null;
			_linkEventFilter = null;
			_relationshipsVisibilityEventFilter = null;
			if (_evalContainer != null)
				_evalContainer.CandidateVariationsCalculated -= new EventHandler(CandidateVariationsCalculatedDelegate);
			_evalContainer = null;
			if (UIManager.Instance.EventManager != null)
				UIManager.Instance.EventManager.Unsubscribe(this);
		}
		#endregion // IDisposable
	}

	/// <summary>
	/// Links a candidate cell to its point and the output source its values come from, and turns
	/// the point's parameter values into strings for promotion.
	/// </summary>
	class DXPointTag
	{
		public DataReference Point { get; private set; }
		public OutputSource Source { get; private set; }
		public DXPointTag(DataReference point, OutputSource source)
		{
			this.Point = point;
			this.Source = source;
		}
		public IDictionary<DataReference, string> GetParameterValues(bool inputsOnly)
		{
			// ensure it is initialized even if exception or incomplete data
			OrderedDictionary<DataReference, string> parameterValues = new OrderedDictionary<DataReference, string>();

			// A missing point, a missing context or a point that does not bind all give an empty
			// dictionary.
			if (Point == null)
				return parameterValues;

			IQueryContext context = CurrentContext.AsQueryContext;
			if (context == null)
				return parameterValues;

			OrderedDictionary<DataReference, object> values = new OrderedDictionary<DataReference, object>();

			using (context.ContainerReadLock(Point.Container))
			{
				PointDataObject point = context.Project.TryBind<PointDataObject>(Point);
				if (point != null)
				{
					// Inputs only come from the input values; otherwise all parameters are read
					// for Source, both as reference values.
					if (inputsOnly)
					{
						values = point.GetInputParameterValuesOrdered(ParameterValueType.Reference);
					}
					else
					{
						values = point.GetAllParameterValuesOrdered(Source, ParameterValueType.Reference);
					}
				}
			};

			foreach (KeyValuePair<DataReference, object> pair in values)
			{
				string value;
				// Doubles use the "R" round-trip format with invariant culture, so 1.0/3 becomes
				// "0.3333333333333333" and parses back to the same double; other values use
				// ToString, and order follows the point's ordered values.
				if (pair.Value is double)
				{
					value = ((double)pair.Value).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					value = pair.Value.ToString();
				}
				parameterValues.Add(pair.Key, value);
			}

			return parameterValues;
		}

	}
	/// <summary>
	/// Captures one parameter's optimization criterion and bounds so candidate values and
	/// variations can be rated against its goal.
	/// </summary>
	class CandidateObjective
	{
		readonly OptimizationCriterionDataObject _goal;
		readonly double _min;
		readonly double _max;

		public CandidateObjective(DataObjectContainer container, DataReference parameter)
		{
			bool displayName = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_DisplayParameterFullName");
			DXParameterDataObject adb = container.GetDataObject(parameter) as DXParameterDataObject;
			// The criterion is looked up by the parameter's name in the same container.
			_goal = container.GetDataObject<OptimizationCriterionDataObject>(parameter.Name); 

			this.DisplayText = adb.GetDisplayNameWithUnit(displayName);
			// Property values are refreshed before the objective and constraint types are read.
			_goal.TriggerRefreshPropertyValues();
            // An objective or a constraint set to anything but the default counts as defined.
            this.HasDefinedObjective = _goal.ObjectiveType != enumGoalType.DefaultValue || _goal.ConstraintType != enumConstraintType.DefaultValue;
            //part of code to be used for composites, if we find input parameters with constraint.
            if (Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsInput(adb.AdaptedObject)) 
            {
                // Inputs take their bounds from the criterion; the else branch takes them from the
                // parameter itself.
                _min = _goal.GetLowerBound(true);
                _max = _goal.GetUpperBound(true);
            }
            else
            {
                _min = adb.GetLowerBound(true);
                _max = adb.GetUpperBound(true);
            }
		}

		public string DisplayText { get; private set; }

		public Nullable<int> GetValueRating(Object value)
		{
			// The rating comes from the criterion against the stored bounds and may be null.
			return _goal.GetParameterValueRating(value, _min, _max);
		}

		public bool HasDefinedObjective { get; private set; }

		public int VariationDirection(double variation)
		{
			// Returns 1 when the variation moves away from the goal and -1 when toward it: a
			// variation of -0.2 gives 1 under Maximum and -1 under Minimum; zero, or any other
			// objective type, gives 0.
			switch (_goal.ObjectiveType)
			{
				case enumGoalType.Maximum: if (variation < 0) return 1; if (variation > 0) return -1; break;
				case enumGoalType.Minimum: if (variation < 0) return -1; if (variation > 0) return 1; break;
			}
			return 0;
		}
	}
}
