/*
 * Wraps a caller-supplied array as a selection set of the given entity type. The model is supplied
 * at construction instead of being read from inputs. The constructor builds a new descriptor for
 * each instance and stores the array in an ArrayDataBlock, and InternalGetValue returns that same
 * block every time it is called.
 */
using System;
using Melmedex.ACT.FieldEngine;
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.Language.Core;

using MathNet.Numerics.LinearAlgebra;

namespace Melmedex.ACT.FieldEngine.SelectionSets
{
    public class ArraySelectionSet<T> : SelectionSet
    {
        ArrayDataBlock<T> _dataBlock;
        // The underlying model
        private Model    _model;

        public ArraySelectionSet(Model model, SelectableEntityType type, T[] data)
            : base(
                   new SelectionSetDescriptor(Repository.GetOrCreate().FindCategory("Generic"),
                                              typeof (ArraySelectionSet<T>),
                                              "Array",
                                              "Array",
                                              baseType:null,
                                              type: type),
                   0, null)
        {
            _model = model;
            _dataBlock = new ArrayDataBlock<T>(data);
        }
        /// <summary>
        /// Returns the model given to the constructor; no inputs are consulted.
        /// </summary>
        public override Model Model
        {
            get
            {
                return _model;
            }
        }
        public override object InternalGetValue()
        {
            return _dataBlock;
        }
    }
}
