// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Helper;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>Layers in order, with how they are laid up (symmetry and sequence).</summary>
    public class LayerCollection : LayeredSectionMaterial
    {
        /// <summary>
        /// Keeps layers in the order they were added or inserted, and a List lets the same layer
        /// appear more than once.
        /// </summary>
        private readonly List<ILayer> layers = new List<ILayer>();

        public LayerCollection(Guid id)
            : base(id)
        {
        }

        /// <summary>
        /// LayupSymmetry and LayupSequence both take part in SameContent, so two collections with
        /// equal layers but a different symmetry or sequence do not count as equal.
        /// </summary>
        public Symmetry LayupSymmetry { get; set; }

        public Layup LayupSequence { get; set; }

        public int Count
        {
            get { return layers.Count; }
        }

        public IEnumerable<ILayer> Layers
        {
            get { return layers; }
        }

        public ILayer this[int index]
        {
            get { return layers[index]; }
            set { layers[index] = value; }
        }

        protected void AddLayer(ILayer layer)
        {
            layers.Add(layer);
        }

        /// <summary>
        /// An index equal to Count appends at the end; an index below 0 or above Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected void InsertLayer(ILayer layer, int index)
        {
            layers.Insert(index, layer);
        }

        protected void RemoveLayer(ILayer layer)
        {
            layers.Remove(layer);
        }

        public void RemoveLayerAt(int index)
        {
            // Later layers shift down by one; an index outside 0 to Count - 1 throws.
            layers.RemoveAt(index);
        }

        protected override bool SameContent(LayeredSectionObject other)
        {
            // This cast holds because LayeredSectionObject.Equals calls SameContent only after
            // checking that both objects have the same runtime type.
            LayerCollection collection = (LayerCollection)other;
            return LayupSymmetry == collection.LayupSymmetry && LayupSequence == collection.LayupSequence
                && Utilities.Equals(layers, collection.layers);
        }
    }
}
