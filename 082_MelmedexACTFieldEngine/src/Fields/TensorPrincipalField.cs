/*
 * Turns a field of symmetric 3×3 tensors, stored as six values per entity, into three values per
 * entity that hold the tensor's eigenvalues. Each entity's six values are unpacked into a dense
 * symmetric matrix and decomposed with Math.NET's symmetric eigenvalue solver. The three
 * eigenvalues are then written back in reverse order of the solver's output. Model and Location
 * come from the TensorField input, and the output layout of three values per entity is the one
 * TensorEqvField reads. The definition is created once and cached statically.
 */
using System.Threading.Tasks;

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
    ///Functor returning a vector field with principal values. Each value is the eigen value of a tensor.  
    ///</summary>
    public class TensorPrincipalField : Field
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
                    typeof (TensorPrincipalField),
                    "TensorPrincipal",
                    "TensorPrincipal",
                    baseType:null,
                    type:null, 
                    components: new[] { "1", "2", "3" },
                    storageType: StorageType.ByEntities);
                // GetInputExpression below must use this same name.
                _definition.Inputs.Add(new FieldInputDefinition("TensorField", "Input of type Field.", null));
                         }
            return _definition;
        }
        static OperatorDefinition _definition;

        public TensorPrincipalField(FieldDescriptor definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override Model Model
        {
            get
            {
                Field field = (Field)GetInputExpression("TensorField");
                if (field == null)
                    return null;
                return field.Model;
            }
        }

        public override SelectionSet Location
        {
            get
            {
                Field field = GetInputExpression("TensorField") as Field;
                if (field == null)
                    return null;
                return field.Location;
            }
        }

        /// <summary>
        /// Throws NullReferenceException when TensorField is unset, because Location is then null.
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
            Field field = (Field)GetInputExpression("TensorField");
            Vector<double> a = field.GetValue() as Vector<double>;
            
            // Six values per entity. A remainder of fewer than six values is ignored, and the
            // result holds three values for each whole entity.
            int l = a.Count/6;
            Vector<double> b = Vector<double>.Build.Dense(l*3);
            // Each iteration creates its own matrix and writes only its own three result slots, so
            // the parallel loop shares no writable state.
            Parallel.For(0, l,
                 i =>
                 {
                     Matrix<double> m = Matrix<double>.Build.Dense(3,3);
                     int kk = 6 * (i);
                     int kk3 = 3 * (i);
                     // Per entity, the input order is the three diagonal terms, followed by the
                     // (0,1), (1,2) and (0,2) off-diagonal terms.
                     m[0, 0] = a[kk++];
                     m[1, 1] = a[kk++];
                     m[2, 2] = a[kk++];
                     // The same value fills both mirror positions, and kk advances only on the
                     // second read, which keeps the matrix symmetric.
                     m[0, 1] = a[kk];m[1,0] =a[kk++];
                     m[1, 2] =a[kk];m[2,1] = a[kk++];
                     m[0, 2] =a[kk];m[2,0] = a[kk++];
                     // For a symmetric matrix the solver returns real eigenvalues in ascending
                     // order, so only the Real parts are used below.
                     var ea = m.Evd(Symmetricity.Symmetric);
                     var ev = ea.EigenValues;
                     // Reverse order puts the largest eigenvalue in component 1. Example: diagonal
                     // 1, 2, 3 with zero off-diagonals gives eigenvalues 1, 2, 3 and output 3, 2,
                     // 1.
                     b[kk3++] = ev[2].Real;
                     b[kk3++] = ev[1].Real;
                     b[kk3++] = ev[0].Real;
                 });

            return b;
        }
    }

}
