/*
 * Works out, for one property of a data object, which DataSpec should describe its editor and what
 * value to display, and returns a tooltip text for a value that is off the grid.
 * GetTranslatedSpecAndValue takes a read lock on the object's container and then calls the NoLock
 * variant. For objects whose data identifier type is "OptimizationCriterion", the NoLock variant
 * builds option lists from what the optimizer bound to the metamodel's "Method" supports. It may
 * also make fields read-only or blank them. Every other object or property gets the member spec
 * cloned from the object's TypeSpec. The localized labels are formatted once, in the static
 * constructor, and shared.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Holds no instance state, so one instance can serve any number of calls; the only shared data
    /// is the static label strings below.
    /// </summary>
    internal class ObjectivePropertiesTranslator
    {

        /// <summary>
        /// Label given to the DisplayText property of a criterion.
        /// </summary>
        private static readonly string _strObjectiveName;
        private static readonly string _strNoObjective;
        /// <summary>
        /// Labels for the objective choices offered by BuildSpecGoalOption, paired with the
        /// enumGoalType names used as option keys.
        /// </summary>
        private static readonly string _strMinimize;
        private static readonly string _strSeekTarget;
        private static readonly string _strMaximize;
        /// <summary>
        /// Labels for the constraint choices offered by BuildSpecConstraintOption; the text of each
        /// shows the relation to the bound or bounds it selects.
        /// </summary>
        private static readonly string _strNoConstraint;
        private static readonly string _strValuesLessThanUpperBound;
        private static readonly string _strValuesEqualBound;
        private static readonly string _strValuesGreaterThanLowerBound;
        private static readonly string _strValuesInsideBounds;
        /// <summary>
        /// Labels for the allowed-value choices offered by BuildSpecAllowedValuesOption.
        /// </summary>
        private static readonly string _strAny;
        private static readonly string _strManufacturableValues;
        private static readonly string _strSnapToGrid;
        /// <summary>
        /// Tooltip returned through invalidValueTooltip when a bound or starting value fails the
        /// criterion's IsNotOnGrid check.
        /// </summary>
        private static readonly string _strValueIsNotOnGrid;

        /// <summary>
        /// Runs once before the type is first used, so every call reuses the same formatted
        /// strings; all are formatted with an empty argument array, and the manufacturable label
        /// alone is looked up with a context.
        /// </summary>
        static ObjectivePropertiesTranslator()
        {
            _strObjectiveName = Melmedex.Core.Locale.Message.Format("Objective Name", new object[0]);
            _strNoObjective = Melmedex.Core.Locale.Message.Format("No Objective", new object[0]);
            _strMinimize = Melmedex.Core.Locale.Message.Format("Minimize", new object[0]);
            _strSeekTarget = Melmedex.Core.Locale.Message.Format("Seek Target", new object[0]);
            _strMaximize = Melmedex.Core.Locale.Message.Format("Maximize", new object[0]);
            _strNoConstraint = Melmedex.Core.Locale.Message.Format("No Constraint", new object[0]);
            _strValuesLessThanUpperBound = Melmedex.Core.Locale.Message.Format("Values <= Upper Bound", new object[0]);
            _strValuesEqualBound = Melmedex.Core.Locale.Message.Format("Values = Bound", new object[0]);
            _strValuesGreaterThanLowerBound = Melmedex.Core.Locale.Message.Format("Values >= Lower Bound", new object[0]);
            _strValuesInsideBounds = Melmedex.Core.Locale.Message.Format("Lower Bound <= Values <= Upper Bound", new object[0]);
            _strAny = Melmedex.Core.Locale.Message.Format("Any", new object[0]);
            _strManufacturableValues = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Manufacturable Values", new object[0]);
            _strSnapToGrid = Melmedex.Core.Locale.Message.Format("Snap to Grid", new object[0]);
            _strValueIsNotOnGrid = Melmedex.Core.Locale.Message.Format("This value is not on the grid", new object[0]);
        }

        /// <summary>
        /// Entry point for callers that do not hold the container lock; returns null for a null
        /// object, and the tooltip is set to empty before that check so the out parameter is
        /// assigned on every path.
        /// </summary>
        internal DataSpec GetTranslatedSpecAndValue(DataObject obj, string propertyName, ref object propertyValue, out string invalidValueTooltip)
        {
            invalidValueTooltip = string.Empty;
            if (obj == null)
            {
                return null;
            }

            // The lock is keyed by the object's container reference; the using block releases it
            // when the NoLock call returns or throws.
            IReadLockContainer context = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
            using (context.ContainerReadLock(obj.Container.ContainerReference))
            {
                return GetTranslatedSpecAndValueNoLock(obj, propertyName, ref propertyValue, out invalidValueTooltip);
            }
        }

        /// <summary>
        /// Caller must already hold a read lock on the object's container. propertyValue comes in
        /// as the stored value and may go out replaced: wrapped in a one-element string array for
        /// option specs, set to null or empty string for blanked read-only fields, or set to a
        /// caption.
        /// </summary>
        internal DataSpec GetTranslatedSpecAndValueNoLock(DataObject obj, string propertyName, ref object propertyValue, out string invalidValueTooltip)
        {
            invalidValueTooltip = string.Empty;
            if (obj == null)
            {
                return null;
            }

            // Only this exact type string gets special handling; any other type, or a criterion
            // property not matched below, reaches the generic clone at the end.
            string type = obj.GetDataIdentifier().Type;
            if (type == "OptimizationCriterion")
            {
                if (propertyName == "AllowedValues")
                {
                    // Both casts use "as", so a criterion of another class or a container that is
                    // not a ModelContainer yields null and the method returns no spec.
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    ModelContainer modelContainer = obj.Container as ModelContainer;

                    if (modelContainer == null || critData == null)
                    {
                        return null;
                    }

                    Melmedex.Core.IExecutionContext context = Melmedex.Core.Commands.CurrentContext.AsQueryContext;

                    // Looks up the parameter with the criterion's ID; the result is null when no
                    // object is returned or it is not an InputParameterDataObject, and the option
                    // builders treat null as a criterion that is not on an input.
                    InputParameterDataObject paramObj = modelContainer.GetParameterDataObjectNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, critData.ID) as InputParameterDataObject;

                    // Resolves the metamodel of the container, then the optimization method stored
                    // in its "Method" property, whose optimizer definition decides which options
                    // are offered.
                    DataReference metaModelRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainerNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, obj.Container.ContainerReference);
                    DataReference methodRef = (DataReference)context.Project.GetProperty(metaModelRef, "Method");
                    IOptimizationMethodFeature method = context.Project.Bind<IOptimizationMethodFeature>(methodRef);
                    // A metamodel with no parent counts as direct optimization, which makes every
                    // allowed-value choice available.
                    bool isOptimizationDirect = !(bool)context.Project.GetProperty(metaModelRef, "HasParent");
                    DataSpec allowedValuesSpec = BuildSpecAllowedValuesOption(critData, method.GetOptimizerDefinition(), paramObj, isOptimizationDirect);

                    // Discrete inputs have no allowed-value choice to make, so the field is locked
                    // and shown empty.
                    if (paramObj != null && paramObj.IsDiscrete)
                    {
                        allowedValuesSpec.Access = SpecAccess.ReadOnly;
                        propertyValue = null;
                        return allowedValuesSpec;
                    }

                    // Option specs expect the selection as a string array; the enum's ToString
                    // matches the keys built by the option builders, e.g. SnapToGrid becomes {
                    // "SnapToGrid" }.
                    propertyValue = new string[] { propertyValue.ToString() };
                    return allowedValuesSpec;
                }
                else if (propertyName == "LowerBound" || propertyName == "UpperBound" || propertyName == "StartingValue")
                {
                    // Bounds and starting value keep the generic spec at the end; only the tooltip
                    // changes. propertyValue is unboxed as a double here.
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    if (critData == null)
                    {
                        return null;
                    }
                    else if (critData.IsNotOnGrid((double)propertyValue))
                    {
                        // The value is still shown and left editable; only the tooltip flags it.
                        invalidValueTooltip = _strValueIsNotOnGrid;
                    }
                }
                else if (propertyName == "ObjectiveType")
                {
                    // Same lookups as the AllowedValues branch, but the goal options depend on the
                    // parameter kind and on the method's objective support.
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    ModelContainer modelContainer = obj.Container as ModelContainer;

                    if (modelContainer == null || critData == null)
                    {
                        return null;
                    }

                    Melmedex.Core.IExecutionContext context = Melmedex.Core.Commands.CurrentContext.AsQueryContext;

                    InputParameterDataObject paramObj = modelContainer.GetParameterDataObjectNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, critData.ID) as InputParameterDataObject;

                    DataReference metaModelRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainerNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, obj.Container.ContainerReference);
                    DataReference methodRef = (DataReference)context.Project.GetProperty(metaModelRef, "Method");
                    IOptimizationMethodFeature method = context.Project.Bind<IOptimizationMethodFeature>(methodRef);
                    DataSpec objectiveSpec = BuildSpecGoalOption(critData, method.GetOptimizerDefinition(), paramObj);

                    // Objectives are locked and blanked for discrete inputs and for continuous
                    // inputs using levels; other inputs and non-input criteria keep the option
                    // list.
                    if (paramObj != null)
                    {
                        if (paramObj.IsDiscrete || paramObj.IsContinuousUsingLevels)
                        {
                            objectiveSpec.Access = SpecAccess.ReadOnly;
                            propertyValue = null;
                            return objectiveSpec;
                        }
                    }

                    propertyValue = new string[] { propertyValue.ToString() };
                    return objectiveSpec;
                }
                else if (propertyName == "ConstraintType")
                {
                    // Same lookups again, for the constraint type option list.
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    ModelContainer modelContainer = obj.Container as ModelContainer;

                    if (modelContainer == null || critData == null)
                    {
                        return null;
                    }

                    Melmedex.Core.IExecutionContext context = Melmedex.Core.Commands.CurrentContext.AsQueryContext;

                    InputParameterDataObject paramObj = modelContainer.GetParameterDataObjectNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, critData.ID) as InputParameterDataObject;

                    DataReference metaModelRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainerNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, obj.Container.ContainerReference);
                    DataReference methodRef = (DataReference)context.Project.GetProperty(metaModelRef, "Method");
                    IOptimizationMethodFeature method = context.Project.Bind<IOptimizationMethodFeature>(methodRef);
                    DataSpec loadConstraintSpec = BuildSpecConstraintOption(critData, method.GetOptimizerDefinition(), paramObj);

                    // Unlike the objective branch, it is the continuous inputs that do not use
                    // levels whose constraint is locked; discrete inputs keep it editable.
                    if (paramObj != null)
                    {
                        if (paramObj.IsContinuousNotUsingLevels)
                        {
                            loadConstraintSpec.Access = SpecAccess.ReadOnly;
                            propertyValue = null;
                            return loadConstraintSpec;
                        }
                    }

                    propertyValue = new string[] { propertyValue.ToString() };
                    return loadConstraintSpec;
                }
                else if (propertyName == "Parameter")
                {
                    // A value that implements IParameterItf is shown as its caption in a read-only
                    // string field; any other value falls through to the generic spec.
                    Melmedex.DesignXplorer.ParameterManager.IParameterItf data = propertyValue as Melmedex.DesignXplorer.ParameterManager.IParameterItf;
                    if (data != null)
                    {
                        StringSpec refSpec = new StringSpec { Access = SpecAccess.ReadOnly, Label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Parameter", new object[0]) };
                        propertyValue = data.Caption;
                        return refSpec;
                    }
                }
                else if (propertyName == "ObjectiveTargetValue")
                {
                    // The target value matters only for a Seek objective; for any other objective
                    // the field is locked and shown as an empty string.
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    if (critData == null)
                    {
                        return null;
                    }

                    if (critData.ObjectiveType == enumGoalType.eObjectiveSeek)
                    {
                        return (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
                    }
                    else
                    {
                        DataSpec myspec = (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
                        myspec.Access = SpecAccess.ReadOnly;
                        propertyValue = string.Empty;
                        return myspec;
                    }
                }
                else if (propertyName == "ConstraintFirstValue")
                {
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    if (critData == null)
                    {
                        return null;
                    }

                    // The first value is the single bound for GreaterThan, EqualTo and LessThan
                    // and the lower bound for InsideBounds; with NoConstraint it is locked and
                    // blanked.
                    if (critData.ConstraintType == enumConstraintType.GreaterThan ||
                        critData.ConstraintType == enumConstraintType.EqualTo ||
                        critData.ConstraintType == enumConstraintType.LessThan ||
                        critData.ConstraintType == enumConstraintType.InsideBounds)
                    {
                        DataSpec mySpec = (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
                        // For LessThan the first value acts as the upper bound, so its label is
                        // replaced; other types keep the type spec's label.
                        if (critData.ConstraintType == enumConstraintType.LessThan)
                        {
                            mySpec.Label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Upper Bound", new object[0]);
                        }
                        else if (critData.ConstraintType == enumConstraintType.InsideBounds)
                        {
                            // For InsideBounds the first value is capped by the second, e.g. a
                            // second value of 10 sets Max to 10; the cap applies only when the
                            // spec is a RealSpec<double>.
                            RealSpec<double> myNumberSpec = mySpec as RealSpec<double>;
                            if (myNumberSpec != null)
                            {
                                myNumberSpec.Max = critData.ConstraintSecondValue;
                            }
                        }
                        return mySpec;
                    }
                    else
                    {
                        DataSpec myspec = (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
                        myspec.Access = SpecAccess.ReadOnly;
                        propertyValue = string.Empty;
                        return myspec;
                    }
                }
                else if (propertyName == "ConstraintSecondValue")
                {
                    OptimizationCriterionDataObject critData = obj as OptimizationCriterionDataObject;
                    if (critData == null)
                    {
                        return null;
                    }

                    // The second value is used only by InsideBounds; there its Min becomes the
                    // first value, e.g. a first value of 2 rejects entries below 2.
                    if (critData.ConstraintType == enumConstraintType.InsideBounds)
                    {
                        DataSpec mySpec = (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
                        RealSpec<double> myNumberSpec = mySpec as RealSpec<double>;
                        if (myNumberSpec != null)
                        {
                            myNumberSpec.Min = critData.ConstraintFirstValue;
                        }
                        return mySpec;
                    }
                    else
                    {
                        DataSpec myspec = (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
                        myspec.Access = SpecAccess.ReadOnly;
                        propertyValue = string.Empty;
                        return myspec;
                    }
                }
                else if (propertyName == "DisplayText")
                {
                    // The display text gets a fresh string spec whose only setting is the
                    // objective name label.
                    StringSpec mySpec = new StringSpec();
                    mySpec.Label = _strObjectiveName;
                    return mySpec;
                }
            }

            // Default for non-criterion objects and for unmatched criterion properties; it depends
            // on obj being a PropertyObject whose TypeSpec has a member with this name.
            return (obj as PropertyObject).TypeSpec.GetMember(propertyName).Clone();
        }

        /// <summary>
        /// Each goal is offered if the method supports it or if it is the current value, so the
        /// current selection always stays in the list. With a null method definition nothing is
        /// supported: a criterion set to Minimize gets just { eObjectiveMinimize } in a read-only
        /// spec.
        /// </summary>
        private OptionSpec BuildSpecGoalOption(OptimizationCriterionDataObject criterion, BaseOptimizerDefinition methodDefinition, InputParameterDataObject paramObj)
        {
            string categoryText = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Objective", new object[0]);
            string typeText = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Type", new object[0]);

            Dictionary<string, string> goalNames = new Dictionary<string, string>();
            // Each goal is tested and added once, in a fixed order, so no key is added twice.
            if (criterion.ObjectiveType == enumGoalType.eNoObjectiveSet || IsSupportedObjective(enumGoalType.eNoObjectiveSet, methodDefinition, paramObj))
            {
                goalNames.Add(enumGoalType.eNoObjectiveSet.ToString(), _strNoObjective);
            }
            if (criterion.ObjectiveType == enumGoalType.eObjectiveMinimize || IsSupportedObjective(enumGoalType.eObjectiveMinimize, methodDefinition, paramObj))
            {
                goalNames.Add(enumGoalType.eObjectiveMinimize.ToString(), _strMinimize);
            }
            if (criterion.ObjectiveType == enumGoalType.eObjectiveMaximize || IsSupportedObjective(enumGoalType.eObjectiveMaximize, methodDefinition, paramObj))
            {
                goalNames.Add(enumGoalType.eObjectiveMaximize.ToString(), _strMaximize);
            }
            if (criterion.ObjectiveType == enumGoalType.eObjectiveSeek || IsSupportedObjective(enumGoalType.eObjectiveSeek, methodDefinition, paramObj))
            {
                goalNames.Add(enumGoalType.eObjectiveSeek.ToString(), _strSeekTarget);
            }

            OptionSpec mySpec = new OptionSpec();
            {
                // Access is full only when an optimizer definition exists; otherwise the list can
                // be seen but not changed.
                mySpec.Access = (methodDefinition != null ? SpecAccess.Full : SpecAccess.ReadOnly);
                mySpec.Options = new string[goalNames.Count];
                mySpec.OptionLabels = new string[goalNames.Count];
                mySpec.Label = typeText;
                mySpec.Group = categoryText;
                mySpec.IsMultiSelect = false;
            }
            // Dictionary Keys and Values enumerate in the same order, so Options[i] and
            // OptionLabels[i] always describe the same choice.
            goalNames.Keys.CopyTo(mySpec.Options, 0);
            goalNames.Values.CopyTo(mySpec.OptionLabels, 0);

            return mySpec;
        }

        /// <summary>
        /// Built like the goal option list, from the current constraint type and
        /// IsSupportedConstraint. Example: an input criterion set to NoConstraint, whose method
        /// supports input constraints and only LessThan, gets NoConstraint and LessThan;
        /// InsideBounds is left out for inputs.
        /// </summary>
        private OptionSpec BuildSpecConstraintOption(OptimizationCriterionDataObject criterion, BaseOptimizerDefinition methodDefinition, InputParameterDataObject paramObj)
        {
            string categoryText = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Constraint", new object[0]);
            string typeText = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Type", new object[0]);

            Dictionary<string, string> loadCaseTypeNames = new Dictionary<string, string>();
            if (criterion.ConstraintType == enumConstraintType.NoConstraint || IsSupportedConstraint(enumConstraintType.NoConstraint, methodDefinition, paramObj))
            {
                loadCaseTypeNames.Add(enumConstraintType.NoConstraint.ToString(), _strNoConstraint);
            }
            if (criterion.ConstraintType == enumConstraintType.LessThan || IsSupportedConstraint(enumConstraintType.LessThan, methodDefinition, paramObj))
            {
                loadCaseTypeNames.Add(enumConstraintType.LessThan.ToString(), _strValuesLessThanUpperBound);
            }
            if (criterion.ConstraintType == enumConstraintType.GreaterThan || IsSupportedConstraint(enumConstraintType.GreaterThan, methodDefinition, paramObj))
            {
                loadCaseTypeNames.Add(enumConstraintType.GreaterThan.ToString(), _strValuesGreaterThanLowerBound);
            }
            if (criterion.ConstraintType == enumConstraintType.EqualTo || IsSupportedConstraint(enumConstraintType.EqualTo, methodDefinition, paramObj))
            {
                loadCaseTypeNames.Add(enumConstraintType.EqualTo.ToString(), _strValuesEqualBound);
            }
            if (criterion.ConstraintType == enumConstraintType.InsideBounds || IsSupportedConstraint(enumConstraintType.InsideBounds, methodDefinition, paramObj))
            {
                loadCaseTypeNames.Add(enumConstraintType.InsideBounds.ToString(), _strValuesInsideBounds);
            }

            OptionSpec mySpec = new OptionSpec();
            {
                mySpec.Access = (methodDefinition != null ? SpecAccess.Full : SpecAccess.ReadOnly);
                mySpec.Options = new string[loadCaseTypeNames.Count];
                mySpec.OptionLabels = new string[loadCaseTypeNames.Count];
                mySpec.Label = typeText;
                mySpec.Group = categoryText;
                mySpec.IsMultiSelect = false;
            }
            loadCaseTypeNames.Keys.CopyTo(mySpec.Options, 0);
            loadCaseTypeNames.Values.CopyTo(mySpec.OptionLabels, 0);

            return mySpec;
        }
        
        /// <summary>
        /// Only the current value and the direct-optimization flag decide the choices; the method
        /// definition sets only Access. In direct optimization all three are offered. Otherwise an
        /// input with manufacturable values offers Manufacturable, and any other case offers Any
        /// and SnapToGrid; the current value is always added.
        /// </summary>
        private OptionSpec BuildSpecAllowedValuesOption(OptimizationCriterionDataObject criterion, BaseOptimizerDefinition methodDefinition, InputParameterDataObject paramObj, bool isDirectOptimization)
        {
            string categoryText = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Values", new object[0]);
            string typeText = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Allowed Values", new object[0]);

            Dictionary<string, string> allowedValueNames = new Dictionary<string, string>();
            // Any and SnapToGrid share one condition, so they always appear or disappear together
            // unless one of them is the current value.
            if (criterion.AllowedValues == enumAllowedContinuousValues.Any || isDirectOptimization || paramObj == null || (!paramObj.UseManufacturableValues))
            {
                allowedValueNames.Add(enumAllowedContinuousValues.Any.ToString(), _strAny);
            }
            if (criterion.AllowedValues == enumAllowedContinuousValues.Manufacturable || isDirectOptimization || (paramObj != null && paramObj.UseManufacturableValues))
            {
                allowedValueNames.Add(enumAllowedContinuousValues.Manufacturable.ToString(), _strManufacturableValues);
            }
            if (criterion.AllowedValues == enumAllowedContinuousValues.SnapToGrid || isDirectOptimization || paramObj == null || (!paramObj.UseManufacturableValues))
            {
                allowedValueNames.Add(enumAllowedContinuousValues.SnapToGrid.ToString(), _strSnapToGrid);
            }

            OptionSpec mySpec = new OptionSpec();
            {
                mySpec.Access = (methodDefinition != null ? SpecAccess.Full : SpecAccess.ReadOnly);
                mySpec.Options = new string[allowedValueNames.Count];
                mySpec.OptionLabels = new string[allowedValueNames.Count];
                mySpec.Label = typeText;
                mySpec.Group = categoryText;
                mySpec.IsMultiSelect = false;
            }
            allowedValueNames.Keys.CopyTo(mySpec.Options, 0);
            allowedValueNames.Values.CopyTo(mySpec.OptionLabels, 0);

            return mySpec;
        }

        /// <summary>
        /// A null definition supports nothing. An objective on an input needs
        /// ObjectiveOnInputSupported, and the method's own flag then decides Minimize, Maximize and
        /// Seek. Any other goal, such as eNoObjectiveSet, is supported once those two checks pass.
        /// </summary>
        private bool IsSupportedObjective(enumGoalType objective, BaseOptimizerDefinition methodDefinition, InputParameterDataObject paramObj)
        {
            if (methodDefinition == null)
            {
                return false;
            }

            if (paramObj != null && !methodDefinition.ObjectiveOnInputSupported())
            {
                return false;
            }

            switch (objective)
            {
                case enumGoalType.eObjectiveMinimize:
                    {
                        return methodDefinition.MinimizeObjectiveSupported();
                    }
                case enumGoalType.eObjectiveMaximize:
                    {
                        return methodDefinition.MaximizeObjectiveSupported();
                    }
                case enumGoalType.eObjectiveSeek:
                    {
                        return methodDefinition.SeekObjectiveSupported();
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// For criteria on inputs, the method must support input constraints and InsideBounds is
        /// never reported as supported. NoConstraint falls to the default and is supported whenever
        /// the earlier checks pass.
        /// </summary>
        private bool IsSupportedConstraint(enumConstraintType constraint, BaseOptimizerDefinition methodDefinition, InputParameterDataObject paramObj)
        {
            if (methodDefinition == null)
            {
                return false;
            }

            if (paramObj != null)
            {
                if (!methodDefinition.ConstraintOnInputSupported() || constraint == enumConstraintType.InsideBounds)
                {
                    return false;
                }
            }

            switch (constraint)
            {
                case enumConstraintType.LessThan:
                    {
                        return methodDefinition.LessThanConstraintSupported();
                    }
                case enumConstraintType.GreaterThan:
                    {
                        return methodDefinition.GreaterThanConstraintSupported();
                    }
                case enumConstraintType.EqualTo:
                    {
                        return methodDefinition.EqualToConstraintSupported();
                    }
                case enumConstraintType.InsideBounds:
                    {
                        return methodDefinition.InsideBoundsConstraintSupported();
                    }
                default:
                    return true;
            }
        }


        /// <summary>
        /// Maps each allowed-value choice to an optimizer capability: Any needs room for at least
        /// one double parameter, Manufacturable at least one double-list parameter, and SnapToGrid
        /// grid-interval support; a null definition supports none.
        /// </summary>
        bool AllowedValuesAreSupported(enumAllowedContinuousValues constraint, BaseOptimizerDefinition methodDefinition)
        {
            if (methodDefinition == null)
            {
                return false;
            }

            switch (constraint)
            {
                case enumAllowedContinuousValues.Any:
                    {
                        return methodDefinition.MaximumNumberOfDoubleParameters() > 0;
                    }
                case enumAllowedContinuousValues.Manufacturable:
                    {
                        return methodDefinition.MaximumNumberOfDoubleListParameters() > 0;
                    }
                case enumAllowedContinuousValues.SnapToGrid:
                    {
                        return methodDefinition.GridIntervalSupported();
                    }
                default:
                    return true;
            }
        }
    }
}
