// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Where a GUI operation shows.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute(AttributeOptions options) { Options = options; }
        public AttributeOptions Options { get; private set; }
    }
}
