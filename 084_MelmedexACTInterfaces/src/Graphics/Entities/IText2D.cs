using Melmedex.ACT.Interfaces.Graphics.Entities;
using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <summary>
    /// A text label placed at an origin point, which can be moved through ITransformable.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("DesignModeler")]
    public interface IText2D : IGraphicsEntity, ITransformable
    {
        /// <summary>
        /// Gets or sets the origin.
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        [PublishedAttribute]
        IPoint Origin {
            // Gives the anchor point of the text.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        [PublishedAttribute]
        String Text {
            // The displayed string; setting it replaces the whole label.
            get;
            set;
        }
    }
}
