/*
 * A layer collection limited to fabric layers. Add and insert accept only IFabricLayer and hand
 * off to the base collection, and reads through Layers or the indexer cast the stored layers back
 * to IFabricLayer.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    public class Stackup : LayerCollection
    {

        #region Constructors

        public Stackup(Guid id)
            : base(id)
        {
        }

        #endregion

        public void AddLayer(IFabricLayer layer)
        {
            base.AddLayer(layer);
        }
       
        public void InsertLayer(IFabricLayer layer, int index)
        {
            base.InsertLayer(layer, index);
        }

        /// <summary>
        /// Removal takes the concrete FabricLayer type, while add and insert accept the
        /// IFabricLayer interface.
        /// </summary>
        public void RemoveLayer(FabricLayer layer)
        {
            base.RemoveLayer(layer);
        }

        public IEnumerable<IFabricLayer> Layers
        {
            get
            {
                // If the base list is null, the result is an empty sequence instead of an
                // exception.
                if (base.Layers == null) yield break;
                foreach (var layer in base.Layers)
                {
                    // This is a direct cast, so enumeration throws InvalidCastException when it
                    // reaches a stored layer that is not an IFabricLayer.
                    var fabricLayer = (IFabricLayer)layer;
                    yield return fabricLayer;
                }
            }
        }

        new public IFabricLayer this[int index]
        {
            // This is the same direct cast, so reading throws if the element at index is not a
            // fabric layer.
            get { return (IFabricLayer) base[index]; }
            set { base[index] = value; }
        }
    }

}
