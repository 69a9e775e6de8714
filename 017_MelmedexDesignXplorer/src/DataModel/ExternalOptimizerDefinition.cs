/*
 * Describes the capabilities of an optimizer supplied from outside: its parameter-count limits,
 * the objective and constraint kinds it accepts, and whether it is tied to one design method. It
 * does this by overriding each query of BaseOptimizerDefinition with a value fixed at
 * construction. One constructor reads these values key by key from a SimDataDefinition's
 * Attributes dictionary. It falls back to the base class's own answer when the definition is null
 * or a key is absent. The other constructor copies the values directly from the matching
 * properties of a SimOptimizer. Every field is readonly, so after construction each override
 * returns the same value for the object's lifetime.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.ACT.Core.SimData;
    using Melmedex.DesignXplorer.DataModel;

    public class ExternalOptimizerDefinition : BaseOptimizerDefinition
    {
        /// <summary>
        /// _id has no initializer, so it holds whatever id the caller passes, null included.
        /// _caption and _name start as string.Empty and keep that value when the SimDataDefinition
        /// constructor receives a null definition.
        /// </summary>
        private readonly string _id;
        private readonly string _caption = string.Empty;
        private readonly string _name = string.Empty;
        /// <summary>
        /// These counts are stored exactly as supplied. Nothing here checks that a minimum is not
        /// above its maximum, or that a value is non-negative.
        /// </summary>
        private readonly int _maxNumInputs;
        private readonly int _maxNumDouble;
        private readonly int _maxNumDoubleList;
        private readonly int _maxNumIntegerList;
        private readonly int _minNumObjectives;
        private readonly int _maxNumObjectives;
        private readonly int _minNumConstraints;
        private readonly int _maxNumConstraints;
        /// <summary>
        /// Each flag is returned unchanged by the override of the same meaning. The attribute keys
        /// and SimOptimizer property names that fill them do not always match the field names.
        /// </summary>
        private readonly bool _minimizeObjectiveSupported;
        private readonly bool _maximizeObjectiveSupported;
        private readonly bool _seekObjectiveSupported;
        private readonly bool _lessThanConstraintSupported;
        private readonly bool _greaterThanConstraintSupported;
        private readonly bool _equalToConstraintSupported;
        private readonly bool _insideBoundsConstraintSupported;
        private readonly bool _objectiveOnInputSupported;
        private readonly bool _constraintOnInputSupported;
        private readonly bool _parameterRelationshipSupported;
        private readonly bool _basedOnResponseSurfaceOnly;
        private readonly bool _basedOnDirectOptimizationOnly;
        private readonly bool _gridIntervalOnInputSupported;

        /// <summary>
        /// For every capability, this constructor takes the value from the definition when the
        /// matching attribute key exists. Otherwise it asks the base class, so a definition that
        /// lists only some keys still produces a complete description.
        /// </summary>
        public ExternalOptimizerDefinition(string id, SimDataDefinition definition)
        {
            _id = id;

            // With a null definition, every later lookup is skipped and every value comes from the
            // base class.
            if (definition != null)
            {
                _caption = definition.Caption;
                _name = definition.Name;
            }

            // The single out variable is reused by every lookup. Each TryGetValue overwrites it
            // before the following cast reads it.
            object val;

            // (int)val is an unboxing conversion and succeeds only when the stored object is a
            // boxed int. A value stored as a long, double or string throws InvalidCastException,
            // and a null value under a present key throws NullReferenceException. Example: an
            // attribute of 20 gives _maxNumInputs 20, while a missing key uses the base answer.
            if ((definition != null) && definition.Attributes.TryGetValue("MaximumNumberOfInputParameters", out val))
            {
                _maxNumInputs = (int) val;
            }
            else
            {
                // The call goes through base so that it reaches BaseOptimizerDefinition's
                // implementation and not this class's override. The override would return
                // _maxNumInputs, which is still 0 at this point.
                _maxNumInputs = base.MaximumNumberOfInputParameters();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("MaximumNumberOfDoubleParameters", out val))
            {
                _maxNumDouble = (int) val;
            }
            else
            {
                _maxNumDouble = base.MaximumNumberOfDoubleParameters();
            }
            if ((definition != null) &&
                definition.Attributes.TryGetValue("MaximumNumberOfDoubleListParameters", out val))
            {
                _maxNumDoubleList = (int) val;
            }
            else
            {
                _maxNumDoubleList = base.MaximumNumberOfDoubleListParameters();
            }
            if ((definition != null) &&
                definition.Attributes.TryGetValue("MaximumNumberOfIntegerListParameters", out val))
            {
                _maxNumIntegerList = (int) val;
            }
            else
            {
                _maxNumIntegerList = base.MaximumNumberOfIntegerListParameters();
            }

            // Minimum and maximum are looked up independently. A definition that sets only
            // MaximumNumberOfObjectives to 3 still takes its minimum from the base class.
            if ((definition != null) && definition.Attributes.TryGetValue("MinimumNumberOfObjectives", out val))
            {
                _minNumObjectives = (int) val;
            }
            else
            {
                _minNumObjectives = base.MinimumNumberOfObjectives();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("MaximumNumberOfObjectives", out val))
            {
                _maxNumObjectives = (int) val;
            }
            else
            {
                _maxNumObjectives = base.MaximumNumberOfObjectives();
            }
            // The constraint limits follow the same pattern. A missing minimum key and a missing
            // maximum key fall back separately.
            if ((definition != null) && definition.Attributes.TryGetValue("MinimumNumberOfConstraints", out val))
            {
                _minNumConstraints = (int) val;
            }
            else
            {
                _minNumConstraints = base.MinimumNumberOfConstraints();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("MaximumNumberOfConstraints", out val))
            {
                _maxNumConstraints = (int) val;
            }
            else
            {
                _maxNumConstraints = base.MaximumNumberOfConstraints();
            }
            // From here the values are booleans, and (bool)val carries the same unboxing rule: the
            // attribute must be a boxed bool. These keys drop the Supported suffix used by the
            // overrides.
            if ((definition != null) && definition.Attributes.TryGetValue("MinimizeObjective", out val))
            {
                _minimizeObjectiveSupported = (bool) val;
            }
            else
            {
                _minimizeObjectiveSupported = base.MinimizeObjectiveSupported();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("MaximizeObjective", out val))
            {
                _maximizeObjectiveSupported = (bool) val;
            }
            else
            {
                _maximizeObjectiveSupported = base.MaximizeObjectiveSupported();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("SeekObjective", out val))
            {
                _seekObjectiveSupported = (bool) val;
            }
            else
            {
                _seekObjectiveSupported = base.SeekObjectiveSupported();
            }
            // The four constraint kinds are read separately, so a definition can allow, for
            // example, less-than constraints but not equal-to ones.
            if ((definition != null) && definition.Attributes.TryGetValue("LessThanConstraint", out val))
            {
                _lessThanConstraintSupported = (bool) val;
            }
            else
            {
                _lessThanConstraintSupported = base.LessThanConstraintSupported();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("GreaterThanConstraint", out val))
            {
                _greaterThanConstraintSupported = (bool) val;
            }
            else
            {
                _greaterThanConstraintSupported = base.GreaterThanConstraintSupported();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("EqualToConstraint", out val))
            {
                _equalToConstraintSupported = (bool) val;
            }
            else
            {
                _equalToConstraintSupported = base.EqualToConstraintSupported();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("InsideBoundsConstraint", out val))
            {
                _insideBoundsConstraintSupported = (bool) val;
            }
            else
            {
                _insideBoundsConstraintSupported = base.InsideBoundsConstraintSupported();
            }
            // The key is ObjectiveOnInput, while the SimOptimizer constructor reads a property
            // named ObjectiveOnInputParameter for the same field.
            if ((definition != null) && definition.Attributes.TryGetValue("ObjectiveOnInput", out val))
            {
                _objectiveOnInputSupported = (bool) val;
            }
            else
            {
                _objectiveOnInputSupported = base.ObjectiveOnInputSupported();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("ConstraintOnInput", out val))
            {
                _constraintOnInputSupported = (bool) val;
            }
            else
            {
                _constraintOnInputSupported = base.ConstraintOnInputSupported();
            }
            // Unlike the other boolean keys, this one keeps the Supported suffix, so it must be
            // spelled this way in the definition's attributes.
            if ((definition != null) && definition.Attributes.TryGetValue("ParameterRelationshipSupported", out val))
            {
                _parameterRelationshipSupported = (bool) val;
            }
            else
            {
                _parameterRelationshipSupported = base.ParameterRelationshipSupported();
            }
            // The response-surface-only and direct-optimization-only flags are read independently.
            // Nothing here prevents both from being true.
            if ((definition != null) && definition.Attributes.TryGetValue("BasedOnResponseSurfaceOnly", out val))
            {
                _basedOnResponseSurfaceOnly = (bool) val;
            }
            else
            {
                _basedOnResponseSurfaceOnly = base.BasedOnResponseSurfaceOnly();
            }
            if ((definition != null) && definition.Attributes.TryGetValue("BasedOnDirectOptimizationOnly", out val))
            {
                _basedOnDirectOptimizationOnly = (bool) val;
            }
            else
            {
                _basedOnDirectOptimizationOnly = base.BasedOnDirectOptimizationOnly();
            }
            // The key GridIntervalOnInputParameter feeds the field that the GridIntervalSupported
            // override returns. The base fallback is GridIntervalSupported.
            if ((definition != null) && definition.Attributes.TryGetValue("GridIntervalOnInputParameter", out val))
            {
                _gridIntervalOnInputSupported = (bool) val;
            }
            else
            {
                _gridIntervalOnInputSupported = base.GridIntervalSupported();
            }
        }

        /// <summary>
        /// Every value comes from the optimizer's properties, with no fallback to base-class
        /// defaults. Any of them that the optimizer leaves unset is taken as it reports it. There
        /// is no null check, so a null optimizer throws NullReferenceException at the first
        /// property read.
        /// </summary>
        public ExternalOptimizerDefinition(SimOptimizer optimizer)
        {
            // The optimizer's Id is converted to text with ToString, so this form of the object
            // carries a string id like the other constructor.
            _id = optimizer.Id.ToString();
            _caption = optimizer.Caption;
            _name = optimizer.Name;
            _maxNumInputs = optimizer.MaximumNumberOfInputParameters;
            _maxNumDouble = optimizer.MaximumNumberOfDoubleParameters;
            _maxNumDoubleList = optimizer.MaximumNumberOfDoubleListParameters;
            _maxNumIntegerList = optimizer.MaximumNumberOfIntegerListParameters;
            _minNumObjectives = optimizer.MinimumNumberOfObjectives;
            _maxNumObjectives = optimizer.MaximumNumberOfObjectives;
            _minNumConstraints = optimizer.MinimumNumberOfConstraints;
            _maxNumConstraints = optimizer.MaximumNumberOfConstraints;
            _minimizeObjectiveSupported = optimizer.MinimizeObjective;
            _maximizeObjectiveSupported = optimizer.MaximizeObjective;
            _seekObjectiveSupported = optimizer.SeekObjective;
            _lessThanConstraintSupported = optimizer.LessThanConstraint;
            _greaterThanConstraintSupported = optimizer.GreaterThanConstraint;
            _equalToConstraintSupported = optimizer.EqualToConstraint;
            _insideBoundsConstraintSupported = optimizer.InsideBoundsConstraint;
            _objectiveOnInputSupported = optimizer.ObjectiveOnInputParameter;
            _constraintOnInputSupported = optimizer.ConstraintOnInputParameter;
            _parameterRelationshipSupported = optimizer.ParameterRelationship;
            _basedOnResponseSurfaceOnly = optimizer.BasedOnResponseSurfaceOnly;
            _basedOnDirectOptimizationOnly = optimizer.BasedOnDirectOptimizationOnly;
            _gridIntervalOnInputSupported = optimizer.GridIntervalOnInputParameter;
        }

        /// <summary>
        /// Returns the id exactly as stored: the constructor argument, or the optimizer Id's text.
        /// </summary>
        public override string Id()
        {
            return _id;
        }

        /// <summary>
        /// Empty when the SimDataDefinition constructor was given a null definition.
        /// </summary>
        public override string Caption()
        {
            return _caption;
        }

        public override string Name()
        {
            return _name;
        }

        /// <summary>
        /// The limit overrides below return either the stored attribute or optimizer value, or the
        /// base-class value captured during construction.
        /// </summary>
        public override int MaximumNumberOfInputParameters()
        {
            return _maxNumInputs;
        }

        public override int MaximumNumberOfDoubleParameters()
        {
            return _maxNumDouble;
        }

        public override int MaximumNumberOfDoubleListParameters()
        {
            return _maxNumDoubleList;
        }

        public override int MaximumNumberOfIntegerListParameters()
        {
            return _maxNumIntegerList;
        }

        /// <summary>
        /// Minimum and maximum come from separate sources, so callers comparing them cannot rely on
        /// any ordering between the two.
        /// </summary>
        public override int MinimumNumberOfObjectives()
        {
            return _minNumObjectives;
        }

        public override int MaximumNumberOfObjectives()
        {
            return _maxNumObjectives;
        }

        public override int MinimumNumberOfConstraints()
        {
            return _minNumConstraints;
        }

        public override int MaximumNumberOfConstraints()
        {
            return _maxNumConstraints;
        }

        /// <summary>
        /// The boolean overrides return flags fixed at construction. Repeated calls give the same
        /// answer even if the source definition or optimizer changes afterwards.
        /// </summary>
        public override bool MinimizeObjectiveSupported()
        {
            return _minimizeObjectiveSupported;
        }

        public override bool MaximizeObjectiveSupported()
        {
            return _maximizeObjectiveSupported;
        }

        public override bool SeekObjectiveSupported()
        {
            return _seekObjectiveSupported;
        }

        public override bool LessThanConstraintSupported()
        {
            return _lessThanConstraintSupported;
        }

        public override bool GreaterThanConstraintSupported()
        {
            return _greaterThanConstraintSupported;
        }

        public override bool EqualToConstraintSupported()
        {
            return _equalToConstraintSupported;
        }

        public override bool InsideBoundsConstraintSupported()
        {
            return _insideBoundsConstraintSupported;
        }

        public override bool ObjectiveOnInputSupported()
        {
            return _objectiveOnInputSupported;
        }

        public override bool ConstraintOnInputSupported()
        {
            return _constraintOnInputSupported;
        }

        public override bool ParameterRelationshipSupported()
        {
            return _parameterRelationshipSupported;
        }

        /// <summary>
        /// The value comes from the BasedOnDirectOptimizationOnly attribute or property, or from
        /// the base class.
        /// </summary>
        public override bool BasedOnDirectOptimizationOnly()
        {
            return _basedOnDirectOptimizationOnly;
        }

        public override bool BasedOnResponseSurfaceOnly()
        {
            return _basedOnResponseSurfaceOnly;
        }

        /// <summary>
        /// Backed by the field filled from the GridIntervalOnInputParameter key or property. The
        /// method name differs from both of those sources.
        /// </summary>
        public override bool GridIntervalSupported()
        {
            return _gridIntervalOnInputSupported;
        }
    }
}
