/*
 * Supplies a four-column table describing an optimization model's domain. One group lists each
 * enabled input parameter that has a matching optimization criterion, with its bounds and an
 * optional starting value. The other group lists parameter relationships and can end with a blank
 * row for entering a new one. Assigning MetaModel clears the table, re-subscribes to events and,
 * for an OptimizationModel reference, runs SetData to build the rows, columns and cell array that
 * the Get* overrides serve by index. SetCellValue turns edits into commands chosen by each cell's
 * tag, and Receive rebuilds the table through RefreshData when matching data events arrive.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Table;
using DXCommon = Melmedex.DesignXplorer.API.Common;

namespace Melmedex.DesignXplorer.GUI
{
    #region DomainTableModel
    // The data for the domains table
    internal class DomainTableModel : TableModel, IDXTableModel, IEventObserver
    {
        //-------------------------------------------------
        // DATA MEMBERS
        //-------------------------------------------------
        private DataReference _metaModelRef;

        /// <summary>
        /// Cell grid indexed as [row.Index, column.Index], with the dimensions set by SetData. It
        /// is null until an OptimizationModel is assigned, and after ClearData. Cells covered by a
        /// neighbour's RowSpan or ColSpan are left null.
        /// </summary>
        private TableCellInfo[,] _cells;
        /// <summary>
        /// Always four columns once built, or a single unnamed column when the model has no inputs;
        /// each Column's Index equals its position in this list.
        /// </summary>
        private List<Column> _columns;
        /// <summary>
        /// Each Row's Index equals its position in this list, which is what lets GetCellData use it
        /// directly as the first array index.
        /// </summary>
        private List<Row> _rows;
        /// <summary>
        /// While true, Receive drops StandardDataEvents so that the table is rebuilt once after a
        /// batch of changes rather than once per change. It is set around the commands in
        /// SetCellValue and between the Start and End steps of a suspend event.
        /// </summary>
        private bool _doIgnoreDataEvents;

        //-------------------------------------------------
        // CONSTANT STRINGS FOR COLUMN HEADERS
        //-------------------------------------------------
        private static readonly string _strGroupInputParameters = Message.Format("Input Parameters");
        /// <summary>
        /// Group name shared by the header and value cells of the relationships section; the
        /// input-parameter group name is also passed to BuildBoundedValueCell.
        /// </summary>
        private static readonly string _strGroupParameterRelationships = Message.Format("Parameter Relationships");

        /// <summary>
        /// Shown as the only cell when the container has no inputs.
        /// </summary>
        private static readonly string _strNoData = Message.Format("No data");

        /// <summary>
        /// The column header captions below are localized within the shared commands context
        /// instead of the default one used by the other messages here.
        /// </summary>
        private static readonly string _strName = Message.FormatWithContext("Melviren.DesignXplorer.Commands","Name");
        private static readonly string _strLowerBound = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Lower Bound");
        private static readonly string _strUpperBound = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Upper Bound");
        private static readonly string _strStartingValue = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Starting Value");
        private static readonly string _strLeftExpression = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Left Expression");
        private static readonly string _strOperator = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Operator");
        private static readonly string _strRightExpression = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Right Expression");

        /// <summary>
        /// Caption of the blank name cell in the new-relationship row.
        /// </summary>
        private static readonly string _strNewParameterRelationship = Message.Format("New Parameter Relationship");
        /// <summary>
        /// Placeholder for a relationship expression that is empty, and for the expression cells of
        /// the new-relationship row.
        /// </summary>
        private static readonly string _strNewExpression = Message.Format("New Expression");

        /// <summary>
        /// Tooltip for an existing relationship whose left or right expression is empty.
        /// </summary>
        private static readonly string _strExpressionUndefined = Message.Format("Expression Undefined");

        // This is for direct optimization domain table
        private static readonly string _strValueIsNotOnGrid = Message.Format("This value is not on the grid");

        /// <summary>
        /// Spec carrying only the input-parameter group name; it is given to every header, name and
        /// discrete-levels cell of that group.
        /// </summary>
        private static readonly DataSpec _stringInputParametersGroup = new StringSpec
        {
            Access = SpecAccess.ViewModel
        ,
            Group = _strGroupInputParameters
        };
        /// <summary>
        /// Same role as the spec above, for the relationships group headers.
        /// </summary>
        private static readonly DataSpec _specParameterRelationshipsGroup = new StringSpec
        {
            Access = SpecAccess.ViewModel
        ,
            Group = _strGroupParameterRelationships
        };

        /// <summary>
        /// One shared instance translates relationship properties into cell specs and display
        /// values for every table.
        /// </summary>
        private static readonly ParameterRelationshipPropertiesTranslator _parameterRelationshipPropertiesTranslator = new ParameterRelationshipPropertiesTranslator();

        /// <summary>
        /// Text returned by Label; it starts empty and is changed only through the Label setter.
        /// </summary>
        private string _tabText = String.Empty;

        //-------------------------------------------------
        // CONSTRUCTOR
        //-------------------------------------------------
        public DomainTableModel()
        {
            // Resets a grouping setting inherited from TableModel to zero.
            _groupBy = 0;

            // Subscribed only for suspend events at first; data events follow once MetaModel is
            // assigned.
            UIManager.Instance.EventManager.Subscribe(this, new DXForceToSuspendRefreshEventFilter());
        }

        /// <summary>
        /// Setting this is the only way the table gets filled. An unchanged value is ignored. Any
        /// other value clears the table first, and only a reference of type OptimizationModel is
        /// kept and built. Other values leave the model empty, with null rows, columns and cells.
        /// </summary>
        public DataReference MetaModel
        {
            get { return _metaModelRef;}
            set
            {
                // Compares references with ==, so reassigning the current model does not rebuild;
                // RefreshData is the way to rebuild for the same model.
                if (value == _metaModelRef)
                    return;

                // Clearing happens before the type check, so assigning a non-optimization
                // reference also discards the previous model's table.
                ClearData();

                // All subscriptions of this observer are dropped, including data subscriptions for
                // the previous model's container, and then the suspend-event filter is restored.
                if (UIManager.Instance.EventManager != null)
                    UIManager.Instance.EventManager.Unsubscribe(this);

                UIManager.Instance.EventManager.Subscribe(this, new DXForceToSuspendRefreshEventFilter());

// ReSharper disable once PossibleNullReferenceException
                if (value == null || value.Type != "OptimizationModel")
                    return;

                // Stored before SetData, which reads the model and its container through this
                // field.
                _metaModelRef = value;

                // The table is built before the data subscription below, so events can only
                // trigger a rebuild of a table that already exists.
                SetData();

                // Listens to data events for the whole container that holds the model, so changes
                // to inputs, criteria or relationships in it reach Receive.
                UIManager.Instance.EventManager.SubscribeData(this, null, _metaModelRef.Container.Name, null);
            }
        }

        /// <summary>
        /// Valid only after SetData has built the grid; for a spanned position this returns null
        /// rather than the spanning cell.
        /// </summary>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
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

        /// <summary>
        /// Tab caption for the view; this model only stores what it is given.
        /// </summary>
        public override string Label
        {
            get { return _tabText; }
            set { _tabText = value; }
        }

        // Attempt to set a value; return whether performed
        public override bool SetCellValue(Row row, Column column, string value)
        {
            // Get the tag, which will tell us what should happen
            var cell = _cells[row.Index, column.Index];

            // Check if this is a parameter relationships group
            var iTag = cell.Tag as EntityCellTag;
            // Relationship cells carry an EntityCellTag, while bound and starting-value cells
            // carry a Pair. Cells with neither, such as headers, names of input parameters,
            // discrete level lists and the new row's name and operator cells, fall through and
            // return false.
            if (iTag != null)
            {
                // See if this is creation of a parameter relationship, indicated by
                // a null entity
                switch (iTag.Entity == null)
                {
                    // Editing a property of an existing entity.
                    case false:
                        {
                            // An existing relationship cannot have an expression cleared: empty
                            // text for either expression is rejected with false and no command
                            // runs.
                            if (iTag.Entity.Type == "ParameterRelationship")
                            {
                                if (iTag.PropertyName == "LeftExpression" || iTag.PropertyName == "RightExpression")
                                {
                                    if (string.IsNullOrEmpty(value))
                                        return false;
                                }
                            }

                            // The flag keeps Receive from rebuilding in the middle of the command.
                            // The finally block restores it even if the command throws, and a
                            // single RefreshData afterwards shows the result.
                            try
                            {
                                _doIgnoreDataEvents = true;

                                SetEntityPropertyCommand.InvokeAndWait(
                                    CurrentContext.AsCommandContext, iTag.Entity, iTag.PropertyName, value);
                            }
                            finally
                            {
                                _doIgnoreDataEvents = false;
                            }

                            // Rebuilds the table and notifies views, because data events raised by
                            // the command were ignored.
                            RefreshData();
                            break;
                        }
                    // The tag's entity is null only on the new-relationship row, so this branch
                    // creates a relationship.
                    default:
                        {
                            // Only the expression the user typed is passed and the other is null.
                            // For example, typing "x1" in the left cell creates a relationship
                            // whose left expression is "x1" and whose right expression is still to
                            // be entered.
                            string expression1 = iTag.PropertyName == "LeftExpression" ? value : null;
                            var expression2 = iTag.PropertyName == "RightExpression" ? value : null;

                            // Create the parameter relationship
                            var newEntity = CreateParameterRelationshipCommand.InvokeAndWait(
                                CurrentContext.AsCommandContext, _metaModelRef, expression1,
                                expression2, DXCommon.enumParameterRelationshipType.SIMPLIFIED);

                            // Remember the created entity on the tag
                            iTag.Entity = newEntity;

                            // Select the new object in the table
                            DXTreeModel.SetSelection(UIManager.Instance.GetActiveWorkspace(), new Tag(newEntity));
                            // This branch neither sets the ignore flag nor calls RefreshData, so
                            // any rebuild after the creation comes through events handled in
                            // Receive.
                            break;
                        }
                }
                // Returned for every EntityCellTag edit except the rejected empty expression
                // above.
                return true;
            }

            // Otherwise, this should be one of the lower or upper bound values; the tag
            // will then be the bounded object on which it was visibly based
            var iTag2 = cell.Tag as Pair<DataReference, string>;
            // Set on both branches below and returned at the end.
            bool result;
            if (iTag2 != null)
            {
                // Parsing uses the invariant culture, so "2.5" is read as two and a half. Text
                // that is not a number throws FormatException out of this method before any
                // command runs.
                var numValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                // Same suppression pattern as the entity branch: no per-event rebuilds while the
                // property is set, then one rebuild afterwards.
                try
                {
                    _doIgnoreDataEvents = true;
                    // The pair's first item is the optimization criterion and its second item is
                    // the property name: LowerBound, UpperBound or StartingValue. The parsed value
                    // is written back as invariant-culture text.
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                        iTag2.First, iTag2.Second, numValue.ToString(CultureInfo.InvariantCulture));
                }
                finally
                {
                    _doIgnoreDataEvents = false;
                }
                RefreshData();
                result = true;
            }
            else
            {
                // No recognised tag, so the edit is refused.
                result = false;
            }
            return result;
        }

        // Hook to adjust the state, in particular to make the first column always visible
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // Freezing the first column keeps the name column in place when the grid scrolls
            // horizontally. It applies only to tabular views that already have columns, and the
            // base hook still runs afterwards.
            var iTable = view as TabularView;
            if (iTable != null && iTable.GridView.ColumnCount > 0)
                iTable.GridView.Columns[0].Frozen = true;

            base.AdjustSavedUIState(view, forModelHook);
        }

        //____ P R I V A T E _______________________________________________________________________
        private void ClearData()
        {
            // Resets every piece of table state together, so no part of an old model's grid
            // survives a change of model.
            _metaModelRef = null;
            _rows = null;
            _columns = null;
            _cells = null;
        }

        /// <summary>
        /// Rebuilds columns, rows and cells from scratch for the current model. Inputs and criteria
        /// are read under container read locks, and the two groups are then filled in order with a
        /// shared row cursor.
        /// </summary>
        private void SetData()
        {
            var context = CurrentContext.AsQueryContext;
            var container = _metaModelRef.Container;

            var expList = new List<DataReference>();
            using (context.ContainerReadLock(container))
            {
                // Copied into a local list under the lock, because the inputs are counted and
                // enumerated again after the lock is released.
                expList.AddRange(Commands.Addin.GetInputsFromContainerNoLock(context, _metaModelRef.Container));
            }

            // The count of all inputs decides between the empty table and the full one, even if
            // none of the inputs turns out to be enabled.
            var inputCount = expList.Count;
            // If have no data:
            if (inputCount == 0)
            {
                // The empty case is a 1x1 table: one row, one unnamed column and one "No data"
                // cell.
                _rows = new List<Row>(1) { new Row("0", 0) };

                _columns = new List<Column>(1) { new Column(String.Empty, 0) };

                _cells = new TableCellInfo[1, 1];
                _cells[0, 0] = new TableCellInfo(_strNoData, true);

                return;
            }

            // Else we'll need data from the project
            var domainParameters = new List<Pair<DataReference, DataReference>>(inputCount);
            // Keeps each enabled input that has an OptimizationCriterion with the same name in the
            // same container, pairing the input reference with the criterion reference. Disabled
            // inputs and inputs without a criterion get no row.
            using (context.ContainerReadLock(container))
            {
                foreach (var expRef in expList)
                {
                    // Cast directly to bool, so the property is expected to be a non-null boolean
                    // on every input.
                    bool enabled = (bool)context.Project.GetProperty(expRef, "Enabled");
                    if (enabled)
                    {
                        var critRef = context.Project.TryGetDataReference(
                            new DataIdentifier(container.Name, "OptimizationCriterion", expRef.Name));
                        if (critRef != null)
                            domainParameters.Add(Pair.Make(expRef, critRef));
                    }
                }
            }

            // Despite its name, this holds the negation of the model's HasParent property; it is
            // what PopulateInputParametersGroup receives as isDirectOptimization.
            bool hasParent;
            DataReference method;
            using (context.ContainerReadLock(container))
            {
                hasParent = !(bool)context.Project.GetProperty(_metaModelRef, "HasParent");
                method = (DataReference)context.Project.GetProperty(_metaModelRef, "Method");
            }

            // The optimization method decides two layout choices: whether a starting value column
            // and row pair exist, and whether the new-relationship row is added.
            var methodBinding = context.Project.TryBind<IOptimizationMethodFeature>(method);
            var hasStartingValue = methodBinding.HasStartingPoint();

            // Get the relationships
            var relationshipRefs = GetParameterRelationshipsQuery.InvokeAndWait(context, _metaModelRef, true);

            // Build the row and column counts
            var rowCount = 1 + domainParameters.Count + 1 + (hasStartingValue ? 2 : 1) * relationshipRefs.Count;
            
            // Four columns serve both groups: name, bound or left expression, bound or operator,
            // and starting value or right expression.
            const int colCount = 4;
            _columns = new List<Column>(colCount);
            for (var i = 0; i < colCount; i++)
                _columns.Add(new Column(string.Empty, i));
            // The first column is styled as a group boundary.
            _columns[0].Style = Column.ColumnStyle.GroupBoundary;

            // Add flag indicating the parameter relationship edit is enabled by the optimization method,
            // so that we can show it as a row at the end of the table in the relationships group
            var pbParameterRelationshipSupported = false;
            // When the method reports no optimizer definition, relationships cannot be added from
            // the table.
            var optimizerDefinition = methodBinding.GetOptimizerDefinition();
            if (optimizerDefinition != null)
                pbParameterRelationshipSupported = optimizerDefinition.ParameterRelationshipSupported();

            // Capacity includes the optional new row so the list does not grow when that row is
            // appended.
            _rows = new List<Row>(rowCount + (pbParameterRelationshipSupported ? 1 : 0));
            for (var i = 0; i < rowCount; i++)
                _rows.Add(new Row(i.ToString(CultureInfo.InvariantCulture), i));
            
            if (pbParameterRelationshipSupported)
            {
                // The new row takes index rowCount, and rowCount is then increased so that the
                // cell array below also includes it.
                _rows.Add(new Row(string.Empty, rowCount) { Style = Row.RowStyle.NewRow });
                rowCount++;
            }

            // The array is sized with the final row count. Rows for relationships that fail to
            // bind later keep null cells.
            _cells = new TableCellInfo[rowCount, colCount];

            var rowIndex = 0;

            // The input group starts at row zero and advances rowIndex, so the relationships group
            // begins directly after it.
            PopulateInputParametersGroup(context, container, domainParameters, hasParent, hasStartingValue, ref rowIndex);

            PopulateParameterRelationshipsGroup(context, container, relationshipRefs, hasStartingValue, pbParameterRelationshipSupported, ref rowIndex);
        }

        /// <summary>
        /// Writes the group header row, then one row per input/criterion pair, advancing rowIndex
        /// past everything written. isDirectOptimization only decides which bounds provider limits
        /// the lower and upper bound cells.
        /// </summary>
        private void PopulateInputParametersGroup(IQueryContext context, DataContainerReference container,
            IEnumerable<Pair<DataReference, DataReference>> domainParameters, bool isDirectOptimization,
            bool hasStartingValue, ref int rowIndex)
        {
            // Column cursor within the current row, restarted for each content row.
            var cellIndex = 0;
            
            // Header row
            _rows[rowIndex].Style = Row.RowStyle.GroupBoundary;
            
            // The header cells are the first row of the group.
            _cells[rowIndex, cellIndex++] = new TableCellInfo(_stringInputParametersGroup, _strName, true);
            _cells[rowIndex, cellIndex++] = new TableCellInfo(_stringInputParametersGroup, _strLowerBound, true);
            _cells[rowIndex, cellIndex++] = new TableCellInfo(_stringInputParametersGroup, _strUpperBound, true);
            // The fourth header is blank when the method has no starting point, and the
            // starting-value cells below are empty read-only cells in that case.
            _cells[rowIndex, cellIndex] = new TableCellInfo(_stringInputParametersGroup,
                hasStartingValue ? _strStartingValue : string.Empty, true);
            rowIndex++;

            // Content rows
            using (context.ContainerReadLock(container))
            {
                // All bindings below happen under one read lock on the container.
                foreach (var pair in domainParameters)
                {
                    cellIndex = 0;

                    // Bind is used here, unlike TryBind elsewhere, so every kept input is expected
                    // to bind to an input parameter object.
                    var expObj = context.Project.Bind<InputParameterDataObject>(pair.First);

                    var displayName = expObj.GetDisplayNameWithUnit(true);
                    // Name (the parameter name)
                    _cells[rowIndex, cellIndex++] = new TableCellInfo(_stringInputParametersGroup, displayName, true);
                    var criterionObj = context.Project.Bind<OptimizationCriterionDataObject>(pair.Second);
                    // Have to trigger the size to be recomputed.
                    criterionObj.TriggerRefreshPropertyValues();

                    // Lower and upper bounds
                    if (expObj.IsDiscrete)
                    {
                        // A discrete input shows its levels as one text cell spanning the lower
                        // and upper bound columns. The spanned position stays null, and the cell
                        // has no tag, so SetCellValue refuses edits to it.
                        _cells[rowIndex, cellIndex] = new TableCellInfo(_stringInputParametersGroup,
                            expObj.GetLevelsAsCompoundString(), true)
                        {
                            // Allow the cell to span all of the discrete choices columns
                            RowSpan = 1, ColSpan = 2
                        };
                        // Skips the spanned column so that the starting value still lands in the
                        // fourth column.
                        cellIndex += 2;
                    }
                    else
                    {
                        // In direct optimization each bound cell is limited through a provider
                        // built on the criterion: an UpperBoundProvider for the lower bound cell
                        // and a LowerBoundProvider for the upper bound cell. Otherwise the input
                        // parameter itself supplies both limits.
                        var lower = criterionObj.LowerBound;
                        _cells[rowIndex, cellIndex] = BuildBoundedValueCell(lower, criterionObj, expObj,
                                                                            isDirectOptimization
                                                                                ? new UpperBoundProvider(criterionObj)
                                                                                : (IBoundsProvider)expObj,
                                                                            _strGroupInputParameters);

                        // The tag that SetCellValue uses to write an edited lower bound back to
                        // the criterion's LowerBound property.
                        _cells[rowIndex, cellIndex++].Tag = Pair.Make(pair.Second, "LowerBound");

                        // Built the same way as the lower bound, with the opposite provider.
                        var upper = criterionObj.UpperBound;
                        _cells[rowIndex, cellIndex] = BuildBoundedValueCell(upper, criterionObj, expObj,
                                                                            isDirectOptimization
                                                                                ? new LowerBoundProvider(criterionObj)
                                                                                : (IBoundsProvider)expObj,
                                                                            _strGroupInputParameters);

                        // Tag for writing back to UpperBound. Because of the post-increment, the
                        // cursor then points at the fourth column.
                        _cells[rowIndex, cellIndex++].Tag = Pair.Make(pair.Second, "UpperBound");
                    }

                    // Starting value
                    if (!hasStartingValue)
                        _cells[rowIndex, cellIndex] = EmptyReadOnlyCell;
                    else
                    {
                        // The starting value is limited by the criterion itself as bounds
                        // provider. It is tagged so that edits set the criterion's StartingValue.
                        var cell = BuildBoundedValueCell(criterionObj.StartingValue, criterionObj,
                            expObj, criterionObj, _strGroupInputParameters);
                        cell.Tag = Pair.Make(pair.Second,
                            "StartingValue");
                        _cells[rowIndex, cellIndex] = cell;
                    }

                    // Exactly one row is used per input, whatever kind of input it is.
                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Writes the relationships header, then one or two rows per relationship that binds, then
        /// the optional new row. Each editable cell carries an EntityCellTag naming the
        /// relationship and the property that SetCellValue should set.
        /// </summary>
        private void PopulateParameterRelationshipsGroup(
            IQueryContext context, DataContainerReference container,
            IDataReferenceSet relationships, bool hasStartingValue,
            bool parameterRelationshipSupported, ref int rowIndex)
        {
            // Column cursor used only by the header and new rows; relationship rows write fixed
            // columns.
            var cellIndex = 0;
            
            // Header row
            _rows[rowIndex].Style = Row.RowStyle.GroupBoundary;

            _cells[rowIndex, cellIndex++] = new TableCellInfo(_specParameterRelationshipsGroup, _strName, true);
            _cells[rowIndex, cellIndex++] = new TableCellInfo(_specParameterRelationshipsGroup, _strLeftExpression, true);
            _cells[rowIndex, cellIndex++] = new TableCellInfo(_specParameterRelationshipsGroup, _strOperator, true);
            _cells[rowIndex, cellIndex] = new TableCellInfo(_specParameterRelationshipsGroup, _strRightExpression, true);
            rowIndex++;

            // Content rows
            if (relationships.Count > 0)
            {
                using (context.ContainerReadLock(container))
                {
                    foreach (var relDataRef in relationships)
                    {
                        // TryBind may yield null; such a relationship is skipped without advancing
                        // rowIndex, so its reserved rows stay at the end of the group.
                        var relationshipObj = context.Project.TryBind<ParameterRelationshipDataObject>(relDataRef);
                        if (relationshipObj != null)
                        {
                            #region Name
                            // The name cell edits the relationship's DisplayText property through
                            // its tag.
                            var name = new TableCellInfo(relationshipObj.DisplayText, false)
                            {
                                Tag = new EntityCellTag
                                {
                                    Entity = relDataRef,
                                    PropertyName = "DisplayText",
                                    IsNumber = true
                                }
                            };
                            #endregion Name

                            #region LeftExpression
                            // An empty or null expression counts as undefined and gets the
                            // placeholder treatment below.
                            var bIsUnderdefinedExpression1 = String.IsNullOrEmpty(relationshipObj.LeftExpression);

                            // An undefined expression shows the placeholder in italics on the
                            // underdefined color. Its EditText is empty so the editor opens blank
                            // instead of containing the placeholder text.
                            var leftExp = new TableCellInfo(bIsUnderdefinedExpression1
                                                              ? _strNewExpression
                                                              : relationshipObj.LeftExpression, false)
                            {
                                BackColor = bIsUnderdefinedExpression1
                                              ? Melmedex.UI.Views.TableView.UnderdefinedColor
                                              : Melmedex.UI.Toolkit.Theme.DataCellEditableBackColor,
                                FontItalic = bIsUnderdefinedExpression1,
                                EditText = bIsUnderdefinedExpression1
                                               ? string.Empty
                                               : relationshipObj.LeftExpression,
                                Tag = new EntityCellTag
                                {
                                    Entity = relDataRef,
                                    PropertyName = "LeftExpression",
                                    IsNumber = true
                                }
                            };

                            // Only undefined expressions get a tooltip.
                            if (bIsUnderdefinedExpression1)
// ReSharper disable once PossibleNullReferenceException
                                leftExp.ToolTipText = _strExpressionUndefined;
                            #endregion LeftExpression

                            #region RightExpression
                            // Mirrors the left expression handling for the right side.
                            var bIsUnderdefinedExpression2 =
                                String.IsNullOrEmpty(relationshipObj.RightExpression);

                            var rightExp = new TableCellInfo(bIsUnderdefinedExpression2
                                                              ? _strNewExpression
                                                              : relationshipObj.RightExpression, false)
                            {
                                BackColor = bIsUnderdefinedExpression2
                                              ? Melmedex.UI.Views.TableView.UnderdefinedColor
                                              : Melmedex.UI.Toolkit.Theme.DataCellEditableBackColor,
                                FontItalic = bIsUnderdefinedExpression2,
                                EditText = bIsUnderdefinedExpression2
                                               ? string.Empty
                                               : relationshipObj.RightExpression,
                                Tag = new EntityCellTag
                                {
                                    Entity = relDataRef,
                                    PropertyName = "RightExpression",
                                    IsNumber = true
                                }
                            };

                            // Tooltip only for an undefined right expression.
                            if (bIsUnderdefinedExpression2)
// ReSharper disable once PossibleNullReferenceException
                                rightExp.ToolTipText = _strExpressionUndefined;
                            #endregion RightExpression

                            #region RelationshipType enum
                            // Boxed so the translator can replace it through the ref argument; the
                            // display value it returns is not used here.
                            object relationshipType = relationshipObj.RelationshipType;
                            string displayValue;
                            var cellSpec = _parameterRelationshipPropertiesTranslator.GetTranslatedSpecAndValueNoLock(
                                relationshipObj, "RelationshipType", ref relationshipType, out displayValue);    //locking not required
                            // The operator cell shows the enum's ToString text under the
                            // translated spec, and edits set RelationshipType.
                            var enumCell = new TableCellInfo(cellSpec, relationshipObj.RelationshipType.ToString(), false)
                            {
                                Tag = new EntityCellTag
                                {
                                    Entity = relDataRef,
                                    PropertyName = "RelationshipType",
                                    IsNumber = false
                                }
                            };
                            #endregion RelationshipType enum

                            // With starting values each relationship takes two rows. The name and
                            // operator cells span both rows, and the second row holds the values
                            // of the two expressions under their expression cells.
                            if (hasStartingValue)
                            {
                                name.RowSpan = 2;
                                enumCell.RowSpan = 2;

                                #region LeftExpressionValue
                                // The value is read through the translator so that both its spec
                                // and the value itself can be adjusted before display.
                                object leftExpValue = relationshipObj.LeftExpressionValue;
                                var leftExpValueSpec = _parameterRelationshipPropertiesTranslator.GetTranslatedSpecAndValueNoLock(
                                    relationshipObj, "LeftExpressionValue", ref leftExpValue, out displayValue);    //locking not required
                                var leftExpValueCell = new TableCellInfo(leftExpValueSpec, leftExpValue, true)
                                {
                                    Tag = new EntityCellTag
                                    {
                                        Entity = relDataRef,
                                        PropertyName = "LeftExpressionValue",
                                        IsNumber = true
                                    }
                                };
                                #endregion LeftExpressionValue

                                #region RightExpressionValue
                                object rightExpValue = relationshipObj.RightExpressionValue;
                                var rightExpValueSpec = _parameterRelationshipPropertiesTranslator.GetTranslatedSpecAndValueNoLock(
                                    relationshipObj, "RightExpressionValue", ref rightExpValue, out displayValue);    //locking not required
                                var rightExpValueCell = new TableCellInfo(rightExpValueSpec, rightExpValue, true)
                                {
                                    Tag = new EntityCellTag
                                    {
                                        Entity = relDataRef,
                                        PropertyName = "RightExpressionValue",
                                        IsNumber = true
                                    }
                                };
                                #endregion Relationship ExpressionValue

                                // Columns 0 and 2 of the second row are left null because the
                                // spanning name and operator cells cover them.
                                _cells[rowIndex, 0] = name;
                                _cells[rowIndex, 1] = leftExp;

                                _cells[rowIndex + 1, 1] = leftExpValueCell;

                                _cells[rowIndex, 2] = enumCell;

                                _cells[rowIndex, 3] = rightExp;

                                _cells[rowIndex + 1, 3] = rightExpValueCell;

                                // Advances past both rows of this relationship.
                                rowIndex += 2;
                            }
                            else
                            {
                                _cells[rowIndex, 0] = name;
                                _cells[rowIndex, 1] = leftExp;
                                _cells[rowIndex, 2] = enumCell;
                                _cells[rowIndex, 3] = rightExp;

                                // A single row per relationship when there are no starting values.
                                rowIndex++;
                            }
                        }
                    }
                }
            }

            // The new row sits at the index SetData reserved after every counted relationship row.
            if (parameterRelationshipSupported)
            {
                cellIndex = 0;
                // The name and operator cells of the new row have no tag, so SetCellValue returns
                // false for them. Only the expression cells can create a relationship.
                var emptyName = new TableCellInfo(_strNewParameterRelationship, true) { FontItalic = true, EditText = String.Empty }; // String.Empty so we permit user entry via in-place editing

                // The null Entity in this tag is what routes an edit of this cell to the creation
                // branch of SetCellValue.
                var emptyLeftExp = new TableCellInfo(_strNewExpression, false)
                {
                    FontItalic = true,
                    EditText = String.Empty, // String.Empty so we permit user entry via in-place editing
                    Tag = new EntityCellTag
                    {
                        Entity = null,  // To be created when expression is entered
                        PropertyName = "LeftExpression"
                    }
                };

                // The operator cell only shows a fixed "<=" text.
                var emptyEnum = new TableCellInfo("<=", true);

                var emptyRightExp = new TableCellInfo(_strNewExpression, false)
                {
                    FontItalic = true,
                    EditText = String.Empty, // String.Empty so we permit user entry via in-place editing
                    Tag = new EntityCellTag
                    {
                        Entity = null,  // To be created when expression is entered
                        PropertyName = "RightExpression"
                    }
                };

                // Don't need any spanning treatment for this row
                _cells[rowIndex, cellIndex++] = emptyName;

                _cells[rowIndex, cellIndex++] = emptyLeftExp;

                _cells[rowIndex, cellIndex++] = emptyEnum;

                _cells[rowIndex, cellIndex] = emptyRightExp;
            }
        }

        /// <summary>
        /// Builds the display cell for a bound or starting value according to how the input is
        /// defined: a numeric spec for continuous inputs without levels, a manufacturable-value
        /// spec for continuous inputs with levels, or an enum spec for discrete inputs. It returns
        /// null when none of these three flags is set.
        /// </summary>
        internal static TableCellInfo BuildBoundedValueCell(double initialBound, DataObject obj, InputParameterDataObject inputParam, IBoundsProvider boundsProvider, string groupName)
        {
            // Remains null if the input matches none of the three branches.
            TableCellInfo cell = null;
            if (inputParam.IsContinuousNotUsingLevels)
            {
                // Use a numeric spec
                var numSpec = new RealSpec<double> {Access = SpecAccess.Public};

                // An empty group name leaves the spec's group unset.
                if (!String.IsNullOrEmpty(groupName))
                    numSpec.Group = groupName;

                string cellToolTipText = null;
                var pbUnderdefined = false;

                // Without a provider the numeric spec has no Min or Max and the value is never
                // marked underdefined for range reasons.
                if (boundsProvider != null)
                {
                    // Get any bounds from the provider
                    var providedMin = boundsProvider.GetLowerBound(true);
                    // Provider limits are requested with true as their argument, and the results
                    // become the spec's range.
                    numSpec.Min = providedMin;
                    var providedMax = boundsProvider.GetUpperBound(true);
                    numSpec.Max = providedMax;

                    // Allow our bounds to be widened only if value is out of order, and within
                    // relative certainty of precision.
                    // I.e. 1e-09 * (providedMax - providedMin) is the precision away from which
                    // a value in hand must be in order to be accepted as valid.
                    if (initialBound < providedMin)
                    {
                        // An out-of-range value is accepted by widening the range only when it
                        // misses by less than 1e-9 of the range width. For example, with limits 0
                        // and 10 the tolerance is 1e-8: -5e-9 widens Min to -5e-9, while -1 is
                        // flagged with a tooltip. If both limits are equal the tolerance is zero,
                        // so any value outside them is flagged.
                        if (providedMin - initialBound < 1e-09*(providedMax - providedMin))
                            numSpec.Min = initialBound;
                        else
                        {
                            pbUnderdefined = true;
                            cellToolTipText =
                                Message.FormatWithContext("Melviren.Core", "Value {0} is less than the minimum, {1}.",
                                    initialBound, providedMin);
                        }
                    }
                    else if (initialBound > providedMax)
                    {
                        // Same tolerance rule for a value above the maximum.
                        if (initialBound - providedMax < 1e-09 * (providedMax - providedMin))
                            numSpec.Max = initialBound;
                        else
                        {
                            pbUnderdefined = true;
                            cellToolTipText =
                                Message.FormatWithContext("Melviren.Core", "Value {0} is greater than the maximum, {1}.",
                                                          initialBound, providedMax);
                        }
                    }
                }

                // The "R" format writes the double so it parses back to the same value, using the
                // invariant culture to match the parsing in SetCellValue.
                cell = new TableCellInfo(numSpec,
                                         initialBound.ToString("R", CultureInfo.InvariantCulture));
                // A range violation takes precedence; the grid check below runs only when the
                // value is within range.
                if (pbUnderdefined)
                {
                    // Mark it as underdefined
                    cell.BackColor = Melmedex.UI.Views.TableView.UnderdefinedColor;
                    cell.ToolTipText = cellToolTipText;
                }
                // If this is direct optimization, and user has modified UI and specified lower and upper bounds are not on grid
                // mark it as underdefined as well
                else if (obj is OptimizationCriterionDataObject)
                {
                    // Only criterion objects are checked against the grid; other objects skip this
                    // check.
                    var criterion = obj as OptimizationCriterionDataObject;
                    if (criterion.IsNotOnGrid(initialBound))
                    {
                        // Mark it as underdefined
                        cell.BackColor = Melmedex.UI.Views.TableView.UnderdefinedColor;
                        cell.ToolTipText = _strValueIsNotOnGrid;
                    }
                }
            }
            else if (inputParam.IsContinuousUsingLevels)
            {
                string cellText;
                // The spec builder also returns the text to show, which is used as the cell value
                // instead of the raw number.
                DataSpec cellSpec = PropertiesModel.BuildManufacturableValueSpec(initialBound, inputParam, groupName,
                                                                                 string.Empty, out cellText);
                cell = new TableCellInfo(cellSpec, cellText);
            }
            else if (inputParam.IsDiscrete)
            {
                // A discrete input's value is shown through an enum spec built from the input,
                // with the number as the cell text.
                var enumSpec = PropertiesModel.BuildDiscreteValueSpec(inputParam, groupName, string.Empty);
                cell = new TableCellInfo(enumSpec, initialBound.ToString("R", CultureInfo.InvariantCulture));
            }

            return cell;
        }
        
        //_______________________________________________________________________________
        // IEventObserver method, called when a relevant event occurs
        //-------------------------------------------------
        public void Receive(IEvent eventInformation)
        {
            // Data events and suspend events are the two kinds of events handled; all others are
            // ignored.
            var standardDataEvent = eventInformation as StandardDataEvent;
            if (standardDataEvent != null)
            {
                var dataEvent = standardDataEvent;

                // If we're in the middle of a group of commands, don't respond to model events
                // as they're happening.  Instead, just do the complete refresh after all commands
                // are done.
                if (_doIgnoreDataEvents)
                    return;

                // Only modification and deletion events rebuild the table; other data event names
                // do nothing.
                if (dataEvent.Name == "EntityModified" ||
                    dataEvent.Name == "EntitiesDeleted")
                {
                    RefreshData();
                }
            }
            else if (eventInformation is DXForceToSuspendRefreshEvent)
            {
                // Start and End bracket a batch of changes. Between them data events are dropped,
                // and End always rebuilds once, even if no change happened.
                var forceEvent = (DXForceToSuspendRefreshEvent)eventInformation;
                if (forceEvent.Step == "Start")
                {
                    _doIgnoreDataEvents = true;
                }
                else if (forceEvent.Step == "End")
                {
                    // The flag is cleared before the rebuild, so events raised afterwards are
                    // handled normally.
                    _doIgnoreDataEvents = false;
                    RefreshData();
                }
            }
        }

        //_______________________________________________________________________________
        public void RefreshData()
        {
            // Does nothing when no optimization model is assigned, which also keeps SetData from
            // reading a null model.
            if (_metaModelRef == null)
                return;

            // Rebuilds every row, column and cell; no part of the previous grid is kept.
            SetData();

            // Views are notified only after the new grid is complete.
            NotifyObservers(ViewModelEvent.UPDATE);
        }
    }
    #endregion
}
