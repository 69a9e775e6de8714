/*
 * Filters a selection set by comparing one numeric property of each entity against a fixed number,
 * using the chosen comparator. A single definition declares the node's four inputs: SelectionSet,
 * Property, Comparator and Value. It is built lazily and shared by every instance.
 * InternalGetValue reads those inputs by name, evaluates the input set to get its ids, and reads
 * each entity's property from the input's Model. It keeps the ids whose value passes the test.
 * Model and ReturnType are taken from the input set, so the output has the same entity type as the
 * input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.FieldEngine.InputDefinitions;
using Melmedex.ACT.Language;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;

namespace Melmedex.ACT.FieldEngine.SelectionSets
{
    /// <summary>
    /// The relation tested between an entity's property value on the left and the Value input on
    /// the right.
    /// </summary>
    public enum Comparator
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual
    }

    public class FilterSelectionSet : SelectionSet
    {
        /// <summary>
        /// Cached in a static field, so one definition object serves every FilterSelectionSet.
        /// </summary>
        private static OperatorDefinition _definition;

        /// <summary>
        /// Builds the descriptor in the "Generic" category with its four inputs on the first call,
        /// then returns the same object on later calls.
        /// </summary>
        public static new OperatorDefinition GetDefinition()
        {
            if (_definition == null)
            {
                _definition = new SelectionSetDescriptor(
                    Repository.GetOrCreate().FindCategory("Generic"),
                    typeof(FilterSelectionSet), "Filter", "Filter", null, null
                );

                // These input names are the keys that InternalGetValue, Model and ReturnType read
                // back, so a renamed input must be renamed there too.
                _definition.Inputs.Add(new SelectionSetInputDefinition("SelectionSet", "Input of type SelectionSet.", null));
                _definition.Inputs.Add(new PropertyIdInputDefinition("Property", "Input of property id.", null));
                _definition.Inputs.Add(new ComparatorInputDefinition("Comparator", "Input of type Comparator.", null));
                _definition.Inputs.Add(new DoubleInputDefinition("Value", "Input of type double.", null));
            }
            return _definition;
        }

        public FilterSelectionSet(SelectionSetDescriptor definition, int id, string workflowName) : base(definition, id, workflowName)
        {
        }

        public override object InternalGetValue()
        {
            var selSet = GetInputExpression("SelectionSet") as SelectionSet;
            var propId = (ulong)GetInputValue("Property");
            var value = (double)GetInputValue("Value");
            var comparator = (Comparator)GetInputValue("Comparator");

            // The property value is passed as a and the threshold as b. With GreaterOrEqual and
            // Value 5, an entity whose property is 7 is kept and one whose property is 3 is
            // dropped.
            Func<double, double, bool> condition = null;
            switch (comparator)
            {
                case Comparator.Equal:
                    condition = (a, b) => a == b;
                    break;

                case Comparator.GreaterOrEqual:
                    condition = (a, b) => a >= b;
                    break;

                case Comparator.Greater:
                    condition = (a, b) => a > b;
                    break;

                case Comparator.LessOrEqual:
                    condition = (a, b) => a <= b;
                    break;

                case Comparator.Less:
                    condition = (a, b) => a < b;
                    break;

                case Comparator.NotEqual:
                    condition = (a, b) => !(a == b);
                    break;
            }

            // The ids come from evaluating the input selection set, and each kept id keeps its
            // position in that order.
            var selSetIds = selSet.GetValue() as IEnumerable;
            var extractedIds = new List<long>();

            // FirstOrDefault returns null when no property of the entity type has this id, and
            // the filter then yields an empty block.
            var propInfo = selSet.Model.GetPropertiesForSelectableEntityType(selSet.ReturnType).FirstOrDefault(p => p.Id == propId);
            if (propInfo == null)
            {
                return new ArrayDataBlock<long>(new long[0]);
            }

            // For an enum property, Convert.ChangeType turns the enum into its underlying number
            // as a double, so thresholds are compared with enum values numerically.
            if (propInfo.PropertyType.IsEnum)
            {
                foreach (var id in selSetIds)
                {
                    var rawPropValue = selSet.Model.GetPropertyValueForSelectableEntity(selSet.ReturnType, id, propId);
                    var propValue = (double)Convert.ChangeType(rawPropValue, typeof(double));

                    if (condition(propValue, value))
                    {
                        // The cast unboxes the id, so each item from the input set must be a boxed
                        // long.
                        extractedIds.Add((long)id);
                    }
                }
            }
            else
            {
                foreach (var id in selSetIds)
                {
                    // Any boxed numeric property value is converted to double before comparing.
                    var propValue = (double)Convert.ChangeType(selSet.Model.GetPropertyValueForSelectableEntity(selSet.ReturnType, id, propId), typeof(double));

                    if (condition(propValue, value))
                    {
                        extractedIds.Add((long)id);
                    }
                }
            }
            // Holds only the ids that passed the test; an empty input gives an empty block.
            return new ArrayDataBlock<long>(extractedIds.ToArray());
        }

        /// <summary>
        /// Returns null when the SelectionSet input is not a SelectionSet.
        /// </summary>
        public override Model Model
        {
            get
            {
                var selSet = GetInputExpression("SelectionSet") as SelectionSet;
                return selSet?.Model;
            }
        }

        /// <summary>
        /// Passing the input's entity type through lets filters be chained, each one narrowing the
        /// same kind of entity.
        /// </summary>
        public override SelectableEntityType ReturnType
        {
            get
            {
                var selSet = GetInputExpression("SelectionSet") as SelectionSet;
                return selSet?.ReturnType;
            }
        }
    }
}
