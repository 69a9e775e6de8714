using System;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.UI
{
    /// <summary>
    /// This component defines a sub-panel to display in the wizard
    /// </summary>
    [XmlTag("PanelComponent", Description = "Definition of a new panel component in a layout.")]
    public class PanelComponent : Component
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PanelComponent()
            : base()
        {
        }

        /// <summary>
        /// Layout name used when refering to a layout defined at the top level.
        /// It is used to include this layout into the parent layout but using a sub-file.
        /// </summary>
        [XmlTag("layoutName")]
        public String RefLayout { get; set; }

        /// <summary>
        /// Internal layout (which will be part of the parent layout) to display in this component.
        /// </summary>
        [XmlChildrenTags(typeof(Layout))]
        public Layout InternLayout { get; set; }
    }
}
