// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>The layers of a layered section: fabric layers and stackup layers.</summary>
    public class Laminate : LayerCollection
    {
        public Laminate(Guid id)
            : base(id)
        {
        }

        public void AddLayer(IStackupLayer layer)
        {
            base.AddLayer(layer);
        }

        public void InsertLayer(IStackupLayer layer, int index)
        {
            base.InsertLayer(layer, index);
        }

        new public IEnumerable<IStackupLayer> Layers
        {
            get { return base.Layers.Cast<IStackupLayer>(); }
        }

        new public IStackupLayer this[int index]
        {
            get { return (IStackupLayer)base[index]; }
            set { base[index] = value; }
        }
    }
}
