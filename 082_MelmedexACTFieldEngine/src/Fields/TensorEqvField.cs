/*
 * Computes, for each entity, one scalar from three principal values stored one after another in
 * the input vector, using sqrt(((I−II)² + (II−III)² + (III−I)²)/2). The operator definition is
 * built once and cached in a static field. Its single input slot is named TensorPrincipal, and
 * every property here looks that input up by the same name. Model and Location are taken from the
 * input field, and LocationType reads Location, so all three depend on the input being connected.
 * InternalGetValue reads the input's vector and fills the result in parallel, one entry per
 * entity.
 */
using System;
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
    ///Functor returning a scalar field with the equivalent value of tensor.  
    ///</summary>
    public class TensorEqvField : Field
    {
        /// <summary>
        /// Returns the definition of the operator.
        /// </summary>
        /// <returns> Operator Definition </returns>
        public static OperatorDefinition GetDefinition()
        {
            // Lazy creation: the first call builds the descriptor and every later call returns the
            // cached instance.
            if (_definition == null)
            {
                _definition = new FieldDescriptor(
                    Repository.GetOrCreate().FindCategory("Generic"),
                    typeof (TensorEqvField),
                    "TensorEqv",
                    "TensorEqv",
                    baseType:null,
                    type: null, 
                    components: new[] { "Eqv" },
                    storageType: StorageType.ByEntities);

                // The properties and InternalGetValue look the input up by this exact name.
                _definition.Inputs.Add(new FieldInputDefinition("TensorPrincipal", "Input of type Field.", null));
                
            }
            return _definition;
        }
        static OperatorDefinition _definition;

        public TensorEqvField(FieldDescriptor definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
        }

        public override Model Model
        {
            get
            {
                Field field = (Field)GetInputExpression("TensorPrincipal");
                if (field == null)
                    return null;
                return field.Model;
            }
        }

        public override SelectionSet Location
        {
            get
            {
                Field field = GetInputExpression("TensorPrincipal") as Field;
                if (field == null)
                    return null;
                return field.Location;
            }
        }

        /// <summary>
        /// Location is null when no input is set, so reading ReturnType then throws
        /// NullReferenceException.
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
            Field field = (Field)GetInputExpression("TensorPrincipal");
            Vector<double> a = field.GetValue() as Vector<double>;
            
            // Integer division: a vector of 7 values gives 2 entities, and the seventh value is
            // never read.
            int l = a.Count/3;
            Vector<double> b = Vector<double>.Build.Dense(l);

            Parallel.For(0, l,
                 i =>
                 {
                     // Each iteration reads its own three values and writes only b[i], so the
                     // iterations share no writable state.
                     int kk = 3 * (i);

                     double I = a.At(kk++);
                     double II = a.At(kk++);
                     double III = a.At(kk++);
                     
                     double d1 = I - II;
                     double d2 = II - III;
                     double d3 = III - I;
                     // Example: I=3, II=1, III=0 gives d1=2, d2=1, d3=-3, then (4+1+9)/2 = 7, and
                     // a result of about 2.646.
                     b.At(i,Math.Sqrt((d1*d1 + d2*d2 + d3*d3)/2.0));
                 });

            return b;
        }
    }

}
