/*
 * Shared base for application tags. It carries name, caption, version and context attributes, an
 * optional image icon resource, a description, callback lists and a canstart callback.
 */
using Melmedex.ACT.Core.Attributes;
using System.Collections.Generic;
using CallbackTypes = Melmedex.ACT.Core.Callbacks;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    public class BaseApplication : Tag
    {
        private string _caption;

        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption
        {
            // Falls back to Name while no caption is set, so an application without a caption
            // attribute shows its name. Setting null restores that fallback.
            get { return _caption ?? Name; }
            set { _caption = value; }
        }

        [XmlAttribute("version", Mandatory = true)]
        public int Version { get; set; }

        /// <summary>
        /// MultipleValue lets the single context attribute carry several values, which are read
        /// into this array.
        /// </summary>
        [XmlAttribute("context", Mandatory = true, MultipleValue = true)]
        public string[] Contexts { get; set; }

        [XmlResource(MimeTypeFilter = "image")]
        [XmlAttribute("icon")]
        public string Icon { get; set; }

        [XmlTag("Description", Description = "Description of the wizard.", ValueName = "description")]
        [Interfaces.System.PublishedApplication("Wizard")]
        public string Description { get; set; }

        [XmlChildrenTags()]
        public List<Callbacks> Callbacks { get; set; }

        /// <summary>
        /// Declared as a function callback from string to bool.
        /// </summary>
        [XmlTagCallback("canstart", CallbackType = typeof(CallbackTypes.FuncCallback<string, bool>))]
        public Callback CanStart { get; set; }
    }
}
