using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <summary>
    /// Triad. Independent entity. 
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("DesignModeler")]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface ITriad3D : IGraphicsEntity, ITransformable
    {
        /// <summary>
        /// Length of every arrow.
        /// </summary>
        [PublishedAttribute]
        Double Length {
            // Write-only: one length applies to all three arrows, so read each arrow for its own
            // size.
            set;
        }

        /// <summary>
        /// X arrow.
        /// </summary>
        [PublishedAttribute]
        IArrow3D XArrow {
            // Each arrow is exposed as its own entity, so it can be styled separately from the
            // other two.
            get;
        }

        /// <summary>
        /// Y arrow.
        /// </summary>
        [PublishedAttribute]
        IArrow3D YArrow {
            get;
        }

        /// <summary>
        /// Z arrow.
        /// </summary>
        [PublishedAttribute]
        IArrow3D ZArrow {
            get;
        }
    }
}
