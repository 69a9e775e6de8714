/*
 * Field whose values are one property read from every entity of a selection. The Location
 * expression supplies the entities and the model, and the Property input supplies the property id.
 * The result is a block of doubles, one per entity in selection order, under the default single
 * component "Scalar" with ByEntities storage. DumpToFileAction's entity-major branch therefore
 * reads one value per location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.FieldEngine.InputDefinitions;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;

namespace Melmedex.ACT.FieldEngine.Fields
{
    public class PropertyField : Field
    {
        private static OperatorDefinition _definition;
        public new static OperatorDefinition GetDefinition()
        {
            if (_definition == null)
            {
                // The entity type is null here because LocationType is overridden to come from the
                // Location input. Components default to "Scalar" and storage to ByEntities.
                _definition = new FieldDescriptor(Repository.GetOrCreate().FindCategory("Generic"),
                                                typeof(PropertyField),
                                                "Property",
                                                "Property",
                                                null,
                                                null);

                // The Location input is later read as an expression, so the operator itself, not
                // its evaluated value, is what Location returns.
                _definition.Inputs.Add(new SelectionSetInputDefinition("Location", "Input of type SelectionSet.", null));
                _definition.Inputs.Add(new PropertyIdInputDefinition("Property", "Input of property id."));
            }

            return _definition;
        }

        #region Constructors

        public PropertyField(FieldDescriptor definition, int id, string workflowName)
                     : base(definition, id, workflowName)
        {
        }

        #endregion

        /// <summary>
        /// Null when no Location selection is connected.
        /// </summary>
        public override Model Model { get { var loc = Location; return loc == null ? null : loc.Model; } }

        public override SelectionSet Location { get { return GetInputExpression("Location") as SelectionSet; } }

        /// <summary>
        /// Overrides the descriptor, whose entity type is null, with the return type of the
        /// connected selection.
        /// </summary>
        public override SelectableEntityType LocationType
        {
            get
            {
                return Location.ReturnType;
            }
        }

        public override object InternalGetValue()
        {
            var location = Location as SelectionSet;
            // Unboxing requires the Property input value to be a boxed ulong exactly. A boxed
            // value of any other numeric type throws here.
            var prop = (ulong)GetInputValue("Property");

            var locationValue = location.GetValue() as IEnumerable;

            var data = new List<object>();
            // Each entity is looked up in the selection's model using the selection's return type
            // and the property id. Values are kept in the same order as the entities.
            foreach (var o in locationValue)
            {
                // Any boxed numeric property value is converted to double.
                var value = (double)Convert.ChangeType(location.Model.GetPropertyValueForSelectableEntity(location.ReturnType, o, prop), typeof(double));
                data.Add(value);
            }

            // The doubles are stored as objects in an array-backed block, which callers consume as
            // an IEnumerable.
            return new ArrayDataBlock<object>(data.ToArray());
        }
    }
}
