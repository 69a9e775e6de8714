// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Preference
{
    /// <summary>A category as AddCategory hands it out.</summary>
    public partial class PreferenceCategoryEntity : PreferenceCategory
    {
        public PreferenceCategoryEntity(PreferenceCategory parent, string name, string label) : base(parent, name, label) { }

        /// <summary>The number of columns the child categories are laid out in.</summary>
        public int Columns { get; set; }
    }
}
