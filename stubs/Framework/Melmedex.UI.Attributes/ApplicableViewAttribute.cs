// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The view whose selection the operation works on.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ApplicableViewAttribute : Attribute
    {
        public ApplicableViewAttribute(ApplicableViews view) { View = view; }

        public ApplicableViews View { get; private set; }
    }
}
