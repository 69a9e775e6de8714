// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Xml.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference
{
    public partial class PreferenceSystemCreator
    {
        /// <summary>A category that applies where the applicability context (preference name, value pairs) holds.</summary>
        public PreferenceCategoryEntity AddCategory(PreferenceCategory parent, string name, string label, string[] context)
        {
            PreferenceCategoryEntity category = AddCategory(parent, name, label);
            category.Applicability = VisibilityContext.FromPairs(context);
            return category;
        }

        public void AddPreference(PreferenceCategory category, string name, string label, DataSpec spec, string[] context)
        {
            AddPreference(category, name, label, spec, VisibilityContext.FromPairs(context));
        }

        public void AddPreference(PreferenceCategory category, string name, string label, DataSpec spec, VisibilityContext context)
        {
            AddPreference(category, name, label, spec);
            if (context != null) category.Preferences[category.Preferences.Count - 1].Add(new XAttribute("applies", context.ToString()));
        }
    }

    public partial class PreferenceCategory
    {
        public VisibilityContext Applicability { get; set; }
    }
}
