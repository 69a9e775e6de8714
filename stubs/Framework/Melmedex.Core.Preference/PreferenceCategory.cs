// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melmedex.Core.Preference
{
    /// <summary>A category of a preference system; a branch holds other categories.</summary>
    public partial class PreferenceCategory
    {
        public PreferenceCategory(PreferenceCategory parent, string name, string label)
        {
            Parent = parent;
            Name = name;
            Label = label;
        }

        public PreferenceCategory Parent { get; private set; }
        public string Name { get; private set; }
        public string Label { get; private set; }
        public bool IsBranch { get; set; }
        internal List<XElement> Preferences { get; } = new List<XElement>();
    }
}
