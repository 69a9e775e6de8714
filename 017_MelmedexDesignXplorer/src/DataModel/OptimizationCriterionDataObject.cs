/*
 * Wraps an optimization goal (IDXGoal) from the optimization engine as a project data object,
 * translating every property read or written through the data model to and from the adapted goal.
 * On the way it converts between the parameter's data units and the user's display units, and
 * snaps values to levels, grid points or parameter bounds. Engine writes are made under the shared
 * Addin.Locker, and refreshes caused by input parameter edits run under container read and write
 * locks, rebuilding bounds, constraint values and goal types. The class rates candidate parameter
 * values from -3 to 3 and, inversely, finds the value ranges that earn a rating. It also builds
 * the goal's caption and description, persists the goal's ID and a customized-caption flag, and
 * keeps lists of extension-provided custom objective and constraint property objects that it
 * pushes back into the goal as settings.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Melviren.ParameterManager.Unmanaged;
    using Melmedex.ACT.Core.Graphics;
    using Melmedex.ACT.Core.SimData;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer.API.Optimization;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.OptimizationEngine;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Most public fields below are non-persistent mirrors of the adapted goal: DoPropertyLookup
    /// fills them from the engine and DoPropertyChange writes them back. CreationTimeStamp,
    /// HistoryChart and the two custom definition lists are held on this object itself. The cached
    /// numeric fields are in user units, which is why the change handlers convert them back to data
    /// units before writing to the engine.
    /// </summary>
    [DataEntity(
        EntityType,
        MemberApplicabilityHandler = typeof(OptimizationCriterionDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Native,
        DeprecatedAlias = "DXGoal")]
    public class OptimizationCriterionDataObject : TypedAdapterDataObject<IDXGoal>, IRefreshableEntity, IBoundsProvider, ISupportSparkline
    {
        /// <summary>
        /// Set by the first Dispose call, so later calls return at once and the base object is not
        /// disposed twice.
        /// </summary>
        private bool _isdisposed;
        /// <summary>
        /// True when the user has given the tree item a name of their own. While it is false,
        /// DisplayText shows the adapted goal's Caption, which GenerateNameAndDescription rebuilds
        /// on each refresh. The flag is persisted under the key DisplayTextIsCustomized.
        /// </summary>
        private bool _displayTextIsCustomized;

        /// <summary>
        /// The ID of this goal
        /// </summary>
        [Spec(Access = SpecAccess.Read, Exposure = ExposureLevel.Persistence, IsPersistent = false)]
        public string ID;
        /// <summary>
        /// The Parameter that this goal applies to
        /// </summary>
        [Spec(
            Label = "Parameter", 
            Access = SpecAccess.Read, 
            Exposure = ExposureLevel.Persistence, IsPersistent = false)]
        public object Parameter;
        /// <summary>
        /// Quantity Name associated with Parameter. One example for the QuantityName is velocity
        /// </summary>
        [Spec(Access = SpecAccess.Read, Exposure = ExposureLevel.Persistence, IsPersistent = false)]
        public string QuantityName;
        /// <summary>
        /// Quantity Units associated with Quantity Name. One example for the Units is m/s
        /// </summary>
        [Spec(
            Label = "Units",
            Access = SpecAccess.ReadOnly,
            Group = "Parameter Details", 
            Exposure = ExposureLevel.Native, IsPersistent = false)]
        public string Units;
        /// <summary>
        /// Quantity Units associated with Parameter. One example for the DataUnits is mm
        /// </summary>
        [Spec(Access = SpecAccess.Read, Exposure = ExposureLevel.Persistence, IsPersistent = false)]
        public string DataUnits;
        /// <summary>
        /// The type of Goal, such as Constraint or Maximum. Note the underlying goal may change type through
        /// editing of parameters.
        /// </summary>
        [Spec(
            Label = "Type",
            Access = SpecAccess.ReadWrite,
            Group = "Internal",
            Exposure = ExposureLevel.Scripting, IsPersistent = false)]
        public enumGoalId Objective;
        /// <summary>
        /// The type of Objective Goal
        /// </summary>
        [Spec(
            Label = "Objective Type",
            DeprecatedAlias = "Goal",
            Access = SpecAccess.ReadWrite,
            Group = "Objective",
            Exposure = ExposureLevel.Native, IsPersistent = false)]
        public enumGoalType ObjectiveType;
        /// <summary>
        /// The type of Constraint Goal
        /// </summary>
        [Spec(
            Label = "Constraint Type",
            DeprecatedAlias = "Constraint",
            Access = SpecAccess.ReadWrite,
            Group = "Constraint",
            Exposure = ExposureLevel.Native, IsPersistent = false)]
        public enumConstraintType ConstraintType;
        /// <summary>
        /// Lower bound of range if this goal takes range of parameter value
        /// </summary>
        [Spec(
            Label = "Lower Bound",
            Access = SpecAccess.ReadWrite,
            Group = "Values",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double LowerBound;
        /// <summary>
        /// Upper bound of range if this goal takes one or range of parameter value
        /// </summary>
        [Spec(
            Label = "Upper Bound",
            Access = SpecAccess.ReadWrite,
            Group = "Values",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double UpperBound;
        /// <summary>
        /// Type of allowed continuous values
        /// </summary>
        [Spec(
            Label = "Allowed Values",
            Access = SpecAccess.ReadWrite,
            Group = "Values",
            Exposure = ExposureLevel.Native,
            OptionLabels = new[] { "Any", "Manufacturable Values", "Snap to Grid" },
            IsPersistent = false,
            ExpressionAllowed = false)]
        public enumAllowedContinuousValues AllowedValues;
        /// <summary>
        /// Grid interval for the allowed values
        /// </summary>
        [Spec(
            Label = "Grid Interval",
            Min = 0,
            Access = SpecAccess.ReadWrite,
            Group = "Values",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double? GridInterval;
        /// <summary>
        /// The starting value for the optimization algorithm.
        /// </summary>
        [Spec(
            Label = "Starting Value",
            DeprecatedAlias = "InitialValue",
            Access = SpecAccess.ReadWrite,
            Group = "Values",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double StartingValue;
        /// <summary>
        /// True if the goal is to have the parameter equal a specific value. Setting this to true will set Minimum
        /// and Maximum to false, and vice versa
        /// </summary>
        [Spec(
            Access = SpecAccess.Read,
            Group = "Internal",
            Exposure = ExposureLevel.Hidden, IsPersistent = false)]
        public bool Target;
        /// <summary>
        /// Target value 
        /// </summary>
        [Spec(
            Label = "Target", 
            DeprecatedAlias = "GoalValue",
            Access = SpecAccess.ReadWrite,
            Group = "Objective",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double ObjectiveTargetValue;
        /// <summary>
        /// First value of the constraint
        /// </summary>
        [Spec(
            Label = "Lower Bound",
            DeprecatedAlias = "TargetValue",
            Access = SpecAccess.ReadWrite,
            Group = "Constraint",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double ConstraintFirstValue;
        /// <summary>
        /// The upper bound of the constraint
        /// </summary>
        [Spec(
            Label = "Upper Bound",
            Access = SpecAccess.ReadWrite,
            Group = "Constraint",
            Exposure = ExposureLevel.Native, IsPersistent = false, ExpressionAllowed = false)]
        public double ConstraintSecondValue;
        /// <summary>
        /// The exact type of goal
        /// </summary>
        [Spec(
            Access = SpecAccess.Read,
            Group = "Internal",
            Exposure = ExposureLevel.Hidden, IsPersistent = false)]
        public enumGoalId DesiredValue;
        /// <summary>
        /// For any single goal, this is the importance of that goal relative to all other goals on the project
        /// </summary>
        [Spec(OptionLabels = new[] { "Default", "Lower", "Higher" })]
        public enum enumImportanceLevel
        {
            /// <summary>
            /// The goal is medium important in a trade-off sense for both objectives and constraints. 
            /// When this value is associated with an objective, it means it is neither significantly more nor 
            /// less important than all other objectives. When this value is associated with objectives, it means 
            /// they are neither significantly more nor less important than all other objectives.
            /// </summary>
            eGI_MediumImportant = 4001,
            /// <summary>
            /// The goal is not important in a trade-off sense. 
            /// When this value is associated with an objective, it means that it is 
            /// significantly less important than all other objectives.
            /// </summary>
            eGI_LowImportant = 4002,
            /// <summary>
            /// The goal is very important in a trade-off sense. 
            /// When this value is associated with an objective, it means it is significantly more important 
            /// than all other objectives. When this value is associated with an objective, it means that it is
            /// significantly more important than all other objectives.
            /// </summary>
            eGI_HighImportant = 4003,
            HIGH = eGI_HighImportant, LOW = eGI_LowImportant
        }
        /// <summary>
        /// For any single goal, this is the importance of that goal relative to all other goals on the project
        /// </summary>
        [Spec(
            Label = "Importance Level",
            Access = SpecAccess.ReadWrite,
            Group = "Internal",
            Exposure = ExposureLevel.Scripting, IsPersistent = false)]
        public enumImportanceLevel Importance;
        /// <summary>
        /// Where this goal represents an objective, this the importance of that goal relative to all other
        /// objectives on the project.
        /// </summary>
        [Spec(
            Label = "Objective Importance",
            DeprecatedAlias = "GoalImportance",
            Access = SpecAccess.ReadWrite,
            Group = "Decision Support Process",
            Exposure = ExposureLevel.Native, IsPersistent = false)]
        public enumImportanceLevel ObjectiveImportance;
        /// <summary>
        /// Where this goal represents an constraint, this the importance of that goal relative to all other 
        /// constraints on the project
        /// </summary>
        [Spec(
            Label = "Constraint Importance",
            Access = SpecAccess.ReadWrite,
            Group = "Decision Support Process",
            Exposure = ExposureLevel.Native, IsPersistent = false)]
        public enumImportanceLevel ConstraintImportance;
        /// <summary>
        /// Constraint handling type.
        /// </summary>
        [Spec(
            Label = "Constraint Handling",
            Access = SpecAccess.ReadWrite,
            Group = "Decision Support Process",
            Exposure = ExposureLevel.Native,
            OptionLabels = new []{ "Relaxed", "Strict" },
            IsPersistent = false)]
        public enumConstraintHandlingType ConstraintHandling;
        /// <summary>
        /// For an objective this is true if the goal is to perform a tradeoff with other goals.
        /// If this value is false, it means there is no need to look for tradeoffs according to this goal, 
        /// which is imposed only as a constraint. If this value is
        /// true, it means the goal is imposed as an objective and may be used in a tradeoff.
        /// </summary>
        [Spec(
            Access = SpecAccess.Read,
            Group = "Internal",
            Exposure = ExposureLevel.Hidden, IsPersistent = false)]
        public bool TradeOff;
        /// <summary>
        /// The time stamp for the goal. This is set when the goal is created.
        /// In case the project is saved in MT mode and it will be accessed in different modes, the
        /// object under multiple modes shall be tracked as the same object 
        /// </summary>
        [Spec(
           Access = SpecAccess.Read,
           Group = "Internal",
           Exposure = ExposureLevel.Persistence, IsPersistent = true)]
        public long CreationTimeStamp;
        /// <summary>
        /// The HistoryChart property contains a pointer to the optimization history chart.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Native)]
        [WrapperMappingType(typeof(HistoryChartDataObject))]
        public DataReference HistoryChart;
        /// <summary>
        /// The collection contains references to the custom objective properties
        /// </summary>
        [Spec(Access = SpecAccess.Read, Usage = SpecUsage.Copyable,
            Exposure = ExposureLevel.Native)]
        [WrapperMappingType(typeof(CustomObjectivePropertiesDataObject))]
        public List<DataReference> CustomObjectiveDefinitionList;       //user supplied sim data resources
        /// <summary>
        /// The collection contains references to the custom constraint properties
        /// </summary>
        [WrapperMappingType(typeof(CustomConstraintPropertiesDataObject))]
        [Spec(Access = SpecAccess.Read, Usage = SpecUsage.Copyable,
            Exposure = ExposureLevel.Native)]
        public List<DataReference> CustomConstraintDefinitionList;       //user supplied sim data resources

        /// <summary>
        /// The type name of this data item.
        /// </summary>
        public const string EntityType = "OptimizationCriterion";

        /// <summary>
        /// The description of this object
        /// </summary>
        public string Description { 
            // Filled only by GenerateNameAndDescription. It is empty for a goal with neither
            // objective nor constraint, otherwise the long goal sentence, with objective and
            // constraint sentences joined by "; " when both exist. If no title could be built, it
            // keeps its previous text.
            get; 
            // The setter is private, so other code reads the text but must call
            // GenerateNameAndDescription to change it.
            private set; }

        /// <summary>
        /// Indicates if this goal is defined. It is considered defined once CreationTimeStamp is set
        /// </summary>
        public bool IsDefined
        {
            get
            {
                // All three terms must hold: a positive CreationTimeStamp (zero is the unset
                // default), a loaded adapted goal, and an enabled goal parameter. The && chain
                // stops at the first false term, so the parameter is only queried once IsLoaded is
                // true.
                return (CreationTimeStamp > 0 && IsLoaded && UnmanagedParameterHelper.IsEnabled(AdaptedObject.Parameter));
            }
        }

        /// <summary>
        /// OptimizationCriterionDataObject constructor
        /// </summary>
        public OptimizationCriterionDataObject(string name, DataObjectContainer container)
            : base(null, name, container, false, true)
        { }

        /// <summary>
        /// OptimizationCriterionDataObject constructor
        /// </summary>
        public OptimizationCriterionDataObject(IDXGoal goal, string name, DataObjectContainer owningContainer)
            : base(goal, name, owningContainer, false, true)
        {
            // The two custom definition lists start as null, which marks them as not built yet.
            // ProcessMemberChanges skips resetting a null list, and the push methods send no
            // custom settings until one of the Reset methods has built it.
            this._displayTextIsCustomized = false;
            this.CustomObjectiveDefinitionList = null;
            this.CustomConstraintDefinitionList = null;
        }

        /// <summary>
        /// Refresh property values
        /// </summary>
        protected override void RefreshPropertyValues()
        {
            // The base refresh reads the property values while Addin.Locker is held. Because the
            // lock is a Monitor lock, it is re-entrant for the same thread.
            lock (Addin.Locker)
            {
                base.RefreshPropertyValues();
            }
            // Caption and Description are rebuilt after every refresh, so they follow the goal
            // type, values and units just read. Name generation runs outside the lock taken above
            // and locks Addin.Locker itself around its own engine writes.
            this.GenerateNameAndDescription();
        }

        /// <summary>
        /// Looks up the value of a property from the adapted goal.
        /// </summary>
        /// <param name="propertyName">name of the property</param>
        /// <param name="propertyValue">value of the property</param>
        /// <returns>True, if the property is handled; false otherwise</returns>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            // Until an adapted goal is attached there is nothing to read. Returning false with a
            // null value reports the property as unhandled instead of giving it a value.
            if (!IsLoaded)
            {
                propertyValue = null;
                return false;
            }

            // Each case maps a data-model property to its engine counterpart. Numeric goal values
            // are converted from the parameter's data units to user units on the way out;
            // DoPropertyChange converts them back on the way in. Example: a bound stored as 0.002
            // with data units m and user units mm reads as 2.
            switch (propertyName)
            {
                case "ID":
                    propertyValue = AdaptedObject.ID;
                    break;
                case "Parameter":
                    propertyValue = AdaptedObject.Parameter;
                    break;
                case "LowerBound":
                    propertyValue = ConvertDataUnitAsUserUnit(AdaptedObject.LowerBound);
                    break;
                case "UpperBound":
                    propertyValue = ConvertDataUnitAsUserUnit(AdaptedObject.UpperBound);
                    break;
                case "AllowedValues":
                    propertyValue = AdaptedObject.AllowedValuesType;
                    break;
                case "GridInterval":
                    // An interval of zero or less is returned as null, so the nullable
                    // GridInterval reads as unset rather than 0. The conversion treats a
                    // Temperature quantity as a temperature difference.
                    double gridInterval = AdaptedObject.GridInterval;
                    if (gridInterval > 0)
                        propertyValue = ConvertDataGridIntervalUnitAsUserGridIntervalUnit(gridInterval);
                    else
                        propertyValue = null;
                    break;
                case "StartingValue":
                    propertyValue = ConvertDataUnitAsUserUnit(AdaptedObject.InitialValue);
                    break;
                // Objective folds the engine's separate goal and constraint slots into one
                // enumGoalId. When the goal slot is eGT_Nothing, the constraint decides (Window,
                // Lower, Upper or Equal); otherwise the goal decides (Minimum, Maximum or Target).
                // A goal with both an objective and a constraint therefore reports only its
                // objective here, and any value not listed maps to eGI_Nothing.
                case "Objective":
                    if (AdaptedObject.Goal == enumGoalType.eGT_Nothing)
                    {
                        switch (AdaptedObject.Constraint)
                        {
                            case enumConstraintType.eCT_Window:
                                propertyValue = enumGoalId.eGI_Window;
                                break;
                            case enumConstraintType.eCT_Lower:
                                propertyValue = enumGoalId.eGI_Lower;
                                break;
                            case enumConstraintType.eCT_Upper:
                                propertyValue = enumGoalId.eGI_Upper;
                                break;
                            case enumConstraintType.eCT_Equal:
                                propertyValue = enumGoalId.eGI_Equal;
                                break;
                            default:
                                propertyValue = enumGoalId.eGI_Nothing;
                                break;
                        }
                    }
                    else
                    {
                        switch (AdaptedObject.Goal)
                        {
                            case enumGoalType.eGT_Minimum:
                                propertyValue = enumGoalId.eGI_Minimum;
                                break;
                            case enumGoalType.eGT_Maximum:
                                propertyValue = enumGoalId.eGI_Maximum;
                                break;
                            case enumGoalType.eGT_Target:
                                propertyValue = enumGoalId.eGI_Target;
                                break;
                            default:
                                propertyValue = enumGoalId.eGI_Nothing;
                                break;
                        }
                    }
                    break;
                case "ObjectiveType":
                    propertyValue = AdaptedObject.Goal;
                    break;
                case "ConstraintType":
                    propertyValue = AdaptedObject.Constraint;
                    break;
                case "Target":
                    propertyValue = AdaptedObject.Target;
                    break;
                case "ObjectiveTargetValue":
                    propertyValue = ConvertDataUnitAsUserUnit(AdaptedObject.GoalValue);
                    break;
                case "ConstraintFirstValue":
                    propertyValue = ConvertDataUnitAsUserUnit(AdaptedObject.ConstraintFirstValue);
                    break;
                case "ConstraintSecondValue":
                    propertyValue = ConvertDataUnitAsUserUnit(AdaptedObject.ConstraintSecondValue);
                    break;
                case "DesiredValue":
                    propertyValue = AdaptedObject.DesiredValue;
                    break;
                // When the engine's Objective is eGT_Nothing, the importance comes from whichever
                // slot is in use, the goal slot first, then the constraint slot. It falls back to
                // medium importance when neither is set. Otherwise the goal's own Importance is
                // returned.
                case "Importance":
                    if (AdaptedObject.Objective == enumGoalType.eGT_Nothing)
                    {
                        if (AdaptedObject.Goal != enumGoalType.eGT_Nothing)
                            propertyValue = AdaptedObject.GoalImportance;
                        else if (AdaptedObject.Constraint != enumConstraintType.eCT_Nothing)
                            propertyValue = AdaptedObject.ConstraintImportance;
                        else
                            propertyValue = enumImportanceLevel.eGI_MediumImportant;
                    }
                    else
                        propertyValue = AdaptedObject.Importance;
                    break;
                case "ObjectiveImportance":
                    propertyValue = AdaptedObject.GoalImportance;
                    break;
                case "ConstraintImportance":
                    propertyValue = AdaptedObject.ConstraintImportance;
                    break;
                case "ConstraintHandling":
                    propertyValue = AdaptedObject.ConstraintHandling;
                    break;
                case "TradeOff":
                    propertyValue = AdaptedObject.TradeOff;
                    break;
                case "QuantityName":
                    // The quantity name is the parameter's string attribute WB2Quantity. It is the
                    // quantity argument of every unit conversion in this class unless a caller
                    // passes another one.
                    propertyValue = UnmanagedParameterHelper.GetStringAttributeByName(AdaptedObject.Parameter, "WB2Quantity");
                    break;
                case "Units":
                    // Units are the user-facing units from GetUnitsNoLock, and DataUnits are the
                    // units stored on the parameter. Both conversion helpers return values
                    // unchanged while either field is empty.
                    propertyValue = this.GetUnitsNoLock();
                    break;
                case "DataUnits":
                    propertyValue = this.GetDataUnitsNoLock();
                    break;
                // These four properties live on this object rather than on the engine goal, so
                // their field values are returned as they are.
                case "CreationTimeStamp":
                    propertyValue = this.CreationTimeStamp;
                    break;
                case "HistoryChart":
                    propertyValue = this.HistoryChart;
                    break;
                case "CustomObjectiveDefinitionList":
                    propertyValue = this.CustomObjectiveDefinitionList;
                    break;
                case "CustomConstraintDefinitionList":
                    propertyValue = this.CustomConstraintDefinitionList;
                    break;
                default:
                    // Any other name goes to the base class, whose answer is returned directly.
                    // Only the cases handled above reach the "return true" after the switch.
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            
            return true;
        }

        /// <summary>
        /// Applies a property change to the adapted goal.
        /// </summary>
        /// <param name="propertyName">name of the property</param>
        /// <param name="propertyValue">value of the property</param>
        /// <returns>True, if the property is handled; false otherwise</returns>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            // The direct-optimization flag is resolved before any write, because the bound and
            // starting-value cases pass it to FindClosestValueNoLock. There, true lets a value
            // outside the parameter's range widen that range instead of being clamped.
            CheckDirectOptimizationModeNoLock();
            switch (propertyName)
            {
                case "Objective":
                    lock (Addin.Locker)
                    {
                        // Setting Objective always clears the other slot, so the goal becomes a
                        // pure objective, a pure constraint or neither. The plain enum casts keep
                        // the numeric value, so this relies on enumGoalId sharing its numbers with
                        // the matching enumGoalType and enumConstraintType members. An unlisted
                        // value changes nothing.
                        switch (((enumGoalId)propertyValue))
                        {
                            case enumGoalId.eGI_Minimum:
                            case enumGoalId.eGI_Maximum:
                            case enumGoalId.eGI_Target:
                                AdaptedObject.Constraint = enumConstraintType.eCT_Nothing;
                                AdaptedObject.Goal = (enumGoalType)((enumGoalId)propertyValue);
                                break;
                            case enumGoalId.eGI_Window:
                            case enumGoalId.eGI_Lower:
                            case enumGoalId.eGI_Upper:
                            case enumGoalId.eGI_Equal:
                                AdaptedObject.Goal = enumGoalType.eGT_Nothing;
                                AdaptedObject.Constraint = (enumConstraintType)((enumGoalId)propertyValue);
                                break;
                            case enumGoalId.eGI_Nothing:
                                AdaptedObject.Goal = enumGoalType.eGT_Nothing;
                                AdaptedObject.Constraint = enumConstraintType.eCT_Nothing;
                                break;
                        }
                    }
                    break;
                case "ObjectiveType":
                    lock (Addin.Locker)
                    {
                        // Unlike Objective, ObjectiveType and ConstraintType set one slot only, so
                        // a goal can carry an objective and a constraint together. The rating and
                        // range code handles that combination in its own branches.
                        AdaptedObject.Goal = ((enumGoalType)propertyValue);
                    }
                    break;
                case "ConstraintType":
                    lock (Addin.Locker)
                    {
                        // After the type changes, the two constraint values are swapped when first
                        // > second for Window or Upper, or second > first for Lower. The
                        // comparison uses the user-unit fields cached by the last refresh,
                        // converted back to data units for the write. Example: switching to Window
                        // with first 10 and second 5 stores 5 as the first value and 10 as the
                        // second.
                        AdaptedObject.Constraint = ((enumConstraintType)propertyValue);
                        // swap the bounds if the values are in wrong order
                        if ((ConstraintFirstValue > ConstraintSecondValue
                            && (enumConstraintType.eCT_Window == ((enumConstraintType)propertyValue) || enumConstraintType.eCT_Upper == ((enumConstraintType)propertyValue)))
                            || (ConstraintSecondValue > ConstraintFirstValue && enumConstraintType.eCT_Lower == ((enumConstraintType)propertyValue)))
                        {
                            // Both writes read the cached fields, not the engine values, so the
                            // second write does not pick up the value the first has just replaced.
                            AdaptedObject.ConstraintSecondValue = ConvertUserUnitAsDataUnit(ConstraintFirstValue);
                            AdaptedObject.ConstraintFirstValue = ConvertUserUnitAsDataUnit(ConstraintSecondValue);
                        }
                    }
                    break;
                case "Target":
                    lock (Addin.Locker)
                    {
                        AdaptedObject.Target = (bool)propertyValue;
                    }
                    break;
                case "LowerBound":
                    lock (Addin.Locker)
                    {
                        // A new lower bound is applied only when it is below the cached
                        // UpperBound. Any other value is dropped without error, yet the property
                        // is still reported as handled. Example: with UpperBound 10, setting 12
                        // leaves the engine bound unchanged.
                        if ((double)propertyValue < UpperBound)
                        {
                            //Ensure LowerBound is on the grid if AllowedValues is set to SnapToGrid.
                            double valueInUserUnits = (double)propertyValue;
                            // On a snap-to-grid goal, an off-grid value is first moved onto the
                            // grid in user units. It is then converted to data units and matched
                            // against the parameter's levels or range by FindClosestValueNoLock.
                            if (IsNotOnGrid(valueInUserUnits))
                                SnapToGrid(ref valueInUserUnits);
                            double valueInDataUnits = ConvertUserUnitAsDataUnit(valueInUserUnits);
                            AdaptedObject.LowerBound = FindClosestValueNoLock(valueInDataUnits,
                                this._isDirectOptimization.GetValueOrDefault(false));
                        }
                    }
                    break;
                case "UpperBound":
                    lock (Addin.Locker)
                    {
                        // Mirror of the LowerBound case: the new upper bound must exceed the
                        // cached LowerBound, or the write is skipped.
                        if ((double)propertyValue > LowerBound)
                        {
                            //Ensure UpperBound is on the grid if AllowedValues is set to SnapToGrid.
                            double valueInUserUnits = (double)propertyValue;
                            if (IsNotOnGrid(valueInUserUnits))
                                SnapToGrid(ref valueInUserUnits);
                            double valueInDataUnits = ConvertUserUnitAsDataUnit(valueInUserUnits);
                            AdaptedObject.UpperBound = FindClosestValueNoLock(valueInDataUnits,
                                this._isDirectOptimization.GetValueOrDefault(false));
                        }
                    }
                    break;
                case "AllowedValues":
                    lock (Addin.Locker)
                    {
                        AdaptedObject.AllowedValuesType = (enumAllowedContinuousValues)propertyValue;
                    }
                    break;
                case "GridInterval":
                    lock (Addin.Locker)
                    {
                        // Null, zero and negative intervals are ignored, so the engine keeps its
                        // previous interval. The null test comes first because unboxing null to
                        // double would throw.
                        if (propertyValue != null && (double)propertyValue > 0)
                        {
                            double valueInDataUnits = ConvertUserGridIntervalUnitAsDataGridIntervalUnit((double)propertyValue);
                            AdaptedObject.GridInterval = valueInDataUnits;
                        }
                    }
                    break;
                case "StartingValue":
                    lock (Addin.Locker)
                    {
                        //Ensure StartingValue is on the grid if AllowedValues is set to SnapToGrid.
                        double valueInUserUnits = (double)propertyValue;
                        // The starting value is not checked against the bounds here
                        // (ResetStartingValue does that separately). It is snapped to the grid
                        // when required, then moved to the nearest level, or clamped to or allowed
                        // to widen the parameter's range depending on the direct-optimization
                        // flag.
                        if (IsNotOnGrid(valueInUserUnits))
                            SnapToGrid(ref valueInUserUnits); 
                        double valueInDataUnits = ConvertUserUnitAsDataUnit(valueInUserUnits);
                        AdaptedObject.InitialValue = FindClosestValueNoLock(valueInDataUnits,
                             this._isDirectOptimization.GetValueOrDefault(false));
                    }
                    break;
                case "ObjectiveTargetValue":
                    lock (Addin.Locker)
                    {
                        // The target value goes through the nearest-level search with widening
                        // turned off. An input parameter's target is therefore clamped into its
                        // range or moved to its nearest level, while an output parameter keeps the
                        // value as given.
                        double valueInDataUnits = ConvertUserUnitAsDataUnit((double)propertyValue);
                        AdaptedObject.GoalValue = FindClosestValueNoLock(valueInDataUnits, false);
                    }
                    break;
                case "ConstraintFirstValue":
                    lock (Addin.Locker)
                    {
                        double valueInDataUnits = ConvertUserUnitAsDataUnit((double)propertyValue);
                        // For a pure Target objective with no constraint, ConstraintFirstValue is
                        // written as the goal's target value, and the level and range adjustment
                        // used on the constraint path is skipped.
                        if (AdaptedObject.Goal == enumGoalType.eGT_Target && AdaptedObject.Constraint == enumConstraintType.eCT_Nothing)
                        {
                            AdaptedObject.GoalValue = valueInDataUnits;
                        }
                        else
                        {
                            AdaptedObject.ConstraintFirstValue = FindClosestValueNoLock(valueInDataUnits, false);
                        }
                    }
                    break;
                case "ConstraintSecondValue":
                    lock (Addin.Locker)
                    {
                        double valueInDataUnits = ConvertUserUnitAsDataUnit((double)propertyValue);
                        // The second constraint value gets the same clamping or level matching as
                        // the first, but it is never redirected to the target value.
                        AdaptedObject.ConstraintSecondValue = FindClosestValueNoLock(valueInDataUnits, false);
                    }
                    break;
                case "Importance":
                    lock (Addin.Locker)
                    {
                        // Importance is written to the goal slot's importance when an objective
                        // type is set, and to the constraint importance otherwise.
                        if (AdaptedObject.Goal != enumGoalType.eGT_Nothing)
                            AdaptedObject.GoalImportance = ((enumImportanceId)propertyValue);
                        else
                            AdaptedObject.ConstraintImportance = ((enumImportanceId)propertyValue);
                    }
                    break;
                case "ObjectiveImportance":
                    lock (Addin.Locker)
                    {
                        AdaptedObject.GoalImportance = ((enumImportanceId)propertyValue);
                    }
                    break;
                case "ConstraintImportance":
                    lock (Addin.Locker)
                    {
                        AdaptedObject.ConstraintImportance = ((enumImportanceId)propertyValue);
                    }
                    break;
                case "ConstraintHandling":
                    lock (Addin.Locker)
                    {
                        AdaptedObject.ConstraintHandling = (enumConstraintHandlingType)(int)propertyValue;
                    }
                    break;
                case "TradeOff":
                    lock (Addin.Locker)
                    {
                        AdaptedObject.TradeOff = (bool)propertyValue;
                    }
                    break;

                // The time stamp is stored locally. A positive value is the first condition
                // IsDefined checks.
                case "CreationTimeStamp":
                    this.CreationTimeStamp = (long)propertyValue;
                    break;

                case "HistoryChart":
                    // The history chart reference is stored locally, with no check on what it
                    // refers to.
                    this.HistoryChart = (DataReference)propertyValue;
                    break;
                
                // Writes to the two definition lists are accepted and ignored. In this class those
                // lists are only replaced by the reset and disable methods further down.
                case "CustomObjectiveDefinitionList":
                case "CustomConstraintDefinitionList":
                    return true;

                default:
                    // Unknown names go to the base class, and its result becomes this method's
                    // result.
                    return base.DoPropertyChange(propertyName, propertyValue);
            }

            return true;
        }

        /// <summary>
        /// Called with a batch of property changes. Objective-related names rebuild the objective
        /// list, constraint-related names rebuild the constraint list, and Target or Importance
        /// rebuild both. A list that is still null has never been built and is left alone; an empty
        /// but non-null list is rebuilt. The base processing runs last, after any rebuild.
        /// </summary>
        protected override void ProcessMemberChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                if (this.CustomObjectiveDefinitionList != null)
                {
                    if (propertyChanges.ContainsKey("Objective")
                        || propertyChanges.ContainsKey("ObjectiveType")
                        || propertyChanges.ContainsKey("ObjectiveTargetValue")
                        || propertyChanges.ContainsKey("ObjectiveImportance")
                        || propertyChanges.ContainsKey("Importance")
                        || propertyChanges.ContainsKey("Target"))
                    {
                        this.ResetCustomObjectiveDefinitionListNoLock();
                    }
                }
                if (this.CustomConstraintDefinitionList != null)
                {
                    if (propertyChanges.ContainsKey("ConstraintType")
                        || propertyChanges.ContainsKey("ConstraintFirstValue")
                        || propertyChanges.ContainsKey("ConstraintSecondValue")
                        || propertyChanges.ContainsKey("ConstraintImportance")
                        || propertyChanges.ContainsKey("ConstraintHandling")
                        || propertyChanges.ContainsKey("Target")
                        || propertyChanges.ContainsKey("Importance"))
                    {
                        this.ResetCustomConstraintDefinitionListNoLock();
                    }
                }
            }
            base.ProcessMemberChanges(propertyChanges);
        }

        /// <summary>
        /// implements IDispose
        /// </summary>
        public override void Dispose()
        {
            // Repeated Dispose calls are ignored. The flag is set only after the base dispose
            // returns.
            if (this._isdisposed)
                return;
            base.Dispose();
            this._isdisposed = true;
        }

        /// <summary>
        /// Add additional data to the list of data which is to be persisted for this object.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void AugmentPersistedData(
            IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The adapted goal is saved by its persistent ID under DXGoalID, which
            // ProcessAugmentedPersistedData uses to find the goal again. The caption flag is saved
            // next to it so a user-given tree name survives a reload.
            var opCrit = this.AdaptedObject as Melmedex.DesignXplorer.ObjectManager.IPersistentObject;
            dataPairs.Add("DXGoalID", opCrit.PersistentID);

            dataPairs.Add("DisplayTextIsCustomized", _displayTextIsCustomized);
        }


        /// <summary>
        /// This method is called to process the augmented data which has been added to the persisted data.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void ProcessAugmentedPersistedData(
            ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            object val;
            // If there is no DXGoalID entry, or the engine has no goal with that ID, no goal is
            // attached, and the check at the end records this entity as failing to load.
            if (dataPairs.TryGetValue("DXGoalID", out val))
            {
                string goalID = (string)val;

                // The lookup goes through the Design singleton, so the engine's goals must already
                // exist when persisted data is processed.
                IDXGoal goal = Design.Instance.GetObject<IDXGoal>(goalID);   // This is coming from OptimizationEngine, it is handle type

                if (goal != null)
                {
                    // The goal is attached before the refresh so that the refresh can read from
                    // it. The refresh runs under a read lock on this object's container, taken
                    // through the context.
                    base.RestoreAdaptedObject(goal);
                    using (((IReadLockContainer)context).ContainerReadLock(this.Container.ContainerReference))
                    {
                        this.RefreshPropertyValues();
                    }
                    if (dataPairs.TryGetValue("DisplayTextIsCustomized", out val))
                    {
                        this._displayTextIsCustomized = (bool)val;
                    }
                    else
                    {
                        //For backward compatibility
                        //If a model is migrated from previous version of WB, the key "DisplayTextIsCustomized" 
                        //doesn't exist, in this case the display text shall be reset from the adapted goal caption
                        //one more time. This is need because Units might be incorrect when loading the model last time:
                        //e.g make a copy or load in MT mode
                        this._displayTextIsCustomized = false;
                    }
                }
            }

            // Reached on every path. An absent ID, an unknown goal or a restore that left nothing
            // loaded all end with the entity recorded as failing to load in the model container.
            if (!this.IsLoaded)
            {
                var root = this.Container as ModelContainer;
                root.RecordEntityFailingToLoad(this.GetDataReference());
            }
        }

        /// <summary>
        /// Returns the version of the data object created in 15.0.x. Enables the POST code in
        /// the data migration framework to make sure they are of the current version.
        /// </summary>
        public override int Version
        {
            get { return 3; }
        }

        /// <summary>
        /// Gets or sets name of the object displayed in the tree.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                try
                {
                    // While the text is not customized and a goal is loaded, the tree shows the
                    // goal's Caption. Any exception while reading it is swallowed, and the stored
                    // base text is shown instead.
                    if (!this._displayTextIsCustomized && IsLoaded)
                    {
                        var name = this.AdaptedObject.Caption;
                        return name;
                    }
                }
                catch { }

                return base.DisplayText;
            }
            set
            {
                try
                {
                    // Clearing the text, or setting it to exactly the current caption, switches
                    // back to the generated caption and leaves the stored base text untouched; any
                    // other text is kept as a custom name. Example: with caption "Minimize X",
                    // setting "Minimize X" does not count as customized, so later goal edits keep
                    // renaming the item.
                    if (string.IsNullOrEmpty(value))
                    {
                        this._displayTextIsCustomized = false;
                    }
                    else if (IsLoaded && value.Equals(this.AdaptedObject.Caption))
                    {
                        this._displayTextIsCustomized = false;
                    }
                    else
                    {
                        this._displayTextIsCustomized = true;
                        base.DisplayText = value;
                    }
                }
                catch
                {
                    // If the decision itself throws, for instance while reading the caption, the
                    // text is still stored, but the customized flag keeps its previous value.
                    base.DisplayText = value;
                }
                
            }
        }

        #region Allow Grid Values
        /// <summary>
        /// Null until CheckDirectOptimizationModeNoLock finds the goal's metamodel; after that,
        /// true when the metamodel has no parent. Readers use GetValueOrDefault, so an unknown
        /// value counts as false. Refresh treats false as permission to adjust the goal when
        /// parameter bounds change.
        /// </summary>
        private bool? _isDirectOptimization;
        /// <summary>
        /// Answers only for goals whose AllowedValues is auto_param_allowedval_ontheoptgrid and
        /// that have a GridInterval; every other goal answers false, so no snapping is attempted.
        /// The grid helper receives the lower bound as its starting point, the upper bound as its
        /// maximum, zero as its minimum and the interval, all in user units.
        /// </summary>
        public bool IsNotOnGrid(double valueInUserUnits)
        {
            if (this.AllowedValues == enumAllowedContinuousValues.auto_param_allowedval_ontheoptgrid &&
                GridInterval.HasValue)
            {
                // Reading the bounds with conversion also re-reads the unit strings into Units and
                // DataUnits as a side effect.
                double startingPoint = this.GetLowerBound(true);
                double maxValue = this.GetUpperBound(true);
                double minValue = 0; //Should use zero as the minimum, not the [lowerBound, UpperBound] range
                var gridHelper = new GridHelper(startingPoint, maxValue, minValue, GridInterval.Value);
                return gridHelper.IsNotOnGrid(valueInUserUnits);
            }
            return false;
        }

        /// <summary>
        /// Builds the same grid helper as IsNotOnGrid and moves the value in place. The value is
        /// left as it is when the goal does not snap to a grid. DoPropertyChange calls IsNotOnGrid
        /// first and snaps only when that returns true.
        /// </summary>
        public void SnapToGrid(ref double valueInUserUnits)
        {
            if (this.AllowedValues == enumAllowedContinuousValues.auto_param_allowedval_ontheoptgrid &&
                GridInterval.HasValue)
            {
                double startingPoint = this.GetLowerBound(true);
                double maxValue = this.GetUpperBound(true);
                double minValue = 0; //Should use zero as the minimum, not the [lowerBound, UpperBound] range
                var gridHelper = new GridHelper(startingPoint, maxValue, minValue, GridInterval.Value);
                gridHelper.SnapToGrid(ref valueInUserUnits);
            }
        }
        #endregion //Allow Grid Values
        #region Parameter Value Rating

        /// <summary>
        /// Relative tolerance for treating a value as lying on a constraint bound. The distance is
        /// divided by the bound, or by 1 when the bound is zero, to avoid dividing by zero.
        /// Example: bound 100 and value 100.00005 give 5e-7, within tolerance, so the value counts
        /// as meeting the bound.
        /// </summary>
        private const double Tolerance = 1E-06;

        /// <summary>
        /// Returns the rating of candidate parameter value in respect to objective or/and constraint goals rating.
        /// </summary>
        /// <param name="inValue">parameter value.</param>
        /// <param name="zmin">The smallest value in the population.</param>
        /// <param name="zmax">The Largest value in the population.</param>
        /// <returns>The rating of candidate parameter value.</returns>
        public int? GetParameterValueRating(object inValue, double zmin, double zmax)
        {
            // The result is null, meaning "no rating", when the goal has neither objective nor
            // constraint, when the parameter is discrete or Boolean, or when the candidate is
            // neither a double nor an int. Other numeric types such as float or decimal are not
            // rated.
            IParameterItf parameter = this.Parameter as IParameterItf;
            if (this.ObjectiveType == enumGoalType.eGT_Nothing && this.ConstraintType == enumConstraintType.eCT_Nothing)
                return null;

            lock (Addin.Locker)
            {
                // Do not calculate a rating of discrete input parameters and output parameters.
                if (UnmanagedParameterHelper.IsDiscrete(parameter) || UnmanagedParameterHelper.IsBoolean(parameter))
                    return null;
            }

            double value;
            if ((inValue is double || inValue is int))
                value = Convert.ToDouble(inValue);
            else
                return null;

            // Each formula maps the candidate onto a signed score of about -3 to 3 and rounds it
            // with Math.Round. By default that rounds halves to the even neighbour, so 1.5 becomes
            // 2 and 2.5 also becomes 2. The result is clamped to -3..3 at the end.
            int rating = 0;
            // Input parameters use one set of formulas, and when both slots are set only the
            // objective is rated. Output parameters, in the else branch, handle objective-only,
            // constraint-only and combined goals separately.
            if (UnmanagedParameterHelper.IsInput(parameter))
            {
                double difference = zmax - zmin;

                // When every candidate has the same value there is nothing to rank, so an input
                // gets the best rating, 3.
                if (difference == 0)
                {
                    rating = 3;
                    return rating;
                }

                if (this.ObjectiveType != enumGoalType.eGT_Nothing)
                {
                    switch (this.ObjectiveType)
                    {
                        // Minimum scores by distance from the largest value: zmax rates -3 and
                        // zmin rates 3. Example: zmin 0, zmax 10 and value 2 give |2-10|/10*6-3 =
                        // 1.8, rounded to 2.
                        case enumGoalType.eGT_Minimum:
                        {
                            double mk = zmax;
                            rating = (int)Math.Round((Math.Abs(value - mk) / difference) * 6 - 3);
                        }
                            break;
                        // Maximum mirrors Minimum by measuring from zmin: zmin rates -3 and zmax
                        // rates 3.
                        case enumGoalType.eGT_Maximum:
                        {
                            double mk = zmin;
                            rating = (int)Math.Round((Math.Abs(value - mk) / difference) * 6 - 3);
                        }
                            break;
                        // Target rates 3 at the target and loses 6 points per full spread of
                        // distance from it. Example: spread 0..10, target 5 and value 8 give
                        // (1-0.3)*6-3 = 1.2, rounded to 1.
                        case enumGoalType.eGT_Target:
                        {
                            double tv = this.ObjectiveTargetValue;
                            rating = (int)Math.Round(((1 - Math.Abs(tv - value) / difference) * 6) - 3);
                        }
                            break;
                    }
                }
                else if (this.ConstraintType != enumConstraintType.eCT_Nothing)
                {
                    switch (this.ConstraintType)
                    {
                        // Equal uses the Target formula around ConstraintFirstValue, with no
                        // tolerance or strict handling.
                        case enumConstraintType.eCT_Equal:
                        {
                            double tv = this.ConstraintFirstValue;
                            rating = (int)Math.Round((1 - Math.Abs(tv - value) / difference) * 6 - 3);
                        }
                            break;
                        // A Lower constraint keeps values at or below ConstraintFirstValue. Under
                        // strict handling, a value above it by more than the relative tolerance
                        // rates negative, scaled by how far it lies toward zmax, and every other
                        // value rates 3.
                        case enumConstraintType.eCT_Lower:
                        {
                            if (this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong)
                            {
                                double temp = (this.ConstraintFirstValue != 0)
                                    ? this.ConstraintFirstValue
                                    : 1;
                                // Example: bound 5, zmax 10 and value 7 give 0.5*(5-7)/5*6 = -1.2,
                                // rounded to -1; value 10 gives -3. The 0.5 factor makes a
                                // violation over the whole span worth 3 points.
                                if ((value > this.ConstraintFirstValue) && (Math.Abs((value - this.ConstraintFirstValue) / temp) > Tolerance))
                                {
                                    var maxValueDifference = zmax - this.ConstraintFirstValue;
                                    if (maxValueDifference == 0)
                                        return -1;
                                    rating = (int)Math.Round(0.5 * (this.ConstraintFirstValue - value) /
                                                             maxValueDifference * 6);
                                    // A small violation that rounds to 0 is pushed to -1, so under
                                    // strict handling any real violation is negative.
                                    if (rating == 0)
                                        rating = -1;
                                }
                                else
                                    rating = 3;
                            }
                            else
                            {
                                // Relaxed handling grades both sides of the bound. Below it, the
                                // rating rises from 0 at the bound to 3 at zmin; above it, it
                                // falls from 0 to -3 at zmax. A zero span on the relevant side
                                // returns 0. Example: zmin 0, bound 5 and value 4 give 0.5*1/5*6 =
                                // 0.6, rounded to 1.
                                var minValueDifference = this.ConstraintFirstValue - zmin;
                                if (value > this.ConstraintFirstValue)
                                {
                                    var maxValueDifference = zmax - this.ConstraintFirstValue;
                                    if (maxValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (this.ConstraintFirstValue - value) /
                                                             maxValueDifference * 6);
                                }
                                else
                                {
                                    if (minValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (this.ConstraintFirstValue - value) /
                                                             minValueDifference * 6);
                                }
                            }
                        }
                            break;
                        // Upper mirrors Lower: values at or above ConstraintFirstValue meet it,
                        // and strict violations below it are scaled by the span from the bound
                        // down to zmin.
                        case enumConstraintType.eCT_Upper:
                        {
                            if (this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong)
                            {
                                double temp = (this.ConstraintFirstValue != 0)
                                    ? this.ConstraintFirstValue
                                    : 1;
                                if ((value < this.ConstraintFirstValue) && (Math.Abs((this.ConstraintFirstValue - value) / temp) > Tolerance))
                                {
                                    var minValueDifference = this.ConstraintFirstValue - zmin;
                                    if (minValueDifference == 0)
                                        return -1;
                                    rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                             minValueDifference * 6);
                                    if (rating == 0)
                                        rating = -1;
                                }
                                else
                                    rating = 3;
                            }
                            else
                            {
                                // Relaxed Upper: a value equal to the bound takes the above-bound
                                // branch and rates 0. Example: bound 5, zmax 10 and value 8 give
                                // 0.5*3/5*6 = 1.8, rounded to 2.
                                var maxValueDifference = zmax - this.ConstraintFirstValue;
                                if (value >= this.ConstraintFirstValue)
                                {
                                    if (maxValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                             maxValueDifference * 6);
                                }
                                else
                                {
                                    var minValueDifference = this.ConstraintFirstValue - zmin;
                                    if (minValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                             minValueDifference * 6);
                                }
                            }
                        }
                            break;
                    }
                }
            }
            else
            {
                // For outputs, the objective-only formulas match the input ones but are written
                // relative to zmin or zmax. A zero spread returns 0 here, not 3 as for inputs.
                if (this.ObjectiveType != enumGoalType.eGT_Nothing && this.ConstraintType == enumConstraintType.eCT_Nothing)
                {
                    switch (this.ObjectiveType)
                    {
                        case enumGoalType.eGT_Minimum:
                        {
                            var maxMinDifference = zmax - zmin;
                            if (maxMinDifference == 0)
                                return 0;
                            // zmax maps to -3 and zmin to 3. Example: zmin 0, zmax 10 and value 2
                            // give (10-2)/10*6-3 = 1.8, rounded to 2.
                            rating = (int)Math.Round((zmax - value) / maxMinDifference * 6 - 3);
                        }
                            break;
                        case enumGoalType.eGT_Maximum:
                        {
                            var maxMinDifference = zmax - zmin;
                            if (maxMinDifference == 0)
                                return 0;
                            // zmin maps to -3 and zmax to 3.
                            rating = (int)Math.Round((value - zmin) / maxMinDifference * 6 - 3);
                        }
                            break;
                        case enumGoalType.eGT_Target:
                        {
                            var maxMinDifference = zmax - zmin;
                            if (maxMinDifference == 0)
                                return 0;
                            var ft = this.ObjectiveTargetValue;
                            // Example: spread 0..10, target 5 and value 5 give (1-0)*6-3 = 3, the
                            // best score.
                            rating = (int)Math.Round(((1 - Math.Abs(ft - value) / maxMinDifference) * 6) - 3);
                        }
                            break;
                    }
                }
                else if (this.ConstraintType != enumConstraintType.eCT_Nothing && this.ObjectiveType == enumGoalType.eGT_Nothing)
                {
                    switch (this.ConstraintType)
                    {
                        case enumConstraintType.eCT_Equal:
                        {
                            var maxMinDifference = zmax - zmin;
                            if (maxMinDifference == 0)
                                return 0;
                            var ft = this.ConstraintFirstValue;
                            // Same Target-style formula around the Equal value; a zero spread
                            // returns 0.
                            rating = (int)Math.Round((1 - Math.Abs(ft - value) / maxMinDifference) * 6 - 3);
                        }
                            break;
                        case enumConstraintType.eCT_Lower:
                        {
                            // Same strict rule as for input parameters: 3 when the value is at or
                            // below the bound within tolerance, otherwise a negative rating of at
                            // most -1.
                            if (this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong)
                            {
                                double temp = (this.ConstraintFirstValue != 0)
                                    ? this.ConstraintFirstValue
                                    : 1;
                                if ((value > this.ConstraintFirstValue) && (Math.Abs((value - this.ConstraintFirstValue) / temp) > Tolerance))
                                {
                                    var maxValueDifference = zmax - this.ConstraintFirstValue;
                                    if (maxValueDifference == 0)
                                        return -1;
                                    rating = (int)Math.Round(0.5 * (this.ConstraintFirstValue - value) /
                                                             maxValueDifference * 6);
                                    if (rating == 0)
                                        rating = -1;
                                }
                                else
                                    rating = 3;
                            }
                            else
                            {
                                var minValueDifference = this.ConstraintFirstValue - zmin;
                                // For relaxed outputs, a value equal to the bound takes the
                                // below-bound branch and rates 0.
                                if (value <= this.ConstraintFirstValue)
                                {
                                    if (minValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (this.ConstraintFirstValue - value) /
                                                             minValueDifference * 6);
                                }
                                else
                                {
                                    var maxValueDifference = zmax - this.ConstraintFirstValue;
                                    if (maxValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (this.ConstraintFirstValue - value) /
                                                             maxValueDifference * 6);
                                }
                            }
                        }
                            break;
                        case enumConstraintType.eCT_Upper:
                        {
                            // Strict Upper for outputs repeats the input rule with the sides
                            // swapped.
                            if (this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong)
                            {
                                double temp = (this.ConstraintFirstValue != 0)
                                    ? this.ConstraintFirstValue
                                    : 1;
                                if ((value < this.ConstraintFirstValue) && (Math.Abs((this.ConstraintFirstValue - value) / temp) > Tolerance))
                                {
                                    var minValueDifference = this.ConstraintFirstValue - zmin;
                                    if (minValueDifference == 0)
                                        return -1;
                                    rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                             minValueDifference * 6);
                                    if (rating == 0)
                                        rating = -1;
                                }
                                else
                                    rating = 3;
                            }
                            else
                            {
                                var maxValueDifference = zmax - this.ConstraintFirstValue;
                                // For relaxed Upper outputs, only values strictly above the bound
                                // use the upper span; equal values take the lower branch and rate
                                // 0.
                                if (value > this.ConstraintFirstValue)
                                {
                                    if (maxValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                             maxValueDifference * 6);
                                }
                                else
                                {
                                    var minValueDifference = this.ConstraintFirstValue - zmin;
                                    if (minValueDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                             minValueDifference * 6);
                                }
                            }
                        }
                            break;
                        // A Window constraint is met between ConstraintFirstValue and
                        // ConstraintSecondValue. Under strict handling, values inside rate 3, as
                        // do values within the relative tolerance of either edge; here the
                        // tolerance is measured against the value itself, or 1 when the value is
                        // zero.
                        case enumConstraintType.eCT_Window:
                        {
                            if (this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong)
                            {
                                double temp = (value != 0)
                                    ? value
                                    : 1;
                                if (((value < this.ConstraintFirstValue) || (value > this.ConstraintSecondValue))
                                    && ((Math.Abs((this.ConstraintFirstValue - value) / temp) > Tolerance)
                                        && Math.Abs((value - this.ConstraintSecondValue) / temp) > Tolerance))
                                {
                                    // Violations on either side are scaled by the larger outer
                                    // span, bound to zmin or zmax to bound, so both sides share
                                    // one scale. Example: window 2..6, zmin 0, zmax 10 gives span
                                    // max(2, 4) = 4, and value 0 rates 0.5*(0-2)/4*6 = -1.5,
                                    // rounded to -2.
                                    var maxValueDifference = Math.Max(this.ConstraintFirstValue - zmin,
                                        zmax - this.ConstraintSecondValue);
                                    if (maxValueDifference == 0)
                                        return -1;
                                    if (value < this.ConstraintFirstValue)
                                    {
                                        rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                                 maxValueDifference * 6);
                                        if (rating == 0)
                                            rating = -1;
                                    }
                                    else
                                    {
                                        var maxDifference = zmax - this.ConstraintSecondValue;
                                        if (maxDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round(0.5 * (this.ConstraintSecondValue - value) /
                                                                 maxValueDifference * 6);
                                        if (rating == 0)
                                            rating = -1;
                                    }
                                }
                                else
                                    rating = 3;
                            }
                            else
                            {
                                // Relaxed handling peaks at the window centre: 3 at the centre and
                                // 0 at either edge. Example: window 2..6 and value 5 give (0.5 -
                                // 1/4)*6 = 1.5, rounded to 2; value 6 gives 0. A zero-width window
                                // returns 0.
                                if ((value >= this.ConstraintFirstValue) && (value <= this.ConstraintSecondValue))
                                {
                                    var minMaxDifference = this.ConstraintSecondValue - this.ConstraintFirstValue;
                                    if (minMaxDifference == 0)
                                        return 0;
                                    rating =
                                        (int)
                                            Math.Round((0.5 -
                                                        Math.Abs((this.ConstraintSecondValue + this.ConstraintFirstValue)/
                                                                 2 - value)/(minMaxDifference))*6);
                                }
                                else
                                {
                                    // Outside the window the relaxed rating is negative, using the
                                    // same larger outer span as the strict case, without the -1
                                    // floor.
                                    var maxValueDifference = Math.Max(this.ConstraintFirstValue - zmin,
                                        zmax - this.ConstraintSecondValue);
                                    if (maxValueDifference == 0)
                                        return 0;
                                    if (value < this.ConstraintFirstValue)
                                    {
                                        rating = (int)Math.Round(0.5 * (value - this.ConstraintFirstValue) /
                                                                 maxValueDifference * 6);
                                    }
                                    else
                                    {
                                        rating = (int)Math.Round(0.5 * (this.ConstraintSecondValue - value) /
                                                                 maxValueDifference * 6);
                                    }
                                }
                            }
                        }
                            break;
                    }
                }
                else if (this.ObjectiveType != enumGoalType.eGT_Nothing && this.ConstraintType != enumConstraintType.eCT_Nothing)
                {
                    // When both slots are set, the constraint decides feasibility; values within
                    // tolerance of a bound count as feasible. Feasible values are spread over 0..3
                    // by the objective, and infeasible ones over 0..-3 by their distance from the
                    // constraint. Only strict handling turns an infeasible 0 into -1. Combinations
                    // not listed, such as Minimum with Equal, leave the rating at 0.
                    bool isStrictHandling = this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong;
                    switch (this.ObjectiveType)
                    {
                        case enumGoalType.eGT_Minimum:
                        {
                            switch (this.ConstraintType)
                            {
                                // Minimum with Lower: feasible values lie at or below the bound,
                                // and the rating rises from 0 at the bound to 3 at zmin. Example:
                                // zmin 0, bound 4 and value 1 give 3/4*3 = 2.25, rounded to 2.
                                case enumConstraintType.eCT_Lower:
                                {
                                    double temp = (this.ConstraintFirstValue != 0)
                                        ? this.ConstraintFirstValue
                                        : 1;
                                    if (value <= this.ConstraintFirstValue || Math.Abs((value - this.ConstraintFirstValue) / temp) <= Tolerance)
                                    {
                                        var minValueDifference = this.ConstraintFirstValue - zmin;
                                        if (minValueDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((this.ConstraintFirstValue - value) /
                                                                 minValueDifference * 6 * 0.5);
                                    }
                                    else
                                    {
                                        // An infeasible value above the bound is scaled by the
                                        // span from the bound to zmax. A zero span returns -1
                                        // directly, whatever the handling.
                                        var maxValueDifference = zmax - this.ConstraintFirstValue;
                                        if (maxValueDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round((this.ConstraintFirstValue - value) /
                                                                 maxValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                // Minimum with Upper: feasible values lie at or above the bound,
                                // and the best of them is the bound itself, so the rating is 3 at
                                // the bound and 0 at zmax.
                                case enumConstraintType.eCT_Upper:
                                {
                                    double temp = (this.ConstraintFirstValue != 0)
                                        ? this.ConstraintFirstValue
                                        : 1;
                                    if (value >= this.ConstraintFirstValue || Math.Abs((this.ConstraintFirstValue - value) / temp) <= Tolerance)
                                    {
                                        var maxValueDifference = zmax - this.ConstraintFirstValue;
                                        if (maxValueDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((zmax - value) /
                                                                 maxValueDifference * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var minValueDifference = this.ConstraintFirstValue - zmin;
                                        if (minValueDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                 minValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                // Minimum with Window: inside the window the rating falls from 3
                                // at the lower edge to 0 at the upper edge. The tolerance is
                                // measured relative to the value, as in the Window-only case.
                                case enumConstraintType.eCT_Window:
                                {
                                    double temp = (value != 0)
                                        ? value
                                        : 1;
                                    if (((value >= this.ConstraintFirstValue) && (value <= this.ConstraintSecondValue))
                                        || Math.Abs((this.ConstraintFirstValue - value) / temp) <= Tolerance
                                        || Math.Abs((value - this.ConstraintSecondValue) / temp) <= Tolerance)
                                    {
                                        var minMaxDifference = this.ConstraintSecondValue - this.ConstraintFirstValue;
                                        if (minMaxDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((this.ConstraintSecondValue - value) /
                                                                 minMaxDifference * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var maxValueDifference = Math.Max(this.ConstraintFirstValue - zmin,
                                            zmax - this.ConstraintSecondValue);
                                        if (maxValueDifference == 0)
                                            return -1;
                                        if (value < this.ConstraintFirstValue)
                                            rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                     maxValueDifference * 6 * 0.5);
                                        else
                                            rating = (int)Math.Round((this.ConstraintSecondValue - value) /
                                                                     maxValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                            }
                        }
                            break;
                        case enumGoalType.eGT_Maximum:
                        {
                            switch (this.ConstraintType)
                            {
                                // Maximum with Lower: feasible values at or below the bound rate
                                // from 0 at zmin up to 3 at the bound.
                                case enumConstraintType.eCT_Lower:
                                {
                                    double temp = (this.ConstraintFirstValue != 0)
                                        ? this.ConstraintFirstValue
                                        : 1;
                                    if (value <= this.ConstraintFirstValue || Math.Abs((value - this.ConstraintFirstValue) / temp) <= Tolerance)
                                    {
                                        var minValueDifference = this.ConstraintFirstValue - zmin;
                                        if (minValueDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((value - zmin) / minValueDifference * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var maxValueDifference = zmax - this.ConstraintFirstValue;
                                        if (maxValueDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round((this.ConstraintFirstValue - value) /
                                                                 maxValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                // Maximum with Upper: feasible values at or above the bound rate
                                // from 0 at the bound up to 3 at zmax.
                                case enumConstraintType.eCT_Upper:
                                {
                                    double temp = (this.ConstraintFirstValue != 0)
                                        ? this.ConstraintFirstValue
                                        : 1;
                                    if (value >= this.ConstraintFirstValue || Math.Abs((this.ConstraintFirstValue - value) / temp) <= Tolerance)
                                    {
                                        var maxValueDifference = zmax - this.ConstraintFirstValue;
                                        if (maxValueDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                 maxValueDifference * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var minValueDifference = this.ConstraintFirstValue - zmin;
                                        if (minValueDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                 minValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                // Maximum with Window: inside, the rating rises from 0 at the
                                // lower edge to 3 at the upper edge.
                                case enumConstraintType.eCT_Window:
                                {
                                    double temp = (value != 0)
                                        ? value
                                        : 1;
                                    if (((value >= this.ConstraintFirstValue) && (value <= this.ConstraintSecondValue))
                                        || Math.Abs((this.ConstraintFirstValue - value) / temp) <= Tolerance
                                        || Math.Abs((value - this.ConstraintSecondValue) / temp) <= Tolerance)
                                    {
                                        var minMaxDifference = this.ConstraintSecondValue - this.ConstraintFirstValue;
                                        if (minMaxDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                 minMaxDifference * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var maxValueDifference = Math.Max(this.ConstraintFirstValue - zmin,
                                            zmax - this.ConstraintSecondValue);
                                        if (maxValueDifference == 0)
                                            return -1;
                                        if (value < this.ConstraintFirstValue)
                                            rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                     maxValueDifference * 6 * 0.5);
                                        else
                                            rating = (int)Math.Round((this.ConstraintSecondValue - value) /
                                                                     maxValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                            }
                        }
                            break;
                        case enumGoalType.eGT_Target:
                        {
                            var ft = this.ObjectiveTargetValue;
                            switch (this.ConstraintType)
                            {
                                // Target with Lower: on the feasible side the rating is 3 at the
                                // target and falls to 0 at a distance equal to the gap between
                                // target and bound. Example: target 2, bound 6 and value 4 give (1
                                // - 2/4)*3 = 1.5, rounded to 2.
                                case enumConstraintType.eCT_Lower:
                                {
                                    double temp = (this.ConstraintFirstValue != 0)
                                        ? this.ConstraintFirstValue
                                        : 1;
                                    if (value <= this.ConstraintFirstValue || Math.Abs((value - this.ConstraintFirstValue) / temp) <= Tolerance)
                                    {
                                        var targetDifference = this.ConstraintFirstValue - ft;
                                        if (targetDifference == 0)
                                            return 0;
                                        rating = (int)Math.Round((1 - Math.Abs(ft - value) / targetDifference) * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var maxValueDifference = zmax - this.ConstraintFirstValue;
                                        if (maxValueDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round((this.ConstraintFirstValue - value) /
                                                                 maxValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                case enumConstraintType.eCT_Upper:
                                {
                                    double temp = (this.ConstraintFirstValue != 0)
                                        ? this.ConstraintFirstValue
                                        : 1;
                                    if (value >= this.ConstraintFirstValue || Math.Abs((this.ConstraintFirstValue - value) / temp) <= Tolerance)
                                    {
                                        // Target with Upper divides by target minus bound, which
                                        // is positive when the target lies above the bound. A
                                        // target equal to the bound returns 0. Example: target 8,
                                        // bound 4 and value 6 give (1 - 2/4)*3 = 1.5, rounded to
                                        // 2.
                                        if (this.ConstraintFirstValue - ft == 0)
                                            return 0;
                                        rating = (int)Math.Round((1 - Math.Abs(ft - value) / (ft - this.ConstraintFirstValue)) * 6 * 0.5);
                                    }
                                    else
                                    {
                                        var minValueDifference = this.ConstraintFirstValue - zmin;
                                        if (minValueDifference == 0)
                                            return -1;
                                        rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                 minValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                case enumConstraintType.eCT_Window:
                                {
                                    double temp = (value != 0)
                                        ? value
                                        : 1;
                                    if (((value >= this.ConstraintFirstValue) && (value <= this.ConstraintSecondValue))
                                        || Math.Abs((this.ConstraintFirstValue - value) / temp) <= Tolerance
                                        || Math.Abs((value - this.ConstraintSecondValue) / temp) <= Tolerance)
                                    {
                                        // Target with Window: the target splits the window in two,
                                        // and each side is scaled by the distance from the target
                                        // to its own edge, so the rating is 3 at the target and 0
                                        // at each edge. A target on an edge returns 0 for values
                                        // on that side.
                                        if (value <= ft)
                                        {
                                            var lowerDifference = ft - this.ConstraintFirstValue;
                                            if (lowerDifference == 0)
                                                return 0;
                                            rating = (int)Math.Round((1 - Math.Abs(ft - value) / lowerDifference) * 6 * 0.5);
                                        }
                                        else
                                        {
                                            var upperDifference = this.ConstraintSecondValue - ft;
                                            if (upperDifference == 0)
                                                return 0;
                                            rating = (int)Math.Round((1 - Math.Abs(value - ft) / upperDifference) * 6 * 0.5);
                                        }
                                    }
                                    else
                                    {
                                        var maxValueDifference = Math.Max(this.ConstraintFirstValue - zmin,
                                            zmax - this.ConstraintSecondValue);
                                        if (maxValueDifference == 0)
                                            return -1;
                                        if (value < this.ConstraintFirstValue)
                                            rating = (int)Math.Round((value - this.ConstraintFirstValue) /
                                                                     maxValueDifference * 6 * 0.5);
                                        else
                                            rating = (int)Math.Round((this.ConstraintSecondValue - value) /
                                                                     maxValueDifference * 6 * 0.5);
                                        if (rating == 0 && isStrictHandling)
                                            rating = -1;
                                    }
                                }
                                    break;
                                // Target with Equal rates only the distance from the Equal value
                                // over the full spread; the objective's target value is not used.
                                case enumConstraintType.eCT_Equal:
                                {
                                    var maxMinDifference = zmax - zmin;
                                    if (maxMinDifference == 0)
                                        return 0;
                                    rating = (int)Math.Round((1 - Math.Abs(this.ConstraintFirstValue - value) / maxMinDifference) * 6 - 3);
                                }
                                    break;
                            }
                        }
                            break;
                    }
                }
            }

            // Clamping keeps the result on the -3..3 scale when a value lies outside zmin..zmax or
            // beyond a bound span, where the formulas can exceed it.
            if (rating > 3)
                rating = 3;
            if (rating < -3)
                rating = -3;
            return rating;
        }

        /// <summary>
        /// Returns a list of pairs of double values corresponding to ranges of candidate parameter values
        /// that rank identically according to optimization goals' ratings.
        /// </summary>
        /// <param name="rating">The rating from -3(bad) to 3(good).</param>
        /// <param name="zmin">The smallest value in the population.</param>
        /// <param name="zmax">The Largest value in the population.</param>
        /// <returns>A range.</returns>
        public List<Pair<double, double>> GetParameterRangesOfRating(int rating, double zmin, double zmax)
        {
            // Inverts GetParameterValueRating: for one rating it returns the value intervals whose
            // scores round to that rating, as Pair(start, end). Each band's lower edge is clipped
            // up to zmin and its upper edge down to zmax; a band lying wholly outside then has
            // start >= end and is dropped, so the list can be empty.
            List<Pair<double, double>> ranges = new List<Pair<double, double>>();

            IParameterItf parameter = this.Parameter as IParameterItf;
            // Goals with nothing to rate, discrete or Boolean parameters and ratings outside -3..3
            // all return the empty list.
            if (this.ObjectiveType == enumGoalType.eGT_Nothing && this.ConstraintType == enumConstraintType.eCT_Nothing)
                return ranges;

            bool isInput;
            lock (Addin.Locker)
            {
                // Do not calculate a rating of discrete input parameters and output parameters.
                if (UnmanagedParameterHelper.IsDiscrete(parameter) || UnmanagedParameterHelper.IsBoolean(parameter))
                    return ranges;
                isInput = UnmanagedParameterHelper.IsInput(parameter);
            }

            // |rating*2| > 6 is the same test as |rating| > 3.
            if (Math.Abs(rating * 2) > 6)
                return ranges;

            double startFactor;
            double endFactor;

            // A rating r covers scores from about r-0.5 to r+0.5. The top rating 3 is reached by
            // clamping, so its band is only the half from 2.5 to 3. Example: rating 2 gives
            // startFactor 1.5 and endFactor 2.5, and rating 3 gives 2.5 and 3.
            if ((rating * 2 == 6))
            {
                startFactor = rating - 0.5;
                endFactor = rating;
            }
            else
            {
                startFactor = rating - 0.5;
                endFactor = rating + 0.5;
            }

            bool isStrictHandling = this.ConstraintHandling == enumConstraintHandlingType.eCH_Strong;

            if (isInput)
            {
                // The spread is taken as an absolute value, and a zero spread gives no ranges.
                double difference = Math.Abs(zmax - zmin);
                if (zmax == zmin)
                    return ranges;

                if (this.ObjectiveType != enumGoalType.eGT_Nothing)
                {
                    switch (this.ObjectiveType)
                    {
                        case enumGoalType.eGT_Minimum:
                        {
                            // Solves the Minimum formula for the value: score s is reached at zmax
                            // - (s+3)/6*spread, so the end factor gives the lower edge. Example:
                            // zmin 0, zmax 10 and rating 2 give k1 = 10 - 5.5/6*10 ≈ 0.83 and k2 =
                            // 10 - 4.5/6*10 = 2.5.
                            double k1 = zmax - (endFactor + 3) / 6 * difference;
                            double k2 = zmax - (startFactor + 3) / 6 * difference;
                            if (k1 < zmin) k1 = zmin;
                            if (k2 > zmax) k2 = zmax;
                            if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                        }
                            break;
                        case enumGoalType.eGT_Maximum:
                        {
                            // Maximum counts up from zmin instead. Example: zmin 0, zmax 10 and
                            // rating 2 give 7.5..9.17.
                            double k1 = zmin + (startFactor + 3) / 6 * difference;
                            double k2 = zmin + (endFactor + 3) / 6 * difference;
                            if (k1 < zmin) k1 = zmin;
                            if (k2 > zmax) k2 = zmax;
                            if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                        }
                            break;
                        case enumGoalType.eGT_Target:
                        {
                            var ft = this.ObjectiveTargetValue;
                            // Target ratings form bands on both sides of the target, except rating
                            // 3, which is a single band centred on it. Example: target 5 on 0..10
                            // gives about 4.17..5.83 for rating 3, and 2.5..4.17 plus 5.83..7.5
                            // for rating 2.
                            if (rating * 2 == 6)
                            {
                                double k1 = ft - (1 - (rating - 0.5 + 3) / 6) * difference;
                                double k2 = ft + (1 - (rating - 0.5 + 3) / 6) * difference;
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                            }
                            else
                            {
                                double k1 = ft - (1 - (rating - 0.5 + 3) / 6) * difference;
                                double k2 = ft - (1 - (rating + 0.5 + 3) / 6) * difference;
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                k1 = ft + (1 - (rating + 0.5 + 3) / 6) * difference;
                                k2 = ft + (1 - (rating - 0.5 + 3) / 6) * difference;
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                            }
                        }
                            break;
                    }
                }
                else if (this.ConstraintType != enumConstraintType.eCT_Nothing)
                {
                    switch (this.ConstraintType)
                    {
                        // Equal uses the same two-sided bands around ConstraintFirstValue.
                        case enumConstraintType.eCT_Equal:
                        {
                            var ft = this.ConstraintFirstValue;
                            if (rating * 2 == 6)
                            {
                                double k1 = ft - (1 - (rating - 0.5 + 3) / 6) * difference;
                                double k2 = ft + (1 - (rating - 0.5 + 3) / 6) * difference;
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                            }
                            else
                            {
                                double k1 = ft - (1 - (rating - 0.5 + 3) / 6) * difference;
                                double k2 = ft - (1 - (rating + 0.5 + 3) / 6) * difference;
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                k1 = ft + (1 - (rating + 0.5 + 3) / 6) * difference;
                                k2 = ft + (1 - (rating - 0.5 + 3) / 6) * difference;
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                            }
                        }
                            break;
                        // Inverts the Lower rating. Under strict handling only 3 and negative
                        // ratings occur: 3 spans zmin up to the bound, 0..2 give nothing, -1
                        // starts at the bound because a strict 0 becomes -1, and lower ratings are
                        // bands above the bound.
                        case enumConstraintType.eCT_Lower:
                        {
                            double ma = this.ConstraintFirstValue;
                            double k1;
                            double k2;
                            if (isStrictHandling)
                            {
                                if (rating == 3)
                                {
                                    k2 = ma;
                                    // With endFactor 3, the term 2*3/6*(ma-zmin) is the full span,
                                    // so k1 lands exactly on zmin.
                                    k1 = ma - 2 * endFactor / 6 * (ma - zmin);
                                }
                                else if (rating >= 0)
                                    return ranges;
                                else if (rating == -1)
                                {
                                    k1 = ma;
                                    // Example: bound 5, zmax 10 and rating -1 (startFactor -1.5)
                                    // give k2 = 5 + (-0.5)*(5-10) = 7.5, so the band is 5..7.5.
                                    k2 = ma + 2 * startFactor / 6 * (ma - zmax);
                                }
                                else
                                {
                                    k2 = ma + 2 * startFactor / 6 * (ma - zmax);
                                    k1 = ma + 2 * endFactor / 6 * (ma - zmax);
                                }
                            }
                            else
                            {
                                // Relaxed handling chooses a scale for each edge separately: a
                                // negative factor lies above the bound and uses the span to zmax,
                                // and a non-negative factor lies below it and uses the span to
                                // zmin. Rating 0 can therefore straddle the bound.
                                if (startFactor < 0)
                                    k2 = ma + 2 * startFactor / 6 * (ma - zmax);
                                else
                                    k2 = ma - 2 * startFactor / 6 * (ma - zmin);
                                if (endFactor < 0)
                                    k1 = ma + 2 * endFactor / 6 * (ma - zmax);
                                else
                                    k1 = ma - 2 * endFactor / 6 * (ma - zmin);
                            }
                            if (k1 < zmin) k1 = zmin;
                            if (k2 > zmax) k2 = zmax;
                            if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                        }
                            break;
                        // Inverts Upper the same way, with the feasible side above the bound and
                        // violations measured toward zmin.
                        case enumConstraintType.eCT_Upper:
                        {
                            double ma = this.ConstraintFirstValue;
                            double k1;
                            double k2;
                            if (isStrictHandling)
                            {
                                if (rating == 3)
                                {
                                    k1 = ma;
                                    // Rating 3 spans from the bound up to zmax, since
                                    // 2*3/6*(ma-zmax) is the whole upper span.
                                    k2 = ma - 2 * endFactor / 6 * (ma - zmax);
                                }
                                else if (rating >= 0)
                                    return ranges;
                                else if (rating == -1)
                                {
                                    k2 = ma;
                                    k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                }
                                else
                                {
                                    k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                    k2 = ma + 2 * endFactor / 6 * (ma - zmin);
                                }
                            }
                            else
                            {
                                // As for Lower, each edge uses the span on its own side of the
                                // bound, here zmin for negative factors and zmax for the rest.
                                if (startFactor < 0)
                                    k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                else
                                    k1 = ma - 2 * startFactor / 6 * (ma - zmax);
                                if (endFactor < 0)
                                    k2 = ma + 2 * endFactor / 6 * (ma - zmin);
                                else
                                    k2 = ma - 2 * endFactor / 6 * (ma - zmax);
                            }
                            if (k1 < zmin) k1 = zmin;
                            if (k2 > zmax) k2 = zmax;
                            if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                        }
                            break;
                    }
                }
            }
            else
            {
                // Output objective-only ranges repeat the input formulas, each with its own
                // zero-spread guard.
                if (this.ObjectiveType != enumGoalType.eGT_Nothing && this.ConstraintType == enumConstraintType.eCT_Nothing)
                {
                    switch (this.ObjectiveType)
                    {
                        case enumGoalType.eGT_Minimum:
                        {
                            var minMaxDifference = zmax - zmin;
                            if (minMaxDifference == 0)
                                return ranges;
                            // Same as the input Minimum band; temp is the lower edge and k1 the
                            // upper.
                            var temp = zmax - (endFactor + 3) / 6 * minMaxDifference;
                            var k1 = zmax - (startFactor + 3) / 6 * minMaxDifference;
                            if (temp < zmin) temp = zmin;
                            if (k1 > zmax) k1 = zmax;
                            if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                        }
                            break;
                        case enumGoalType.eGT_Maximum:
                        {
                            var minMaxDifference = zmax - zmin;
                            if (minMaxDifference == 0)
                                return ranges;
                            var temp = zmin + (startFactor + 3) / 6 * minMaxDifference;
                            var k1 = zmin + (endFactor + 3) / 6 * minMaxDifference;
                            if (temp < zmin) temp = zmin;
                            if (k1 > zmax) k1 = zmax;
                            if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                        }
                            break;
                        case enumGoalType.eGT_Target:
                        {
                            var minMaxDifference = zmax - zmin;
                            if (minMaxDifference == 0)
                                return ranges;
                            var ft = ObjectiveTargetValue;
                            if (rating * 2 == 6)
                            {
                                var temp = ft - (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                var k1 = ft + (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                if (temp < zmin) temp = zmin;
                                if (k1 > zmax) k1 = zmax;
                                if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                            }
                            else
                            {
                                var temp = ft - (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                var k1 = ft - (1 - (rating + 0.5 + 3) / 6) * minMaxDifference;
                                if (temp < zmin) temp = zmin;
                                if (k1 > zmax) k1 = zmax;
                                if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                                temp = ft + (1 - (rating + 0.5 + 3) / 6) * minMaxDifference;
                                k1 = ft + (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                if (temp < zmin) temp = zmin;
                                if (k1 > zmax) k1 = zmax;
                                if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                            }
                        }
                            break;
                    }
                }
                else if (this.ConstraintType != enumConstraintType.eCT_Nothing && this.ObjectiveType == enumGoalType.eGT_Nothing)
                {
                    switch (this.ConstraintType)
                    {
                        // Equal for outputs builds the same two-sided bands around
                        // ConstraintFirstValue as for inputs.
                        case enumConstraintType.eCT_Equal:
                        {
                            var minMaxDifference = zmax - zmin;
                            if (minMaxDifference == 0)
                                return ranges;
                            var ft = this.ConstraintFirstValue;
                            if (rating * 2 == 6)
                            {
                                var temp = ft - (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                var k1 = ft + (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                if (temp < zmin) temp = zmin;
                                if (k1 > zmax) k1 = zmax;
                                if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                            }
                            else
                            {
                                var temp = ft - (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                var k1 = ft - (1 - (rating + 0.5 + 3) / 6) * minMaxDifference;
                                if (temp < zmin) temp = zmin;
                                if (k1 > zmax) k1 = zmax;
                                if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                                temp = ft + (1 - (rating + 0.5 + 3) / 6) * minMaxDifference;
                                k1 = ft + (1 - (rating - 0.5 + 3) / 6) * minMaxDifference;
                                if (temp < zmin) temp = zmin;
                                if (k1 > zmax) k1 = zmax;
                                if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                            }
                        }
                            break;
                        // Same construction as the input Lower case; the term 2*(f+3)/6 - 1
                        // simplifies to f/3, equal to the 2*f/6 used there.
                        case enumConstraintType.eCT_Lower:
                        {
                            if (zmax - zmin == 0)
                                return ranges;
                            var ma = this.ConstraintFirstValue;
                            double k1;
                            double k2;
                            if (isStrictHandling)
                            {
                                if (rating == 3)
                                {
                                    k2 = ma;
                                    // With endFactor 3 the term becomes 1, so k1 is zmin, and
                                    // rating 3 covers zmin to the bound.
                                    k1 = ma - (2 * (endFactor + 3) / 6 - 1) * (ma - zmin);
                                }
                                else if (rating >= 0)
                                    return ranges;
                                else if (rating == -1)
                                {
                                    k1 = ma;
                                    k2 = ma + (2 * (startFactor + 3) / 6 - 1) * (ma - zmax);
                                }
                                else
                                {
                                    k2 = ma + (2 * (startFactor + 3) / 6 - 1) * (ma - zmax);
                                    k1 = ma + (2 * (endFactor + 3) / 6 - 1) * (ma - zmax);
                                }
                            }
                            else
                            {
                                if (startFactor < 0)
                                    k2 = ma + (2 * (startFactor + 3) / 6 - 1) * (ma - zmax);
                                else
                                    k2 = ma - (2 * (startFactor + 3) / 6 - 1) * (ma - zmin);
                                if (endFactor < 0)
                                    k1 = ma + (2 * (endFactor + 3) / 6 - 1) * (ma - zmax);
                                else
                                    k1 = ma - (2 * (endFactor + 3) / 6 - 1) * (ma - zmin);
                            }
                            if (k1 < zmin) k1 = zmin;
                            if (k2 > zmax) k2 = zmax;
                            if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                        }
                            break;
                        // Same construction as the input Upper case, written with the f/3 scale.
                        case enumConstraintType.eCT_Upper:
                        {
                            if (zmax - zmin == 0)
                                return ranges;
                            var ma = this.ConstraintFirstValue;
                            double k1;
                            double k2;
                            if (isStrictHandling)
                            {
                                if (rating == 3)
                                {
                                    k1 = ma;
                                    k2 = ma - (2 * (endFactor + 3) / 6 - 1) * (ma - zmax);
                                }
                                else if (rating >= 0)
                                    return ranges;
                                else if (rating == -1)
                                {
                                    k2 = ma;
                                    k1 = ma + (2 * (startFactor + 3) / 6 - 1) * (ma - zmin);
                                }
                                else
                                {
                                    k1 = ma + (2 * (startFactor + 3) / 6 - 1) * (ma - zmin);
                                    k2 = ma + (2 * (endFactor + 3) / 6 - 1) * (ma - zmin);
                                }
                            }
                            else
                            {
                                if (startFactor < 0)
                                    k1 = ma + (2 * (startFactor + 3) / 6 - 1) * (ma - zmin);
                                else
                                    k1 = ma - (2 * (startFactor + 3) / 6 - 1) * (ma - zmax);
                                if (endFactor < 0)
                                    k2 = ma + (2 * (endFactor + 3) / 6 - 1) * (ma - zmin);
                                else
                                    k2 = ma - (2 * (endFactor + 3) / 6 - 1) * (ma - zmax);
                            }
                            if (k1 < zmin) k1 = zmin;
                            if (k2 > zmax) k2 = zmax;
                            if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                        }
                            break;
                        // Window bands come in pairs on both sides of the window. Outside, a
                        // factor f maps to a distance of 2*f/6 times the larger outer span, the
                        // span the rating uses. Inside, relaxed handling measures from the centre
                        // in window widths, so that 3 sits at the centre.
                        case enumConstraintType.eCT_Window:
                        {
                            var maxDifference = Math.Max(this.ConstraintFirstValue - zmin,
                                zmax - this.ConstraintSecondValue);
                            var center = 0.5 * (ConstraintFirstValue + ConstraintSecondValue);
                            var windowWidth = ConstraintSecondValue - ConstraintFirstValue;
                            if (isStrictHandling)
                            {
                                if (rating == 3)
                                {
                                    // Strict rating 3 is the whole window and is returned at once,
                                    // without clipping to zmin..zmax.
                                    ranges.Add(new Pair<double, double>(ConstraintFirstValue, ConstraintSecondValue));
                                    return ranges;
                                }
                                if (rating >= 0)
                                    return ranges;
                                if (rating == -1)
                                {
                                    // Example: window 2..6, zmin 0, zmax 10 gives span 4, so
                                    // rating -1 covers 0..2 on the left and 6..8 on the right.
                                    var k1 = 2 * startFactor * maxDifference / 6 + ConstraintFirstValue;
                                    var k2 = ConstraintFirstValue;
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    k1 = ConstraintSecondValue;
                                    k2 = ConstraintSecondValue - 2 * startFactor * maxDifference / 6;
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                                else
                                {
                                    var k1 = 2 * startFactor * maxDifference / 6 + ConstraintFirstValue;
                                    var k2 = 2 * endFactor * maxDifference / 6 + ConstraintFirstValue;
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    k1 = ConstraintSecondValue - 2 * endFactor * maxDifference / 6;
                                    k2 = ConstraintSecondValue - 2 * startFactor * maxDifference / 6;
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                            }
                            else
                            {
                                // k1..k2 is the band on the low side and k3..k4 its mirror on the
                                // high side. A negative startFactor puts the outer edges outside
                                // the window; a non-negative endFactor puts the inner edges inside
                                // it. Rating 3 joins them into the central band k1..k4. Example:
                                // window 2..6 and rating 3 give k1 = (2.5/6-0.5)*4+4 ≈ 3.67 and k4
                                // ≈ 4.33.
                                double k1;
                                double k2;
                                double k3;
                                double k4;
                                if (startFactor < 0)
                                {
                                    k1 = 2 * startFactor * maxDifference / 6 + ConstraintFirstValue;
                                    k4 = ConstraintSecondValue - 2 * startFactor * maxDifference / 6;
                                    if (endFactor < 0)
                                    {
                                        k2 = 2 * endFactor * maxDifference / 6 + ConstraintFirstValue;
                                        k3 = ConstraintSecondValue - 2 * endFactor * maxDifference / 6;
                                    }
                                    else
                                    {
                                        // Rating 0 straddles each edge. Example: window 2..6 with
                                        // span 4 gives a low band from 2 - 4/6 ≈ 1.33 to 4 -
                                        // 5/12*4 ≈ 2.33.
                                        k2 = (endFactor / 6 - 0.5) * windowWidth + center;
                                        k3 = center - (endFactor / 6 - 0.5) * windowWidth;
                                    }
                                }
                                else
                                {
                                    k1 = (startFactor / 6 - 0.5) * windowWidth + center;
                                    k2 = (endFactor / 6 - 0.5) * windowWidth + center;
                                    k3 = center - (endFactor / 6 - 0.5) * windowWidth;
                                    k4 = center - (startFactor / 6 - 0.5) * windowWidth;
                                }
                                if (k1 < zmin) k1 = zmin;
                                if (k2 > zmax) k2 = zmax;
                                if (k3 < zmin) k3 = zmin;
                                if (k4 > zmax) k4 = zmax;
                                if (rating * 2 == 6)
                                {
                                    if (k1 < k4) ranges.Add(new Pair<double, double>(k1, k4));
                                }
                                else
                                {
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    if (k3 < k4) ranges.Add(new Pair<double, double>(k3, k4));
                                }
                            }
                        }
                            break;
                    }
                }
                else if (this.ObjectiveType != enumGoalType.eGT_Nothing && this.ConstraintType != enumConstraintType.eCT_Nothing)
                {
                    // ma and mb are the constraint's first and second values. These branches
                    // invert the combined ratings: non-negative factors map onto the feasible
                    // side, scaled by the objective, and negative factors onto the infeasible
                    // side, scaled by distance from the bound. Under relaxed handling, rating 0
                    // can be both a feasible edge and a small violation, so some branches add a
                    // second band for it.
                    var ma = ConstraintFirstValue;
                    var mb = ConstraintSecondValue;
                    switch (this.ObjectiveType)
                    {
                        case enumGoalType.eGT_Minimum:
                        {
                            switch (this.ConstraintType)
                            {
                                case enumConstraintType.eCT_Lower:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    double k1;
                                    double k2;
                                    if (rating == 0)
                                    {
                                        k1 = ma - 2 * endFactor / 6 * (ma - zmin);
                                        // Minimum with Lower, rating 0: the band runs from the
                                        // feasible edge just below the bound up to the bound under
                                        // strict handling, or on to the small violations above it
                                        // under relaxed handling.
                                        k2 = isStrictHandling ? ma : ma - 2 * startFactor / 6 * (zmax - ma);
                                    }
                                    else if (endFactor < 0)
                                    {
                                        // Under strict handling, rating -1 starts exactly at the
                                        // bound, since every infeasible 0 is promoted to -1.
                                        k1 = (rating == -1 && isStrictHandling) ? ma : ma - 2 * endFactor / 6 * (zmax - ma);
                                        k2 = ma - 2 * startFactor / 6 * (zmax - ma);
                                    }
                                    else
                                    {
                                        // Feasible ratings count up from the bound toward zmin.
                                        // Example: zmin 0, bound 4 and rating 2 give 4 - 2.5/3*4 ≈
                                        // 0.67 up to 4 - 1.5/3*4 = 2.
                                        k1 = ma - 2 * endFactor / 6 * (ma - zmin);
                                        k2 = ma - 2 * startFactor / 6 * (ma - zmin);
                                    }
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                                    break;
                                case enumConstraintType.eCT_Upper:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    double k1;
                                    double k2;
                                    if (endFactor < 0)
                                    {
                                        k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = (rating == -1 && isStrictHandling) ? ma : ma + 2 * endFactor / 6 * (ma - zmin);
                                    }
                                    else
                                    {
                                        k2 = zmax - 2 * startFactor / 6 * (zmax - ma);
                                        // Minimum with Upper: feasible values improve toward the
                                        // bound, so the bands are measured down from zmax, and
                                        // rating 3 ends at the bound itself.
                                        k1 = (rating * 2 == 6) ? ma : zmax - 2 * endFactor / 6 * (zmax - ma);
                                    }
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    // With relaxed handling, rating 0 also covers the small
                                    // violations just below the bound, so a second band is added
                                    // there.
                                    if (rating == 0 && !isStrictHandling)
                                    {
                                        k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = ma;
                                        if (k1 < zmin) k1 = zmin;
                                        if (k2 > zmax) k2 = zmax;
                                        if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    }
                                }
                                    break;
                                case enumConstraintType.eCT_Window:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    var maxDifference = Math.Max(ma - zmin, zmax - mb);
                                    double k1;
                                    double k2;
                                    if (rating == 0)
                                    {
                                        k1 = mb - 2 * endFactor / 6 * (mb - ma);
                                        // Minimum with Window, rating 0: the feasible edge lies
                                        // next to mb, where Minimum scores lowest, and relaxed
                                        // handling extends the band past mb.
                                        k2 = isStrictHandling ? mb : mb - 2 * startFactor / 6 * maxDifference;
                                    }
                                    else if (endFactor < 0)
                                    {
                                        double k3;
                                        double k4;
                                        // Negative ratings form one band below ma and one above
                                        // mb. Under strict handling, -1 reaches right up to both
                                        // edges.
                                        if (rating == -1 && isStrictHandling)
                                        {
                                            k4 = ma;
                                            k1 = mb;
                                        }
                                        else
                                        {
                                            k4 = ma + 2 * endFactor / 6 * maxDifference;
                                            k1 = mb - 2 * endFactor / 6 * maxDifference;
                                        }
                                        k3 = ma + 2 * startFactor / 6 * maxDifference;
                                        k2 = mb - 2 * startFactor / 6 * maxDifference;
                                        if (k3 < zmin) k3 = zmin;
                                        if (k4 > zmax) k4 = zmax;
                                        if (k3 < k4) ranges.Add(new Pair<double, double>(k3, k4));
                                    }
                                    else
                                    {
                                        // Feasible bands are measured down from mb across the
                                        // window width, and rating 3 ends at ma.
                                        k1 = (rating * 2 == 6) ? ma : mb - 2 * endFactor / 6 * (mb - ma);
                                        k2 = mb - 2 * startFactor / 6 * (mb - ma);
                                    }
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    // Relaxed rating 0 adds the small violations just below ma.
                                    if (rating == 0 && !isStrictHandling)
                                    {
                                        k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = ma;
                                        if (k1 < zmin) k1 = zmin;
                                        if (k2 > zmax) k2 = zmax;
                                        if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    }
                                }
                                    break;
                            }
                        }
                            break;
                        case enumGoalType.eGT_Maximum:
                        {
                            switch (this.ConstraintType)
                            {
                                case enumConstraintType.eCT_Lower:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    double k1;
                                    double k2;
                                    if (endFactor < 0)
                                    {
                                        // Maximum with Lower: negative bands lie above the bound;
                                        // under strict handling, -1 starts at the bound.
                                        k1 = (rating == -1 && isStrictHandling) ? ma : ma - 2 * endFactor / 6 * (zmax - ma);
                                        k2 = ma - 2 * startFactor / 6 * (zmax - ma);
                                    }
                                    else
                                    {
                                        k1 = zmin + 2 * startFactor / 6 * (ma - zmin);
                                        // Feasible bands count up from zmin toward the bound, and
                                        // rating 3 ends at the bound.
                                        k2 = (rating * 2 == 6) ? ma : zmin + 2 * endFactor / 6 * (ma - zmin);
                                    }
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    // Relaxed rating 0 adds the small violations just above the
                                    // bound.
                                    if (rating == 0 && !isStrictHandling)
                                    {
                                        k1 = ma;
                                        k2 = ma - 2 * startFactor / 6 * (zmax - ma);
                                        if (k1 < zmin) k1 = zmin;
                                        if (k2 > zmax) k2 = zmax;
                                        if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    }
                                }
                                    break;
                                case enumConstraintType.eCT_Upper:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    double k1;
                                    double k2;
                                    if (rating == 0)
                                    {
                                        // Maximum with Upper, rating 0: the band is centred on the
                                        // bound under relaxed handling and starts at it under
                                        // strict handling.
                                        k1 = isStrictHandling ? ma : ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = ma + 2 * endFactor / 6 * (zmax - ma);
                                    }
                                    else if (endFactor < 0)
                                    {
                                        k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = (rating == -1 && isStrictHandling) ? ma : ma + 2 * endFactor / 6 * (ma - zmin);
                                    }
                                    else
                                    {
                                        // Feasible bands count up from the bound toward zmax.
                                        k1 = ma + 2 * startFactor / 6 * (zmax - ma);
                                        k2 = ma + 2 * endFactor / 6 * (zmax - ma);
                                    }
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                                    break;
                                case enumConstraintType.eCT_Window:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    var maxDifference = Math.Max(ma - zmin, zmax - mb);
                                    double k1;
                                    double k2;
                                    if (rating == 0)
                                    {
                                        // Maximum with Window, rating 0: the feasible edge is next
                                        // to ma, where Maximum scores lowest, and relaxed handling
                                        // extends the band below ma.
                                        k1 = isStrictHandling ? ma : ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = ma + 2 * endFactor / 6 * (mb - ma);
                                    }
                                    else if (endFactor < 0)
                                    {
                                        double k3;
                                        double k4;
                                        if (rating == -1 && isStrictHandling)
                                        {
                                            k4 = ma;
                                            k1 = mb;
                                        }
                                        else
                                        {
                                            k4 = ma + 2 * endFactor / 6 * maxDifference;
                                            k1 = mb - 2 * endFactor / 6 * maxDifference;
                                        }
                                        k3 = ma + 2 * startFactor / 6 * maxDifference;
                                        k2 = mb - 2 * startFactor / 6 * maxDifference;
                                        if (k3 < zmin) k3 = zmin;
                                        if (k4 > zmax) k4 = zmax;
                                        if (k3 < k4) ranges.Add(new Pair<double, double>(k3, k4));
                                    }
                                    else
                                    {
                                        k1 = ma + 2 * startFactor / 6 * (mb - ma);
                                        // Feasible bands are measured up from ma across the window
                                        // width, and rating 3 ends at mb.
                                        k2 = (rating * 2 == 6) ? mb : ma + 2 * endFactor / 6 * (mb - ma);
                                    }
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    // Relaxed rating 0 adds the small violations just above mb.
                                    if (rating == 0 && !isStrictHandling)
                                    {
                                        k1 = mb;
                                        k2 = mb - 2 * startFactor / 6 * maxDifference;
                                        if (k1 < zmin) k1 = zmin;
                                        if (k2 > zmax) k2 = zmax;
                                        if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                    }
                                }
                                    break;
                            }
                        }
                            break;
                        case enumGoalType.eGT_Target:
                        {
                            var ft = ObjectiveTargetValue;
                            switch (this.ConstraintType)
                            {
                                case enumConstraintType.eCT_Lower:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    double k1;
                                    double k2;
                                    if (rating == 0)
                                    {
                                        // Target with Lower: k1..k2 lies between the target and
                                        // the bound, or beyond the bound for negative ratings, and
                                        // k3..k4 mirrors it on the far side of the target.
                                        // Example: target 2, bound 6 and rating 2 give 2.67..4 and
                                        // 0..1.33.
                                        k1 = ft - (2 * endFactor / 6 - 1) * (ma - ft);
                                        k2 = isStrictHandling ? ma : ma - 2 * startFactor / 6 * (zmax - ma);
                                    }
                                    else if (endFactor < 0)
                                    {
                                        k1 = (rating == -1 && isStrictHandling) ? ma : ma - 2 * endFactor / 6 * (zmax - ma);
                                        k2 = ma - 2 * startFactor / 6 * (zmax - ma);
                                    }
                                    else
                                    {
                                        k1 = ft - (2 * endFactor / 6 - 1) * (ma - ft);
                                        k2 = ft - (2 * startFactor / 6 - 1) * (ma - ft);
                                    }
                                    // The mirror band is computed for every rating, since values
                                    // far from the target on the feasible side can rate negative
                                    // too.
                                    double k3 = ft + (2 * startFactor / 6 - 1) * (ma - ft);
                                    double k4 = ft + (2 * endFactor / 6 - 1) * (ma - ft);
                                    if (k3 < zmin) k3 = zmin;
                                    if (k4 > zmax) k4 = zmax;
                                    if (k3 < k4) ranges.Add(new Pair<double, double>(k3, k4));
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                                    break;
                                case enumConstraintType.eCT_Upper:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    double k1;
                                    double k2;
                                    double k3;
                                    double k4;
                                    if (rating == 0)
                                    {
                                        // Target with Upper mirrors the Lower case, scaled by the
                                        // gap from the bound up to the target.
                                        k1 = ft - (2 * endFactor / 6 - 1) * (ft - ma);
                                        k2 = ft - (2 * startFactor / 6 - 1) * (ft - ma);
                                        k3 = isStrictHandling ? ma : ma + 2 * startFactor / 6 * (ma - zmin);
                                        k4 = ft + (2 * endFactor / 6 - 1) * (ft - ma);
                                    }
                                    else if (endFactor < 0)
                                    {
                                        k1 = ma + 2 * startFactor / 6 * (ma - zmin);
                                        k2 = (rating == -1 && isStrictHandling) ? ma : ma + 2 * endFactor / 6 * (ma - zmin);
                                        k3 = ft - (2 * endFactor / 6 - 1) * (ft - ma);
                                        k4 = ft - (2 * startFactor / 6 - 1) * (ft - ma);
                                    }
                                    else
                                    {
                                        k1 = ft - (2 * endFactor / 6 - 1) * (ft - ma);
                                        k2 = ft - (2 * startFactor / 6 - 1) * (ft - ma);
                                        k3 = ft + (2 * startFactor / 6 - 1) * (ft - ma);
                                        k4 = ft + (2 * endFactor / 6 - 1) * (ft - ma);
                                    }
                                    if (k3 < zmin) k3 = zmin;
                                    if (k4 > zmax) k4 = zmax;
                                    if (k3 < k4) ranges.Add(new Pair<double, double>(k3, k4));
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                                    break;
                                case enumConstraintType.eCT_Window:
                                {
                                    if (zmax - zmin == 0)
                                        return ranges;
                                    var maxDifference = Math.Max(ma - zmin, zmax - mb);
                                    double k1;
                                    double k2;
                                    double k3;
                                    double k4;
                                    if (rating == 0)
                                    {
                                        // Target with Window scales each inside half by the
                                        // distance from the target to its own edge, and uses the
                                        // larger outer span outside the window.
                                        k3 = isStrictHandling ? ma : ma + 2 * startFactor / 6 * maxDifference;
                                        k4 = ft + (2 * endFactor / 6 - 1) * (ft - ma);
                                        k1 = ft - (2 * endFactor / 6 - 1) * (mb - ft);
                                        k2 = isStrictHandling ? mb : mb - 2 * startFactor / 6 * maxDifference;
                                    }
                                    else if (endFactor < 0)
                                    {
                                        k1 = (rating == -1 && isStrictHandling) ? mb : mb - 2 * endFactor / 6 * maxDifference;
                                        k2 = mb - 2 * startFactor / 6 * maxDifference;
                                        k3 = ma + 2 * startFactor / 6 * maxDifference;
                                        k4 = (rating == -1 && isStrictHandling) ? ma : ma + 2 * endFactor / 6 * maxDifference;
                                    }
                                    else
                                    {
                                        k3 = ft + (2 * startFactor / 6 - 1) * (ft - ma);
                                        k4 = ft + (2 * endFactor / 6 - 1) * (ft - ma);
                                        k1 = ft - (2 * endFactor / 6 - 1) * (mb - ft);
                                        k2 = ft - (2 * startFactor / 6 - 1) * (mb - ft);
                                    }
                                    if (k3 < zmin) k3 = zmin;
                                    if (k4 > zmax) k4 = zmax;
                                    if (k3 < k4) ranges.Add(new Pair<double, double>(k3, k4));
                                    if (k1 < zmin) k1 = zmin;
                                    if (k2 > zmax) k2 = zmax;
                                    if (k1 < k2) ranges.Add(new Pair<double, double>(k1, k2));
                                }
                                    break;
                                case enumConstraintType.eCT_Equal:
                                {
                                    var maxMinDifference = zmax - zmin;
                                    if (maxMinDifference != 0)
                                    {
                                        // Target with Equal builds the same bands around the Equal
                                        // value as the Equal constraint alone; the target plays no
                                        // part.
                                        if (2 * rating == 6)
                                        {
                                            var temp = ma - (1 - (rating - 0.5 + 3) / 6) * maxMinDifference;
                                            var k1 = ma + (1 - (rating - 0.5 + 3) / 6) * maxMinDifference;
                                            if (temp < zmin) temp = zmin;
                                            if (k1 > zmax) k1 = zmax;
                                            if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                                        }
                                        else
                                        {
                                            var temp = ma - (1 - (rating - 0.5 + 3) / 6) * maxMinDifference;
                                            var k1 = ma - (1 - (rating + 0.5 + 3) / 6) * maxMinDifference;
                                            if (temp < zmin) temp = zmin;
                                            if (k1 > zmax) k1 = zmax;
                                            if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                                            temp = ma + (1 - (rating + 0.5 + 3) / 6) * maxMinDifference;
                                            k1 = ma + (1 - (rating - 0.5 + 3) / 6) * maxMinDifference;
                                            if (temp < zmin) temp = zmin;
                                            if (k1 > zmax) k1 = zmax;
                                            if (temp < k1) ranges.Add(new Pair<double, double>(temp, k1));
                                        }
                                    }
                                }
                                    break;
                            }
                        }
                            break;
                    }
                }
            }

            return ranges;
        }
        #endregion

        /// <summary>
        /// Returns the lower bound, in optional data units. Since we now allow data units to 
        /// differ from quantity units, the caller must specify.
        /// </summary>
        /// <param name="convertedToUserUnits">if true, the return value is in the Goal's
        /// QuantityUnits</param>
        /// <returns></returns>
        public double GetLowerBound(bool convertedToUserUnits)
        {
            //Use a read-lock if the adapted object might be edited concurrently.
            lock (Addin.Locker)
            {
                // Returns the engine's data-unit bound. When conversion is requested, it first
                // re-reads both unit strings from the parameter into Units and DataUnits, so the
                // conversion uses the parameter's current units and those fields stay updated
                // afterwards.
                double result = this.AdaptedObject.LowerBound;
                if (!convertedToUserUnits)
                    return result;
                
                //this.AdaptedObject.Parameter may not refresh adapted object of parameters for all cases.
                this.DataUnits = this.GetDataUnitsNoLock();
                this.Units = this.GetUnitsNoLock();
                return this.ConvertDataUnitAsUserUnit(result);
            }
        }

        /// <summary>
        /// Returns the upper bound, in optional data units. Since we now allow data units to 
        /// differ from quantity units, the caller must specify.
        /// </summary>
        /// <param name="convertedToUserUnits">
        /// If true, the return value is in the Goal's 'QuantityUnits'</param>
        /// <returns></returns>
        public double GetUpperBound(bool convertedToUserUnits)
        {
            lock (Addin.Locker)
            {
                // Same as GetLowerBound for the upper bound, including the unit re-read.
                double result = this.AdaptedObject.UpperBound;
                if (!convertedToUserUnits)
                    return result;
                
                //this.AdaptedObject.Parameter may not refresh adapted object of parameters for all cases.
                this.DataUnits = this.GetDataUnitsNoLock();
                this.Units = this.GetUnitsNoLock();
                return this.ConvertDataUnitAsUserUnit(result);
            }
        }

        #region Description

        /// <summary>
        /// Rebuilds Description (the long sentence) and the engine goal's Caption (the short title
        /// the tree shows while the name is not customized) from the goal type, values, units,
        /// importance and handling. It does nothing when no goal is loaded, the container is not a
        /// ModelContainer, or the goal's parameter has no data object.
        /// </summary>
        public void GenerateNameAndDescription()
        {
            if (!this.IsLoaded)
                return;

            var root = this.Container as ModelContainer;
            if (root == null)
                return;

            // The parameter data object is found by the goal parameter's ID in the current query
            // context.
            var inputParam = root.GetParameterDataObjectNoLock(CurrentContext.AsQueryContext, this.AdaptedObject.Parameter.ID);
            if (inputParam == null)
                return;

            #region Description
            // A goal with no objective and no constraint gets an empty description and the
            // parameter's IMID as its caption.
            if (ObjectiveType == enumGoalType.eGT_Nothing && ConstraintType == enumConstraintType.eCT_Nothing) 
            {
                Description = "";
                lock (Addin.Locker)
                {
                    this.AdaptedObject.Caption = inputParam.IMID;
                }
                return;
            }
            string objectiveImportance = "";
            string constraintImportance = "";
            string constraintHandling = "";
            string criterionFirstData = "";
            string criterionFirstObjectiveData = "";
            string criterionSecondData = "";
            // The parameter's display name appears in every sentence and title below.
            string name = inputParam.GetDisplayName();

            // Labels come from the OptionLabels on this type's specs: the first option whose
            // Options entry occurs in the value's ToString() selects the label at the same index,
            // and the label stays empty when none matches. Both importance lookups test the
            // Importance value.
            IOptionSpecProperties enumber = (IOptionSpecProperties)this.TypeSpec.GetMember("ObjectiveImportance");
            for (int i = 0; i < enumber.OptionLabels.Length; i++)
            {
                if (Importance.ToString().Contains(enumber.Options[i]))
                {
                    objectiveImportance = enumber.OptionLabels[i];
                    break;
                }
            }

            enumber = (IOptionSpecProperties)this.TypeSpec.GetMember("ConstraintImportance");
            for (int i = 0; i < enumber.OptionLabels.Length; i++)
            {
                if (Importance.ToString().Contains(enumber.Options[i]))
                {
                    constraintImportance = enumber.OptionLabels[i];
                    break;
                }
            }

            switch (ConstraintType)
            {
                case enumConstraintType.eCT_Window:
                case enumConstraintType.eCT_Lower:
                case enumConstraintType.eCT_Upper:
                case enumConstraintType.eCT_Equal:
                    // The handling label, for example "Relaxed" or "Strict" from the spec, is
                    // looked up only when a constraint is set.
                    enumber = (IOptionSpecProperties)this.TypeSpec.GetMember("ConstraintHandling");
                    for (int i = 0; i < enumber.OptionLabels.Length; i++)
                    {
                        if (ConstraintHandling.ToString().Contains(enumber.Options[i]))
                        {
                            constraintHandling = enumber.OptionLabels[i];
                            break;
                        }
                    }
                    break;
                case enumConstraintType.eCT_Nothing:
                    break;
            }

            switch (ConstraintType)
            {
                case enumConstraintType.eCT_Upper:
                case enumConstraintType.eCT_Lower:
                case enumConstraintType.eCT_Window:
                case enumConstraintType.eCT_Equal:
                    var param = inputParam as InputParameterDataObject;
                    // For a continuous parameter using levels, the first value is converted from
                    // user to data units and replaced by the closest manufacturable value before
                    // formatting. Discrete values are shown without units. Only the plain
                    // continuous branch fills the second value, which a Window needs.
                    if (param != null && param.IsContinuousUsingLevels)
                    {
                        var firstValueInDataUnits = UnitsManager.ConvertUnit(this.ConstraintFirstValue,
                            Units, DataUnits, this.QuantityName);
                        int levelIndex;
                        var closestValue = param.FindClosestManufacturableValue(firstValueInDataUnits, out levelIndex);
                        criterionFirstData = Addin.GetDisplayString(closestValue);
                        if (!string.IsNullOrEmpty(Units))
                            criterionFirstData = criterionFirstData + " " + Units;
                    }
                    else if (param != null && param.IsDiscrete)
                    {
                        criterionFirstData = Addin.GetDisplayString(ConstraintFirstValue);
                    }
                    else
                    {
                        criterionFirstData = Addin.GetDisplayString(ConstraintFirstValue);
                        if (!string.IsNullOrEmpty(Units))
                            criterionFirstData = criterionFirstData + " " + Units;
                        if (ConstraintType == enumConstraintType.eCT_Window)
                        {
                            criterionSecondData = Addin.GetDisplayString(ConstraintSecondValue);
                            if (!string.IsNullOrEmpty(Units))
                                criterionSecondData = criterionSecondData + " " + Units;
                        }
                    }
                    break;
                case enumConstraintType.eCT_Nothing:
                    break;
            }

            // The target text is built only for Target objectives; the other objective texts need
            // no value.
            if (ObjectiveType == enumGoalType.eGT_Target)
            {
                criterionFirstObjectiveData = Addin.GetDisplayString(ObjectiveTargetValue);
                if (!string.IsNullOrEmpty(Units))
                    criterionFirstObjectiveData = criterionFirstObjectiveData + " " + Units;
            }

            string objectiveGoalString = null;
            string objectiveTitle = null;
            string constraintGoalString = null;
            string constraintTitle = null;
            
            // Messages are formatted under Addin.Locker; objective strings stay null when no
            // objective is set.
            lock (Addin.Locker)
            {
                switch (ObjectiveType)
                {
                    case enumGoalType.eGT_Maximum:
                        objectiveGoalString = Message.Format("Goal, Maximize {0} ({1} importance)", name, objectiveImportance);
                        objectiveTitle = Message.Format("Maximize {0}", name);
                        break;
                    case enumGoalType.eGT_Minimum:
                        objectiveGoalString = Message.Format("Goal, Minimize {0} ({1} importance)", name, objectiveImportance);
                        objectiveTitle = Message.Format("Minimize {0}", name);
                        break;
                    case enumGoalType.eGT_Target:
                        objectiveGoalString = Message.Format("Goal, Seek {0} = {1} ({2} Importance)", name, criterionFirstObjectiveData,
                            objectiveImportance);
                        objectiveTitle = Message.Format("Seek {0} = {1}", name, criterionFirstObjectiveData);
                        break;
                }
            }

            lock (Addin.Locker)
            {
                // Upper reads as "at or above" and Lower as "at or below", the directions the
                // rating code uses; Window reads as between the two values.
                switch (ConstraintType)
                {
                    case enumConstraintType.eCT_Upper:
                        constraintGoalString = Message.Format("{0} Constraint, {1} values greater than or equals to {2} ({3} importance)",
                            constraintHandling, name, criterionFirstData, constraintImportance);
                        constraintTitle = Message.Format("{0} >= {1}", name, criterionFirstData);
                        break;
                    case enumConstraintType.eCT_Lower:
                        constraintGoalString = Message.Format("{0} Constraint, {1} values less than or equals to {2} ({3} importance)",
                            constraintHandling, name, criterionFirstData, constraintImportance);
                        constraintTitle = Message.Format("{0} <= {1}", name, criterionFirstData);
                        break;
                    case enumConstraintType.eCT_Window:
                        constraintGoalString = Message.Format("{0} Constraint, {1} values between {2} and {3} ({4} importance)",
                            constraintHandling, name, criterionFirstData, criterionSecondData, constraintImportance);
                        constraintTitle = Message.Format("{0} <= {1} <= {2}", criterionFirstData, name, criterionSecondData);
                        break;
                    case enumConstraintType.eCT_Equal:
                        constraintGoalString = Message.Format("{0} Constraint, {1} values equals {2} ({3} importance)",
                            constraintHandling, name, criterionFirstData, constraintImportance);
                        constraintTitle = Message.Format("{0} = {1}", name, criterionFirstData);
                        break;
                }
            }
            // Objective and constraint parts are joined with "; " when both exist, so "Minimize X"
            // and "X <= 5 mm" become "Minimize X; X <= 5 mm". If neither title was built,
            // Description and Caption keep their previous values.
            if (string.IsNullOrEmpty(constraintTitle))
            {
                if (!string.IsNullOrEmpty(objectiveTitle))
                {
                    Description = objectiveGoalString;
                    this.AdaptedObject.Caption = objectiveTitle;
                }
                return;
            }
            if (string.IsNullOrEmpty(objectiveTitle))
            {
                Description = constraintGoalString;
                this.AdaptedObject.Caption = constraintTitle;
                return;
            }
            Description = objectiveGoalString + "; " + constraintGoalString;
            this.AdaptedObject.Caption = objectiveTitle + "; " + constraintTitle;
            #endregion
        }

        #endregion

        /// <summary>
        /// Pulls a starting value lying outside LowerBound..UpperBound back to their midpoint
        /// through SetProperty, so the normal change path applies grid snapping and level matching.
        /// It returns whether anything changed. Example: bounds 0 and 10 with starting value 12 set
        /// 5 and return true.
        /// </summary>
        public bool ResetStartingValue()
        {
            if (StartingValue > UpperBound || StartingValue < LowerBound)
            {
                this.SetProperty("StartingValue", (LowerBound + UpperBound) * 0.5);
                return true;
            }
            return false;
        }

        #region Unit Conversion

        /// <summary>
        /// Converts a user-unit value to the parameter's data units with UnitsManager. If either
        /// unit string is empty, the value passes through unchanged. The optional quantity name
        /// replaces QuantityName, as the grid-interval conversions require.
        /// </summary>
        public double ConvertUserUnitAsDataUnit(double value, string quantityName = null)
        {
            if (string.IsNullOrEmpty(this.DataUnits) || string.IsNullOrEmpty(this.Units))
            {
                return value;
            }

            string actualQuantityName = quantityName ?? this.QuantityName;

            return UnitsManager.ConvertUnit(value, this.Units, this.DataUnits, actualQuantityName);
        }

        /// <summary>
        /// A grid interval is a distance between values, so a Temperature quantity is converted as
        /// "Temperature Difference", which carries no zero offset, rather than as an absolute
        /// temperature. Other quantities pass through as they are.
        /// </summary>
        public double ConvertUserGridIntervalUnitAsDataGridIntervalUnit(double value)
        {
            string quantityName = this.QuantityName == "Temperature"
                ? "Temperature Difference"
                : this.QuantityName;
            return this.ConvertUserUnitAsDataUnit(value, quantityName);
        }

        /// <summary>
        /// Reverse of the conversion above, with the same Temperature substitution.
        /// </summary>
        public double ConvertDataGridIntervalUnitAsUserGridIntervalUnit(double value)
        {
            string quantityName = this.QuantityName == "Temperature"
                ? "Temperature Difference"
                : this.QuantityName;
            return this.ConvertDataUnitAsUserUnit(value, quantityName);
        }

        /// <summary>
        /// With Addin.UseProjectUnit set, the user unit comes from the project's unit for the
        /// parameter's quantity. When the parameter has no quantity attribute, the stored WB2Units
        /// is converted to a user unit instead, and an empty WB2Units is returned as it is. Without
        /// the flag, the stored data units are used, so Units and DataUnits hold the same string.
        /// </summary>
        private string GetUnitsNoLock()
        {
            if (Addin.UseProjectUnit)
            {
                string quantity = UnmanagedParameterHelper.GetStringAttributeByName(this.AdaptedObject.Parameter, "WB2Quantity");
                if (string.IsNullOrEmpty(quantity))
                {
                    string dataUnits = UnmanagedParameterHelper.GetStringAttributeByName(this.AdaptedObject.Parameter, "WB2Units");
                    if (!string.IsNullOrEmpty(dataUnits))
                    {
                        return UnitsManager.ToUserUnit(dataUnits);
                    }
                    return dataUnits;
                }
                return UnitsManager.GetUserUnitForQuantity(quantity);
            }
            return UnmanagedParameterHelper.GetStringAttributeByName(this.AdaptedObject.Parameter, "WB2Units");
        }

        /// <summary>
        /// Data units are the parameter's WB2Units attribute, read without conversion.
        /// </summary>
        private string GetDataUnitsNoLock()
        {
            return UnmanagedParameterHelper.GetStringAttributeByName(this.AdaptedObject.Parameter, "WB2Units");
        }

        /// <summary>
        /// Converts a data-unit value to user units. It passes the value through unchanged when
        /// either unit string is empty, and takes an optional quantity name as
        /// ConvertUserUnitAsDataUnit does.
        /// </summary>
        private double ConvertDataUnitAsUserUnit(double value, string quantityName = null)
        {
            if (string.IsNullOrEmpty(this.DataUnits) || string.IsNullOrEmpty(this.Units))
            {
                return value;
            }

            string actualQuantityName = quantityName ?? this.QuantityName;

            return UnitsManager.ConvertUnit(value, this.DataUnits, this.Units, actualQuantityName);
        }

        #region Find Closest Value

        /// <summary>
        /// Compare the value with discrete levels and return the one closest to the value
        /// Inputs: target value, whether to extend the range in case target value is outside of the range
        /// Output: closest value
        ///  
        /// </summary>
        /// <param name="target">The input value to be compared against the discrete levels, in data units</param>
        /// <param name="commitLargerVariationRange">Whether to extend the range in case target value is outside of the range</param>
        /// <returns>The closest value, in data unit</returns>
        private double FindClosestValueNoLock(double target, bool commitLargerVariationRange)
        {
            // NaN remains the result when no level gets matched, for example when the parameter
            // has zero levels; the change handlers store the result as it is.
            double result = double.NaN;
            // Only input parameters are adjusted; an output keeps the target as given.
            if (this.AdaptedObject.Parameter.Access == ParameterAccess.Input)
            {
                if (this.AdaptedObject.Parameter.Nature == ParameterNature.Continuous)
                {
                    IContinuousItf parameter = UnmanagedParameterHelper.GetContinuousItf(this.AdaptedObject.Parameter);
                    // For a continuous parameter with levels, the nearest level wins. The scan
                    // stops after the first level above the target, so finding the nearest relies
                    // on ascending levels. Example: levels 1, 4, 9 and target 5 compare 1 and 4,
                    // reach 9 (distance 4, not closer) and stop, giving 4.
                    if (this.AdaptedObject.Parameter.UseLevels)
                    {
                        int numberOfLevels = parameter.NumberOfLevels;
                        double minimumDifference = double.MaxValue;
                        for (int i = 0; i < numberOfLevels; i++)
                        {
                            double value = parameter.get_LevelByIndex(i);
                            double temp = target - value;
                            if (Math.Abs(temp) < minimumDifference)
                            {
                                result = value;
                                minimumDifference = Math.Abs(temp);
                            }
                            if (value > target)
                                break;
                        }
                    }
                    else
                    {
                        // Without levels, widening is allowed only when commitLargerVariationRange
                        // is true: the parameter's own bound then moves out to the target, and the
                        // target is kept. Otherwise the target is clamped into the range. Example:
                        // range 0..10 and target 12 give 10 when clamping, or widen the range to
                        // 0..12.
                        if (commitLargerVariationRange)
                        {
                            if (target < parameter.LowerBound)
                            {
                                parameter.LowerBound = target;
                            }
                            else if (target > parameter.UpperBound)
                            {
                                parameter.UpperBound = target;
                            }
                            result = target;
                        }
                        else if (target < parameter.LowerBound)
                        {
                            result = parameter.LowerBound;
                        }
                        else if (target > parameter.UpperBound)
                        {
                            result = parameter.UpperBound;
                        }
                        else
                        {
                            result = target;
                        }
                    }
                }
                else
                {
                    // Discrete levels are formatted with the invariant culture and parsed back to
                    // doubles, so they must be numeric text. The whole list is scanned, and on a
                    // tie the earlier level is kept.
                    IDiscreteItf parameter = UnmanagedParameterHelper.GetDiscreteItf(this.AdaptedObject.Parameter);
                    int numberOfLevels = parameter.get_NumberOfLevels(true);
                    double minimumDifference = double.MaxValue;
                    for (int i = 0; i < numberOfLevels; i++)
                    {
                        object levelValue = parameter.get_LevelByIndex(i, true);
                        string temp = Convert.ToString(levelValue, CultureInfo.InvariantCulture);
                        double value = Double.Parse(temp, CultureInfo.InvariantCulture);
                        double difference = target - value;
                        if (Math.Abs(difference) < minimumDifference)
                        {
                            result = value;
                            minimumDifference = Math.Abs(difference);
                        }
                    }
                }
            }
            else //parameter.Access == ParameterAccess.Output
            {
                result = target;
            }
            return result;
        }
        
        #endregion //Find Closest Value
        #endregion //Unit Conversion
        
        /// <summary>
        /// Returns the number of active levels according to objective or/and constraint goals rating.
        /// </summary>
        /// <returns>The number of active levels.</returns>
        public int GetNumberOfActiveLevels()
        {
            // Counts the levels the constraint leaves usable: Equal keeps one, Lower those at or
            // below ConstraintFirstValue, Upper those at or above it, and any other constraint all
            // levels. Outputs, disabled inputs and continuous inputs without levels count as 1.
            // Example: levels 1, 4, 9 with Lower at 5 give 2.
            lock (Addin.Locker)
            {
                if (this.AdaptedObject.Parameter.Access == ParameterAccess.Input &&
                    !this.AdaptedObject.Parameter.Disabled)
                {
                    if (this.AdaptedObject.Parameter.Nature == ParameterNature.Continuous)
                    {
                        IContinuousItf parameter = UnmanagedParameterHelper.GetContinuousItf(this.AdaptedObject.Parameter);
                        if (this.AdaptedObject.Parameter.UseLevels)
                        {
                            int activeLevels = 0;
                            int numberOfLevels = parameter.NumberOfLevels;
                            switch (this.AdaptedObject.Constraint)
                            {
                                case enumConstraintType.eCT_Equal:
                                    activeLevels++;
                                    break;
                                case enumConstraintType.eCT_Lower:
                                    for (int i = 0; i < numberOfLevels; i++)
                                    {
                                        double levelValue = parameter.get_LevelByIndex(i);
                                        if (levelValue <= this.ConstraintFirstValue)
                                            activeLevels++;
                                    }
                                    // If no level meets the bound, the count is raised to 1, so
                                    // callers never get zero.
                                    if (activeLevels == 0)
                                        activeLevels++;
                                    break;
                                case enumConstraintType.eCT_Upper:
                                    for (int i = 0; i < numberOfLevels; i++)
                                    {
                                        double levelValue = parameter.get_LevelByIndex(i);
                                        if (levelValue >= this.ConstraintFirstValue)
                                            activeLevels++;
                                    }
                                    if (activeLevels == 0)
                                        activeLevels++;
                                    break;
                                default:
                                    activeLevels = parameter.NumberOfLevels;
                                    break;
                            }
                            return activeLevels;
                        }
                    }
                    else
                    {
                        IDiscreteItf parameter = UnmanagedParameterHelper.GetDiscreteItf(this.AdaptedObject.Parameter);
                        int activeLevels = 0;
                        int numberOfLevels = parameter.get_NumberOfLevels(true);
                        switch (this.AdaptedObject.Constraint)
                        {
                            case enumConstraintType.eCT_Equal:
                                activeLevels++;
                                break;
                            case enumConstraintType.eCT_Lower:
                                for (int i = 0; i < numberOfLevels; i++)
                                {
                                    object levelValue = parameter.get_LevelByIndex(i, true);
                                    // Levels are parsed with the invariant culture, as in
                                    // FindClosestValueNoLock.
                                    string temp = Convert.ToString(levelValue, CultureInfo.InvariantCulture);
                                    double value = Double.Parse(temp, CultureInfo.InvariantCulture);
                                    if (value <= this.ConstraintFirstValue)
                                        activeLevels++;
                                }
                                if (activeLevels == 0)
                                    activeLevels++;
                                break;
                            case enumConstraintType.eCT_Upper:
                                for (int i = 0; i < numberOfLevels; i++)
                                {
                                    object levelValue = parameter.get_LevelByIndex(i, true);
                                    string temp = Convert.ToString(levelValue, CultureInfo.InvariantCulture);
                                    double value = Double.Parse(temp, CultureInfo.InvariantCulture);
                                    if (value >= this.ConstraintFirstValue)
                                        activeLevels++;
                                }
                                if (activeLevels == 0)
                                    activeLevels++;
                                break;
                            default:
                                activeLevels = parameter.get_NumberOfLevels(true);
                                break;
                        }
                        return activeLevels;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Determines once whether the optimization runs directly, without a parent response surface.
        /// </summary>
        private void CheckDirectOptimizationModeNoLock()
        {
            // The flag is looked up only while it is unknown and a current context exists, and
            // once found it stays cached on this object. If the container has no metamodel yet,
            // the flag stays null and the lookup is retried on the next call.
            if (!this._isDirectOptimization.HasValue && CurrentContext.IsAvailable)
            {
                var context = CurrentContext.AsQueryContext;
                var metaModelReference = Addin.GetMetaModelFromContainerNoLock(context, this.Container.ContainerReference);
                if (metaModelReference != null)
                {
                    _isDirectOptimization = !(bool)context.Project.GetProperty(metaModelReference, "HasParent");
                }
            }
        }

        /// <summary>
        /// Handles one data change. It always re-reads the goal under a container read lock, then
        /// adjusts the goal under a write lock when the change edits this goal's input parameter.
        /// Changes to Enabled or Nature, and outside direct optimization to LowerBound or
        /// UpperBound, rebuild bounds and values. Always returns true.
        /// </summary>
        public bool Refresh(
            IFullContext context,
            IDataChange change)
        {
            using (this.Container.LockForReads(context))
            {
                CheckDirectOptimizationModeNoLock();
                this.RefreshPropertyValues();
            }

            var param = change as InputParameterPropertiesDataChange;
            // The parameter is matched by ID against this goal's ID field, just refreshed above.
            if (param != null && ID == param.InputParameter.ID)
            {
                using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
                {
                    //For direct optimization, changing the parameter bounds shouldn't auto adjust constraints
                    if (param.ModifiedProperties.Contains("Enabled") || param.ModifiedProperties.Contains("Nature")
                        || (param.ModifiedProperties.Contains("LowerBound") && !_isDirectOptimization.GetValueOrDefault())
                        || (param.ModifiedProperties.Contains("UpperBound") && !_isDirectOptimization.GetValueOrDefault()))
                    {
                        // Nothing is rewritten while the parameter is disabled.
                        if (param.InputParameter.Enabled)
                        {
                            //For backward compatibility with R15.0, before unplace, remove the order dependency
                            //of modified properties refresh for goal bounds and goal types
                            if (param.ModifiedProperties.Contains("Nature"))
                            {
                                this.SetProperty("ObjectiveType", enumGoalType.eGT_Nothing);
                                this.SetProperty("ConstraintType", enumConstraintType.eCT_Nothing);
                            }
                            // Bounds and values are rebuilt to suit the parameter's kind: discrete
                            // levels, manufacturable levels or plain continuous bounds.
                            if (param.InputParameter.IsDiscrete)
                            {
                                this.RefreshDiscreteValues(param.InputParameter);
                            }
                            else if (param.InputParameter.IsContinuousUsingLevels)
                            {
                                this.RefreshManufacturableValues(param.InputParameter);
                            }
                            else
                            {
                                this.RefreshContinuousBounds(param.InputParameter);
                            }
                        }
                    }
                    else
                    {
                        // Make sure changing UseManufacturableValues resets the goal types to be thorough
                        if (param.ModifiedProperties.Contains("UseManufacturableValues"))
                        {
                            // Turning manufacturable values on or off clears both goal slots, then
                            // rebuilds bounds and values in the matching mode.
                            this.SetProperty("ObjectiveType", enumGoalType.eGT_Nothing);
                            this.SetProperty("ConstraintType", enumConstraintType.eCT_Nothing);
                            if (param.InputParameter.UseManufacturableValues)
                            {
                                this.RefreshManufacturableValues(param.InputParameter);
                            }
                            else
                            {
                                this.RefreshContinuousBounds(param.InputParameter);
                            }
                        }
                        else if (param.InputParameter.UseManufacturableValues &&
                            param.ModifiedProperties.Contains("ManufacturableValues"))
                        {
                            // Edited manufacturable values only re-snap the bounds and values; the
                            // goal types stay as they are.
                            this.RefreshManufacturableValues(param.InputParameter);
                        }
                        else if (param.ModifiedProperties.Contains("DiscreteLevels"))
                        {
                            if (param.InputParameter.IsDiscrete)
                            {
                                this.RefreshDiscreteValues(param.InputParameter);
                            }
                            else
                            {
                                // A DiscreteLevels change on a parameter that is no longer
                                // discrete clears the goal types and resets the goal to continuous
                                // bounds.
                                this.SetProperty("ObjectiveType", enumGoalType.eGT_Nothing);
                                this.SetProperty("ConstraintType", enumConstraintType.eCT_Nothing);
                                this.RefreshContinuousBounds(param.InputParameter);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies each change in order through the single-change overload, so the goal is re-read
        /// once per change. Always returns true.
        /// </summary>
        public bool Refresh(
            IFullContext context,
            IEnumerable<IDataChange> changes)
        {
            foreach (var dataChange in changes)
            {
                this.Refresh(context, dataChange);
            }

            return true;
        }

        #region Refresh properties that are owned by criteria during editing of input parameters

        private void RefreshDiscreteValues(
            InputParameterDataObject inputParam)
        {
            // Bases the goal on a discrete parameter: the bounds become the smallest and largest
            // level, and any value that is not a level is replaced. With no levels, nothing
            // changes.
            var levels = new List<double>(inputParam.GetIntegerDiscreteLevelsAsDouble());
            if (levels.Count == 0)
            {
                return;
            }

            // The copy is sorted so its ends give the bounds. Example: levels 3, 1, 7 give bounds
            // 1 and 7.
            levels.Sort();
            double newLowerBound = levels[0];
            double newUpperBound = levels[levels.Count - 1];

            this.SetProperty("LowerBound", newLowerBound);
            this.SetProperty("UpperBound", newUpperBound);

            // Membership is tested by text: a Quantity built from the value and Units is turned
            // into a string and looked for among the levels formatted with the invariant culture.
            // A value only counts as a level when the two strings match.
            var curValueQuantity = new Quantity(ConstraintFirstValue, this.Units);

            double newValue;

            if (!ListOperations.Contains(curValueQuantity.ToString(), inputParam.GetLevelsAsString(CultureInfo.InvariantCulture)))
            {
                // The replacement is level 0 as returned by GetLevel, parsed with the invariant
                // culture, which is not necessarily the smallest sorted level.
                newValue = Convert.ToDouble(inputParam.GetLevel(0), CultureInfo.InvariantCulture);
                this.SetProperty("ConstraintFirstValue", newValue);
            }

            // The second constraint value is checked and replaced in the same way.
            var curSecqValueQuantity = new Quantity(ConstraintSecondValue, this.Units);
            double newSecondValue;

            if (!ListOperations.Contains(curSecqValueQuantity.ToString(), inputParam.GetLevelsAsString(CultureInfo.InvariantCulture)))
            {
                newSecondValue = Convert.ToDouble(inputParam.GetLevel(0), CultureInfo.InvariantCulture);
                this.SetProperty("ConstraintSecondValue", newSecondValue);
            }

            // So is the starting value.
            var curStartingValueQuantity = new Quantity(StartingValue, this.Units);
            double newStartingValue;

            if (!ListOperations.Contains(curStartingValueQuantity.ToString(), inputParam.GetLevelsAsString(CultureInfo.InvariantCulture)))
            {
                newStartingValue = Convert.ToDouble(inputParam.GetLevel(0), CultureInfo.InvariantCulture);
                this.SetProperty("StartingValue", newStartingValue);
            }
        }

        private void RefreshContinuousBounds(
            InputParameterDataObject inputParam)
        {
            double newLowerBound = inputParam.LowerBound;
            double newUpperBound = inputParam.UpperBound;
            // The starting value goes to the midpoint of the parameter's bounds. Example: bounds 2
            // and 8 give 5. Each write goes through SetProperty, so DoPropertyChange's checks,
            // snapping and level matching apply.
            double newInitialValue = (newLowerBound + newUpperBound) * 0.5;

            this.SetProperty("LowerBound", newLowerBound);
            this.SetProperty("UpperBound", newUpperBound);
            this.SetProperty("StartingValue", newInitialValue);
            
            //AllowedValues refresh
            if (this.AllowedValues == enumAllowedContinuousValues.eCLV_OnlyManufacturableValues)
            {
                //Change the allowed values to Any Value if current values become invalid.
                this.SetProperty("AllowedValues", enumAllowedContinuousValues.eCLV_AnyValue);
            }
        }

        private void RefreshManufacturableValues(
            InputParameterDataObject inputParam)
        {
            // Bounds come from the parameter, and AllowedValues is forced to manufacturable
            // values.
            double newLowerBound = inputParam.LowerBound;
            double newUpperBound = inputParam.UpperBound;

            this.SetProperty("LowerBound", newLowerBound);
            this.SetProperty("UpperBound", newUpperBound);
            
            //AllowedValues refresh
            this.SetProperty("AllowedValues", enumAllowedContinuousValues.eCLV_OnlyManufacturableValues);

            double level;
            int levelIndex;
            
            // ValueMatchesManufacturableValue reports whether the user-unit value is a level and
            // returns a level in data units. When the value does not match and a level came back,
            // that level is converted to user units and written. A NaN level leaves the value as
            // it is.
            bool isValid = inputParam.ValueMatchesManufacturableValue(this.ConstraintFirstValue, this.Units, out level,
                out levelIndex);
            if (!isValid && !double.IsNaN(level))
            {
                this.SetProperty("ConstraintFirstValue", UnitsManager.ConvertUnit(level, DataUnits, this.Units,
                    QuantityName));
            }

            isValid = inputParam.ValueMatchesManufacturableValue(this.ConstraintSecondValue, this.Units, out level,
                out levelIndex);
            if (!isValid && !double.IsNaN(level))
            {
                this.SetProperty("ConstraintSecondValue", UnitsManager.ConvertUnit(level, DataUnits, this.Units,
                    QuantityName));
            }

            isValid = inputParam.ValueMatchesManufacturableValue(this.StartingValue, this.Units, out level,
                out levelIndex);
            if (!isValid && !double.IsNaN(level))
            {
                this.SetProperty("StartingValue", UnitsManager.ConvertUnit(level, DataUnits, this.Units,
                    QuantityName));
            }
        }
        #endregion

        /// <summary>
        /// Clears both custom setting sets on the engine goal under the lock. The lists of custom
        /// property objects on this data object are left as they are.
        /// </summary>
        public void ClearObsoleteCustomProperties(string modelId)
        {
            lock (Addin.Locker)
            {
                this.AdaptedObject.CustomObjectiveProperties = null;
                this.AdaptedObject.CustomConstraintProperties = null;
            }
        }
      
        /// <summary>
        /// Rebuilds both lists; each rebuild first disables the objects in its old list.
        /// </summary>
        public void ResetCustomDefinitionListNoLock()
        {
            ResetCustomObjectiveDefinitionListNoLock();
            ResetCustomConstraintDefinitionListNoLock();
        }

        /// <summary>
        /// Disables every object in both lists and sets both lists to null. From then on,
        /// ProcessMemberChanges no longer rebuilds them.
        /// </summary>
        public void DisableCustomDefinitionListNoLock()
        {
            this.DisableCustomObjectivesDefinitionListNoLock();
            this.DisableCustomConstraintsDefinitionListNoLock();
        }

        /// <summary>
        /// Rebuilds the objective list: old entries are disabled, and a new empty list is created.
        /// Only when the metamodel's optimizer is external are the extension's applicable objective
        /// definitions requested. For any other optimizer the list stays empty but non-null, so
        /// later objective edits keep calling this method.
        /// </summary>
        public void ResetCustomObjectiveDefinitionListNoLock()
        {
            this.DisableCustomObjectivesDefinitionListNoLock();

            this.CustomObjectiveDefinitionList = new List<DataReference>();
            var context = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
            DataReference metamodel = Addin.GetMetaModelFromContainerNoLock(context, this.Container.ContainerReference);
            OptimizationModelDataObject om = context.Project.TryBind<OptimizationModelDataObject>(metamodel);

            if (null == om || !om.IsExternalOptimizer())
            {
                return;
            }

            var methodReference = om.Method;
            OptimizationMethodDataObject method = context.Project.TryBind<OptimizationMethodDataObject>(methodReference);
            // The optimizer index is the method's SimEntityId and selects the optimizer in the
            // extension mediator.
            int optimizerIndex = method.SimEntityId;    // simOptimizerId
            var methodName = (string)context.Project.GetProperty(metamodel, "MethodName");
            ModelDataObject model = context.Project.TryBind<ModelDataObject>(metamodel);

            // The extension sees this goal through an automation wrapper together with the
            // optimizer's user entity. When the mediator returns no optimizer, the ?. operator
            // leaves ExtensionMethod null.
            var innerContext = new DXCustomDefinition
            {
                HostExtensionObject = new Automation.OptimizationCriterion(this),
                ExtensionMethod = Addin.ExtensionMediator.GetOptimizer(optimizerIndex)?.UserEntity
            };

            DXUserOptimizationCriterionCustomDefinition dxOptimizationSimDataDefinitionContext =
                new DXUserOptimizationCriterionCustomDefinition(null, innerContext);

            // The application object is keyed by this object's data reference string and tagged
            // "Objective"; the constraint variant uses "Constraint".
            DXApplicationObject applicationObject = new DXApplicationObject(GetDataReference().ToString(),
                dxOptimizationSimDataDefinitionContext, "Objective");

            var sdds = Addin.ExtensionMediator.ObjectManager.GetApplicableExtensionObjectDefinitions(
                applicationObject);

            // Each applicable definition gets a new custom objective properties object under the
            // full definition name.
            foreach (var sdd in sdds)
            {
                string fullDefName = Addin.ExtensionMediator.ObjectManager.BuildFullNameDefinition(sdd);
                var data = Addin.CreateCustomPropertiesDataObjectNoLock(model, this, null, methodName, fullDefName,
                    "CustomObjectiveProperties", "Objective");

                // A definition that produces no data object is skipped; a produced object is
                // listed and then refreshed.
                if (data != null)
                {
                    CustomObjectiveDefinitionList.Add(data.GetDataReference());
                    var obeProps = data as CustomObjectivePropertiesDataObject;
                    obeProps.RefreshAfterObjectiveEdited();
                }
            }
        }

        /// <summary>
        /// Binds each listed reference, sets IsEnabled to false and drops the list. The objects are
        /// disabled, not removed from the project.
        /// </summary>
        private void DisableCustomObjectivesDefinitionListNoLock()
        {
            if (null == this.CustomObjectiveDefinitionList)
            {
                return;
            }

            IQueryContext context = CurrentContext.AsQueryContext;

            foreach (DataReference reference in this.CustomObjectiveDefinitionList)
            {
                CustomPropertiesBaseDataObject customObjectiveProperty =
                    context.Project.Bind<CustomPropertiesBaseDataObject>(reference);
                customObjectiveProperty.IsEnabled = false;
            }

            this.CustomObjectiveDefinitionList = null;
        }

        /// <summary>
        /// Constraint counterpart of ResetCustomObjectiveDefinitionListNoLock, with the same early
        /// return that leaves an empty list for optimizers that are not external.
        /// </summary>
        public void ResetCustomConstraintDefinitionListNoLock()
        {
            this.DisableCustomConstraintsDefinitionListNoLock();
            this.CustomConstraintDefinitionList = new List<DataReference>();

            var context = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
            DataReference metamodel = Addin.GetMetaModelFromContainerNoLock(context, this.Container.ContainerReference);
            OptimizationModelDataObject om = context.Project.TryBind<OptimizationModelDataObject>(metamodel);
            if (null == om || !om.IsExternalOptimizer())
            {
                return;
            }

            var methodReference = om.Method;
            OptimizationMethodDataObject method = context.Project.TryBind<OptimizationMethodDataObject>(methodReference);
            int optimizerIndex = method.SimEntityId;    // simOptimizerId
            var methodName = (string)context.Project.GetProperty(metamodel, "MethodName");
            ModelDataObject model = context.Project.TryBind<ModelDataObject>(metamodel);

            var innerContext = new DXCustomDefinition
            {
                HostExtensionObject = new Automation.OptimizationCriterion(this),
                ExtensionMethod = Addin.ExtensionMediator.GetOptimizer(optimizerIndex)?.UserEntity
            };
        
            DXUserOptimizationCriterionCustomDefinition dxOptimizationSimDataDefinitionContext =
                new DXUserOptimizationCriterionCustomDefinition(null, innerContext);

            DXApplicationObject applicationObject = new DXApplicationObject(GetDataReference().ToString(),
                dxOptimizationSimDataDefinitionContext, "Constraint");

            // Applicable definitions are requested for the "Constraint" application object built
            // above.
            var sdds = Addin.ExtensionMediator.ObjectManager.GetApplicableExtensionObjectDefinitions(applicationObject);

            foreach (var sdd in sdds)
            {
                string fullDefName = Addin.ExtensionMediator.ObjectManager.BuildFullNameDefinition(sdd);
                var data = Addin.CreateCustomPropertiesDataObjectNoLock(model, this, null, methodName, fullDefName,
                    "CustomConstraintProperties", "Constraint");

                if (data != null)
                {
                    CustomConstraintDefinitionList.Add(data.GetDataReference());
                    var obeProps = data as CustomConstraintPropertiesDataObject;
                    obeProps.RefreshAfterConstraintEdited();
                }
            }
        }

        /// <summary>
        /// Constraint counterpart of DisableCustomObjectivesDefinitionListNoLock.
        /// </summary>
        private void DisableCustomConstraintsDefinitionListNoLock()
        {
            if (null == this.CustomConstraintDefinitionList)
            {
                return;
            }

            IQueryContext context = CurrentContext.AsQueryContext;

            foreach (DataReference reference in this.CustomConstraintDefinitionList)
            {
                CustomPropertiesBaseDataObject customObjectiveProperty =
                    context.Project.Bind<CustomPropertiesBaseDataObject>(reference);
                customObjectiveProperty.IsEnabled = false;
            }

            this.CustomConstraintDefinitionList = null;
        }

        #region Copy custom properties from reference CustomDataObject collection to the wrapped IDXGoal
        /// <summary>
        /// Copies the user's custom property values into the engine goal, objective settings first,
        /// then constraint settings.
        /// </summary>
        public void PushCustomProperties(IQueryContext context)
        {
            this.PushCustomObjectiveProperties(context);
            this.PushCustomConstraintProperties(context);
        }

        /// <summary>
        /// Collects into one DXSettings every applicable, writable member except DisplayText from
        /// each custom objective properties object. An empty result clears the goal's custom
        /// objective properties instead of storing an empty set.
        /// </summary>
        public void PushCustomObjectiveProperties(IQueryContext context)
        {
            IDXSettings customSettings = new DXSettings();

            if (null != this.CustomObjectiveDefinitionList)
            {
                foreach (DataReference reference in this.CustomObjectiveDefinitionList)
                {
                    CustomObjectivePropertiesDataObject propsObj =
                        context.Project.TryBind<CustomObjectivePropertiesDataObject>(reference);
                    // The applicable member names are fetched before the lock; the properties are
                    // then read and copied under Addin.Locker.
                    var applicableList = propsObj.GetApplicableMembers(true);

                    lock (Addin.Locker)
                    {
                        foreach (var member in propsObj.GetProperties())
                        {
                            if (applicableList.Contains(member.Key) && member.Key != "DisplayText")
                            {
                                var tp = reference.GetTypeSpec(context);
                                var mm = tp.GetMember(member.Key);
                                if (mm.Access != SpecAccess.ReadOnly)
                                {
                                    if (mm is OptionSpec)
                                    {
                                        // Option members hold a string array, and only its first
                                        // entry is sent.
                                        var optionValue = ((string[])(member.Value));
                                        customSettings.put_Setting(member.Key, optionValue[0]);
                                    }
                                    else
                                    {
                                        customSettings.put_Setting(member.Key, member.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            lock (Addin.Locker)
            {
                // A null or empty list leaves the settings empty, and the goal's custom objective
                // properties are set to null.
                if (customSettings.Count > 0)
                {
                    this.AdaptedObject.CustomObjectiveProperties = customSettings;
                }
                else
                {
                    this.AdaptedObject.CustomObjectiveProperties = null;
                }
            }
        }
        
        /// <summary>
        /// Constraint counterpart of PushCustomObjectiveProperties, with the same filtering and
        /// option handling.
        /// </summary>
        public void PushCustomConstraintProperties(IQueryContext context)
        {
            IDXSettings customSettings = new DXSettings();

            if (null != this.CustomConstraintDefinitionList)
            {
                foreach (DataReference reference in this.CustomConstraintDefinitionList)
                {
                    CustomConstraintPropertiesDataObject propsObj =
                        context.Project.TryBind<CustomConstraintPropertiesDataObject>(reference);
                    var applicableList = propsObj.GetApplicableMembers(true);
                    lock (Addin.Locker)
                    {
                        foreach (var member in propsObj.GetProperties())
                        {
                            if (applicableList.Contains(member.Key) && member.Key != "DisplayText")
                            {
                                var tp = reference.GetTypeSpec(context);
                                var mm = tp.GetMember(member.Key);
                                if (mm.Access != SpecAccess.ReadOnly)
                                {
                                    if (mm is OptionSpec)
                                    {
                                        var optionValue = ((string[])(member.Value));
                                        customSettings.put_Setting(member.Key, optionValue[0]);
                                    }
                                    else
                                    {
                                        customSettings.put_Setting(member.Key, member.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            lock (Addin.Locker)
            {
                // With no collected settings, the goal's custom constraint properties are set to
                // null.
                if (customSettings.Count > 0)
                {
                    this.AdaptedObject.CustomConstraintProperties = customSettings;
                }
                else
                {
                    this.AdaptedObject.CustomConstraintProperties = null;
                }
            }
        }
        #endregion

        public string Identifier
        {
            get
            {
                // The identifier is this object's data reference as a string, the same text used
                // to key the extension application objects.
                return GetDataReference().ToString();
            }
        }

        #region Duplicating object
        internal void DuplicateDisplayText(OptimizationCriterionDataObject source)
        {
            // The text is set first, which lets the setter decide the customized flag; the flag is
            // then copied from the source so that the source's state wins over the setter's
            // decision.
            this.DisplayText = source.DisplayText;
            this._displayTextIsCustomized = source._displayTextIsCustomized;
        }
        #endregion
    }
}
