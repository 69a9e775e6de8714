// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation (or a group of them) on a menu of the main window.</summary>
    public partial class MenuAttribute
    {
        public string MenuLocationString { get; set; }
    }

    /// <summary>The paths of the main window's menus.</summary>
    public static partial class MenuPath
    {
        public const string File = "File";
    }
}
