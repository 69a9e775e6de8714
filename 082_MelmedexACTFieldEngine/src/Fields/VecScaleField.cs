/*
 * Multiplies every entry of a field's vector by one double taken from the Scale input and returns
 * a new vector of the same length. Model, Location and StorageType all come from the Field input,
 * so the result keeps its layout. The definition, with the Field and Scale inputs, is built on
 * first request and cached statically.
 */
using Melmedex.ACT.FieldEngine;
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.FieldEngine.InputDefinitions;
using Melmedex.ACT.FieldEngine.Fields;
using Melmedex.ACT.FieldEngine.SelectionSets;
using Melmedex.ACT.FieldEngine.SelectableEntities;

using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;

using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace Melmedex.ACT.FieldEngine.Fields
{
    ///<summary>
    ///Functor returning a vec field multiplying by a double each component of a vector.  
    ///</summary>
    public class VecScaleField : Field
    {
        /// <summary>
        /// Returns the definition of the operator.
        /// </summary>
        /// <returns> Operator Definition </returns>
        public static OperatorDefinition GetDefinition()
        {
            // Built only on the first call; later calls return the cached descriptor.
            if (_definition == null)
            {
                _definition = new FieldDescriptor(
                    Repository.GetOrCreate().FindCategory("Generic"),
                    typeof (VecScaleField),
                    "VecScale",
                    "VecScale",
                    baseType: null,
                    type: null,
                    components: null,
                    storageType: StorageType.ByEntities);
                _definition.Inputs.Add(new FieldInputDefinition("Field", "Input of type Field."));
                _definition.Inputs.Add(new DoubleInputDefinition("Scale", "Input of type double.",       null));
            }
            return _definition;
        }
        
        static OperatorDefinition _definition;

        public VecScaleField(FieldDescriptor definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override Model Model
        {
            get
            {
                Field field = (Field)GetInputExpression("Field");
                if (field == null)
                    return null;
                return field.Model;
            }
        }

        public override SelectionSet Location
        {
            get
            {
                Field field = GetInputExpression("Field") as Field;
                if (field == null)
                    return null;
                return field.Location;
            }
        }

        /// <summary>
        /// Throws NullReferenceException when no Field input is set, because Location is then null.
        /// </summary>
        public override SelectableEntityType LocationType
        {
            get
            {
                var localSelection = Location;
                return localSelection.ReturnType;
            }
        }

        public override StorageType StorageType
        {
            get 
            {
                Field field = GetInputExpression("Field") as Field;
                return field.StorageType;
            }
        }

        public override object InternalGetValue()
        {
			var location = Location;
            // get deps results
            Field field = (Field)GetInputExpression("Field");
            // Unboxing cast: the stored value must be a boxed double. A null or a boxed int throws
            // here.
            double scale = (double)GetInputValue("Scale");

            // get the field data of each dependencies
            Vector<double> a = field.GetValue() as Vector<double>;
            // Example: [1, -2] scaled by 3 gives [3, -6]. A scale of 0 gives zeros of the same
            // length.
            Vector<double> result = a.Multiply(scale);
            return result;
        }
    }

}
