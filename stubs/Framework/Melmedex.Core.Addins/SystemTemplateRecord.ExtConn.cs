// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {
        private string[] componentTemplateNames;

        /// <summary>The system's cells: one component template a cell, shown under the component names set next.</summary>
        public SystemTemplateRecord SetComponentTemplateNames(params string[] names)
        {
            componentTemplateNames = names;
            AddComponentGroup(names, names);
            return this;
        }

        public SystemTemplateRecord SetComponentTemplateNames(IEnumerable<string> names) { return SetComponentTemplateNames(names.ToArray()); }

        public SystemTemplateRecord SetComponentNames(IEnumerable<string> names) { return SetComponentNames(names.ToArray()); }

        /// <summary>The component templates a system of this template must keep.</summary>
        public string[] RequiredComponentTemplateNames { get; private set; }

        public SystemTemplateRecord SetRequiredComponentTemplateNames(string[] names) { RequiredComponentTemplateNames = names; return this; }

        public SystemTemplateRecord SetComponentNames(params string[] names)
        {
            ComponentGroups.RemoveAll(g => g.Value == componentTemplateNames);
            AddComponentGroup(names, componentTemplateNames ?? new string[0]);
            return this;
        }
    }
}
