// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference
{
    /// <summary>Builds a preference system (categories holding preferences) and exports it as an XML file.</summary>
    public partial class PreferenceSystemCreator : IDisposable
    {
        private readonly List<PreferenceCategory> _categories = new List<PreferenceCategory>();

        public PreferenceSystemCreator(string name) { Name = name; }

        public string Name { get; private set; }

        public PreferenceCategoryEntity AddCategory(PreferenceCategory parent, string name, string label)
        {
            var category = new PreferenceCategoryEntity(parent, name, label);
            _categories.Add(category);
            return category;
        }

        public void AddPreference(PreferenceCategory category, string name, string label, DataSpec spec)
        {
            category.Preferences.Add(new XElement("Preference", new XAttribute("name", name), new XAttribute("label", label),
                new XAttribute("default", Convert.ToString(spec.Default) ?? string.Empty),
                new XAttribute("kind", spec is OptionSpec ? "option" : spec is BooleanSpec ? "flag" : "text")));
            // A preference that is not set has its definition's default (an option's value is the array of its chosen option).
            if (spec.Default != null && !Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.TypedDefaults.ContainsKey(name))
                Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.TypedDefaults[name] = spec is OptionSpec ? new[] { Convert.ToString(spec.Default) } : spec.Default;
        }

        /// <summary>Writes &lt;Name&gt;.xml into the given folder.</summary>
        public void Export(string folder)
        {
            var root = new XElement("PreferenceSystem", new XAttribute("name", Name));
            foreach (var category in _categories)
            {
                root.Add(new XElement("Category", new XAttribute("name", category.Name), new XAttribute("label", category.Label),
                    new XAttribute("parent", category.Parent != null ? category.Parent.Name : string.Empty),
                    new XAttribute("branch", category.IsBranch), category.Preferences));
            }
            root.Save(Path.Combine(folder, Name + ".xml"));
        }

        public void Dispose() { }
    }
}
