// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class View
    {
        /// <summary>The view's name: its class name without "View" ("ProjectSchematic", "Data").</summary>
        public string Name
        {
            get
            {
                if (viewName != null) return viewName;
                string name = GetType().Name;
                return name.EndsWith("View") ? name.Substring(0, name.Length - 4) : name;
            }
        }
    }
}
