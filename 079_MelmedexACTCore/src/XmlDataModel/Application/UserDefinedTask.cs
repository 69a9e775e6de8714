/*
 * UserDefinedTask tag: a task tag that adds callback lists and an onUpdate callback.
 */
using Melmedex.ACT.Core.Attributes;
using CallbackTypes = Melmedex.ACT.Core.Callbacks;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("UserDefinedTask", Description = "Definition of a new application task.<br/>")]
    public class UserDefinedTask : BaseTaskTag
    {
        /// <summary>
        /// Child callback lists. The onUpdate callback below is an action taking a string, and its
        /// tag name starts lower-case, unlike OnUpdate on presentations.
        /// </summary>
        [XmlChildrenTags()]
        public System.Collections.Generic.List<Callbacks> Callbacks { get; set; }
        // Callbacks
        [XmlTagCallback("onUpdate", CallbackType = typeof(CallbackTypes.ActionCallback<string>))]
        [Interfaces.System.PublishedApplicationAttribute("Wizard")]
        public Callback OnUpdate { get; set; }
    }
}
