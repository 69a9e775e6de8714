/*
 * Defines a named toolbar whose separators and entries are kept in order in one EntryBase list,
 * with a caption that falls back to the name.
 */
using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    [PublishedApplication("All", ExcludedApplications = new string[] { "Wizard" })]
    [XmlTag("toolbar", Description = "Add a toolbar in the UI of the application")]
    public class Toolbar : Tag
    {
        #region Members

        private string _caption;

        #endregion

        #region Properties

        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption
        {
            // Returns Name when no caption was set. For example, Name "Tools" with no caption
            // reads as "Tools". An empty-string caption is not null, so it is returned as is.
            get
            {
                return this._caption ?? this.Name;
            }

            set
            {
                this._caption = value;
            }
        }

        [XmlChildrenTags(typeof(Separator))]
        [XmlChildrenTags(typeof(Entry))]
        public List<EntryBase> Entries { get; set; }

        #endregion
    }
}
