// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Views
{
    /// <summary>Registers a view class with the workspaces under a name.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterViewAttribute : Attribute
    {
        public RegisterViewAttribute(string name, ViewCategory category, bool visibleByDefault, bool allowMultiple)
        {
            Name = name;
            Category = category;
            VisibleByDefault = visibleByDefault;
            AllowMultiple = allowMultiple;
        }

        public string Name { get; private set; }
        public ViewCategory Category { get; private set; }
        public bool VisibleByDefault { get; private set; }
        public bool AllowMultiple { get; private set; }
        public bool RestoreVisibilityFromPriorSession { get; set; }
    }
}
