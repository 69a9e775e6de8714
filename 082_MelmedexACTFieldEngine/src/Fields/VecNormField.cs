/*
 * Computes the Euclidean length of a multi-component field at each entity and returns one value
 * per entity. The input vector is read in one of two layouts, chosen by its StorageType.
 * ByComponent holds one contiguous block per component, and any other storage is read as values
 * interleaved per entity. In both cases the squares of each entity's components are summed, and
 * one final pointwise square root turns the sums into lengths. Model and Location come from the
 * Field input, and the definition is cached statically after first use.
 */
using System;
using System.Linq;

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
    ///Functor returning a scalar field with the magnitude of a vector.  
    ///</summary>
    public class VecNormField : Field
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
                    typeof (VecNormField),
                    "VecNorm",
                    "VecNorm",
                    baseType: null,
                    type: null,
                    components: null,
                    storageType: StorageType.ByEntities);
                _definition.Inputs.Add(new FieldInputDefinition("Field", "Input of type Field."));
                
            }
            return _definition;
        }

        static OperatorDefinition _definition;

        public VecNormField(FieldDescriptor definition, int id, string workflowName)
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

        public override object InternalGetValue()
        {
			var location = Location;
			Field field = (Field)GetInputExpression("Field");
            // Marks the first block, so it becomes the running sum without an addition.
            bool first = true;

            var vectorIn = field.GetValue() as Vector<double>;
            // Number of entities. A component count of zero makes this throw
            // DivideByZeroException.
            int size = vectorIn.Count()/field.Components.Count();

            Vector<double> vec = null;

			// ByComponent case: one block of size entries per component. Example with 3 components
			// and [3,1, 4,2, 0,2]: the squared blocks add up to [9+16+0, 1+4+4] = [25, 9].
			if(field.StorageType == StorageType.ByComponent)
			for (int i = 0; i < field.Components.Count(); i++)
			{
				var blockPart = vectorIn.SubVector(i * size, size);
				// Math.NET's PointwiseMultiply returns a new vector, so vectorIn is left
				// unchanged.
				blockPart = blockPart.PointwiseMultiply(blockPart);
                if (first)
                {
                    vec = blockPart;
                    first = false;
                }
                else
                    vec = vec.Add(blockPart);

            }
			else
			{
				vec = Vector<double>.Build.Dense(size);
                var a = vectorIn;
                int componentCount = field.Components.Count();
				// Interleaved case: entity i owns entries componentCount*i through
				// componentCount*i + componentCount − 1. Example: [3,4,0, 1,2,2] with 3 components
				// gives sums 25 and 9.
				for (int i = 0; i < size; i ++)
				{
					double sum = 0;
					for (int j = 0; j < componentCount; j++)
					{
						sum += a[componentCount*i + j]*a[componentCount*i + j];
					}
					vec[i] = sum;
				}
			}
            // Square root of each sum, so both examples give [5, 3].
            return vec.PointwisePower(0.5);         
        }
    }

}
