// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class ApplicableViewAttribute
    {
        /// <summary>A view named by its name.</summary>
        public ApplicableViewAttribute(string viewName) { ViewName = viewName; }

        public string ViewName { get; private set; }
    }
}
