// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {

        /// <summary>Adds a component of the named template under its display name.</summary>
        public SystemTemplateRecord AddComponent(string displayName, string componentTemplate)
        {
            ComponentGroups.Add(new KeyValuePair<string[], string[]>(new[] { displayName }, new[] { componentTemplate }));
            return this;
        }

    }
}
