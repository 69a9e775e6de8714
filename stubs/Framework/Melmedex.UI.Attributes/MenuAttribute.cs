// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Where an operation's menu entry sorts among the others.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class MenuAttribute : Attribute
    {
        public float Priority { get; set; }
    }
}
