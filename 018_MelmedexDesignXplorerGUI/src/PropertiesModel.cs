/*
 * Presents the properties of one bound data entity, plus any entities added later, as rows of a
 * tree table with value and unit columns, and writes cell edits back to the data model. Bind sets
 * the main entity, resets the entity list and subscribes to its data events. AddProperties extends
 * the list, OnActivated re-subscribes, and OnDeactivated and Dispose unsubscribe. GetChildren
 * finds each entity's data object in one of two containers, asks which members apply and builds
 * one node per member through BuildNode. BuildNode gets its display spec and display value from
 * GetTranslatedSpecAndValue. SetCellValue turns value or unit edits into a quantity, asks for
 * confirmation on some input-parameter edits and then runs the set-property command. Receive drops
 * the binding when a deletion event arrives and asks views to update when a modification event
 * arrives.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.Table;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Implements IEventObserver so Receive gets the data events subscribed in Bind, AddProperties
    /// and OnActivated. _mainEntity and _entities are the only state that ties those subscriptions
    /// to the rows GetChildren produces.
    /// </summary>
    public class PropertiesModel : TreeTableModel, IEventObserver
    {
        #region Constructor

        /// <summary>
        /// Only the value and unit labels are listed here, because the property name lives in the
        /// tree column. The grid constants therefore treat index 0 as the property column, 1 as the
        /// value column and 2 as the unit column.
        /// </summary>
        public PropertiesModel()
        {
            // Capacity two matches the two non-tree columns added below.
            _columnlabels = new List<string>(2); // number of columns =2
            _columnlabels.Add(Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Value"));
            _columnlabels.Add(Message.Format("Unit"));

            _treeColumnTitle = new TableCellInfo(Message.Format("Property"), true);
        } // PropertiesModel()

        #endregion Constructor

        #region Interface

        /// <summary>
        /// Write-only. Null unbinds: it drops every subscription and clears both fields, so
        /// HasProperties returns false, AddProperties does nothing and GetChildren yields no rows.
        /// A non-null value replaces the whole entity list, so references added earlier through
        /// AddProperties are dropped.
        /// </summary>
        public DataReference Bind
        {
            set
            {
                UIEventManager eventManager = UIManager.Instance.EventManager;

                if (value == null)
                {
                    // Unsubscribe(this) removes the observer from every entity at once, not just
                    // the main one.
                    if (eventManager != null)
                        eventManager.Unsubscribe(this);

                    _mainEntity = null;
                    _entities = null;

                    return;
                } // if ()

                // Cancel subscriptions first.
                if (eventManager != null)
                    eventManager.Unsubscribe(this);

                _mainEntity = value;
                // The main entity is always the first element, so its properties are listed before
                // those of any added entity.
                _entities = new List<DataReference>() { _mainEntity };

                // While UpdateMonitor reports active updates, no subscription is made here.
                // OnActivated subscribes every listed entity later if the observer has no
                // subscription at that point.
                bool subscribe = (eventManager != null) &&
                    !UpdateMonitor.Instance.HasActiveUpdates();
                if (subscribe)
                {
                    eventManager.SubscribeData(
                        this, _mainEntity.Type, _mainEntity.DataIdentifier.Container, _mainEntity.Name);
                } // if ()
            } // set Bind
        } // Bind

        /// <summary>
        /// Returns false when unbound. Otherwise it is a List.Contains check, so the match follows
        /// DataReference's own equality.
        /// </summary>
        public bool HasProperties(DataReference dataReference)
        {
            if (_entities == null)
                return false;

            return _entities.Contains(dataReference);
        } // HasProperties()

        /// <summary>
        /// Does nothing until Bind has been given a non-null value. Duplicates are not filtered: a
        /// reference added twice sits in _entities twice, and GetChildren then emits its properties
        /// twice, so callers can check HasProperties first.
        /// </summary>
        public void AddProperties(DataReference dataReference)
        {
            if (_entities == null)
                return;

            _entities.Add(dataReference);

            UIEventManager eventManager = UIManager.Instance.EventManager;

            // Same rule as in Bind: no subscription while updates are active. OnActivated may
            // supply it later, but only if the observer has no subscription at all.
            bool subscribe = (eventManager != null) &&
                !UpdateMonitor.Instance.HasActiveUpdates();
            if (subscribe)
            {
                eventManager.SubscribeData(
                    this, dataReference.Type, dataReference.DataIdentifier.Container, dataReference.Name);
            } // if ()
        } // AddProperties()

        /// <summary>
        /// The label is read only by the Label getter, which combines it with the entity's display
        /// text.
        /// </summary>
        public void SetCoordinateLabel(string coordinateLabel)
        {
            _coordinatelabel = coordinateLabel;
        } // SetCoordinateLabel()

        /// <summary>
        /// Offers CopyColumn2 regardless of which cells are selected.
        /// </summary>
        public override void GetCopyOption(ClipboardOperationArgs args)
        {
            args.AllowedOperation = ClipboardOption.CopyColumn2;
        } // GetCopyOption()

        /// <summary>
        /// Only the root (parent null) has children, so the property list is flat and any non-null
        /// parent yields nothing. Because this is an iterator, the container lookups and the read
        /// lock run again on each enumeration, not when the method is called.
        /// </summary>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            if (parent == null)
            {
                if (_mainEntity != null)
                {
                    IQueryContext qc = CurrentContext.AsQueryContext;
                    IDisposable readLock;

                    DataObjectContainer mainEntityContainer, dataStorageContainer;
                    // The read lock covers only the fetch of the main entity's container object.
                    // The key string is passed through as given.
                    using (readLock = qc.ContainerReadLock(_mainEntity.Container))
                        mainEntityContainer =
                            qc.Project.GetContainerObject(_mainEntity.Container, "DesignXplorer_MagicKey") as
                                DataObjectContainer;

                    // The evaluation container is fetched without this read lock and is the second
                    // place a reference can live.
                    dataStorageContainer =
                        Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(qc, _mainEntity);

                    // If either container lookup fails, no rows are produced at all, even for
                    // references that live in the container that was found.
                    if (mainEntityContainer != null && dataStorageContainer != null)
                    {
                        foreach (DataReference reference in _entities)
                        {
                            DataObject dataObject = null;
                            // Each reference is resolved only in the container whose reference
                            // matches its own. A reference in any other container leaves
                            // dataObject null and is skipped below.
                            if (reference.Container == mainEntityContainer.ContainerReference)
                                mainEntityContainer.TryGetDataObject(reference, ref dataObject);
                            else if (reference.Container == dataStorageContainer.ContainerReference)
                                dataStorageContainer.TryGetDataObject(reference, ref dataObject);

                            if (dataObject == null)
                                continue;

                            // The data object is cast directly to PropertyObject, so an object of
                            // another type throws InvalidCastException here.
                            ReadOnlyDictionary<string, object> properties = ((PropertyObject)dataObject).GetProperties();

                            // An applicability handler bound to the reference takes precedence;
                            // without one, the type spec decides which members apply given the
                            // current property values.
                            IMemberApplicabilityHandler handler = qc.Project.TryBind<IMemberApplicabilityHandler>(reference);
                            string[] members;
                            if (handler != null)
                                members = handler.GetApplicableMembersToDisplay(qc);
                            else
                                members = ((PropertyObject)dataObject).TypeSpec.GetObjectApplicableMembers(reference, properties, qc);

                            // A null member list skips this object. An empty list also yields
                            // nothing, but without a special case.
                            if (members == null)
                                continue;

                            // Each applicable member becomes one node, built from the property
                            // value held in the dictionary.
                            foreach (string property in members)
                                yield return BuildNode(dataObject, property, properties[property]);
                        }
                    }
                } // if ()
            }
        } // GetChildren()

        #endregion Interface

        #region Data

        public override TableCellInfo TreeColumnTitle { get { return _treeColumnTitle; } }

        public override List<string> ColumnLabels { get { return _columnlabels; } }

        /// <summary>
        /// An unbound model still produces a label: the display text stays empty and is combined
        /// with the coordinate label.
        /// </summary>
        public override string Label
        {
            get
            {
                string displayText = string.Empty;
                if (_mainEntity != null)
                {
                    DataReference dataReference = _mainEntity;
                    // For a model data object, the label text comes from the master component of
                    // its container when the query finds one. Otherwise, and for every other
                    // entity type, it comes from the entity itself.
                    ModelDataObject modelData =
                        CurrentContext.AsQueryContext.Project.TryBind<ModelDataObject>(_mainEntity);
                    if (modelData != null)
                    {
                        DataReference dr = GetMasterComponentForContainerQuery.InvokeAndWait(
                            CurrentContext.AsQueryContext, _mainEntity.Container);
                        if (dr != null)
                            dataReference = dr;
                    }
                    // The read lock is taken on whichever container the chosen reference lives in,
                    // which may differ from the main entity's container.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(dataReference.Container))
                        displayText =
                            (string)CurrentContext.AsQueryContext.Project.GetProperty(dataReference, "DisplayText");
                }

                return Addin.BuildLabelForOutlineSelection(_coordinatelabel, displayText);
            }
        }

        #endregion Data

        #region Support

        /// <summary>
        /// Index 1 is the value cell, which BuildNode builds from the spec whose Group it fills in,
        /// falling back to "General".
        /// </summary>
        protected override int GroupByColumn
        {
            get { return GridViewColumnIndex_ValueUnit_ValueColumn; } // Value column is supposed to be the second one
        } // GroupByColumn

        #region Modify cell values

        /// <summary>
        /// Cells built by BuildNode carry a Pair of data reference and property name in their Tag,
        /// and those cells are written through SetEntityPropertyCommand. Untagged cells, tags of
        /// another type and tags with a null reference go to the base class. The method returns
        /// true even when the user declines the confirmation.
        /// </summary>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            // The edited cell's data is read before any write, so the tag reflects the row as it
            // was built.
            TableCellInfo property = GetCellData(row, column);

            if (property.Tag != null)
            {
                Pair<DataReference, string> tag = property.Tag as Pair<DataReference, string>;
                if (tag != null && tag.First != null)
                {
                    // The current value is queried again to learn whether the property is a
                    // quantity. Only in that case are the edited text and the existing unit
                    // combined.
                    Quantity quantity =
                        GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, tag.First, tag.Second)
                            as Quantity;

                    if (quantity != null)
                    {
                        // Verify does it is also a Quantity type.
                        // column == 1: value, column == 2 unit.
                        if (column.Index == GridViewColumnIndex_ValueUnit_ValueColumn)
                            quantity = new Quantity(Convert.ToDouble(value, CultureInfo.InvariantCulture), quantity.Unit);
                        else if (column.Index == GridViewColumnIndex_ValueUnit_UnitColumn)
                            quantity = quantity.ConvertUnit(value);

                        // From here on, the command receives the quantity's string form instead of
                        // the raw cell text. This holds for any column index, including ones that
                        // left the quantity unchanged.
                        value = quantity.ToString();
                    }

                    // Only these input-parameter properties need the user's confirmation before
                    // they change. All other properties are written straight away.
                    if (tag.First.Type == "InputParameter")
                    {
                        if (
                            tag.Second == "LowerBound" ||
                            tag.Second == "Nature" ||
                            tag.Second == "UpperBound" ||
                            tag.Second == "ConstantValue" ||
                            tag.Second == "DistributionLowerBound" ||
                            tag.Second == "DistributionUpperBound" ||
                            tag.Second == "Attribute1" ||
                            tag.Second == "Attribute2" ||
                            tag.Second == "DistributionType")
                        {
                            // The confirmation API takes a read-only collection, so the single
                            // property name is wrapped in one.
                            List<string> toBeUpdated = new List<string>(new string[] { tag.Second });
                            if (!Addin.ParameterChangeIsConfirmed(
                                CurrentContext.AsQueryContext,
                                tag.First,
                                new System.Collections.ObjectModel.ReadOnlyCollection<string>(toBeUpdated)))
                            {
                                // When the user declines, the view is forced to refresh, so the
                                // cell shows the unchanged stored value again instead of the
                                // rejected text. Returning true keeps the base class from applying
                                // the edit.
                                CurrentContext.EventManager.PublishAndWait(
                                    new DXForcePropertyViewUpdateEvent("PropertiesModel"));
                                return true;
                            }
                        } // if ()
                    } // if ()

                    // Runs synchronously, so the data model has changed by the time this method
                    // returns.
                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, tag.First, tag.Second, value);

                    return true;
                } // if ()
            } // if ()

            return base.SetCellValue(row, column, value);
        } // SetCellValue()

        #endregion Modify cell values

        #region Overridden Methods

        /// <summary>
        /// Re-subscribes every listed entity after a deactivation, or when Bind or AddProperties
        /// skipped subscribing because of active updates. The check is made per observer, not per
        /// entity: if any subscription exists, none are added.
        /// </summary>
        public override void OnActivated(Melmedex.UI.Views.View view, bool explicitelyActivated)
        {
            UIEventManager eventManager = UIManager.Instance.EventManager;

            if (eventManager != null && !eventManager.IsObserverSubscribed(this) && _entities != null)
            {
                foreach (DataReference entity in _entities)
                {
                    eventManager.SubscribeData(this, entity.Type, entity.DataIdentifier.Container, entity.Name);
                } // foreach
            } // if

            base.OnActivated(view, explicitelyActivated);
        } // OnActivated()

        /// <summary>
        /// The base class is deactivated first, then all subscriptions are dropped. Events are
        /// therefore not received while the view is inactive, until OnActivated restores them.
        /// </summary>
        public override void OnDeactivated(Melmedex.UI.Views.View view, bool explicitelyDeactivated)
        {
            base.OnDeactivated(view, explicitelyDeactivated);

            UIEventManager eventManager = UIManager.Instance.EventManager;

            if (eventManager != null)
                eventManager.Unsubscribe(this);
        } // OnDeactivated()

        //use to save UI state for forwarding to another ViewModel for display
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // An existing UIState is reused and is expected to be a TableViewUIState, since the
            // cast below is not checked before use.
            if (null == UIState)
                UIState = new TableViewUIState();

            TableViewUIState tableUIState = (UIState as TableViewUIState);

            //clear and add info we want
            tableUIState.ColumnAutoSizeMode.Clear();
            // The column properties are applied after the auto-size list is cleared and before it
            // is refilled. The list then holds exactly two entries, None followed by Fill, before
            // the base class saves the state.
            AssignColumnProperties(view);
            tableUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.None);
            tableUIState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.Fill);

            base.AdjustSavedUIState(view, forModelHook);
        } // AdjustSavedUIState()

        /// <summary>
        /// Acts only on a TableView. It first decides whether any row shows a unit, then sizes the
        /// property, value and unit columns to match.
        /// </summary>
        private void AssignColumnProperties(View view)
        {
            TableView tableView = view as TableView;
            if (tableView != null)
            {
                // Determine whether we have either units, or qualifiers that need a unit column for display
                bool needsUnitColumn = false;
                // The scan starts at row index 2, so rows 0 and 1 never count. It stops at the
                // first unit cell that qualifies.
                for (int i = GridViewRowIndex_Value_FirstRow; i < tableView.GridView.RowCount; i++)
                {
                    GridViewCell cell = tableView.GridView.Cells[i, GridViewColumnIndex_ValueUnit_UnitColumn];
                    // Only a cell covering a single column with non-empty text counts, so a wider
                    // cell that spans into the unit column does not make the unit column visible.
                    if (cell != null && cell.ColumnSpan == 1 && !String.IsNullOrEmpty(cell.Text))
                    {
                        needsUnitColumn = true;
                        break;
                    }
                }

                GridViewColumnCollection columns = tableView.GridView.Columns;

                // Shrink Property column when no unit column is needed
                if (!needsUnitColumn)
                    columns[GridViewColumnIndex_ValueUnit_PropertyColumn].Width = 0.33f * tableView.GridView.Width;

                // The value column takes up the remaining width but never shrinks below 40 and can
                // still be resized by hand.
                GridViewColumn c = columns[GridViewColumnIndex_ValueUnit_ValueColumn];
                c.AutoSizeMode = GridViewAutoSizeMode.Fill;
                c.MinimumWidth = 40;
                c.Resizable = true;

                // hide if necessary
                GridViewColumn u = columns[GridViewColumnIndex_ValueUnit_UnitColumn];
                // A needed unit column is shown and fitted to its content. Otherwise it is
                // collapsed to zero width (minimum 0 first, so the zero width is accepted) and
                // hidden.
                if (needsUnitColumn)
                {
                    u.Hidden = false;
                    u.ResizeToContents();
                    u.Resizable = true;
                }
                else
                {
                    u.MinimumWidth = 0;
                    u.Width = 0;
                    u.Hidden = true;
                }
            } // if ()
        } // AssignColumnProperties()

        #endregion Overridden Methods

        #region Build Data Structures

        /// <summary>
        /// Builds one row: the tree text is the spec label, or the property name when the label is
        /// empty. The cells are a value cell and, for quantities with a unit, a unit cell. A
        /// LogFile row gets only a link cell. The node itself is read-only; whether a cell can be
        /// edited comes from its own spec.
        /// </summary>
        private TreeNodeInfo BuildNode(DataObject obj, string propertyName, object propertyValue)
        {
            TreeNodeInfo retVal = new TreeNodeInfo(propertyName, string.Empty, string.Empty);
            retVal.ReadOnly = true;
            retVal.BackColor = Theme.DataCellEditableBackColor;
            // The value is passed by reference because the translated spec may come with a
            // rewritten value, such as a one-element string array or Yes/No text. Everything below
            // formats that rewritten value.
            DataSpec spec = GetTranslatedSpecAndValue(obj, propertyName, ref propertyValue);
            // Every branch of GetTranslatedSpecAndValue returns a Clone() result or a newly built
            // spec, so this fallback is set on that returned object.
            if (string.IsNullOrEmpty(spec.Group))
                spec.Group = _strGeneralGroup;
            retVal.DisplayText = (string.IsNullOrEmpty(spec.Label) ? propertyName : spec.Label);
            retVal.Cells = new List<TableCellInfo>();

            TableCellInfo cell;
            // A LogFile string with OpenDefault access and a non-empty value becomes a link cell
            // that runs MyDisplayLogFileOperation with the value. That row skips the range checks
            // and the unit cell.
            if (spec is StringSpec && spec.Access == SpecAccess.OpenDefault && propertyName == "LogFile" &&
                propertyValue != null && !string.IsNullOrEmpty(propertyValue.ToString()))
            {
                GuiOperationTableCellInfo link = new GuiOperationTableCellInfo(typeof(MyDisplayLogFileOperation),
                    propertyValue.ToString());
                if (spec.Exposure == ExposureLevel.Hidden)
                {
                    retVal.FontItalic = true;
                    link.FontItalic = true;
                } // if ()
                link.Spec.Group = spec.Group;
                link.Tag = Pair.Make(obj.GetDataReference(), propertyName);
                retVal.Cells.Add(link);
                return retVal;
            } // if ()

            // A null value shows as an empty string. Any other value is converted by the spec with
            // the current query context.
            string strPropertyValue = (propertyValue == null)
                ? string.Empty
                : spec.ConvertToString(propertyValue, CurrentContext.AsQueryContext);

            // The cell is read-only when the spec says so; this is where the access chosen in
            // GetTranslatedSpecAndValue takes effect.
            cell = new TableCellInfo(spec, strPropertyValue, spec.IsReadOnly);
            if (spec.Exposure == ExposureLevel.Hidden)
            {
                retVal.FontItalic = true;
                cell.FontItalic = true;
            } // if ()

            // Min and Max checks
            string sMinMaxMessage = null;
            // Range checks apply only to IntegerSpec<int> and RealSpec<double>, and Min and Max
            // are each optional. With Min 1 and value 0, the message reads "Value 0 is less than
            // the minimum, 1." and Max is not checked.
            IntegerSpec<int> intSpec = spec as IntegerSpec<int>;
            if (intSpec != null && propertyValue != null)
            {
                // An unboxing cast: the value must be a boxed int, or it throws.
                int val = (int) propertyValue;
                if (intSpec.Min != null && intSpec.Min > val)
                    sMinMaxMessage = Message.FormatWithContext(
                        "Melviren.Core", "Value {0} is less than the minimum, {1}.", propertyValue, intSpec.Min);
                else if (intSpec.Max != null && intSpec.Max < val)
                    sMinMaxMessage = Message.FormatWithContext(
                        "Melviren.Core", "Value {0} is greater than the maximum, {1}.", propertyValue, intSpec.Max);
            }
            else
            {
                // An integer spec with a null value also reaches this branch but fails the
                // RealSpec test, so it gets no colouring.
                RealSpec<double> doubleSpec = spec as RealSpec<double>;
                if (doubleSpec != null)
                {
                    // A missing real value is coloured as underdefined but gets no tooltip,
                    // because no message is set.
                    if (propertyValue == null)
                        cell.BackColor = TableView.UnderdefinedColor;
                    else
                    {
                        double val = (double) propertyValue;
                        if (doubleSpec.Min != null && doubleSpec.Min > val)
                        {
                            sMinMaxMessage = Message.FormatWithContext(
                                "Melviren.Core", "Value {0} is less than the minimum, {1}.", propertyValue, doubleSpec.Min);
                        }
                        else if (doubleSpec.Max != null && doubleSpec.Max < val)
                        {
                            sMinMaxMessage = Message.FormatWithContext(
                                "Melviren.Core", "Value {0} is greater than the maximum, {1}.", propertyValue, doubleSpec.Max);
                        }
                    } // if-else ()
                } // if ()
            } // if-else ()

            // An out-of-range value gets the same colour as a missing one, plus the message as its
            // tooltip.
            if (!string.IsNullOrEmpty(sMinMaxMessage))
            {
                cell.BackColor = TableView.UnderdefinedColor;
                cell.ToolTipText = sMinMaxMessage;
            }

            // This tag is what SetCellValue later reads to find the entity and property to write.
            cell.Tag = Pair.Make(obj.GetDataReference(), propertyName);
            retVal.Cells.Add(cell);

            // A unit cell is added only for a quantity spec whose value is a Quantity with a
            // non-empty unit. Other rows have no cell in the unit column, which the scan in
            // AssignColumnProperties relies on.
            if (spec is QuantitySpec)
            {
                Quantity quantity = propertyValue as Quantity;
                if (quantity != null && !string.IsNullOrEmpty(quantity.Unit))
                {
                    cell = CreateUnitCell(spec.GetQuantityName(), quantity.Unit, spec.IsReadOnly);
                    cell.Tag = Pair.Make(obj.GetDataReference(), propertyName);
                    retVal.Cells.Add(cell);
                }
            }

            return retVal;
        } // BuildNode()

        /// <summary>
        /// Chooses the spec used to display a property and may replace the value to match it. Input
        /// parameters get special handling for certain property names. After that come names that
        /// are handled the same for any object type. Anything else gets a clone of the type spec's
        /// member. Access is Full where the code allows editing and OpenDefault otherwise.
        /// </summary>
        private DataSpec GetTranslatedSpecAndValue(DataObject obj, string propertyName, ref object propertyValue)
        {
            if (obj is InputParameterDataObject)
            {
                InputParameterDataObject inputDataObject = obj as InputParameterDataObject;

                // Attribute1's label follows the distribution type; for NORMAL it becomes "Mean".
                // Unlisted types keep the member's own label.
                if (propertyName == "Attribute1")
                {
                    DataSpec retSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    switch (inputDataObject.DistributionType)
                    {
                        case enumDistributionType.BETA:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Beta Shape R");
                            break;
                        case enumDistributionType.EXP:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Exponential Decay Parameter");
                            break;
                        case enumDistributionType.NORMAL:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Mean");
                            break;
                        case enumDistributionType.LOG:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Log Mean");
                            break;
                        case enumDistributionType.MLV:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Maximum Likely Value");
                            break;
                        case enumDistributionType.NON_TRUNC_NORMAL:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Non-Truncated Normal Mean");
                            break;
                        case enumDistributionType.WEIBULL:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Weibull Exponent");
                            break;
                        default:
                            // Nothing to do
                            break;
                    } // switch
                    retSpec.Access = inputDataObject.IsEditable ? SpecAccess.Full : SpecAccess.OpenDefault;
                    return retSpec;
                } // if ()
                else if (propertyName == "Attribute2")
                {
                    DataSpec retSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    switch (inputDataObject.DistributionType)
                    {
                        case enumDistributionType.BETA:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Beta Shape T");
                            break;
                        case enumDistributionType.NORMAL:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Standard Deviation");
                            break;
                        case enumDistributionType.LOG:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Log Standard Deviation");
                            break;
                        case enumDistributionType.NON_TRUNC_NORMAL:
                            retSpec.Label = Message.FormatWithContext("Melviren.DesignXplorer.Commands",
                                "Non-Truncated Normal Standard Deviation");
                            break;
                        case enumDistributionType.WEIBULL:
                            retSpec.Label = Message.FormatWithContext(
                                "Melviren.DesignXplorer.Commands", "Weibull Characteristic Value");
                            break;
                        default:
                            // Nothing to do
                            break;
                    } // switch
                    retSpec.Access = inputDataObject.IsEditable ? SpecAccess.Full : SpecAccess.OpenDefault;
                    return retSpec;
                } // if ()
                else if (propertyName == "DistributionType")
                {
                    DataSpec retSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    retSpec.Access = inputDataObject.IsEditable ? SpecAccess.Full : SpecAccess.OpenDefault;
                    return retSpec;
                } // if ()
                else if (propertyName == "LowerBound" ||
                    propertyName == "UpperBound")
                {
                    DataSpec retSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    if (inputDataObject.IsEditable)
                    {
                        if (inputDataObject.Type == enumSimulationType.CONVERGENT_STATE)
                        {
                            retSpec.Access = SpecAccess.OpenDefault;
                        }
                        else
                        {
                            retSpec.Access = inputDataObject.Nature == InputParameterDataObject.enumParameterNature.CONTINUOUS ?
                                SpecAccess.Full : SpecAccess.OpenDefault;
                        }
                    }
                    else
                    {
                        retSpec.Access = SpecAccess.OpenDefault;
                    }

                    return retSpec;
                } // if ()
                else if (propertyName == "DistributionLowerBound" || propertyName == "DistributionUpperBound")
                {
                    DataSpec retSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();

                    // Distribution bounds can be edited only for an editable CONVERGENT_STATE
                    // parameter. NORMAL and LOG lock both bounds, EXP and WEIBULL lock only the
                    // upper bound, and any other type leaves both Full. For example, WEIBULL with
                    // DistributionUpperBound gives OpenDefault.
                    if (inputDataObject.IsEditable)
                    {
                        if (inputDataObject.Type == enumSimulationType.CONVERGENT_STATE)
                        {
                            switch (inputDataObject.DistributionType)
                            {
                                case enumDistributionType.NORMAL:
                                case enumDistributionType.LOG:
                                    retSpec.Access = SpecAccess.OpenDefault;
                                    break;
                                case enumDistributionType.EXP:
                                case enumDistributionType.WEIBULL:
                                    retSpec.Access = (propertyName == "DistributionUpperBound") ? SpecAccess.OpenDefault : SpecAccess.Full;
                                    break;
                                default:
                                    retSpec.Access = SpecAccess.Full;
                                    break;
                            }
                        }
                        else
                        {
                            retSpec.Access = SpecAccess.OpenDefault;
                        }
                    }
                    else
                    {
                        retSpec.Access = SpecAccess.OpenDefault;
                    }

                    return retSpec;
                } // if ()
                else if (propertyName == "Nature")
                {
                    DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    if (inputDataObject.IsEditable && inputDataObject.Enabled)
                    {
                        if (inputDataObject.Type == enumSimulationType.CONVERGENT_STATE)
                        {
                            // CONVERGENT_STATE offers only Continuous and locks the choice.
                            OptionSpec spec = new OptionSpec() { Group = orgSpec.Group, Label = orgSpec.Label };
                            spec.Options = new string[] {InputParameterDataObject.enumParameterNature.CONTINUOUS.ToString()};
                            spec.OptionLabels = new string[] {
                                Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Continuous")
                            };
                            spec.Access = SpecAccess.OpenDefault;
                            // The option spec expects its selection as a string array, so the
                            // current value is wrapped as a one-element array of its string form.
                            propertyValue = new string[] { propertyValue.ToString() };
                            return spec;
                        } // if ()
                        else if (inputDataObject.IntrinsicType == ParameterNature.DISCRETE)
                        {
                            OptionSpec spec = new OptionSpec() { Group = orgSpec.Group, Label = orgSpec.Label };
                            spec.Options = new string[] {InputParameterDataObject.enumParameterNature.DISCRETE.ToString()};
                            spec.OptionLabels = new string[] {
                                Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Discrete")
                            };
                            spec.Access = SpecAccess.OpenDefault;
                            propertyValue = new string[] { propertyValue.ToString() };
                            return spec;
                        } // if ()
                        else if (inputDataObject.CanBeNonContinous &&
                            string.IsNullOrEmpty(inputDataObject.DataUnits)) // do not support unit parameters
                        {
                            OptionSpec spec = new OptionSpec() { Group = orgSpec.Group, Label = orgSpec.Label };
                            spec.Options = new string[2] {
                                InputParameterDataObject.enumParameterNature.CONTINUOUS.ToString(),
                                InputParameterDataObject.enumParameterNature.DISCRETE.ToString()
                            };
                            spec.OptionLabels = new string[2];
                            spec.OptionLabels[0] =
                                Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Continuous");
                            spec.OptionLabels[1] =
                                Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Discrete");
                            propertyValue = new string[] { propertyValue.ToString() };
                            return spec;
                        } // if ()
                        else
                        {
                            orgSpec.Access = SpecAccess.OpenDefault;
                        } // if-else()
                    } // if ()
                    else
                    {
                        orgSpec.Access = SpecAccess.OpenDefault;
                    } // if-else ()
                    return orgSpec;
                } // if ()
                else if (propertyName == "ConstantValue")
                {
                    DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    if (inputDataObject.IsContinuousUsingLevels)
                    {
                        // We cannot assume that Design Points that contain this Parameter are Approximations or Direct Optimization
                        string strMemberValue;
                        // The displayed selection is the manufacturable value the helper finds for
                        // the current value, not the raw stored value.
                        DataSpec spec = BuildManufacturableValueSpec(propertyValue, inputDataObject,
                            orgSpec.Group, orgSpec.Label, out strMemberValue);
                        propertyValue = new string[] { strMemberValue };
                        return spec;
                    } // if ()
                    else if (inputDataObject.IsDiscrete)
                    {
                        DataSpec spec = BuildDiscreteValueSpec(inputDataObject, orgSpec.Group, orgSpec.Label);
                        propertyValue = new string[] { propertyValue.ToString() };
                        return spec;
                    } // if ()
                    else
                    {
                        // The plain real spec is OpenDefault when the parameter is Enabled and
                        // Full when it is not. Group and label are copied from the member spec.
                        RealSpec<double> spec = new RealSpec<double>();
                        spec.Group = orgSpec.Group;
                        spec.Label = orgSpec.Label;
                        spec.Access = inputDataObject.Enabled ? SpecAccess.OpenDefault : SpecAccess.Full;
                        return spec;
                    }
                } // if ()
                else if (propertyName == "UseManufacturableValues")
                {
                    DataSpec retSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    BooleanSpec booleanSpec = retSpec as BooleanSpec;
                    if (Features.Current.GetFeatureState("DesignXplorer.SnapToGrid").IsEnabled && booleanSpec != null)
                    {
                        booleanSpec.Label = Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Allowed Values");
                        booleanSpec.Presentation = "Dropdown";
                        booleanSpec.OptionLabels = new string[]
                        {
                            Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Manufacturable Values"),
                            Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Any")
                        };
                    } // if ()
                    // Only a non-editable parameter is locked here; an editable one keeps the
                    // member spec's own access.
                    if (!inputDataObject.IsEditable)
                        retSpec.Access = SpecAccess.OpenDefault;
                    return retSpec;
                } // if ()
            } // if ()

            // A nullable boolean is shown as text: true becomes "Yes", false "No" and null "Not
            // Available", in a StringSpec with OpenDefault access.
            if (propertyName == "Converged")
            {
                DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName);
                StringSpec result = new StringSpec();
                result.Access = SpecAccess.OpenDefault;
                result.Group = orgSpec.Group;
                result.Label = orgSpec.Label;
                bool? converged = (bool?) propertyValue;

                propertyValue = converged != null ? (converged == true ? Message.Format("Yes") : Message.Format("No")) : Message.Format("Not Available");

                return result;
            }
            else if (propertyName == "MethodName")
            {
                IMethodWrapper mw = obj as IMethodWrapper;

                List<Pair<string, string>> internalExternalNames = mw.GetMethodsList();

                DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName);
                OptionSpec result = new OptionSpec();
                result.Group = orgSpec.Group;
                result.Label = orgSpec.Label;
                result.Options = new string[internalExternalNames.Count];
                result.OptionLabels = new string[internalExternalNames.Count];
                int i = 0;
                foreach (Pair<string, string> pair in internalExternalNames)
                {
                    result.Options[i] = pair.First;
                    result.OptionLabels[i] = Message.FormatWithContext("Melviren.DesignXplorer.Commands",  pair.Second);
                    i = i + 1;
                }
                result.Access = SpecAccess.Full;
                propertyValue = new string[] { propertyValue.ToString() };
                return result;
            }
            else if (propertyName == "TypeOfInitialSampling")
            {
                OptimizationModelDataObject.enumTypeOfInitialSampling value =
                    (OptimizationModelDataObject.enumTypeOfInitialSampling)propertyValue;
                DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName);
                OptionSpec result = new OptionSpec() { Group = orgSpec.Group, Label = orgSpec.Label, Exposure = ExposureLevel.Hidden };
                if (value == OptimizationModelDataObject.enumTypeOfInitialSampling.CONSTRAINED_SAMPLING)
                {
                    result.Options = new string[]
                    {OptimizationModelDataObject.enumTypeOfInitialSampling.CONSTRAINED_SAMPLING.ToString()};
                    result.OptionLabels = new string[]
                    {
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Constrained Sampling")
                    };
                    result.Access = SpecAccess.OpenDefault;
                }
                else
                {
                    result.Options = new string[]
                    {
                        OptimizationModelDataObject.enumTypeOfInitialSampling.SCREENING.ToString(),
                        OptimizationModelDataObject.enumTypeOfInitialSampling.OPTIMAL_SPACEFILLING.ToString()
                    };

                    result.OptionLabels = new string[]
                    {
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Screening"),
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Optimal Space-Filling")
                    };
                    result.Access = SpecAccess.Full;
                }
                propertyValue = new string[] { propertyValue.ToString() };
                return result;
            }
            else if (propertyName == "RefinementType")
            {
                ResponseSurfaceModelDataObject responseSurfaceModel = obj as ResponseSurfaceModelDataObject;

                DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName);
                OptionSpec result = new OptionSpec() { Group = orgSpec.Group, Label = orgSpec.Label, Exposure = ExposureLevel.Locked };
                if (responseSurfaceModel.FittingType == enumFittingType.KERNEL)
                {
                    result.Options = new string[]{ ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.MANUAL.ToString(),
                        ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.AUTO.ToString()};
                    result.OptionLabels = new string[]
                    {
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Manual"),
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Auto")
                    };
                    result.Access = SpecAccess.Full;
                }
                else if (responseSurfaceModel.FittingType == enumFittingType.SPARSE_GRID)
                {
                    result.Options = new string[]
                    {ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.AUTO.ToString()};
                    result.OptionLabels = new string[]
                    {
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Auto"),
                    };
                    result.Access = SpecAccess.OpenDefault;
                }
                else
                {
                    result.Options = new string[]{ ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.MANUAL.ToString()};
                    result.OptionLabels = new string[]
                    {
                        Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Manual"),
                    };
                    result.Access = SpecAccess.OpenDefault;
                }
                propertyValue = new string[] { propertyValue.ToString() };
                return result;
            }
            else if (propertyName == "FittingType")
            {
                DataSpec orgSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName);
                OptionSpec result = new OptionSpec() { Group = orgSpec.Group, Label = orgSpec.Label, Exposure = ExposureLevel.Locked };
                result.Options = new string[]
                {
                    enumFittingType.AGGREGATION.ToString(),
                    enumFittingType.HOSSBOX.ToString(),
                    enumFittingType.KERNEL.ToString(),
                    enumFittingType.ENHANCED_HOSSBOX.ToString(),
                    enumFittingType.NEURAL_NETWORK.ToString(),
                    enumFittingType.SPARSE_GRID.ToString()
                };
                result.OptionLabels = new string[]
                {
                    Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Genetic Aggregation"),
                    Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Standard Response Surface - Full 2nd Order Polynomials"),
                    Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Kriging"),
                    Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Non-Parametric Regression"),
                    Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Neural Network"),
                    Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Sparse Grid")
                };
                result.Access = SpecAccess.Full;
                propertyValue = new string[] { propertyValue.ToString() };
                return result;
            }
            else
                return ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
        } // GetTranslatedSpecAndValue()

        /// <summary>
        /// One option per level, for indices 0 to NumberOfLevels - 1 of DiscreteLevelValues. The
        /// option is the invariant string of the level and the label comes from OptionsHelper. A
        /// level of 2.5 becomes option "2.5". A count of 0 gives an empty list.
        /// </summary>
        internal static OptionSpec BuildDiscreteValueSpec(
            InputParameterDataObject inputParam, string groupName, string label)
        {
            int count = inputParam.NumberOfLevels;
            OptionSpec retVal =
                new OptionSpec() { IsMultiSelect = false, Access = SpecAccess.Full,
                    Options = new string[count], OptionLabels = new string[count],
                    Group = groupName, Label = label
                };
            for (int i = 0; i < count; i++)
            {
                object levelValue = inputParam.DiscreteLevelValues[i];
                retVal.Options[i] = Convert.ToString(levelValue, CultureInfo.InvariantCulture);
                retVal.OptionLabels[i] = OptionsHelper.GetDisplayString(Convert.ToDouble(levelValue, CultureInfo.InvariantCulture));
            } // for ()

            return retVal;
        } // BuildDiscreteValueSpec()

        /// <summary>
        /// Options list every manufacturable value. They are converted from DataUnits to Units when
        /// both unit ids are set and written in round-trip "R" format with invariant culture. The
        /// current value is converted from Units to DataUnits and passed to
        /// FindClosestManufacturableValue. The result is converted back and returned through
        /// strMemberValue, which becomes the displayed selection.
        /// </summary>
        internal static DataSpec BuildManufacturableValueSpec(object memberValue, InputParameterDataObject inputParam,
            string groupName, string label, out string strMemberValue)
        {
            int count = inputParam.ManufacturableValues.Count;

            OptionSpec retVal =
                new OptionSpec() { IsMultiSelect = false, Access = SpecAccess.Full, Options = new string[count],
                    OptionLabels = new string[count], Group = groupName, Label = label
                };

            string parameterUnitId = inputParam.Units;
            string parameterDataUnitId = inputParam.DataUnits;
            string quantityName = inputParam.QuantityName;

            int i = 0;
            foreach (double discreteAllowedValue in inputParam.ManufacturableValues)
            {
                double dResponseValue = discreteAllowedValue;
                // If either unit id is empty, the stored value is used as the option without
                // conversion.
                if (!string.IsNullOrEmpty(parameterDataUnitId) && !string.IsNullOrEmpty(parameterUnitId))
                {
                    dResponseValue = UnitsManager.ConvertUnit((double) discreteAllowedValue,
                        parameterDataUnitId, parameterUnitId, quantityName);
                }

                retVal.Options[i] = dResponseValue.ToString("R", CultureInfo.InvariantCulture);
                retVal.OptionLabels[i] = OptionsHelper.GetDisplayString(dResponseValue);

                i = i + 1;
            } // foreach ()

            // translate the test data back to parameter units
            double memberUnitsConvertedToParameterUnits = UnitsManager.ConvertUnit(
                (double) memberValue, parameterUnitId, parameterDataUnitId, quantityName);
            // The index output is required by the call signature.
            int nBestPointIndex;
            double bestManufacturablePoint = inputParam.FindClosestManufacturableValue(
                memberUnitsConvertedToParameterUnits, out nBestPointIndex);

            // Convert back to UI Units
            double bestManufacturablePointInUIUnits = UnitsManager.ConvertUnit(
                bestManufacturablePoint, parameterDataUnitId, parameterUnitId, quantityName);

            strMemberValue = bestManufacturablePointInUIUnits.ToString("R", CultureInfo.InvariantCulture);
            return retVal;
        } // BuildManufacturableValueSpec()

        #endregion Build Data Structures

        #region IEventObserver Members

        /// <summary>
        /// Only StandardDataEvent names matter here. Any EntitiesDeleted event delivered to this
        /// observer unbinds the whole model, added entities included. EntityModified makes
        /// observers update. Every other event is ignored.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent stationvEvent = eventInformation as StandardDataEvent;

            if (stationvEvent != null)
            {
                if (stationvEvent.Name == "EntitiesDeleted")
                {
                    // Going through the Bind setter also drops every subscription, so no further
                    // events arrive for the deleted entities.
                    Bind = null;
                } // if ()
                else if (stationvEvent.Name == "EntityModified")
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                } // if ()
            } // if ()
        } // Receive()

        #endregion IEventObserver Members

        /// <summary>
        /// Subscriptions are dropped before the base class is disposed, so the event manager keeps
        /// no reference to this observer afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);

            base.Dispose();
        } // Dispose()

        #endregion Support

        #region Fields

        /// <summary>
        /// Grid column indices: 0 is the property (tree) column, 1 the value column and 2 the unit
        /// column.
        /// </summary>
        private const int GridViewColumnIndex_ValueUnit_PropertyColumn = 0;
        private const int GridViewColumnIndex_ValueUnit_ValueColumn = 1;
        private const int GridViewColumnIndex_ValueUnit_UnitColumn = 2;
        /// <summary>
        /// First row index checked by the unit-column scan in AssignColumnProperties.
        /// </summary>
        private const int GridViewRowIndex_Value_FirstRow = 2;
        /// <summary>
        /// Null means unbound. While bound, it is also the first element of _entities.
        /// </summary>
        private DataReference _mainEntity = null;
        /// <summary>
        /// Null exactly when _mainEntity is null. It lists every reference whose properties
        /// GetChildren shows and whose events are subscribed.
        /// </summary>
        private List<DataReference> _entities = null;

        /// <summary>
        /// Set through SetCoordinateLabel and read only when building Label.
        /// </summary>
        private string _coordinatelabel = String.Empty;

        private readonly List<string> _columnlabels;
        private readonly TableCellInfo _treeColumnTitle;
        /// <summary>
        /// Group name given to specs that have none, resolved once per instance.
        /// </summary>
        private readonly string _strGeneralGroup = Message.Format("General");

        #endregion Fields
    } // class PropertiesModel
} // namespace Melmedex.DesignXplorer.GUI
