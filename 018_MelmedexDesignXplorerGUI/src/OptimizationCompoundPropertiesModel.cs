/*
 * Presents the properties of one selected optimization item (an objective criterion, an input
 * parameter's domain, or a parameter relationship) as a grid with a property column and a value
 * column. Assigning Bind stores the selected reference and its related references in private
 * fields and subscribes to data events on them. GetChildren later binds those references to data
 * objects and yields one row per displayed property, choosing specs and read-only state through
 * the BuildNode overloads and GetTranslatedSpecAndValue. Edits return through SetCellValue, which
 * writes the new text to the data model using the reference and property name stored in each
 * cell's Tag. Receive asks the view to update when an entity is modified and clears the selection
 * when entities are deleted. Model must be set before Bind and before rows are enumerated, since
 * the objective branch of Bind and the domain and relationship rows read it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.Table;

namespace Melmedex.DesignXplorer.GUI
{

    /// <summary>
    /// Acts both as the view's tree-table model and as an event observer. Its subscriptions are
    /// keyed on the selected references and are dropped on Dispose, on deactivation, on rebinding
    /// to a different item, and on a null Bind.
    /// </summary>
    public class OptimizationCompoundPropertiesModel : TreeTableModel, IEventObserver
    {
        /// <summary>
        /// Indicates what the current selection is: nothing, the objective, the
        /// parameter domain, or a parameter relationship.
        /// </summary>
        private enum SelectionType
        {
            None,
            Objective,
            Domain,
            ParameterRelationship
        }

        /// <summary>
        /// Reference to the optimization model the selection belongs to, readable only inside this
        /// class. It supplies the model for the parameter lookup in Bind, the method used for
        /// starting-point support, the write-protection check (a model with a parent) and the
        /// container comparison for relationships.
        /// </summary>
        public DataReference Model
        {
            private get;
            set;
        }

        /// <summary>
        /// Write-only selection setter. A null value unsubscribes and clears every selection field.
        /// A value that compares equal with == to the reference already held for the current
        /// selection type does nothing, so rebinding the same item keeps its subscriptions. Any
        /// other value unsubscribes first, then fills the fields for its type. Types other than
        /// OptimizationCriterion, InputParameter and ParameterRelationship end in the None state.
        /// </summary>
        public DataReference Bind
        {
            set
            {
                UIEventManager targetEventManager = UIManager.Instance.EventManager;

                if (value == null)
                {
                    if (targetEventManager != null)
                    {
                        targetEventManager.Unsubscribe(this);
                    }

                    _selectionType = SelectionType.None;
                    _criterion = null;
                    _parameter = null;
                    _parameterRelationship = null;
                    _customParameterDefinitionList = null;
                    _customObjectiveDefinitionList = null;
                    _customConstraintDefinitionList = null;
                }
                else if (!((_selectionType == SelectionType.Objective && value == _criterion)
                    || (_selectionType == SelectionType.Domain && value == _parameter)
                    || (_selectionType == SelectionType.ParameterRelationship && value == _parameterRelationship)))
                {
                    // Unsubscribing before the new subscriptions are made drops the ones held for
                    // the previous selection.
                    if (targetEventManager != null)
                    {
                        targetEventManager.Unsubscribe(this);
                    }

                    // While any update is active, no subscriptions are made here. The references
                    // are still stored, so OnActivated can subscribe later once it finds this
                    // observer without subscriptions.
                    bool updateInProgress = Singleton<UpdateMonitor>.Instance.HasActiveUpdates();

                    if (value.Type == "OptimizationCriterion")
                    {
                        _selectionType = SelectionType.Objective;
                        _criterion = value;
                        _parameterRelationship = null;
                        // For an objective, _parameter is found by querying Model with the
                        // criterion's name. GetChildren later checks whether it is an
                        // OutputParameter to decide whether to show its bounds.
                        _parameter = GetDXParameterQuery.InvokeAndWait(CurrentContext.AsQueryContext, Model, _criterion.Name);
                        OptimizationCriterionDataObject obj = CurrentContext.AsQueryContext.Project.TryBind<OptimizationCriterionDataObject>(_criterion);

                        // The custom definition lists are taken here only for subscribing;
                        // GetChildren reads them again from the bound criterion when it builds
                        // rows.
                        _customObjectiveDefinitionList = obj.CustomObjectiveDefinitionList;
                        _customConstraintDefinitionList = obj.CustomConstraintDefinitionList;

                        if ((targetEventManager != null) && (!updateInProgress))
                        {
                            // Subscribes to the criterion, its parameter and each custom objective
                            // and constraint definition, so an edit to any of them reaches
                            // Receive.
                            targetEventManager.SubscribeData(this, _criterion.Type, _criterion.DataIdentifier.Container, _criterion.Name);
                            targetEventManager.SubscribeData(this, _parameter.Type, _parameter.DataIdentifier.Container, _parameter.Name);

                            if (_customObjectiveDefinitionList != null)
                            {
                                foreach (DataReference customDefinition in _customObjectiveDefinitionList)
                                {
                                    targetEventManager.SubscribeData(this, customDefinition.Type, customDefinition.DataIdentifier.Container, customDefinition.Name);
                                }
                            }

                            if (_customConstraintDefinitionList != null)
                            {
                                foreach (DataReference customDefinition in _customConstraintDefinitionList)
                                {
                                    targetEventManager.SubscribeData(this, customDefinition.Type, customDefinition.DataIdentifier.Container, customDefinition.Name);
                                }
                            }
                        }
                    }
                    else if (value.Type == "InputParameter")
                    {
                        // For a domain, the parameter is the selected item itself, and its custom
                        // definitions come from the bound input-parameter object.
                        _selectionType = SelectionType.Domain;
                        _parameter = value;
                        _parameterRelationship = null;
                        InputParameterDataObject obj = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(_parameter);
                        _customParameterDefinitionList = obj.CustomDefinitionList;

                        // The criterion lookup may throw ArgumentException. That exception is
                        // caught and leaves _criterion null, in which case only the parameter and
                        // its custom definitions are subscribed.
                        try
                        {
                            _criterion = GetOptimizationCriterionQuery.InvokeAndWait(CurrentContext.AsQueryContext, _parameter);
                        }
                        catch (ArgumentException)
                        {
                            _criterion = null;
                        }

                        if ((targetEventManager != null) && (!updateInProgress))
                        {
                            if (_criterion != null)
                            {
                                targetEventManager.SubscribeData(this, _criterion.Type, _criterion.DataIdentifier.Container, _criterion.Name);
                            }

                            if (_customParameterDefinitionList != null)
                            {
                                foreach (DataReference customDefinition in _customParameterDefinitionList)
                                {
                                    targetEventManager.SubscribeData(this, customDefinition.Type, customDefinition.DataIdentifier.Container, customDefinition.Name);
                                }
                            }

                            targetEventManager.SubscribeData(this, _parameter.Type, _parameter.DataIdentifier.Container, _parameter.Name);
                        }
                    }
                    else if (value.Type == "ParameterRelationship")
                    {
                        // A relationship stands alone: criterion and parameter are cleared and
                        // only the relationship itself is subscribed.
                        _selectionType = SelectionType.ParameterRelationship;
                        _parameterRelationship = value;
                        _criterion = null;
                        _parameter = null;

                        if ((targetEventManager != null) && (!updateInProgress))
                        {
                            targetEventManager.SubscribeData(this, _parameterRelationship.Type, _parameterRelationship.DataIdentifier.Container, _parameterRelationship.Name);
                        }
                    }
                    else
                    {
                        // Unrecognised types clear the three references. In the None state
                        // GetChildren yields no rows and Label has an empty item part.
                        _selectionType = SelectionType.None;
                        _criterion = null;
                        _parameter = null;
                        _parameterRelationship = null;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the outline coordinate prefix that Label joins with the selected item's display
        /// text. Setting it only assigns the field and raises no update.
        /// </summary>
        public void SetCoordinateLabel(string coordinateLabel)
        {
            _coordinatelabel = coordinateLabel;
        }

        /// <summary>
        /// Starts empty, so Label can be built before any coordinate is set.
        /// </summary>
        private string _coordinatelabel = string.Empty;



        /// <summary>
        /// Only drops event subscriptions; the selection fields keep their values.
        /// </summary>
        public override void Dispose()
        {
            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Restricts clipboard copying from this grid to the LimitedProperties option.
        /// </summary>
        public override void GetCopyOption(ClipboardOperationArgs args)
        {
            args.AllowedOperation = ClipboardOption.LimitedProperties;
        }

        /// <summary>
        /// Builds the tree data.
        /// </summary>
        /// <param name="parent">Parent node or <b>null</b>, indicating the root node.</param>
        /// <returns>Enumerable list of child nodes.</returns>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // Rows are built only for the root, and any non-null parent yields nothing, so the
            // grid is a flat list of property rows. Because this is an iterator, the data objects
            // are bound when the caller enumerates, not when GetChildren is called.
            if (parent == null)
            {
                if (_selectionType == SelectionType.Objective)
                {
                    // Criterion properties appear in the order returned by the type spec's
                    // applicable-members call. Each is requested as an editable row, which its own
                    // spec can still make read-only.
                    OptimizationCriterionDataObject criterion = CurrentContext.AsQueryContext.Project.TryBind<OptimizationCriterionDataObject>(_criterion);
                    ReadOnlyDictionary<string, object> criterionProperties = criterion.GetProperties();
                    string[] criterionPropertyNames = criterion.TypeSpec.GetObjectApplicableMembers(_criterion, criterionProperties, CurrentContext.AsQueryContext);

                    foreach (string propertyName in criterionPropertyNames)
                    {
                        yield return BuildNode(criterion, propertyName, criterionProperties[propertyName], false, null);
                    }

                    // The parameter is bound as DXParameterDataObject whatever its type. Units is
                    // always shown; LowerBound and UpperBound only for an OutputParameter.
                    DXParameterDataObject detailsParameter = CurrentContext.AsQueryContext.Project.TryBind<DXParameterDataObject>(_parameter);
                    ReadOnlyDictionary<string, object> detailsParameterProperties = detailsParameter.GetProperties();

                    // The related parameter's rows go into the read-only Parameter Details group
                    // rather than the criterion's own groups.
                    yield return BuildParameterDetailsNode(detailsParameter, "Units", detailsParameterProperties["Units"]);

                    // If the parameter type is output, we display the bounds.
                    if (_parameter.Type == "OutputParameter")
                    {
                        yield return BuildParameterDetailsNode(detailsParameter, "LowerBound", detailsParameterProperties["LowerBound"]);
                        yield return BuildParameterDetailsNode(detailsParameter, "UpperBound", detailsParameterProperties["UpperBound"]);
                    }

                    // Build nodes for Custom Objective Definitions
                    List<DataReference> customDefinitions = criterion.CustomObjectiveDefinitionList;

                    // A null list is skipped, as is any reference whose data object is not found
                    // in the criterion's container. The constraint list below follows the same
                    // pattern.
                    if (customDefinitions != null)
                    {
                        foreach (DataReference customDefinitionRef in customDefinitions)
                        {
                            DataObject customDefinitionObj = criterion.Container.GetDataObject(customDefinitionRef);

                            if (customDefinitionObj != null)
                            {
                                foreach (TreeNodeInfo node in BuildNodes(customDefinitionObj, customDefinitionRef))
                                {
                                    yield return node;
                                }
                            }
                        }
                    }

                    // Build nodes for Custom Constraint Definitions
                    customDefinitions = criterion.CustomConstraintDefinitionList;

                    if (customDefinitions != null)
                    {
                        foreach (DataReference customDefinitionRef in customDefinitions)
                        {
                            DataObject customDefinitionObj = criterion.Container.GetDataObject(customDefinitionRef);

                            if (customDefinitionObj != null)
                            {
                                foreach (TreeNodeInfo node in BuildNodes(customDefinitionObj, customDefinitionRef))
                                {
                                    yield return node;
                                }
                            }
                        }
                    }
                }
                else if (_selectionType == SelectionType.Domain)
                {
                    // In the domain case the criterion supplies the optimization bounds, starting
                    // value, allowed values and grid interval. The parameter supplies units,
                    // nature, DOE bounds, manufacturable flag, levels and constant value.
                    OptimizationCriterionDataObject criterion = CurrentContext.AsQueryContext.Project.TryBind<OptimizationCriterionDataObject>(_criterion);
                    ReadOnlyDictionary<string, object> criterionProperties = criterion.GetProperties();

                    InputParameterDataObject parameter = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(_parameter);
                    ReadOnlyDictionary<string, object> parameterProperties = parameter.GetProperties();

                    yield return BuildReadOnlyNode(parameter, "Units", parameterProperties["Units"]);

                    // Nature is editable only when the parameter is both editable and enabled. A
                    // parameter that is not enabled shows only Units, Nature and its
                    // ConstantValue.
                    bool parameterNotEditable = !(bool)parameterProperties["IsEditable"];
                    bool parameterSupported = (bool)parameterProperties["Enabled"];

                    yield return BuildNode(parameter, "Nature", parameterProperties["Nature"], parameterNotEditable || !parameterSupported, null);

                    if (parameterSupported)
                    {
                        // Cast from the raw property dictionary; it decides which of the rows
                        // below appear.
                        ParameterNature natureValue = (ParameterNature)parameterProperties["Nature"];

                        // For a non-editable, non-discrete parameter, the parameter's own bounds
                        // are shown read-only. They carry the DOE lower and upper bound labels
                        // that GetTranslatedSpecAndValue gives them, ahead of the criterion bounds
                        // that follow.
                        if (parameterNotEditable && natureValue != ParameterNature.Discrete)
                        {
                            yield return BuildReadOnlyNode(parameter, "LowerBound", parameterProperties["LowerBound"]);
                            yield return BuildReadOnlyNode(parameter, "UpperBound", parameterProperties["UpperBound"]);
                        }

                        OptimizationModelDataObject model = CurrentContext.AsQueryContext.Project.TryBind<OptimizationModelDataObject>(Model);
                        IOptimizationMethodFeature method = CurrentContext.AsQueryContext.Project.TryBind<IOptimizationMethodFeature>(model.Method);
                        // A model with a parent counts as write-protected. In that case the
                        // parameter becomes the bounds provider for both bound cells, and
                        // AllowedValues turns read-only when manufacturable values are in use.
                        bool methodNotWriteProtected = !model.HasParent;

                        if (natureValue != ParameterNature.Discrete)
                        {
                            // When the model is not write-protected, the lower-bound cell receives
                            // an UpperBoundProvider over the criterion and the upper-bound cell a
                            // LowerBoundProvider, pairing each cell with the opposite bound's
                            // provider. A write-protected model passes the parameter instead.
                            yield return BuildNode(criterion, parameter, "LowerBound", criterionProperties["LowerBound"], methodNotWriteProtected ? new UpperBoundProvider(criterion) : (IBoundsProvider)parameter);
                            yield return BuildNode(criterion, parameter, "UpperBound", criterionProperties["UpperBound"], methodNotWriteProtected ? new LowerBoundProvider(criterion) : (IBoundsProvider)parameter);
                        }

                        // StartingValue (Start Point)
                        if (method.HasStartingPoint())
                        {
                            // The criterion itself is the bounds provider for the starting value.
                            // This row appears only for methods that report a starting point.
                            yield return BuildNode(criterion, parameter, "StartingValue", criterionProperties["StartingValue"], criterion);
                        }

                        // Read once and used both for the AllowedValues read-only state and for
                        // the NumberOfLevels condition.
                        bool useManufacturables = (bool)parameterProperties["UseManufacturableValues"];
                        if (natureValue != ParameterNature.Discrete)
                        {
                            // AllowedValues
                            if (Features.Current.GetFeatureState("DesignXplorer.SnapToGrid").IsEnabled)
                            {
                                // With the snap-to-grid feature enabled, a non-discrete parameter
                                // shows the criterion's AllowedValues choice instead of the
                                // parameter's UseManufacturableValues flag. GridInterval is added
                                // only when SnapToGrid is the chosen value.
                                yield return BuildNode(criterion, "AllowedValues", criterionProperties["AllowedValues"], useManufacturables && !methodNotWriteProtected, null);

                                // Read from the criterion's raw property dictionary, so the
                                // comparison is against the enum value, not a display string.
                                enumAllowedContinuousValues continuousValues =
                                    (enumAllowedContinuousValues)criterionProperties["AllowedValues"];
                                if (continuousValues == enumAllowedContinuousValues.SnapToGrid)
                                {
                                    // GridInterval
                                    yield return BuildNode(criterion, "GridInterval", criterionProperties["GridInterval"], false, null);
                                }
                            }
                            else
                            {
                                // Without the feature, manufacturable values are switched on the
                                // parameter itself, read-only when the parameter is not editable.
                                yield return BuildNode(parameter, "UseManufacturableValues", useManufacturables, parameterNotEditable, null);
                            }
                        }

                        // NumberOfLevels
                        if ((natureValue == ParameterNature.Continuous && useManufacturables)
                            || natureValue == ParameterNature.Discrete)
                        {
                            // Levels are read-only and shown for a discrete parameter or a
                            // continuous one using manufacturable values. For example, a
                            // continuous parameter with UseManufacturableValues false gets no
                            // levels row.
                            yield return BuildReadOnlyNode(parameter, "NumberOfLevels", parameterProperties["NumberOfLevels"]);
                        }

                        // Build nodes for Custom Parameter Definitions
                        List<DataReference> customDefinitions = parameter.CustomDefinitionList;

                        if (customDefinitions != null)
                        {
                            foreach (DataReference customDefinitionRef in customDefinitions)
                            {
                                DataObject customDefinitionObj = parameter.Container.GetDataObject(customDefinitionRef);

                                if (customDefinitionObj != null)
                                {
                                    foreach (TreeNodeInfo node in BuildNodes(customDefinitionObj, customDefinitionRef))
                                    {
                                        yield return node;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A parameter that is not enabled is shown only through its constant
                        // value, as a bounded-value cell with no bounds provider.
                        yield return BuildNode(parameter, parameter, "ConstantValue", parameterProperties["ConstantValue"], null);
                    }
                }
                else if (_selectionType == SelectionType.ParameterRelationship)
                {
                    // The method is needed here only to decide whether the evaluated left and
                    // right values are shown.
                    OptimizationModelDataObject model = CurrentContext.AsQueryContext.Project.TryBind<OptimizationModelDataObject>(Model);
                    IOptimizationMethodFeature method = CurrentContext.AsQueryContext.Project.TryBind<IOptimizationMethodFeature>(model.Method);

                    ParameterRelationshipDataObject relationship = CurrentContext.AsQueryContext.Project.TryBind<ParameterRelationshipDataObject>(_parameterRelationship);
                    ReadOnlyDictionary<string, object> relationship_ReadOnlyDictionary = relationship.GetProperties();

                    bool enabled = (bool)relationship_ReadOnlyDictionary["Enabled"];
                    // A relationship stored in a container other than the model's makes
                    // DisplayText read-only. The expression rows are read-only in that case and
                    // also when the relationship is disabled. For example, the same container with
                    // Enabled false gives an editable DisplayText but read-only expressions.
                    bool readOnlyDbInRecipe = _parameterRelationship.Container != Model.Container;
                    bool isDisabled = readOnlyDbInRecipe || !enabled;

                    // Build the node that will show the Description text
                    yield return BuildNode(relationship, "DisplayText", relationship_ReadOnlyDictionary["DisplayText"], readOnlyDbInRecipe, null);

                    // Build the nodes that will show the relationship expression
                    yield return BuildNode(relationship, "LeftExpression", relationship_ReadOnlyDictionary["LeftExpression"], isDisabled, null);
                    yield return BuildNode(relationship, "LeftExpressionQuantityName", relationship_ReadOnlyDictionary["LeftExpressionQuantityName"], isDisabled, null);
                    yield return BuildNode(relationship, "RelationshipType", relationship_ReadOnlyDictionary["RelationshipType"], isDisabled, null);
                    yield return BuildNode(relationship, "RightExpression", relationship_ReadOnlyDictionary["RightExpression"], isDisabled, null);
                    yield return BuildNode(relationship, "RightExpressionQuantityName", relationship_ReadOnlyDictionary["RightExpressionQuantityName"], isDisabled, null);

                    // Build a node for the expression error message if needed
                    if (!string.IsNullOrEmpty(relationship.ErrorMessage))
                    {
                        // Shown only when the bound object's ErrorMessage is non-empty, and always
                        // as a read-only row.
                        yield return BuildNode(relationship, "ErrorMessage", relationship_ReadOnlyDictionary["ErrorMessage"], true, null);
                    }

                    // Build the nodes only if the method supports a starting point
                    if (method.HasStartingPoint())
                    {
                        // Evaluated expression values are read-only outputs.
                        yield return BuildNode(relationship, "LeftExpressionValue", relationship_ReadOnlyDictionary["LeftExpressionValue"], true, null);
                        yield return BuildNode(relationship, "RightExpressionValue", relationship_ReadOnlyDictionary["RightExpressionValue"], true, null);
                    }
                }
            }
        }

        // Some properties for the parameters are shown in a group named "Parameter Details".
        private TreeNodeInfo BuildParameterDetailsNode(DataObject obj, string propertyName, object propertyValue)
        {
            // Parameter Details rows are always read-only, and their group overrides whatever
            // group the spec carries.
            return BuildNode(obj, propertyName, propertyValue, true, _strParameterDetailsGroup);
        }

        private TreeNodeInfo BuildReadOnlyNode(DataObject obj, string propertyName, object propertyValue)
        {
            // Read-only row in the spec's own group, or in General when the spec has none.
            return BuildNode(obj, propertyName, propertyValue, true, null);
        }

        private TreeNodeInfo BuildNode(DataObject obj, InputParameterDataObject inputObj, string propertyName, object propertyValue, IBoundsProvider boundsProvider)
        {
            // The first column holds the property label and is never editable; editing happens
            // only in the value cell.
            TreeNodeInfo root = new TreeNodeInfo(propertyName, string.Empty, string.Empty)
            {
                ReadOnly = true,
                BackColor = Theme.DataCellEditableBackColor
            };

            string tooltip;
            DataSpec spec = GetTranslatedSpecAndValue(obj, propertyName, ref propertyValue, out tooltip);
            root.DisplayText = spec.Label;

            // create embedded bounded values cell to handle both input and output out-of-bound values
            root.Cells = new List<TableCellInfo>(1);
            TableCellInfo cell = DomainTableModel.BuildBoundedValueCell(Convert.ToDouble(propertyValue, CultureInfo.InvariantCulture), obj, inputObj, boundsProvider, string.Empty);
            // The cell's spec is made by the bounded-value builder, so the translated label and
            // group are copied onto it for display and grouping.
            cell.Spec.Label = spec.Label;
            cell.Spec.Group = spec.Group;
            // The Tag pairs the owning object's reference with the property name; SetCellValue
            // reads it back to know what to write.
            cell.Tag = Pair.Make(obj.GetDataReference(), propertyName);

            if (!String.IsNullOrEmpty(tooltip))
            {
                cell.BackColor = TableView.UnderdefinedColor;
                cell.ToolTipText = tooltip;
            }

            root.Cells.Add(cell);

            return root;
        }

        /// <summary>
        /// Builds a general property row. It resolves the spec, sets the spec's group, formats the
        /// value as text, and flags values that are undefined or outside the spec's range.
        /// </summary>
        private TreeNodeInfo BuildNode(DataObject obj, string propertyName, object propertyValue, bool isReadOnly, string customGroup)
        {
            TreeNodeInfo root = new TreeNodeInfo(propertyName, string.Empty, string.Empty)
            {
                ReadOnly = true,
                BackColor = Theme.DataCellEditableBackColor
            };

            string tooltip;
            DataSpec spec = GetTranslatedSpecAndValue(obj, propertyName, ref propertyValue, out tooltip);

            // A custom group takes precedence; otherwise an empty spec group becomes General. The
            // group is written onto the returned spec object. For an input parameter's Nature or
            // AllowedValues, that object is one of the shared static option specs.
            if (!string.IsNullOrEmpty(customGroup))
            {
                spec.Group = customGroup;
            }
            else if (string.IsNullOrEmpty(spec.Group))
            {
                spec.Group = _strGeneralGroup;
            }

            // Falls back to the raw property name when the spec has no label.
            root.DisplayText = string.IsNullOrEmpty(spec.Label) ? propertyName : spec.Label;

            root.Cells = new List<TableCellInfo>(1);
            string stringValue = string.Empty;

            if (propertyValue != null)
            {
                // A null value stays an empty string, which the real-number check below reports as
                // undefined.
                stringValue = spec.ConvertToString(propertyValue, CurrentContext.AsQueryContext);
            }

            // The cell is read-only if either the caller or the spec says so.
            TableCellInfo cell = new TableCellInfo(spec, stringValue, isReadOnly || spec.IsReadOnly);

            // italicize read-only cells to differentiate from input ones
            if (spec.Exposure == ExposureLevel.ReadOnly)
            {
                // Italics follow the spec's exposure level, which is separate from the read-only
                // flags used for the cell.
                root.FontItalic = true;
                cell.FontItalic = true;
            }

            // Range checks run only for IntegerSpec<int> and RealSpec<double>. A value outside the
            // range replaces the translator's tooltip; a value inside it keeps that tooltip. Min
            // is tested first, so a value below Min is never also tested against Max. For example,
            // a real value 150 with Max 100 gets the greater-than-maximum message.
            if (spec is IntegerSpec<int>)
            {
                IntegerSpec<int> integerSpec = spec as IntegerSpec<int>;

                if ((integerSpec.Min != null) && (integerSpec.Min > (int)propertyValue))
                {
                    tooltip = Message.FormatWithContext("Melviren.Core", "Value {0} is less than the minimum, {1}.", propertyValue, integerSpec.Min);
                }
                else if ((integerSpec.Max != null) && (integerSpec.Max < (int)propertyValue))
                {
                    tooltip = Message.FormatWithContext("Melviren.Core", "Value {0} is greater than the maximum, {1}.", propertyValue, integerSpec.Max);
                }
            }
            else if (spec is RealSpec<double>)
            {
                // Empty text for a real value counts as undefined before any range comparison, and
                // this covers a null value.
                if (string.IsNullOrEmpty(stringValue))
                {
                    tooltip = Message.Format("Value Undefined");
                }
                else
                {
                    RealSpec<double> realSpec = spec as RealSpec<double>;

                    if ((realSpec.Min != null) && (realSpec.Min > (double)propertyValue))
                    {
                        tooltip = Message.FormatWithContext("Melviren.Core", "Value {0} is less than the minimum, {1}.", propertyValue, realSpec.Min);
                    }
                    else if ((realSpec.Max != null) && (realSpec.Max < (double)propertyValue))
                    {
                        tooltip = Message.FormatWithContext("Melviren.Core", "Value {0} is greater than the maximum, {1}.", propertyValue, realSpec.Max);
                    }
                }
            }

            // A tooltip from either source, translator or range check, also colors the cell as
            // underdefined.
            if (!String.IsNullOrEmpty(tooltip))
            {
                cell.BackColor = TableView.UnderdefinedColor;
                cell.ToolTipText = tooltip;
            }

            cell.Tag = Pair.Make(obj.GetDataReference(), propertyName);
            root.Cells.Add(cell);

            return root;
        }

        /// <summary>
        /// Writes an edited value back using the cell's Tag. A cell without a Tag holding a pair
        /// with a non-null reference falls through to the base model.
        /// </summary>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            TableCellInfo current = GetCellData(row, column);

            if (current.Tag != null)
            {
                Pair<DataReference, string> identity = current.Tag as Pair<DataReference, string>;

                if ((identity != null) &&
                    (identity.First != null))
                {
                    // Changing parameter relationship left/right expression to null
                    // will result in column/table being deleted. This is used
                    // by the design to remove the column. This means this might
                    // throw in client/server architecture due to the column/table
                    // being deleted before error message is returned to the GUI.
                    // Hence, this is used as a work-around for now.
                    if (identity.First.Type == "ParameterRelationship")
                    {
                        if (identity.Second == "LeftExpression" || identity.Second == "RightExpression")
                        {
                            if (string.IsNullOrEmpty(value))
                            {
                                // Returning false here sends no command and reports the edit as
                                // not applied.
                                return false;
                            }
                        }
                    }
                    // The Start and End refresh-suspend events bracket the write. End is published
                    // in finally, so it follows Start even when the command throws. Any exception
                    // from publishing Start or from the command makes the edit return false.
                    try
                    {
                        CurrentContext.EventManager.PublishAndWait(
                            new DXForceToSuspendRefreshEvent("OptimizationCompoundPropertiesModel", "Start"));
                        // The edited text is passed exactly as given with the property name; this
                        // model does no parsing of its own.
                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                            identity.First, identity.Second, value);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    finally
                    {
                        CurrentContext.EventManager.PublishAndWait(
                            new DXForceToSuspendRefreshEvent("OptimizationCompoundPropertiesModel", "End"));
                    }
                    return true;

                }
            }


            return base.SetCellValue(row, column, value);
        }

        /// <summary>
        /// Yields one row per applicable member of a custom definition, each requested with
        /// isReadOnly false. A handler bound to the reference takes precedence over the type spec's
        /// member list, and a null member list yields no rows.
        /// </summary>
        private IEnumerable<TreeNodeInfo> BuildNodes(DataObject customDefinitonObject, DataReference customDefinition)
        {
            ReadOnlyDictionary<string, object> customDefinitionProperties = customDefinitonObject.GetProperties();

            IMemberApplicabilityHandler applicabilityHandler = CurrentContext.AsQueryContext.Project.TryBind<IMemberApplicabilityHandler>(customDefinition);
            string[] customDefinitionPropertyNames;

            if (applicabilityHandler != null)
            {
                customDefinitionPropertyNames = applicabilityHandler.GetApplicableMembersToDisplay(CurrentContext.AsQueryContext);
            }
            else
            {
                customDefinitionPropertyNames = customDefinitonObject.TypeSpec.GetObjectApplicableMembers(customDefinition, customDefinitionProperties, CurrentContext.AsQueryContext);
            }

            if (customDefinitionPropertyNames != null)
            {
                foreach (string propertyName in customDefinitionPropertyNames)
                {
                    // Each returned name is used as a key into the object's property dictionary.
                    yield return BuildNode(customDefinitonObject, propertyName, customDefinitionProperties[propertyName], false, null);
                }
            }
        }

        /// <summary>
        /// Re-creates subscriptions only when this observer currently has none, as after
        /// deactivation or after a selection made during an active update. Only the three selection
        /// references and the custom parameter definitions are subscribed here.
        /// </summary>
        public override void OnActivated(View view, bool explicitelyActivated)
        {
            UIEventManager targetEventManager = UIManager.Instance.EventManager;

            if ((targetEventManager != null) && (!targetEventManager.IsObserverSubscribed(this)))
            {
                if (_criterion != null)
                {
                    targetEventManager.SubscribeData(this, _criterion.Type, _criterion.DataIdentifier.Container, _criterion.Name);
                }

                if (_parameter != null)
                {
                    targetEventManager.SubscribeData(this, _parameter.Type, _parameter.DataIdentifier.Container, _parameter.Name);
                }

                if (_parameterRelationship != null)
                {
                    targetEventManager.SubscribeData(this, _parameterRelationship.Type, _parameterRelationship.DataIdentifier.Container, _parameterRelationship.Name);
                }

                if (_customParameterDefinitionList != null)
                {
                    foreach (DataReference customDefinition in _customParameterDefinitionList)
                    {
                        targetEventManager.SubscribeData(this, customDefinition.Type, customDefinition.DataIdentifier.Container, customDefinition.Name);
                    }
                }
            }

            base.OnActivated(view, explicitelyActivated);
        }

        public override void OnDeactivated(View view, bool explicitelyDeactivated)
        {
            // Base handling runs first, then every subscription of this observer is removed;
            // OnActivated restores them.
            base.OnDeactivated(view, explicitelyDeactivated);
            UIEventManager targetEventManager = UIManager.Instance.EventManager;

            if (targetEventManager != null)
            {
                targetEventManager.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Replaces the saved column sizing on each call: the property column is not auto-sized and
        /// the value column sizes to its content. Clearing first keeps exactly two entries across
        /// repeated calls.
        /// </summary>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            // Create the UI state if necessary
            if (UIState == null)
            {
                UIState = new TableViewUIState();
            }

            TableViewUIState viewState = UIState as TableViewUIState;
            viewState.ColumnAutoSizeMode.Clear();
            viewState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.None);
            viewState.ColumnAutoSizeMode.Add(GridViewAutoSizeMode.ColumnContent);

            base.AdjustSavedUIState(view, forModelHook);
        }

        protected override int GroupByColumn
        {
            get { return 1; }
        }

        public override TableCellInfo TreeColumnTitle
        {
            get
            {
                return _treeColumnTitle;
            }
        }

        /// <summary>
        /// A single shared Value column; property names live in the tree column titled by
        /// _treeColumnTitle.
        /// </summary>
        public override List<string> ColumnLabels
        {
            get
            {
                return _columnlabels;
            }
        }

        // Label of this view
        public override string Label
        {
            get
            {
                // Reads the selected item's DisplayText under a read lock on its container, then
                // joins it with the coordinate label. With no matching selection, the item part
                // stays empty.
                string buildLabelAtThisLevel = string.Empty;
                if (_selectionType == SelectionType.Objective && _criterion != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(_criterion.Container))
                    {
                        buildLabelAtThisLevel = (string)(CurrentContext.AsQueryContext.Project.GetProperty(_criterion, "DisplayText"));
                    }
                }
                else if (_selectionType == SelectionType.Domain && _parameter != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(_parameter.Container))
                    {
                        buildLabelAtThisLevel = (string)(CurrentContext.AsQueryContext.Project.GetProperty(_parameter, "DisplayText"));
                    }
                }
                else if (_selectionType == SelectionType.ParameterRelationship && _parameterRelationship != null)
                {
                    using (CurrentContext.AsQueryContext.ContainerReadLock(_parameterRelationship.Container))
                    {
                        buildLabelAtThisLevel = (string)(CurrentContext.AsQueryContext.Project.GetProperty(_parameterRelationship, "DisplayText"));
                    }
                }
                return Addin.BuildLabelForOutlineSelection(_coordinatelabel, buildLabelAtThisLevel);
            }
        }

        /// <summary>
        /// Objective uses criterion and parameter; Domain uses parameter and, when found,
        /// criterion; ParameterRelationship uses only the relationship.
        /// </summary>
        private DataReference _criterion = null;
        private DataReference _parameter = null;
        private DataReference _parameterRelationship = null;

        // Custom definitions of parameter
        private List<DataReference> _customParameterDefinitionList = null;

        // Custom objective definitions
        private List<DataReference> _customObjectiveDefinitionList = null;

        // Custom constraint definitions
        private List<DataReference> _customConstraintDefinitionList = null;

        // Internal state
        private SelectionType _selectionType = SelectionType.None;

        // Column labels
        private static readonly List<string> _columnlabels = new List<string>(1)
        {
            Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Value")
        };


        // Cached values
        private static readonly string _strGeneralGroup = Message.Format("General");
        /// <summary>
        /// Group names are formatted once, when the type initializes, and shared by all instances.
        /// </summary>
        private static readonly string _strParameterDetailsGroup = Message.Format("Parameter Details");

        /// <summary>
        /// A deletion clears the whole selection through Bind, which also unsubscribes. A
        /// modification notifies observers with UPDATE. Other events, and data events with other
        /// names, are ignored.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            if (eventInformation is StandardDataEvent)
            {
                StandardDataEvent data = eventInformation as StandardDataEvent;

                if (data.Name == "EntitiesDeleted")
                {
                    Bind = null;
                    return;
                }
                else if (data.Name == "EntityModified")
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        /// <summary>
        /// Option specs for the Nature and AllowedValues rows, built once in the static constructor
        /// and handed out by GetTranslatedSpecAndValue.
        /// </summary>
        private static readonly Melmedex.Core.DataSpecs.OptionSpec _parameterNaturesOptionSpec;
        private static readonly Melmedex.Core.DataSpecs.OptionSpec _parameterContinuousOptionSpec;
        private static readonly Melmedex.Core.DataSpecs.OptionSpec _parameterDiscreteOptionSpec;
        private static readonly Melmedex.Core.DataSpecs.OptionSpec _parameterAllowedValuesOptionSpec;

        /// <summary>
        /// Each spec's Options holds enum names, and OptionLabels holds the displayed text at the
        /// same index. The continuous-only and discrete-only variants have one option and read-only
        /// access, so their Nature cell offers a single fixed choice.
        /// </summary>
        static OptimizationCompoundPropertiesModel()
        {
            _parameterNaturesOptionSpec = new Melmedex.Core.DataSpecs.OptionSpec();
            _parameterNaturesOptionSpec.Label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Classification");
            _parameterNaturesOptionSpec.Options = new String[2];
            _parameterNaturesOptionSpec.Options[0] = Melmedex.DesignXplorer.DataModel.InputParameterDataObject.enumParameterNature.Continuous.ToString();
            _parameterNaturesOptionSpec.Options[1] = Melmedex.DesignXplorer.DataModel.InputParameterDataObject.enumParameterNature.Discrete.ToString();
            _parameterNaturesOptionSpec.OptionLabels = new String[2];
            _parameterNaturesOptionSpec.OptionLabels[0] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Continuous");
            _parameterNaturesOptionSpec.OptionLabels[1] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Discrete");

            _parameterAllowedValuesOptionSpec = new Melmedex.Core.DataSpecs.OptionSpec();
            _parameterAllowedValuesOptionSpec.Label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Allowed Values");
            _parameterAllowedValuesOptionSpec.Options = new String[3];
            _parameterAllowedValuesOptionSpec.Options[0] = Melmedex.DesignXplorer.API.Optimization.enumAllowedContinuousValues.Any.ToString();
            _parameterAllowedValuesOptionSpec.Options[1] = Melmedex.DesignXplorer.API.Optimization.enumAllowedContinuousValues.Manufacturable.ToString();
            _parameterAllowedValuesOptionSpec.Options[2] = Melmedex.DesignXplorer.API.Optimization.enumAllowedContinuousValues.SnapToGrid.ToString();
            _parameterAllowedValuesOptionSpec.OptionLabels = new String[3];
            _parameterAllowedValuesOptionSpec.OptionLabels[0] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Any");
            _parameterAllowedValuesOptionSpec.OptionLabels[1] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Manufacturable Values");
            _parameterAllowedValuesOptionSpec.OptionLabels[2] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Snap to Grid");

            _parameterContinuousOptionSpec = new Melmedex.Core.DataSpecs.OptionSpec();
            _parameterContinuousOptionSpec.Label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Classification");
            _parameterContinuousOptionSpec.Options = new String[1];
            _parameterContinuousOptionSpec.Options[0] = Melmedex.DesignXplorer.DataModel.InputParameterDataObject.enumParameterNature.Continuous.ToString();
            _parameterContinuousOptionSpec.OptionLabels = new String[1];
            _parameterContinuousOptionSpec.OptionLabels[0] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Continuous");
            _parameterContinuousOptionSpec.Access = Melmedex.Core.DataSpecs.SpecAccess.ReadOnly;

            _parameterDiscreteOptionSpec = new Melmedex.Core.DataSpecs.OptionSpec();
            _parameterDiscreteOptionSpec.Label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Classification");
            _parameterDiscreteOptionSpec.Options = new String[1];
            _parameterDiscreteOptionSpec.Options[0] = Melmedex.DesignXplorer.DataModel.InputParameterDataObject.enumParameterNature.Discrete.ToString();
            _parameterDiscreteOptionSpec.OptionLabels = new String[1];
            _parameterDiscreteOptionSpec.OptionLabels[0] = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Discrete");
            _parameterDiscreteOptionSpec.Access = Melmedex.Core.DataSpecs.SpecAccess.ReadOnly;

            // Set here because the field is declared without an initializer.
            _treeColumnTitle = new TableCellInfo(Message.Format("Property"), true);
        }

        /// <summary>
        /// One translator instance each for criterion and relationship properties, shared by all
        /// instances of this model.
        /// </summary>
        private static readonly ObjectivePropertiesTranslator _objectivePropertiesTranslator = new ObjectivePropertiesTranslator();
        private static readonly ParameterRelationshipPropertiesTranslator _parameterRelationshipPropertiesTranslator = new ParameterRelationshipPropertiesTranslator();

        /// <summary>
        /// Picks the display spec for a property and may replace the value with the form that spec
        /// expects. Criterion and relationship properties go to their translators, which can also
        /// set the invalid-value tooltip; this method itself only sets it to empty.
        /// </summary>
        private DataSpec GetTranslatedSpecAndValue(DataObject obj, string propertyName, ref object propertyValue, out string invalidValueTooltip)
        {
            invalidValueTooltip = string.Empty;

            string type = obj.GetDataIdentifier().Type;

            if (type == "OptimizationCriterion")
            {
                return _objectivePropertiesTranslator.GetTranslatedSpecAndValue(obj, propertyName, ref propertyValue, out invalidValueTooltip);
            }
            else if (type == "InputParameter")
            {
                if (propertyName == "Nature")
                {
                    InputParameterDataObject ip = obj as InputParameterDataObject;

                    Melmedex.Core.DataSpecs.OptionSpec spec;
                    // An intrinsically discrete parameter gets the fixed discrete spec, and a
                    // parameter with data units gets the fixed continuous spec. Only a unitless,
                    // non-discrete parameter can choose either nature. For example, a parameter
                    // with units shows a read-only Continuous.
                    if (ip.IntrinsicType == ParameterNature.Discrete)
                    {
                        spec = _parameterDiscreteOptionSpec;
                    }
                    else if (!String.IsNullOrEmpty(ip.DataUnits))
                    {
                        spec = _parameterContinuousOptionSpec;
                    }
                    else
                    {
                        spec = _parameterNaturesOptionSpec;
                    }

                    // Option specs take the selected value as a one-element string array holding
                    // the enum name, matching the entries in Options.
                    propertyValue = new string[] { propertyValue.ToString() };
                    return spec;
                }
                else if (propertyName == "LowerBound")
                {
                    // The new label is set on the Clone result rather than on the member returned
                    // by the type spec.
                    Melmedex.Core.DataSpecs.DataSpec translatedSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    translatedSpec.Label = Message.Format("DOE Lower Bound");

                    return translatedSpec;
                }
                else if (propertyName == "UpperBound")
                {
                    Melmedex.Core.DataSpecs.DataSpec translatedSpec = ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
                    translatedSpec.Label = Message.Format("DOE Upper Bound");

                    return translatedSpec;
                }
            }

            // Reached for an input parameter only when the property is not Nature, LowerBound or
            // UpperBound.
            if ((type == "InputParameter") && propertyName == "AllowedValues")
            {
                Melmedex.Core.DataSpecs.OptionSpec spec = _parameterAllowedValuesOptionSpec as Melmedex.Core.DataSpecs.OptionSpec;
                propertyValue = new string[] { propertyValue.ToString() };
                return spec;
            }

            if (type == "ParameterRelationship")
            {
                return _parameterRelationshipPropertiesTranslator.GetTranslatedSpecAndValue(obj, propertyName, ref propertyValue, out invalidValueTooltip);
            }

            // Any other property uses the Clone of the type spec's member, which BuildNode then
            // gives a group.
            return ((PropertyObject)obj).TypeSpec.GetMember(propertyName).Clone();
        }

        private static readonly TableCellInfo _treeColumnTitle;
    }
}
