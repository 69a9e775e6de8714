/*
 * Describes a UI entry such as a context menu item: a click callback typed with IUserObject,
 * display attributes (priority, type, name, caption, version, icon) and nested callback elements.
 */
using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
    [PublishedApplication("Project")]
    [SimEntity("entry", Public = true, Description = "Definition of a task ui entry (e.g., context menu entry).")]
    public class UIEntry : Tag
    {
        [XmlTagCallback("onclick", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback OnClick { get; set; }

        /// <summary>
        /// Priority is a float, so entries can be ordered with fractional values such as 1.5.
        /// </summary>
        [XmlAttribute("priority")]
        public float Priority { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption { get; set; }

        /// <summary>
        /// Version is optional and declares no default value.
        /// </summary>
        [XmlAttribute("version", Mandatory = false)]
        public int Version { get; set; }

        [XmlAttribute("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// Holds Callbacks elements, with no child tag type given in the attribute.
        /// </summary>
        [XmlChildrenTags()]
        public List<Callbacks> Callbacks { get; set; }
    }
}
