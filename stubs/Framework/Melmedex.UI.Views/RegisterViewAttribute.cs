// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Views
{
    /// <summary>Where a registered view is offered.</summary>
    public enum ViewCategory
    {
        Output
    }

    /// <summary>Registers a view class under its name with the workspace; the stand-in keeps what it says.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterViewAttribute : Attribute
    {
        public RegisterViewAttribute(string name, ViewCategory category, bool visibleByDefault, bool closable)
        {
            Name = name;
            Category = category;
            VisibleByDefault = visibleByDefault;
            Closable = closable;
        }

        public string Name { get; private set; }
        public ViewCategory Category { get; private set; }
        public bool VisibleByDefault { get; private set; }
        public bool Closable { get; private set; }
        public bool RestoreVisibilityFromPriorSession { get; set; }
    }
}
