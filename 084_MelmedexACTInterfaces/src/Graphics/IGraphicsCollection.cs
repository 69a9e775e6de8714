using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

using Melmedex.ACT.Interfaces.Graphics.Entities;

namespace Melmedex.ACT.Interfaces.Graphics
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IGraphicsCollection : IGraphicsEntity
    {
        /// <summary>
        /// Unlike the other members here, this lookup carries no [Published] attribute or tracking
        /// tags, so it is not part of the published add-on surface. Entity names come from
        /// IGraphicsEntity.Name, which has only a getter, so callers can only search for names the
        /// implementation itself assigned. Because IGraphicsCollection is itself an
        /// IGraphicsEntity, a match may be a child collection, not just a leaf entity.
        /// </summary>
        IGraphicsEntity FindEntityByName(string name);
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IList<IGraphicsEntity> Entities { get; }


        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IGraphicsCollection CreateChildCollection();


        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IFactory3D Factory3D { get; }


        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IFactory2D Factory2D { get; }


        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        void Clear();


        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        void Remove(IGraphicsEntity graphicsEntity);


        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        void Remove(IGraphicsCollection collection);
    }
}
