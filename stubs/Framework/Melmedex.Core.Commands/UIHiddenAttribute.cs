// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command that the host's user interface does not list.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class UIHiddenAttribute : Attribute
    {
        public UIHiddenAttribute(bool hidden) { Hidden = hidden; }

        public bool Hidden { get; private set; }
    }
}
