// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation (or a group of them) on a menu of the main window.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class MenuAttribute : Attribute
    {
        public string MenuLocationString { get; set; }
        public float Priority { get; set; }
    }

    /// <summary>The paths of the main window's menus.</summary>
    public static partial class MenuPath
    {
        public const string File = "File";
    }
}
