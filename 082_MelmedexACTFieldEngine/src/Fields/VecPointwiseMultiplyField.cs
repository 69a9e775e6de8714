/*
 * Multiplies two fields entry by entry and returns a new vector of the same length. Field1
 * supplies the result's Model, Location and StorageType, while Field2 supplies only values, so
 * both must share one layout. Unlike VecAddField, Components is not overridden here. The
 * definition, with inputs Field1 and Field2, is built on first request and cached in a static
 * field.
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
    ///Functor vector field performing pointwise multiplication.  
    ///</summary>
    public class VecPointwiseMultiplyField : Field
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
                    typeof(VecPointwiseMultiplyField),
                    "VecPointwiseMultiply",
                    "VecPointwiseMultiply",
                    baseType: null,
                    type: null,
                    components: null,
                    storageType: StorageType.ByEntities);
                // GetInputExpression below must use these same names.
                _definition.Inputs.Add(new FieldInputDefinition("Field1", "Input of type Field."));
                _definition.Inputs.Add(new FieldInputDefinition("Field2", "Input of type Field."));

            }
            return _definition;
        }

        static OperatorDefinition _definition;

        public VecPointwiseMultiplyField(FieldDescriptor definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override Model Model
        {
            get
            {
                Field field1 = (Field)GetInputExpression("Field1");
                if (field1 == null)
                    return null;
                return field1.Model;
            }
        }

        public override SelectionSet Location
        {
            get
            {
                Field field1 = GetInputExpression("Field1") as Field;
                if (field1 == null)
                    return null;
                return field1.Location;
            }
        }

        /// <summary>
        /// Throws NullReferenceException when Field1 is unset, because Location is then null.
        /// </summary>
        public override SelectableEntityType LocationType
        {
            get
            {
                var localSelection = Location;
                return localSelection.ReturnType;
            }
        }

        /// <summary>
        /// The result keeps Field1's layout, since each entry is paired with the entry at the same
        /// index in Field2.
        /// </summary>
        public override StorageType StorageType
        {
            get 
            {
                Field field1 = GetInputExpression("Field1") as Field;
                return field1.StorageType;
            }
        }
		

        public override object InternalGetValue()
        {
			var location = Location;
            // get deps results
            Field field1 = (Field)GetInputExpression("Field1");
            Field field2 = (Field)GetInputExpression("Field2");

            // get the field data of each dependencies
            Vector<double> a = field1.GetValue() as Vector<double>;
            Vector<double> b = field2.GetValue() as Vector<double>;
            // Math.NET's PointwiseMultiply throws when the lengths differ. Example: [1, 2, 3]
            // times [4, 5, 6] gives [4, 10, 18].
            return a.PointwiseMultiply(b);
        }
    }

}
