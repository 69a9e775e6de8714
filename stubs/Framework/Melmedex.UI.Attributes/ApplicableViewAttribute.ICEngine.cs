// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class ApplicableViewAttribute
    {
        /// <summary>The view named by its name (e.g. "Property", the properties view).</summary>
        public ApplicableViewAttribute(string viewName) { ViewName = viewName; }

        public string ViewName { get; private set; }
    }
}
