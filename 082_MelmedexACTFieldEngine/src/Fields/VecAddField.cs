/*
 * Adds two fields entry by entry. Field1 decides the result's Model, Location, Components and
 * StorageType, while Field2 only supplies values, so both inputs must share one layout for the sum
 * to line up. InternalGetValue fetches each input's vector and returns a new vector from
 * Math.NET's Add. The operator definition, with inputs Field1 and Field2, is built on first
 * request and cached in a static field shared by all instances.
 */
using System.Collections.Generic;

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
    ///Functor vector field which performs pointwise addition.  
    ///</summary>
    public class VecAddField : Field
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
                    typeof(VecAddField),
                    "VecAdd",
                    "VecAdd",
                    baseType: null,
                    type: null,
                    components: null,
                    storageType: StorageType.ByEntities);
                // These input names must match the strings passed to GetInputExpression.
                _definition.Inputs.Add(new FieldInputDefinition("Field1", "Input of type Field."));
                _definition.Inputs.Add(new FieldInputDefinition("Field2", "Input of type Field."));

            }
            return _definition;
        }

        static OperatorDefinition _definition;

        public VecAddField(FieldDescriptor definition, int id, string workflowName)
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
		/// Components come from Field1, since the descriptor declares none.
		/// </summary>
		public override List<string> Components
		{
			get 
            { 
                Field field1 = GetInputExpression("Field1") as Field;
                // There is no null check, so reading this without Field1 connected throws.
                return field1.Components;
            }
		}

        /// <summary>
        /// The result keeps Field1's storage layout, which matches an entry-by-entry sum.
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
            // Math.NET's Add throws when the two vectors differ in length. Example: [1, 2] + [3,
            // 4] gives [4, 6].
            return a.Add(b);
        }
    }

}
