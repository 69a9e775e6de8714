/*
 * Describes how user object types are presented. Presentation carries the user object type name,
 * highlight and visibility settings, and callbacks. The Scene and Image tag kinds derive from it,
 * and a named Presentations tag groups any mix of the two.
 */
using Melmedex.ACT.Core.Attributes;
using System.Collections.Generic;
using CallbackTypes = Melmedex.ACT.Core.Callbacks;
using PresentationInterfaces = Melmedex.ACT.Interfaces.Presentations;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    /// <summary>
    /// Presentation of a user object type.
    /// </summary>
    public class Presentation : Tag
    {
        /// <summary>
        /// Mandatory; names the user object type this presentation applies to.
        /// </summary>
        [XmlAttribute("userObject", Mandatory = true)]
        public string UserObject { get; set; }

        /// <summary>
        /// Its declared default is true when the attribute is omitted.
        /// </summary>
        [XmlAttribute("allowHighlight", Mandatory = false, DefaultValue = true)]
        public bool AllowHighlight { get; set; }

        /// <summary>
        /// Its declared default is Undetermined from the presentation interfaces' visibility
        /// options.
        /// </summary>
        [XmlAttribute("visibility", Mandatory = false, DefaultValue = PresentationInterfaces.VisibilityOptions.Undetermined)]
        public PresentationInterfaces.VisibilityOptions Visibility { get; set; }

        // Callbacks
        [XmlChildrenTags()]
        public List<Callbacks> Callbacks { get; set; }

        /// <summary>
        /// Each of the five callbacks from here down is an action receiving the affected
        /// IPresentation.
        /// </summary>
        [XmlTagCallback("OnAdd", CallbackType = typeof(CallbackTypes.ActionCallback<PresentationInterfaces.IPresentation>))]
        public Callback OnAdd { get; set; }

        [XmlTagCallback("OnUpdate", CallbackType = typeof(CallbackTypes.ActionCallback<PresentationInterfaces.IPresentation>))]
        public Callback OnUpdate { get; set; }

        [XmlTagCallback("OnDelete", CallbackType = typeof(CallbackTypes.ActionCallback<PresentationInterfaces.IPresentation>))]
        public Callback OnDelete { get; set; }

        [XmlTagCallback("OnHighlight", CallbackType = typeof(CallbackTypes.ActionCallback<PresentationInterfaces.IPresentation>))]
        public Callback OnHighlight { get; set; }

        [XmlTagCallback("OnUnhighlight", CallbackType = typeof(CallbackTypes.ActionCallback<PresentationInterfaces.IPresentation>))]
        public Callback OnUnhighlight { get; set; }
    }

    /// <summary>
    /// Scene presentation of a user object type.
    /// </summary>
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("Scene", Description = "Scene presentation of a user object type.")]
    public class ScenePresentation : Presentation
    {
    }

    /// <summary>
    /// Image presentation of a user object type.
    /// </summary>
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("Image", Description = "Image presentation of a user object type.")]
    public class ImagePresentation : Presentation
    {
        /// <summary>
        /// The only attribute an Image presentation adds; a Scene presentation adds none.
        /// </summary>
        [XmlAttribute("FileNameProperty", Mandatory = true)]
        public string FileNameProperty { get; set; }
    }

    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("Presentations", Description = "List of graphic presentations for user objects.")]
    public class Presentations : Tag
    {
        /// <summary>
        /// Uses a capital-N Name attribute, unlike the lower-case name used by most other tags
        /// here.
        /// </summary>
        [XmlAttribute("Name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Accepts Image and Scene child tags together in one list, typed by their shared
        /// Presentation base.
        /// </summary>
        [XmlChildrenTags(typeof(ImagePresentation))]
        [XmlChildrenTags(typeof(ScenePresentation))]
        public List<Presentation> Items { get; set; }

    }
}
