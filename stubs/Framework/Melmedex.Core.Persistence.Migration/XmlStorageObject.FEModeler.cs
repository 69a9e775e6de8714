// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class XmlStorageObject
    {
        /// <summary>The version the object was saved with, if it says.</summary>
        public Version Version
        {
            get { string v = element.GetAttribute("version"); return string.IsNullOrEmpty(v) ? null : new Version(v); }
            set { element.SetAttribute("version", value.ToString()); }
        }

        public IStorageObjectWriter CreateSubObject(string name, string subName)
        {
            var child = element.OwnerDocument.CreateElement(name);
            child.SetAttribute("sub-name", subName);
            element.AppendChild(child);
            return new XmlStorageObject(child);
        }
    }
}
