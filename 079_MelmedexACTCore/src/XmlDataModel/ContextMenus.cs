/*
 * Data-model node for a contextmenus element. It holds UI entry children and an untyped reference
 * back to the object that owns it.
 */
using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    [XmlTag("contextmenus")]
    public class ContextMenus : Tag
    {
        [XmlChildrenTags(typeof(UIEntry))]
        public List<UIEntry> UIEntryCollection { get; set; }

        [XmlParentPropertyInfo()]
        public object Parent { get; set; }
    }
}
